/*
 * Advances PhysicsObjects and Links one frame per Update: objects are integrated first, so that
 * the link corrections that follow, which change only Position, show up as velocity at the next
 * integration. The pairs that collided are kept from one Update to the next so that each collision
 * space can tell a new contact from a lasting one.
 */
using System.Collections.Generic;
using System.Linq;
using Bismuth.Framework.Physics.Collision;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Physics
{
    public class PhysicsSimulator
    {
        private readonly List<PhysicsObject> _objects = new List<PhysicsObject>();
        private readonly List<Link> _links = new List<Link>();
        /// <summary>
        /// Pairs that collided in the previous Update, stored in the order they were tested;
        /// lookups try both orders, so (a, b) and (b, a) count as one pair.
        /// </summary>
        private HashSet<(PhysicsObject, PhysicsObject)> _touching = new HashSet<(PhysicsObject, PhysicsObject)>();

        public PhysicsSimulator(Vector2 gravity)
        {
            Gravity = gravity;
        }

        public Vector2 Gravity { get; set; }
        /// <summary>
        /// Each pass relaxes the links in the order they were added, so a later link can undo part
        /// of an earlier one's correction; more passes bring a chain closer to its lengths, and 0
        /// or less skips links altogether.
        /// </summary>
        public int LinkIterations { get; set; } = 1;

        public void Add(PhysicsObject physicsObject)
        {
            // No duplicate check: an object added twice is stepped twice in each Update.
            _objects.Add(physicsObject);
        }

        public void Add(Link link)
        {
            _links.Add(link);
        }

        public void Add(Chain chain)
        {
            _objects.AddRange(chain.Objects);
            _links.AddRange(chain.Links);
        }

        public void Remove(Link link)
        {
            _links.Remove(link);
        }

        public void Remove(Chain chain)
        {
            // Removes every occurrence of the chain's own objects and links; a separately added
            // Link that joins a chain object stays.
            _objects.RemoveAll(chain.Objects.Contains);
            _links.RemoveAll(chain.Links.Contains);
        }

        /// <summary>
        /// Moves the enabled objects, relaxes the enabled links, then tests each enabled object against the members
        /// of its collision spaces. A pair is handled once a step, with whichever of the two is tested first as A.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Each object stores this duration, so its Velocity divides its last movement by the
            // step that produced it.
            var seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (PhysicsObject physicsObject in _objects.Where(o => o.IsEnabled))
            {
                physicsObject.Step(Gravity, seconds);
            }

            for (int i = 0; i < LinkIterations; i++)
            {
                foreach (Link link in _links.Where(l => l.IsEnabled))
                {
                    link.Relax();
                }
            }

            // Built afresh each Update, so a pair that stops colliding drops out of the touching
            // set when it replaces _touching.
            var touching = new HashSet<(PhysicsObject, PhysicsObject)>();
            foreach (PhysicsObject a in _objects.Where(o => o.IsEnabled))
            {
                foreach (CollisionSpace space in a.CollisionSpaces)
                {
                    // Leaves out the object itself, disabled objects, and pairs that already
                    // collided this Update from either side; a pair that did not collide is not
                    // recorded and can be tested again from the other object or another space.
                    foreach (PhysicsObject b in space.Members.Where(m => m != a && m.IsEnabled && !touching.Contains((m, a)) && !touching.Contains((a, m))))
                    {
                        // The third argument is true when the pair collided in the previous
                        // Update, in either order.
                        if (space.Collide(a, b, _touching.Contains((a, b)) || _touching.Contains((b, a))))
                        {
                            touching.Add((a, b));
                        }
                    }
                }
            }
            _touching = touching;
        }
    }
}
