/*
 * Moves particles in straight lines at constant velocity, ages them every frame and hands each
 * back to Pool once it reaches Life. Drawing fades a particle's alpha linearly with its age. Pool
 * must be set before any Spawn or Update. Subclasses reuse the protected Spawn and override the
 * per-particle Draw. _particles holds only live particles, those taken from the pool and not yet
 * released.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Particles
{
    /// <summary>
    /// Particles leave the emitter at a random speed up to Speed (pixels per second) in a random direction, and fade
    /// out over Life seconds. A spawn is skipped while the pool has no free particle.
    /// </summary>
    public class BasicParticleEffect : IParticleEffect
    {
        /// <summary>
        /// The generator is static, so every effect draws from one shared random sequence.
        /// </summary>
        private static Random _random = new Random();
        private readonly List<Particle> _particles = new List<Particle>();

        public Pool<Particle> Pool { get; set; }
        public Texture2D Texture { get; set; }
        public float Life { get; set; } = 1;
        public float Speed { get; set; }

        public void Spawn(ParticleEmitter emitter)
        {
            double angle = _random.NextDouble() * MathHelper.TwoPi;
            // Speed is scaled by a uniform random factor in [0, 1), so with Speed 60 a particle
            // leaves at just under 60 px/s at most.
            Spawn(emitter.Position, new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * (Speed * (float)_random.NextDouble()));
        }

        protected Particle Spawn(Vector2 position, Vector2 velocity)
        {
            // A null from Pool.Get means the pool is empty. Nothing is added, and the null goes
            // back to the caller.
            Particle particle = Pool.Get();
            if (particle != null)
            {
                particle.Position = position;
                particle.Velocity = velocity;
                particle.Age = 0;
                _particles.Add(particle);
            }
            return particle;
        }

        public void Update(GameTime gameTime)
        {
            var seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Walking the list backward lets RemoveAt drop the current particle without skipping
            // the next one.
            for (int i = _particles.Count - 1; i >= 0; i--)
            {
                Particle particle = _particles[i];
                particle.Age += seconds;
                particle.Position += particle.Velocity * seconds;
                // With Life 1 at 60 frames per second a particle lasts about 60 frames. It is
                // released on the update where its age reaches Life, so it is never drawn at zero
                // alpha.
                if (particle.Age >= Life)
                {
                    _particles.RemoveAt(i);
                    Pool.Release(particle);
                }
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (Particle particle in _particles)
            {
                // Alpha falls from 1 at birth toward 0 at Life, so halfway through its life a
                // particle draws at half opacity.
                Draw(spriteBatch, particle, new Color(Color.White, 1 - particle.Age / Life));
            }
        }

        protected virtual void Draw(SpriteBatch spriteBatch, Particle particle, Color color)
        {
            // The texture is centred on the particle, with no rotation or scaling.
            var origin = new Vector2(Texture.Width, Texture.Height) * 0.5f;
            spriteBatch.Draw(Texture, particle.Position, null, color, 0, origin, 1, SpriteEffects.None, 0);
        }
    }
}
