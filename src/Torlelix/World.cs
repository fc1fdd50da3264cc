using Torlelix.Data.Managers;

namespace Torlelix
{
    /// <summary>
    /// Access to the world's block values; data[x, y, z] loads or generates the chunk if needed.
    /// </summary>
    public static class World
    {
        public static WorldData data = new WorldData();
    }

    public class WorldData
    {
        public ushort this[int x, int y, int z]
        {
            get { return ChunkManager.GetWorldValue(x, y, z, true); }
        }
    }
}
