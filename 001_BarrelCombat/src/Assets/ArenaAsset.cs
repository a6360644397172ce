using System.Collections.Generic;
using System.Xml.Serialization;
using BarrelCombat.GameObjects;
using Bismuth.Framework;
using Bismuth.Framework.Physics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BarrelCombat.Assets
{
    /// <summary>
    /// The arena as Arena.xml describes it; the textures are asset names.
    /// </summary>
    public class ArenaAsset : XmlAsset
    {
        [XmlAttribute]
        public string BarrelTexture { get; set; }

        [XmlAttribute]
        public string ChainTexture { get; set; }

        [XmlElement("Barrel")]
        public List<BarrelAsset> Barrels { get; set; }

        public override object Load(XmlContentManager contentManager)
        {
            var arena = new Arena { ChainTexture = contentManager.Load<Texture2D>(ChainTexture) };
            Texture2D barrelTexture = contentManager.Load<Texture2D>(BarrelTexture);
            foreach (BarrelAsset asset in Barrels)
            {
                // A disabled object is never moved, so it anchors the chain.
                var anchor = new PhysicsObject { Position = new Vector2(asset.X, asset.Y), IsEnabled = false };
                var barrel = new Barrel(anchor.Position + new Vector2(0, asset.Length)) { Texture = barrelTexture };
                var chain = new Chain(anchor, barrel.Position, asset.Links);
                barrel.BarrelToChain = new Link(chain.Last, barrel);
                arena.Chains.Add(chain);
                arena.Barrels.Add(barrel);
            }
            return arena;
        }
    }

    /// <summary>
    /// A barrel that hangs Length pixels below its anchor at (X, Y), on a chain of Links links.
    /// </summary>
    public class BarrelAsset
    {
        [XmlAttribute]
        public float X { get; set; }

        [XmlAttribute]
        public float Y { get; set; }

        [XmlAttribute]
        public float Length { get; set; }

        [XmlAttribute]
        public int Links { get; set; }
    }
}
