using System;
using Torlelix.Data.Storage.Containers;
using UnityEngine;

public class LakeBiome : BiomeData
{
    private System.Random rng = new System.Random();

    /// <summary>
    /// Returns the biome name, unused
    /// </summary>
    public override string Name { get { return "Lake Biome"; } }

    /// <summary>
    /// Returns true if the biome mustn't be generated, unused
    /// </summary>
    public override bool Ignore { get { return false; } }

    /// <summary>
    /// Returns the terrain height at the specified coordinates.
    /// </summary>
    /// <param name="wx">The world x axis coordinate.</param>
    /// <param name="wz">The world z axis coordinate</param>
    /// <returns></returns>
    public override int GetHeight(int wx, int wz)
    {
        float hn = (SimplexNoise.Noise.Generate(wx * 0.082f, 0f, wz * 0.082f) + SimplexNoise.Noise.Generate(wx * 0.016f, 0f, wz * 0.016f)) * 1f;
        return Mathf.CeilToInt(hn + 60f);
    }

    /// <summary>
    /// Fills the chunk with blocks at the specified x and z coordinates.
    /// </summary>
    /// <param name="chunk">The chunk data to write to.</param>
    /// <param name="x">The chunk-relative x axis coordinate.</param>
    /// <param name="z">The chunk-relative z axis coordinate.</param>
    /// <param name="height">The terrain height at the specified coordinates.</param>
    public override void FillStack(ChunkData chunk, int x, int z, int height)
    {
        int wx = chunk.position.x + x;
        int wz = chunk.position.z + z;
        for (int y = 0; y < ChunkData.CHUNK_SIZE; y++)
        {
            int wy = chunk.position.y + y;
            if (wy >= -29)
            {
                if (SimplexNoise.Noise.Generate(wx * 0.024f, wy * 0.03f, wz * 0.024f) <= 0.32f || SimplexNoise.Noise.Generate(wx * 0.048f, wy * 0.06f, wz * 0.048f) <= 0.32f)
                {
                    if (wy < height - 3)
                    {
                        chunk[x,y,z] = TerrainFunctions.GenStoneLayer(wx, wy, wz);
                    }
                    else if (wy <= height)
                    {
                        chunk[x,y,z] = BlockId.Sand;
                    }
                    else if (wy <= 64)
                    {
                        chunk[x,y,z] = BlockId.Water;
                    }
                }
            }
            else
            {
                chunk[x,y,z] = TerrainFunctions.GenStoneLayer(wx, wy, wz);
            }
        }
        for (int y = 0; y < ChunkData.CHUNK_SIZE; y++)
        {
            int wy = chunk.position.y + y;
            if (wy <= 64 && wy >= 42 && chunk[x,y,z] == BlockId.Air)
            {
                chunk[x,y,z] = BlockId.Water;
            }
        }
    }
}
