using Bismuth.Framework.Physics;
using Bismuth.Framework.Physics.Shapes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BarrelCombat.GameObjects
{
    /// <summary>
    /// A 20-mass circle of radius 40 that hangs on a chain through BarrelToChain.
    /// </summary>
    public class Barrel : PhysicsObject
    {
        public Barrel(Vector2 position)
        {
            Position = PreviousPosition = position;
            Mass = 20;
            Shape = new CircleShape(40);
            ComputeMomentOfInertia();
        }

        public Texture2D Texture { get; set; }
        public int HealthPoints { get; set; }
        public Link BarrelToChain { get; set; }

        /// <summary>
        /// At zero health or below the barrel is gone and its chain hangs free.
        /// </summary>
        public void TakeDamage(int damage)
        {
            HealthPoints -= damage;
            if (HealthPoints <= 0)
            {
                IsEnabled = false;
                BarrelToChain.IsEnabled = false;
            }
        }
    }
}
