/*
 * Fills a chunk with nether terrain column by column, taking each column's floor and ceiling from
 * the biome height at that spot. Each block then passes through ordered rules, and each later rule
 * overrides the earlier ones: bloodstone outside the band, bloodstone veins, air caves, lava in
 * low air, then a rare spawn marker in the air that remains.
 */
using System;
using System.Linq;

using Torlelix;
using Torlelix.Data.Managers;
using Torlelix.Data.Storage;
using Torlelix.Data.Storage.Containers;
using Torlelix.Data.Storage.Structures;

using Bratevan;

using UnityEngine;

public static class NetherTerrain
{
    /// <summary>
    /// Created without a seed, so the rare spawn markers do not follow the world's generation seed.
    /// </summary>
    static System.Random rng = new System.Random();

    public static void FillChunk(ChunkData chunk)
    {
        //---- z x

        for (int x = 0; x < ChunkData.CHUNK_SIZE; x++)
        {
            int wx = chunk.position.x + x;

            for (int z = 0; z < ChunkData.CHUNK_SIZE; z++)
            {
                //-- area

                int wz = chunk.position.z + z;

                //-- stream the heightmap

                int floor = GetHeight(wx, wz) - 188;
                // Floor and ceiling are offsets of the same height and leave a 64-block band
                // between them: a height of 200 gives floor 12 and ceiling 76.
                int ceiling = GetHeight(wx, wz) - 124;

                //---- y

                for (int y = 0; y < ChunkData.CHUNK_SIZE; y++)
                {
                    //-- y

                    int wy = chunk.position.y + y;

                    //-- fill border

                    if (wy < floor || wy > ceiling)
                        chunk[x, y, z] = BlockId.Bloodstone;

                    //-- perlin veins

                    if (SimplexNoise.Noise.Generate(wz * 0.024f, wy * 0.03f, wx * 0.024f) > 0.32f &&
                       SimplexNoise.Noise.Generate(wz * (0.024f * 2), wy * (0.03f * 2), wx * (0.024f * 2)) > 0.32f)
                        chunk[x, y, z] = BlockId.Bloodstone;

                    //-- perlin caves

                    if (SimplexNoise.Noise.Generate(wx * 0.024f, wy * 0.03f, wz * 0.024f) > 0.32f &&
                       SimplexNoise.Noise.Generate(wx * (0.024f * 2), wy * (0.03f * 2), wz * (0.024f * 2)) > 0.32f)
                        chunk[x, y, z] = BlockId.Air;

                    //-- fill floor

                    if (wy <= -120 && chunk[x,y,z] == BlockId.Air)
                        chunk[x, y, z] = BlockId.Lava;

                    //-- rare scattered blocks

                    if (chunk[x, y, z] == BlockId.Air && rng.Next(0, 16384) == 0)
                        chunk[x, y, z] = BlockId.HostileEntitySpawn_HellZombie;
                }
            }
        }
    }

    /// <summary>
    /// Shifts both coordinates by the seed, then multiplies the sample by the biome count and
    /// truncates it to get the biome id. A sample of 0.6 with 5 biomes picks id 3, and an id no
    /// biome holds falls back to a base biome of height 0.
    /// </summary>
    private static int GetHeight(int wx, int wz)
    {
        //-- shift

        wx += Config.Runtime.Values.GenerationSeed;
        wz += Config.Runtime.Values.GenerationSeed;

        //-- area

        return BiomeIndex.Get((ushort)(BiomeGd.BiomeFleck.Get(wx, wz, ScaleGet(wx, wz)) * BiomeIndex.biomeData.Count)).GetHeight(wx, wz);
    }

    private static float ScaleGet(int x, int z)
    {
        //-- pick area

        float area = BiomeGd.BiomeFleck.Get(x, z, 1) * 2;

        // Only a sample of exactly 0.5 (0.5 × 2 == 1) selects scale 2; every other value gives 1.
        if (area == 1)
            return 2;

        return 1;
    }
}
