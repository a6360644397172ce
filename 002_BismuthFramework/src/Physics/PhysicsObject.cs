using System.Collections.Generic;
using Bismuth.Framework.Physics.Collision;
using Bismuth.Framework.Physics.Shapes;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Physics
{
    /// <summary>
    /// A body moved by position-based (Verlet) integration, so its velocity is the last step's movement. Positions
    /// are in pixels and velocities in pixels per second.
    /// </summary>
    public class PhysicsObject
    {
        private Vector2 _force;
        private float _step = 1 / 60f;

        public Vector2 Position;
        public Vector2 PreviousPosition;

        public float Rotation { get; set; }
        public float RotationVelocity { get; set; }
        public float Mass { get; set; } = 1;
        public float MomentOfInertia { get; private set; }
        public Shape Shape { get; set; }
        public bool IsEnabled { get; set; } = true;
        public List<CollisionSpace> CollisionSpaces { get; } = new List<CollisionSpace>();

        /// <summary>
        /// Setting it moves PreviousPosition, so that the next step carries the new velocity.
        /// </summary>
        public Vector2 Velocity
        {
            get { return (Position - PreviousPosition) / _step; }
            set { PreviousPosition = Position - value * _step; }
        }

        /// <summary>
        /// A disabled object is not moved by links or collisions either, so it anchors what is linked to it.
        /// </summary>
        internal float InverseMass
        {
            get { return IsEnabled ? 1 / Mass : 0; }
        }

        public void ComputeMomentOfInertia()
        {
            MomentOfInertia = Shape.GetMomentOfInertia(Mass);
        }

        /// <summary>
        /// The force acts on the next step only.
        /// </summary>
        public void ApplyForce(Vector2 force)
        {
            _force += force;
        }

        /// <summary>
        /// Gravity, and force per unit of mass, are in pixels per frame squared, a frame being 1/60 s.
        /// </summary>
        internal void Step(Vector2 gravity, float seconds)
        {
            float frames = seconds * 60;
            Vector2 position = Position;
            Position += position - PreviousPosition + (gravity + _force / Mass) * (frames * frames);
            PreviousPosition = position;
            Rotation += RotationVelocity * seconds;
            _force = Vector2.Zero;
            _step = seconds;
        }
    }
}
