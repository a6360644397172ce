/*
 * A circular Shape whose radius sets its moment of inertia.
 */
namespace Bismuth.Framework.Physics.Shapes
{
    public class CircleShape : Shape
    {
        public CircleShape(float radius)
        {
            Radius = radius;
        }

        public float Radius { get; set; }

        /// <summary>
        /// That of a solid disc.
        /// </summary>
        public override float GetMomentOfInertia(float mass)
        {
            // Mass 2 with radius 10 gives 0.5 × 2 × 100 = 100.
            return 0.5f * mass * Radius * Radius;
        }
    }
}
