using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Particles
{
    /// <summary>
    /// Shows values, such as points won, as text that rises from where they were won and fades out.
    /// </summary>
    public class PointParticleEffect : BasicParticleEffect
    {
        public PointParticleEffect()
        {
            Pool = new Pool<Particle>(100);
            Speed = 60;
        }

        public SpriteFont Font { get; set; }

        public void Spawn(Vector2 position, int value)
        {
            Particle particle = Spawn(position, new Vector2(0, -Speed));
            if (particle != null)
            {
                particle.Value = value;
            }
        }

        protected override void Draw(SpriteBatch spriteBatch, Particle particle, Color color)
        {
            spriteBatch.DrawString(Font, particle.Value.ToString(), particle.Position, color);
        }
    }
}
