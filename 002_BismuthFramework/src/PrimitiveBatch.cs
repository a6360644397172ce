/*
 * Queues lines and filled triangles in screen pixel coordinates into two fixed vertex arrays and
 * draws them all in one Render call, which then empties the queues. Draw methods only write
 * vertices and advance counters, and nothing reaches the GPU until Render runs, so Render must be
 * called each frame after drawing and before the arrays fill. Overloads taking a matrix transform
 * the points on the CPU before queuing, while WorldTransform is applied by the effect to every
 * queued primitive at render time.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework
{
    public class PrimitiveBatch
    {
        private readonly GraphicsDevice _graphicsDevice;
        private readonly BasicEffect _basicEffect;
        private readonly VertexDeclaration _vertexDeclaration;
        /// <summary>
        /// Each array holds bufferSize vertices. A line uses two and a triangle three, so at most
        /// bufferSize/2 lines and bufferSize/3 triangles fit between renders, and one more throws
        /// IndexOutOfRangeException.
        /// </summary>
        private readonly VertexPositionColor[] _lineVertices;
        private readonly VertexPositionColor[] _fillVertices;
        /// <summary>
        /// These are primitive counts, not vertex counts; each indexes its array at count*2 or
        /// count*3 and is reset by Render.
        /// </summary>
        private int _lineCount;
        private int _fillCount;

        public Matrix WorldTransform
        {
            get { return _basicEffect.World; }
            set { _basicEffect.World = value; }
        }

        public PrimitiveBatch(GraphicsDevice graphicsDevice, int bufferSize)
        {
            if (graphicsDevice == null)
            {
                throw new ArgumentNullException("graphicsDevice");
            }

            _graphicsDevice = graphicsDevice;

            _vertexDeclaration = new VertexDeclaration(graphicsDevice, VertexPositionColor.VertexElements);
            _lineVertices = new VertexPositionColor[bufferSize];
            _fillVertices = new VertexPositionColor[bufferSize];

            _basicEffect = new BasicEffect(_graphicsDevice, null);
            _basicEffect.VertexColorEnabled = true;
            // Bottom and top are passed as Y+Height and Y, so Y grows downward and one unit is one
            // viewport pixel, with the origin at the viewport's top-left.
            _basicEffect.Projection =
                Matrix.CreateOrthographicOffCenter(graphicsDevice.Viewport.X,
                                                   graphicsDevice.Viewport.X + graphicsDevice.Viewport.Width,
                                                   graphicsDevice.Viewport.Y + graphicsDevice.Viewport.Height,
                                                   graphicsDevice.Viewport.Y,
                                                   0,
                                                   1);
            WorldTransform = Matrix.Identity;
        }

        public void DrawRectangle(Rectangle rectangle, Color borderColor, Color fillColor)
        {
            var topLeft = new Vector2(rectangle.X, rectangle.Y);
            var bottomRight = new Vector2(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);

            // A fully transparent fill is skipped; otherwise the rectangle is split into two
            // triangles along the diagonal from bottom-left to top-right.
            if (fillColor.A > 0)
            {
                DrawTriangleFill(topLeft,
                                 new Vector2(topLeft.X, bottomRight.Y),
                                 new Vector2(bottomRight.X, topLeft.Y),
                                 fillColor);
                DrawTriangleFill(new Vector2(topLeft.X, bottomRight.Y),
                                 new Vector2(bottomRight.X, topLeft.Y),
                                 bottomRight,
                                 fillColor);
            }

            // Border lines are skipped when invisible or when they share the fill colour, since
            // they would not show against it.
            if (borderColor.A > 0 && borderColor != fillColor)
            {
                DrawLine(topLeft, new Vector2(topLeft.X, bottomRight.Y), borderColor);
                DrawLine(topLeft, new Vector2(bottomRight.X, topLeft.Y), borderColor);
                DrawLine(new Vector2(topLeft.X, bottomRight.Y), bottomRight, borderColor);
                DrawLine(new Vector2(bottomRight.X, topLeft.Y), bottomRight, borderColor);
            }
        }

        public void DrawRectangle(Rectangle rectangle, Color borderColor, Color fillColor, Matrix transformation)
        {
            var topLeft = new Vector2(rectangle.X, rectangle.Y);
            var bottomRight = new Vector2(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);

            if (fillColor.A > 0)
            {
                DrawTriangleFill(topLeft,
                                 new Vector2(topLeft.X, bottomRight.Y),
                                 new Vector2(bottomRight.X, topLeft.Y),
                                 fillColor,
                                 transformation);
                DrawTriangleFill(new Vector2(topLeft.X, bottomRight.Y),
                                 new Vector2(bottomRight.X, topLeft.Y),
                                 bottomRight,
                                 fillColor,
                                 transformation);
            }

            if (borderColor.A > 0 && borderColor != fillColor)
            {
                DrawLine(topLeft, new Vector2(topLeft.X, bottomRight.Y), borderColor, transformation);
                DrawLine(topLeft, new Vector2(bottomRight.X, topLeft.Y), borderColor, transformation);
                DrawLine(new Vector2(topLeft.X, bottomRight.Y), bottomRight, borderColor, transformation);
                DrawLine(new Vector2(bottomRight.X, topLeft.Y), bottomRight, borderColor, transformation);
            }
        }

        /// <summary>
        /// Returns segments points on the rim, starting at angle zero (the centre offset by radius
        /// along X) and stepping by 2π/segments; the first point is not repeated at the end.
        /// </summary>
        private Vector2[] CreateCircel(Vector2 center, float radius, int segments)
        {
            var vectors = new Vector2[segments];
            float increment = MathHelper.TwoPi / segments;
            float theta = 0;

            for (int i = 0; i < segments; i++)
            {
                vectors[i] = center + radius * new Vector2((float)Math.Cos(theta), (float)Math.Sin(theta));
                theta += increment;
            }

            return vectors;
        }

        public void DrawCircle(Vector2 center, float radius, Color borderColor, Color fillColor)
        {
            // With 32 rim points the fan from point 0 yields 30 triangles, and 31 consecutive
            // segments plus the closing line yield 32 lines, so one call uses 90 fill vertices and
            // 64 line vertices.
            var vertexes = CreateCircel(center, radius, 32);

            for (int i = 1; i < vertexes.Length - 1; i++)
            {
                DrawTriangleFill(vertexes[0], vertexes[i], vertexes[i + 1], fillColor);
            }

            for (int i = 0; i < vertexes.Length - 1; i++)
            {
                DrawLine(vertexes[i], vertexes[i + 1], borderColor);
            }
            DrawLine(vertexes[vertexes.Length - 1], vertexes[0], borderColor);
        }

        /// <summary>
        /// Points are transformed here on the CPU, so each call can use its own matrix.
        /// </summary>
        public void DrawLine(Vector2 start, Vector2 end, Color color, Matrix transformation)
        {
            DrawLine(Vector2.Transform(start, transformation), Vector2.Transform(end, transformation), color);
        }

        public void DrawTriangleFill(Vector2 v1, Vector2 v2, Vector2 v3, Color color, Matrix transformation)
        {
            DrawTriangleFill(Vector2.Transform(v1, transformation),
                         Vector2.Transform(v2, transformation),
                         Vector2.Transform(v3, transformation),
                         color);
        }

        /// <summary>
        /// Writes the pair at slot 2*_lineCount; e.g. the third line fills indices 4 and 5.
        /// </summary>
        public void DrawLine(Vector2 start, Vector2 end, Color color)
        {
            _lineVertices[_lineCount * 2].Position = new Vector3(start, 0);
            _lineVertices[_lineCount * 2 + 1].Position = new Vector3(end, 0);
            _lineVertices[_lineCount * 2].Color = color;
            _lineVertices[_lineCount * 2 + 1].Color = color;
            _lineCount++;
        }

        public void DrawTriangleFill(Vector2 v1, Vector2 v2, Vector2 v3, Color color)
        {
            _fillVertices[_fillCount * 3].Position = new Vector3(v1, 0);
            _fillVertices[_fillCount * 3 + 1].Position = new Vector3(v2, 0);
            _fillVertices[_fillCount * 3 + 2].Position = new Vector3(v3, 0);
            _fillVertices[_fillCount * 3].Color = color;
            _fillVertices[_fillCount * 3 + 1].Color = color;
            _fillVertices[_fillCount * 3 + 2].Color = color;
            _fillCount++;
        }

        public void Render()
        {
            _graphicsDevice.VertexDeclaration = _vertexDeclaration;
            // Culling is off so triangles of either winding show, and alpha blending lets the
            // colour's alpha make shapes translucent.
            _graphicsDevice.RenderState.CullMode = CullMode.None;
            _graphicsDevice.RenderState.AlphaBlendEnable = true;

            _basicEffect.Begin();
            _basicEffect.CurrentTechnique.Passes[0].Begin();

            // Fills are drawn first so lines land on top of them; the count passed is the number
            // of triangles or lines, not vertices.
            if (_fillCount > 0)
            {
                _graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, _fillVertices, 0, _fillCount);
            }
            if (_lineCount > 0)
            {
                _graphicsDevice.DrawUserPrimitives(PrimitiveType.LineList, _lineVertices, 0, _lineCount);
            }

            _basicEffect.CurrentTechnique.Passes[0].End();
            _basicEffect.End();
            // Resetting the counts starts a fresh batch; vertices from earlier frames are
            // overwritten, not cleared.
            _lineCount = _fillCount = 0;
        }
    }
}
