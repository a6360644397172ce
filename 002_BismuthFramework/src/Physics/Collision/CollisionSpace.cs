using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Physics.Collision
{
    /// <summary>
    /// Members that the simulator tests other objects against; the overlap test belongs to the subclass.
    /// </summary>
    public abstract class CollisionSpace
    {
        internal List<PhysicsObject> Members { get; } = new List<PhysicsObject>();

        /// <summary>
        /// Raised every step that a pair overlaps, before the two are pushed apart.
        /// </summary>
        public event EventHandler<CollidingEventArgs> Colliding;

        /// <summary>
        /// Raised on the step that a pair starts to overlap.
        /// </summary>
        public event EventHandler<CollisionEventArgs> Collision;

        public void Add(PhysicsObject physicsObject)
        {
            Members.Add(physicsObject);
        }

        /// <summary>
        /// Gives how far B is to move away from A for the two to stop overlapping.
        /// </summary>
        protected abstract bool Intersects(PhysicsObject a, PhysicsObject b, out Vector2 penetration);

        internal bool Collide(PhysicsObject a, PhysicsObject b, bool wasTouching)
        {
            if (!Intersects(a, b, out Vector2 penetration))
            {
                return false;
            }

            Colliding?.Invoke(this, new CollidingEventArgs(a, b));
            if (!wasTouching)
            {
                Collision?.Invoke(this, new CollisionEventArgs(a, b));
            }

            // Pushed apart by mass: the lighter object moves the further.
            float weight = a.InverseMass + b.InverseMass;
            a.Position -= penetration * (a.InverseMass / weight);
            b.Position += penetration * (b.InverseMass / weight);
            return true;
        }
    }
}
