using Torlelix.Data.Storage.Structures;

namespace Torlelix.ChunkLoading
{
    /// <summary>
    /// This is a sorted box which contains the chunk location, as well as its fetched values.
    /// </summary>
    public class FetchedChunk
    {
        /// <summary>
        /// Loc is the chunk's "chunkloc" which means the LOCATION of the CHUNK inside the DIMENSION as well as the DIMENSION that the CHUNK lies in.
        /// </summary>
        public ChunkLoc loc;

        /// <summary>
        /// Array containing the chunk's block type data.
        /// </summary>
        public ushort[] values;
    }
}
