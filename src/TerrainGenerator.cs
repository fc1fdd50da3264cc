using System.Collections.Generic;

using Torlelix.Data.Storage.Containers;
using Torlelix.Data.Storage.Structures;
using Torlelix.ProceduralGeneration.Structures;

/// <summary>
/// Fills new chunks: the nether below the bedrock layer, above it one biome column at a time,
/// then the waiting tree and cactus cells of the chunk.
/// </summary>
public static class TerrainGenerator
{
    static readonly object sync = new object();
    static System.Random rng = new System.Random();

    public static void Generate(ChunkData chunk)
    {
        if (chunk.position.y < -32)
        {
            NetherTerrain.FillChunk(chunk);
        }
        else
        {
            for (int x = 0; x < ChunkData.CHUNK_SIZE; x++)
            {
                for (int z = 0; z < ChunkData.CHUNK_SIZE; z++)
                {
                    //-- shift and pick the biome as NetherTerrain does

                    int wx = chunk.position.x + x + Config.Runtime.Values.GenerationSeed;
                    int wz = chunk.position.z + z + Config.Runtime.Values.GenerationSeed;

                    BiomeData biome = BiomeIndex.Get((ushort)(BiomeGd.BiomeFleck.Get(wx, wz, ScaleGet(wx, wz)) * BiomeIndex.biomeData.Count));

                    biome.FillStack(chunk, x, z, biome.GetHeight(wx, wz));
                }
            }
        }

        //-- structure cells waiting for this chunk, later ones win

        List<GridCell> cells = StructureCache.Take(new ChunkLoc(chunk.position.x >> 5, chunk.position.y >> 5, chunk.position.z >> 5));

        foreach (GridCell cell in cells)
            chunk[cell.x & 31, cell.y & 31, cell.z & 31] = cell.value;
    }

    public static int RNG(int min, int max)
    {
        lock (sync)
        {
            return rng.Next(min, max);
        }
    }

    static float ScaleGet(int x, int z)
    {
        //-- same as NetherTerrain.ScaleGet

        float area = BiomeGd.BiomeFleck.Get(x, z, 1) * 2;

        if (area == 1)
            return 2;

        return 1;
    }
}
