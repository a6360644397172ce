// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.Input): the keyboard holds the keys of the current line
// of standard input (see Game.Run); the mouse and the gamepads report nothing pressed.
using System;

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys { A, D, F, G, H, I, J, K, L, Q, R, S, T, U, W, Left, Right, Up, Down, Space, Enter, Escape }
    public enum Buttons { A, Back, DPadUp, DPadDown, DPadLeft, DPadRight }
    public enum ButtonState { Released, Pressed }

    public struct KeyboardState
    {
        private readonly Keys[] _keys;

        internal KeyboardState(Keys[] keys) => _keys = keys;

        public bool IsKeyDown(Keys key) => _keys != null && Array.IndexOf(_keys, key) >= 0;
    }

    public static class Keyboard
    {
        internal static Keys[] Pressed = new Keys[0];

        public static KeyboardState GetState() => new KeyboardState(Pressed);
    }

    public struct MouseState
    {
        public ButtonState LeftButton { get; }
        public ButtonState RightButton { get; }
        public ButtonState MiddleButton { get; }
    }

    public static class Mouse
    {
        public static MouseState GetState() => new MouseState();
    }

    public struct GamePadState
    {
        public bool IsButtonDown(Buttons button) => false;
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex) => new GamePadState();
    }
}
