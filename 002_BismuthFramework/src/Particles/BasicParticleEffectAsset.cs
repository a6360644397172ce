using System.Xml.Serialization;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Particles
{
    /// <summary>
    /// The settings of a BasicParticleEffect; Texture is the texture's asset name.
    /// </summary>
    public class BasicParticleEffectAsset : XmlAsset
    {
        [XmlAttribute]
        public string Texture { get; set; }

        [XmlAttribute]
        public float Life { get; set; }

        [XmlAttribute]
        public float Speed { get; set; }

        public override object Load(XmlContentManager contentManager)
        {
            return new BasicParticleEffect { Texture = contentManager.Load<Texture2D>(Texture), Life = Life, Speed = Speed };
        }
    }
}
