/*
 * Reads one button of a MouseState, chosen by a MouseButtons value.
 */
using Bismuth.Framework.Input;
using Microsoft.Xna.Framework.Input;

namespace Bismuth.Framework.Extensions
{
    public static class MouseStateExtensions
    {
        public static bool IsButtonDown(this MouseState mouseState, MouseButtons button)
        {
            switch (button)
            {
                case MouseButtons.Left:
                    return mouseState.LeftButton == ButtonState.Pressed;
                case MouseButtons.Right:
                    return mouseState.RightButton == ButtonState.Pressed;
                // Middle, and any value outside the enum, both read the middle button.
                default:
                    return mouseState.MiddleButton == ButtonState.Pressed;
            }
        }
    }
}
