/*
 * An axis-aligned box given by its minimum and maximum corners, with an overlap test and a
 * constructor that wraps a circle.
 */
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Mathematics
{
    public struct BoundingBox2
    {
        public Vector2 Min;
        public Vector2 Max;

        public BoundingBox2(Vector2 min, Vector2 max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Strict, as BoundingCircle is: boxes that only share an edge do not intersect.
        /// </summary>
        public bool Intersects(BoundingBox2 value)
        {
            return Min.X < value.Max.X && value.Min.X < Max.X && Min.Y < value.Max.Y && value.Min.Y < Max.Y;
        }

        /// <summary>
        /// The box is the circle's bounding square. For example, centre (50, 50) with radius 20
        /// gives corners (30, 30) and (70, 70).
        /// </summary>
        public static BoundingBox2 CreateFromCircle(BoundingCircle circle)
        {
            var extent = new Vector2(circle.Radius, circle.Radius);
            return new BoundingBox2(circle.Center - extent, circle.Center + extent);
        }
    }
}
