/*
 * List of XmlAsset entries that serializes with the XML type name Content.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;

namespace Bismuth.Framework
{
    [XmlType("Content")]
    public class XmlContent : List<XmlAsset>
    {
    }
}
