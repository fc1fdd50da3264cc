/*
 * Pairs a block position with a block value, and is marked Serializable so BinaryFormatter can
 * write it. Equality and hashing cover all four fields, so cells at the same spot with different
 * values are unequal.
 */
using System;

namespace Torlelix.Data.Storage.Structures
{
    /// <summary>
    /// A block position in the world together with a value.
    /// </summary>
    [Serializable]
    public struct GridCell
    {
        public int x;
        public int y;
        public int z;
        public ushort value;

        /// <summary>
        /// Origin position with value 0.
        /// </summary>
        public static readonly GridCell Zero = new GridCell(0, 0, 0, 0);

        public GridCell(int x, int y, int z, ushort value)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.value = value;
        }

        /// <summary>
        /// Equals(object) also uses this comparison of coordinates and value.
        /// </summary>
        public static bool operator ==(GridCell a, GridCell b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z && a.value == b.value;
        }

        public static bool operator !=(GridCell a, GridCell b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is GridCell other && this == other;
        }

        /// <summary>
        /// Hashes the same four fields that == compares, so equal cells always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z, value);
        }
    }
}
