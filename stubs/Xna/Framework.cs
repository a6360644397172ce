// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework): the math computes as XNA defines it; there is no
// window. Game.Run reads keys from standard input and prints what the last frame of each input line drew.
using System;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero => new Vector2();
        public float Length() => (float)Math.Sqrt(LengthSquared());
        public float LengthSquared() => X * X + Y * Y;
        public static float Distance(Vector2 value1, Vector2 value2) => (value1 - value2).Length();
        public static Vector2 Transform(Vector2 position, Matrix matrix) =>
            new Vector2(position.X * matrix.M11 + position.Y * matrix.M21 + matrix.M41, position.X * matrix.M12 + position.Y * matrix.M22 + matrix.M42);
        public static Vector2 operator +(Vector2 value1, Vector2 value2) => new Vector2(value1.X + value2.X, value1.Y + value2.Y);
        public static Vector2 operator -(Vector2 value1, Vector2 value2) => new Vector2(value1.X - value2.X, value1.Y - value2.Y);
        public static Vector2 operator *(Vector2 value, float scale) => new Vector2(value.X * scale, value.Y * scale);
        public static Vector2 operator *(float scale, Vector2 value) => value * scale;
        public static Vector2 operator /(Vector2 value, float divider) => new Vector2(value.X / divider, value.Y / divider);
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(Vector2 value, float z)
        {
            X = value.X;
            Y = value.Y;
            Z = z;
        }
    }

    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix Identity => new Matrix { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };

        public static Matrix CreateOrthographicOffCenter(float left, float right, float bottom, float top, float zNearPlane, float zFarPlane) =>
            new Matrix
            {
                M11 = 2 / (right - left),
                M22 = 2 / (top - bottom),
                M33 = 1 / (zNearPlane - zFarPlane),
                M41 = (left + right) / (left - right),
                M42 = (top + bottom) / (bottom - top),
                M43 = zNearPlane / (zNearPlane - zFarPlane),
                M44 = 1
            };
    }

    public readonly record struct Color(byte R, byte G, byte B, byte A)
    {
        public Color(Color rgb, float alpha) : this(rgb.R, rgb.G, rgb.B, (byte)(alpha * 255)) { }
        /// <summary>
        /// Channels are cast without clamping here, so a value outside 0 to 1 wraps around the
        /// byte, where XNA clamps it.
        /// </summary>
        public Color(float r, float g, float b, float alpha) : this((byte)(r * 255), (byte)(g * 255), (byte)(b * 255), (byte)(alpha * 255)) { }

        public static Color White => new Color(255, 255, 255, 255);
        public static Color Black => new Color(0, 0, 0, 255);
        public static Color Red => new Color(255, 0, 0, 255);
        public static Color Yellow => new Color(255, 255, 0, 255);
        public static Color Pink => new Color(255, 192, 203, 255);
        public static Color LightBlue => new Color(173, 216, 230, 255);
        public static Color LightGreen => new Color(144, 238, 144, 255);
        public static Color LightGray => new Color(211, 211, 211, 255);
    }

    public struct Rectangle
    {
        public int X, Y, Width, Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public static class MathHelper
    {
        public const float TwoPi = (float)(2 * Math.PI);
    }

    public class GameTime
    {
        public GameTime(TimeSpan elapsedGameTime) => ElapsedGameTime = elapsedGameTime;
        public TimeSpan ElapsedGameTime { get; }
    }

    public class Game
    {
        private bool _exiting;

        public GraphicsDevice GraphicsDevice { get; internal set; }
        public ContentManager Content { get; } = new ContentManager();

        protected virtual void Initialize() => LoadContent();
        protected virtual void LoadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }
        public void Exit() => _exiting = true;

        /// <summary>
        /// Each input line, "[N] [Key ...]", holds its keys for N frames (1 when N is left out) of 1/60 s; then the
        /// last frame's draws are printed on one line. Exit or the end of input ends the loop.
        /// </summary>
        public void Run()
        {
            Initialize();
            var gameTime = new GameTime(TimeSpan.FromSeconds(1 / 60.0));
            string line;
            while (!_exiting && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int frames = words.Length > 0 && int.TryParse(words[0], out int count) ? count : 1;
                Keyboard.Pressed = words.Where(w => !int.TryParse(w, out _)).Select(w => Enum.Parse<Keys>(w, true)).ToArray();
                for (int i = 0; i < frames && !_exiting; i++)
                {
                    Update(gameTime);
                    Draw(gameTime);
                }
                Console.WriteLine(GraphicsDevice);
            }
        }
    }

    public class GraphicsDeviceManager
    {
        private readonly GraphicsDevice _device = new GraphicsDevice();

        public GraphicsDeviceManager(Game game) => game.GraphicsDevice = _device;

        /// <summary>
        /// Here a setting resizes the viewport at once, and both sizes read 0 until set, whereas
        /// XNA starts at 800 by 600 and applies the size when the device is created or changes are
        /// applied.
        /// </summary>
        public int PreferredBackBufferWidth
        {
            get => _device.Viewport.Width;
            set => _device.Viewport = new Viewport { Width = value, Height = PreferredBackBufferHeight };
        }

        public int PreferredBackBufferHeight
        {
            get => _device.Viewport.Height;
            set => _device.Viewport = new Viewport { Width = PreferredBackBufferWidth, Height = value };
        }
    }
}
