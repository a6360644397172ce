/*
 * Carry the two objects of an overlapping pair to a collision space's events. CollidingEventArgs
 * adds no data; it only gives the per-step event its own type.
 */
using System;

namespace Bismuth.Framework.Physics.Collision
{
    public class CollisionEventArgs : EventArgs
    {
        public CollisionEventArgs(PhysicsObject a, PhysicsObject b)
        {
            A = a;
            B = b;
        }

        public PhysicsObject A { get; private set; }
        public PhysicsObject B { get; private set; }
    }

    public class CollidingEventArgs : CollisionEventArgs
    {
        public CollidingEventArgs(PhysicsObject a, PhysicsObject b) : base(a, b)
        {
        }
    }
}
