/*
 * Wraps a ContentManager, passing plain asset names straight to it and loading named objects from
 * XML files under its root directory. Each XML file is read once through XmlSerializerHelper,
 * given the asset types, and then cached by path for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;

namespace Bismuth.Framework
{
    public class XmlContentManager
    {
        private ContentManager _content;
        private Type[] _assetTypes;

        public ContentManager Content
        {
            get { return _content; }
        }

        private Dictionary<string, XmlContent> _contentDictionary = new Dictionary<string, XmlContent>();

        public XmlContentManager(ContentManager content, params Type[] assetTypes)
        {
            _content = content;
            _assetTypes = assetTypes;
        }

        /// <summary>
        /// Loads an asset that has been processed by the Content Pipeline.
        /// </summary>
        public T Load<T>(string assetName)
        {
            return _content.Load<T>(assetName);
        }

        /// <summary>
        /// Loads an object.
        /// </summary>
        public T Load<T>(string fileName, string assetName) where T : new()
        {
            // The cache key also names the file to read, e.g. Content/Level1.xml for root Content
            // and file Level1.
            var path = _content.RootDirectory + "/" + fileName + ".xml";

            XmlContent content = null;

            if (_contentDictionary.ContainsKey(path))
            {
                content = _contentDictionary[path];
            }
            else
            {
                Console.WriteLine("Loading content file: {0}", path);
                content = XmlSerializerHelper.Load<XmlContent>(path, _assetTypes);
                _contentDictionary.Add(path, content);
            }

            // The name index is rebuilt on each call; duplicate names throw ArgumentException and
            // an unknown assetName throws KeyNotFoundException.
            var dictionary = content.ToDictionary(c => c.Name);

            return (T)dictionary[assetName].Load(this);
        }
    }
}
