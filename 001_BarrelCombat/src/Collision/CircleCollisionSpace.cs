using Bismuth.Framework.Mathematics;
using Bismuth.Framework.Physics;
using Bismuth.Framework.Physics.Collision;
using Bismuth.Framework.Physics.Shapes;
using Microsoft.Xna.Framework;

namespace BarrelCombat.Collision
{
    /// <summary>
    /// Tests the CircleShapes of two objects.
    /// </summary>
    public class CircleCollisionSpace : CollisionSpace
    {
        protected override bool Intersects(PhysicsObject a, PhysicsObject b, out Vector2 penetration)
        {
            var circleA = new BoundingCircle(a.Position, ((CircleShape)a.Shape).Radius);
            var circleB = new BoundingCircle(b.Position, ((CircleShape)b.Shape).Radius);
            Vector2 delta = b.Position - a.Position;
            float distance = delta.Length();
            float radii = circleA.Radius + circleB.Radius;
            // Objects on the same spot, such as two kids spawned together, are pushed apart vertically.
            penetration = distance > 0 ? delta * ((radii - distance) / distance) : new Vector2(0, radii);
            return circleA.Intersects(circleB);
        }
    }
}
