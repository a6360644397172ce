using System.Xml.Serialization;

namespace Bismuth.Framework
{
    /// <summary>
    /// A named entry of an XML content file. Loading gives the asset itself, unless a subclass builds something
    /// else from it.
    /// </summary>
    public class XmlAsset
    {
        [XmlAttribute]
        public string Name { get; set; }

        public virtual object Load(XmlContentManager contentManager)
        {
            return this;
        }
    }
}
