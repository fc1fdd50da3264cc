using System;

namespace BiomeGd
{
    /// <summary>
    /// Splits the map into square patches of 128 * scale blocks and gives each patch a value in
    /// [0, 1), hashed from the patch and its size, so Get times the biome count picks one biome
    /// per patch.
    /// </summary>
    public static class BiomeFleck
    {
        public static float Get(int x, int z, float scale)
        {
            //-- patch of the position (floor division, so negative coordinates work)

            int size = Math.Max(1, (int)(128 * scale));
            int px = (int)Math.Floor((double)x / size);
            int pz = (int)Math.Floor((double)z / size);

            //-- hash

            uint h = (uint)px * 0x8DA6B343u ^ (uint)pz * 0xD8163841u ^ (uint)size * 0xCB1AB31Fu;
            h ^= h >> 16;
            h *= 0x7FEB352Du;
            h ^= h >> 15;
            h *= 0x846CA68Bu;
            h ^= h >> 16;

            //-- top 20 bits, so that Get times the biome count stays below the count

            return (h >> 12) / 1048576f;
        }
    }
}
