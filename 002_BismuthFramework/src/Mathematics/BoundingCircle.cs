/*
 * Circle for collision tests against points, circles and axis-aligned boxes, comparing squared
 * distances so no square root is taken. The box tests check the nearest box corner when the centre
 * lies diagonally outside the box, and otherwise compare the box with a box built from the circle.
 */
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Mathematics
{
    public struct BoundingCircle
    {
        public Vector2 Center;
        public float Radius;

        public BoundingCircle(Vector2 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public bool Contains(Vector2 value)
        {
            // Strict comparison: a point exactly on the rim is outside.
            return (value - Center).LengthSquared() < Radius * Radius;
        }

        public bool Intersects(BoundingCircle value)
        {
            // E.g. radii 2 and 3 with centres 4 apart give 16 < 25, so the circles overlap.
            float d2 = Radius + value.Radius;
            return (value.Center - Center).LengthSquared() < d2 * d2;
        }

        /// <summary>
        /// Checks if the circle and the box is colliding.
        /// </summary>
        public bool Intersects(BoundingBox2 value)
        {
            // A centre beyond Min on both axes makes Min the nearest box point; e.g. centre
            // (-1,-1), radius 2 and Min (0,0) give 2 < 4, true.
            if (Center.X < value.Min.X && Center.Y < value.Min.Y)
            {
                return Contains(value.Min);
            }

            if (Center.X > value.Max.X && Center.Y < value.Min.Y)
            {
                return Contains(new Vector2(value.Max.X, value.Min.Y));
            }

            if (Center.X < value.Min.X && Center.Y > value.Max.Y)
            {
                return Contains(new Vector2(value.Min.X, value.Max.Y));
            }

            if (Center.X > value.Max.X && Center.Y > value.Max.Y)
            {
                return Contains(value.Max);
            }

            return value.Intersects(BoundingBox2.CreateFromCircle(this));
        }

        /// <summary>
        /// Checks if the circle and the box is colliding and outputs the corner it collided with.
        /// </summary>
        public bool Intersects(BoundingBox2 value, out Vector2? corner)
        {
            // The four corner regions exclude one another when Min is not greater than Max, so at
            // most one branch sets corner. It stays null when the centre is level with an edge or
            // inside the box, even on a hit.
            corner = null;

            if (Center.X < value.Min.X && Center.Y < value.Min.Y)
            {
                corner = value.Min;
            }

            if (Center.X > value.Max.X && Center.Y < value.Min.Y)
            {
                corner = new Vector2(value.Max.X, value.Min.Y);
            }

            if (Center.X < value.Min.X && Center.Y > value.Max.Y)
            {
                corner = new Vector2(value.Min.X, value.Max.Y);
            }

            if (Center.X > value.Max.X && Center.Y > value.Max.Y)
            {
                corner = value.Max;
            }

            if (corner != null)
            {
                return Contains((Vector2)corner);
            }

            return value.Intersects(BoundingBox2.CreateFromCircle(this));
        }
    }
}
