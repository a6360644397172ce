// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.Content): a texture is name.png, whose header gives its
// size; a font needs name.spritefont. Nothing else of a file is read.
using System;
using System.Buffers.Binary;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    public class ContentManager
    {
        /// <summary>
        /// Taken against the program's folder, not the working directory.
        /// </summary>
        public string RootDirectory { get; set; } = "";

        public T Load<T>(string assetName)
        {
            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName);
            if (typeof(T) == typeof(SpriteFont) && File.Exists(path + ".spritefont"))
            {
                return (T)(object)new SpriteFont();
            }
            if (typeof(T) == typeof(Texture2D) && File.Exists(path + ".png"))
            {
                var header = new byte[24];
                using (FileStream file = File.OpenRead(path + ".png"))
                {
                    file.ReadExactly(header);
                }
                return (T)(object)new Texture2D(assetName, BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)));
            }
            throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
        }
    }
}
