using Torlelix.Data.Storage.Structures;

namespace Torlelix.Data.Storage.Containers
{
    /// <summary>
    /// The block values of one chunk of 32x32x32 blocks.
    /// </summary>
    public class ChunkData
    {
        public const int CHUNK_SIZE = 32;

        /// <summary>
        /// The chunk's world origin in blocks.
        /// </summary>
        public (int x, int y, int z) position;

        /// <summary>
        /// All values of the chunk, index = x + 32 * (y + 32 * z).
        /// </summary>
        public ushort[] values = new ushort[CHUNK_SIZE * CHUNK_SIZE * CHUNK_SIZE];

        public ChunkData(ChunkLoc loc)
        {
            position = (loc.X * CHUNK_SIZE, loc.Y * CHUNK_SIZE, loc.Z * CHUNK_SIZE);
        }

        /// <summary>
        /// Value at chunk-local coordinates (0..31).
        /// </summary>
        public ushort this[int x, int y, int z]
        {
            get { return values[x + CHUNK_SIZE * (y + CHUNK_SIZE * z)]; }
            set { values[x + CHUNK_SIZE * (y + CHUNK_SIZE * z)] = value; }
        }
    }
}
