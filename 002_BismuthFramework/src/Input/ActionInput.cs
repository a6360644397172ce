/*
 * Binds one game action to keyboard keys, buttons on four gamepads and mouse buttons, and reads
 * the static snapshots kept by InputManager. The action counts as down when at least one bound
 * input in any list is down, and lists left null are skipped. The two computed flags are kept out
 * of XML serialization.
 */
using System.Linq;
using System.Xml.Serialization;
using Bismuth.Framework.Extensions;
using Microsoft.Xna.Framework.Input;

namespace Bismuth.Framework.Input
{
    public class ActionInput
    {
        public ActionInput()
        {
        }

        public ActionInput(params Keys[] keyboard)
        {
            Keyboard = keyboard;
        }

        public Keys[] Keyboard { get; set; }
        public Buttons[] GamePad1 { get; set; }
        public Buttons[] GamePad2 { get; set; }
        public Buttons[] GamePad3 { get; set; }
        public Buttons[] GamePad4 { get; set; }
        public MouseButtons[] Mouse { get; set; }

        [XmlIgnore]
        public bool IsPressed
        {
            get { return IsAnyPressed(InputManager.GetState()); }
        }

        [XmlIgnore]
        public bool IsPressedOnce
        {
            // True only on the first frame of a press: the action is down now but was not in the
            // previous snapshot, so holding a key yields it once.
            get { return IsAnyPressed(InputManager.GetState()) && !IsAnyPressed(InputManager.GetPreviousState()); }
        }

        private bool IsAnyPressed(InputState inputState)
        {
            if (Keyboard != null && Keyboard.Any(k => inputState.KeyboardState.IsKeyDown(k)) ||
                GamePad1 != null && GamePad1.Any(b => inputState.GamePadState1.IsButtonDown(b)) ||
                GamePad2 != null && GamePad2.Any(b => inputState.GamePadState2.IsButtonDown(b)) ||
                GamePad3 != null && GamePad3.Any(b => inputState.GamePadState3.IsButtonDown(b)) ||
                GamePad4 != null && GamePad4.Any(b => inputState.GamePadState4.IsButtonDown(b)) ||
                Mouse != null && Mouse.Any(m => inputState.MouseState.IsButtonDown(m)))
            {
                return true;
            }

            return false;
        }
    }
}
