using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Physics
{
    /// <summary>
    /// Keeps two objects at the distance they had when they were linked.
    /// </summary>
    public class Link
    {
        public Link(PhysicsObject a, PhysicsObject b)
        {
            A = a;
            B = b;
            Length = Vector2.Distance(a.Position, b.Position);
        }

        public PhysicsObject A { get; private set; }
        public PhysicsObject B { get; private set; }
        public float Length { get; private set; }
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Moves both ends toward the link's length, the lighter end the further.
        /// </summary>
        internal void Relax()
        {
            float weight = A.InverseMass + B.InverseMass;
            Vector2 delta = B.Position - A.Position;
            float distance = delta.Length();
            if (weight == 0 || distance == 0)
            {
                return;
            }

            Vector2 correction = delta * ((distance - Length) / (distance * weight));
            A.Position += correction * A.InverseMass;
            B.Position -= correction * B.InverseMass;
        }
    }
}
