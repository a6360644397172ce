/*
 * Plain mutable particle data that is reused through a pool. Value holds the number that a text
 * effect shows.
 */
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Particles
{
    public class Particle
    {
        public Vector2 Position, Velocity;
        public float Age;
        public int Value;
    }
}
