/*
 * The fields are public and mutable, and each of the four gamepads has its own field.
 */
using Microsoft.Xna.Framework.Input;

namespace Bismuth.Framework.Input
{
    /// <summary>
    /// One snapshot of every input device.
    /// </summary>
    public struct InputState
    {
        public KeyboardState KeyboardState;
        public MouseState MouseState;
        public GamePadState GamePadState1;
        public GamePadState GamePadState2;
        public GamePadState GamePadState3;
        public GamePadState GamePadState4;
    }
}
