/*
 * Base for body shapes, which turn a mass into a moment of inertia.
 */
namespace Bismuth.Framework.Physics.Shapes
{
    public abstract class Shape
    {
        public abstract float GetMomentOfInertia(float mass);
    }
}
