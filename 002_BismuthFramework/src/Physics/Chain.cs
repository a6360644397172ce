using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Physics
{
    /// <summary>
    /// New objects hung one after another from a start object, evenly spaced toward an end point and stopping one
    /// link short of it, where the caller links what hangs from the chain to Last.
    /// </summary>
    public class Chain
    {
        public Chain(PhysicsObject start, Vector2 end, int count)
        {
            PhysicsObject previous = start;
            for (int i = 1; i <= count; i++)
            {
                var next = new PhysicsObject();
                next.Position = next.PreviousPosition = start.Position + (end - start.Position) * i / (count + 1);
                Links.Add(new Link(previous, next));
                Objects.Add(next);
                previous = next;
            }
        }

        public List<PhysicsObject> Objects { get; } = new List<PhysicsObject>();
        public List<Link> Links { get; } = new List<Link>();

        public PhysicsObject Last
        {
            get { return Objects[Objects.Count - 1]; }
        }
    }
}
