/*
 * Moving spawner that, while active, accumulates elapsed milliseconds and spawns one particle per
 * SpawnRate milliseconds, carrying the remainder; e.g. a 16.7 ms frame with SpawnRate 5 spawns
 * three and keeps 1.7.
 */
using Bismuth.Framework.Physics;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Particles
{
    public class ParticleEmitter : PhysicsObject
    {
        private float _timer;

        public IParticleEffect ParticleEffect { get; set; }
        public bool IsActive { get; set; }
        public float SpawnRate { get; set; }

        public void Update(GameTime gameTime)
        {
            if (IsActive)
            {
                _timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                while (_timer > SpawnRate)
                {
                    _timer -= SpawnRate;
                    ParticleEffect.Spawn(this);
                }
            }
        }
    }
}
