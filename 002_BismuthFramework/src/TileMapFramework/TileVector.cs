/*
 * Integer tile coordinates with arithmetic, equality and hashing, plus static helpers that convert
 * between world positions in pixels and tile indices. Conversions taking a RoundMode go through
 * RoundToTile, which floors the quotient and can move a position lying on an exact tile boundary
 * into the previous tile; those without a mode truncate toward zero. ToVector gives a tile's
 * corner and ToVectorCenter its middle.
 */
using System;
using Microsoft.Xna.Framework;
using Bismuth.Framework.Design;
using System.ComponentModel;

namespace Bismuth.Framework.TileMapFramework
{
    /// <summary>
    /// Tile coordinates.
    /// </summary>
    [TypeConverter(typeof(TileVectorConverter))]
    public struct TileVector : IEquatable<TileVector>
    {
        public int X;
        public int Y;

        public TileVector(int x, int y)
        {
            X = x;
            Y = y;
        }

        public TileVector(int value)
        {
            X = value;
            Y = value;
        }

        public static TileVector Zero
        {
            get { return new TileVector(0); }
        }

        public static TileVector operator +(TileVector value1, TileVector value2)
        {
            return new TileVector(value1.X + value2.X, value1.Y + value2.Y);
        }

        public static TileVector operator -(TileVector value1, TileVector value2)
        {
            return new TileVector(value1.X - value2.X, value1.Y - value2.Y);
        }

        /// <summary>
        /// Component-wise comparison, matching both Equals overloads.
        /// </summary>
        public static bool operator ==(TileVector value1, TileVector value2)
        {
            return value1.X == value2.X && value1.Y == value2.Y;
        }

        public static bool operator !=(TileVector value1, TileVector value2)
        {
            return value1.X != value2.X || value1.Y != value2.Y;
        }

        /// <summary>
        /// Length of the vector.
        /// </summary>
        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y);
        }

        /// <summary>
        /// Squared length of the vector.
        /// </summary>
        public float LengthSquared()
        {
            return X * X + Y * Y;
        }

        /// <summary>
        /// Floors value/tileSize to a tile index. A non-integer negative quotient is truncated
        /// toward zero and then lowered by one, so -10 with tile 32 gives -1. When value lies
        /// exactly on a boundary and mode is RoundMode's default value, the previous tile is
        /// chosen: 64 with tile 32 gives 1, while any other mode gives 2.
        /// </summary>
        public static int RoundToTile(float value, int tileSize, RoundMode mode)
        {
            float v = value / tileSize;
            int tile = (int)v;

            if (v == tile)
            {
                if (mode == default(RoundMode))
                {
                    tile = tile - 1;
                }
            }
            else
            {
                if (value < 0)
                {
                    tile = tile - 1;
                }
            }

            return tile;
        }

        /// <summary>
        /// Snaps value to a multiple of tileSize. Ceiling rounds up by negating, flooring and
        /// negating back, and any other mode floors. E.g. 40 with tile 32 gives 64 for Ceiling and
        /// 32 otherwise, and -40 floors to -64.
        /// </summary>
        public static float Round(float value, int tileSize, RoundMode mode)
        {
            if (mode == RoundMode.Ceiling)
            {
                value = -value;
            }

            if (value < 0)
            {
                float v = value / tileSize;
                int l = (int)v;

                // Truncation moved a negative quotient up, so stepping down one gives the floor;
                // exact multiples are left alone.
                if (v != l)
                {
                    l--;
                }

                value = l * tileSize;
            }
            else
            {
                int i = (int)(value / tileSize);
                value = i * tileSize;
            }

            if (mode == RoundMode.Ceiling)
            {
                value = -value;
            }

            return value;
        }

        /// <summary>
        /// Plain integer casts truncate toward zero, so -10 with tile 32 maps to tile 0, not the -1
        /// that the RoundMode overloads give.
        /// </summary>
        public static TileVector FromVector(Vector2 vector, int tileSize)
        {
            return new TileVector((int)(vector.X / tileSize), (int)(vector.Y / tileSize));
        }

        public static TileVector FromVector(Vector2 vector, int tileSize, RoundMode mode)
        {
            return new TileVector(RoundToTile(vector.X, tileSize, mode), RoundToTile(vector.Y, tileSize, mode));
        }

        public static TileVector FromVector(Vector2 vector, int tileSize, RoundMode modeX, RoundMode modeY)
        {
            return new TileVector(RoundToTile(vector.X, tileSize, modeX), RoundToTile(vector.Y, tileSize, modeY));
        }

        public static TileVector FromVector(Vector2 vector, TileVector tileSize)
        {
            return new TileVector((int)(vector.X / tileSize.X), (int)(vector.Y / tileSize.Y));
        }

        public static TileVector FromVector(Vector2 vector, TileVector tileSize, RoundMode mode)
        {
            return new TileVector(RoundToTile(vector.X, tileSize.X, mode), RoundToTile(vector.Y, tileSize.Y, mode));
        }

        public static TileVector FromVector(Vector2 vector, TileVector tileSize, RoundMode modeX, RoundMode modeY)
        {
            return new TileVector(RoundToTile(vector.X, tileSize.X, modeX), RoundToTile(vector.Y, tileSize.Y, modeY));
        }

        public static Vector2 ToVector(TileVector cell, int tileSize)
        {
            return new Vector2(cell.X * tileSize, cell.Y * tileSize);
        }

        public static Vector2 ToVector(TileVector cell, TileVector tileSize)
        {
            return new Vector2(cell.X * tileSize.X, cell.Y * tileSize.Y);
        }

        /// <summary>
        /// Adds half a tile to the corner; e.g. cell (2,3) with tile 32 gives (80,112).
        /// </summary>
        public static Vector2 ToVectorCenter(TileVector cell, int tileSize)
        {
            return new Vector2(cell.X * tileSize + 0.5f * tileSize, cell.Y * tileSize + 0.5f * tileSize);
        }

        public static Vector2 ToVectorCenter(TileVector cell, TileVector tileSize)
        {
            return new Vector2(cell.X * tileSize.X + 0.5f * tileSize.X, cell.Y * tileSize.Y + 0.5f * tileSize.Y);
        }

        public override string ToString()
        {
            return "{" + X + "," + Y + "}";
        }

        #region IEquatable and others

        /// <summary>
        /// Boxed values of other types, and null, are never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TileVector))
            {
                return false;
            }

            var tileVector = (TileVector)obj;
            return X == tileVector.X && Y == tileVector.Y;
        }

        public bool Equals(TileVector other)
        {
            return X == other.X && Y == other.Y;
        }

        public override int GetHashCode()
        {
            // Equal vectors have equal components and therefore the same hash, as Equals requires.
            return X ^ Y;
        }

        #endregion

    }
}
