/*
 * A value key for chunk positions. Equality compares all three coordinates and the hash combines
 * the same three, so two ChunkLocs built from equal numbers find the same dictionary entry.
 */
using System;

namespace Torlelix.Data.Storage.Structures
{
    /// <summary>
    /// Location of a chunk, counted in chunks: chunk (1, 0, 0) covers the world x 32..63.
    /// </summary>
    public struct ChunkLoc : IEquatable<ChunkLoc>
    {
        public int X;
        public int Y;
        public int Z;

        public ChunkLoc(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Through IEquatable, Dictionary lookups on ChunkLoc compare without boxing.
        /// </summary>
        public bool Equals(ChunkLoc other)
        {
            return X == other.X && Y == other.Y && Z == other.Z;
        }

        public override bool Equals(object obj)
        {
            // Null or any other type gives false.
            return obj is ChunkLoc other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Z);
        }
    }
}
