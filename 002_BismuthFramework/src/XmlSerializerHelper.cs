using System;
using System.IO;
using System.Xml.Serialization;

namespace Bismuth.Framework
{
    public static class XmlSerializerHelper
    {
        /// <summary>
        /// A relative path is taken against the program's folder.
        /// </summary>
        public static T Load<T>(string path, Type[] extraTypes)
        {
            using (var file = File.OpenRead(Path.Combine(AppContext.BaseDirectory, path)))
            {
                return (T)new XmlSerializer(typeof(T), extraTypes).Deserialize(file);
            }
        }
    }
}
