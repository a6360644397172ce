/*
 * Keeps two static input snapshots that every instance and every ActionInput share, refreshes them
 * once per Update call, and loads or saves input mappings as XML files. Update must run each frame
 * before actions are queried, or IsPressedOnce compares stale snapshots.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Bismuth.Framework.Input
{
    public class InputManager
    {
        private static InputState _state;
        private static InputState _previousState;

        public static InputState GetState()
        {
            return _state;
        }

        public static InputState GetPreviousState()
        {
            return _previousState;
        }

        public virtual void Update(GameTime gameTime)
        {
            // The old snapshot is stored before the devices are read, so afterwards
            // GetPreviousState holds last frame's readings and GetState holds this frame's.
            _previousState = _state;
            _state.KeyboardState = Keyboard.GetState();
            _state.MouseState = Mouse.GetState();
            _state.GamePadState1 = GamePad.GetState(PlayerIndex.One);
            _state.GamePadState2 = GamePad.GetState(PlayerIndex.Two);
            _state.GamePadState3 = GamePad.GetState(PlayerIndex.Three);
            _state.GamePadState4 = GamePad.GetState(PlayerIndex.Four);
        }

        public T Load<T>(string filename) where T : IInputMapping, new()
        {
            T result;
            // OpenOrCreate creates an empty file when none exists, and an empty file yields a
            // default-constructed mapping instead of a deserialization error.
            var file = new FileStream(filename, FileMode.OpenOrCreate);

            try
            {
                if (file.Length == 0)
                {
                    result = new T();
                }
                else
                {
                    var serializer = new XmlSerializer(typeof(T));
                    result = (T)serializer.Deserialize(XmlReader.Create(file));
                }
            }
            finally
            {
                file.Close();
            }

            return result;
        }

        public void Save(IInputMapping inputMapping, string filename)
        {
            // FileMode.Create replaces any existing file, so the whole mapping is rewritten.
            var file = new FileStream(filename, FileMode.Create);
            var serializer = new XmlSerializer(inputMapping.GetType());
            serializer.Serialize(file, inputMapping);
            file.Flush();
            file.Close();
        }
    }
}
