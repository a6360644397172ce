// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.Graphics): nothing is drawn. The types keep their state,
// and the device records the frame's draws, which its ToString describes.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum PrimitiveType { LineList, TriangleList }
    public enum CullMode { None }
    public enum TextureUsage { None }
    public enum SurfaceFormat { Color }
    public enum SpriteEffects { None }

    public struct Viewport
    {
        public int X, Y, Width, Height;
    }

    public class RenderState
    {
        public CullMode CullMode { get; set; }
        public bool AlphaBlendEnable { get; set; }
    }

    public class GraphicsDevice
    {
        private readonly List<string> _frame = new List<string>();

        public Viewport Viewport { get; set; }
        public VertexDeclaration VertexDeclaration { get; set; }
        public RenderState RenderState { get; } = new RenderState();

        /// <summary>
        /// Starts a new frame.
        /// </summary>
        public void Clear(Color color) => _frame.Clear();

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) =>
            _frame.Add(primitiveType + " " + primitiveCount);

        internal void Record(string draw) => _frame.Add(draw);

        public override string ToString() => string.Join(" ", _frame);
    }

    public class Texture2D
    {
        internal Texture2D(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, TextureUsage usage, SurfaceFormat format)
            : this(width + "x" + height, width, height)
        {
        }

        public string Name { get; }
        public int Width { get; }
        public int Height { get; }

        /// <summary>
        /// The data is dropped, unlike XNA, which stores the pixels.
        /// </summary>
        public void SetData<T>(T[] data) { }
    }

    public class SpriteFont
    {
    }

    /// <summary>
    /// Records each texture as name@x,y and each string in quotes with its position, rounded to whole pixels.
    /// </summary>
    public class SpriteBatch
    {
        private readonly GraphicsDevice _device;

        public SpriteBatch(GraphicsDevice graphicsDevice) => _device = graphicsDevice;

        /// <summary>
        /// No state is checked, so a Draw outside Begin and End is simply recorded, where XNA
        /// throws InvalidOperationException.
        /// </summary>
        public void Begin() { }
        public void End() { }

        public void Draw(Texture2D texture, Vector2 position, Color color) => Record(texture.Name, position);

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth) =>
            Record(texture.Name, position);

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth) =>
            Record(texture.Name, new Vector2(destinationRectangle.X, destinationRectangle.Y));

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color) => Record("\"" + text + "\"", position);

        private void Record(string name, Vector2 position) =>
            _device.Record(name + "@" + (int)Math.Round(position.X) + "," + (int)Math.Round(position.Y));
    }

    public class BasicEffect
    {
        public BasicEffect(GraphicsDevice device, object effectPool) { }

        public bool VertexColorEnabled { get; set; }
        public Matrix World { get; set; }
        public Matrix Projection { get; set; }
        public EffectTechnique CurrentTechnique { get; } = new EffectTechnique();

        public void Begin() { }
        public void End() { }
    }

    public class EffectTechnique
    {
        public EffectPass[] Passes { get; } = { new EffectPass() };
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public struct VertexElement
    {
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements) { }
    }

    public struct VertexPositionColor
    {
        public static readonly VertexElement[] VertexElements = new VertexElement[0];
        public Vector3 Position;
        public Color Color;
    }
}
