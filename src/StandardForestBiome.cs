using System;
using System.Collections.Concurrent;
using Torlelix.Data.Storage.Containers;
using UnityEngine;

/// <summary>
/// The Standard Forest Biome
/// </summary>
public class StandardForestBiome : BiomeData
{
    private System.Random rng = new System.Random();

    /// <summary>
    /// Returns the biome name, unused
    /// </summary>
    public override string Name { get { return "Standard Forest Biome"; } }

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
        float hn = (SimplexNoise.Noise.Generate(wx * 0.082f, 0f, wz * 0.082f) + SimplexNoise.Noise.Generate(wx * 0.016f, 0f, wz * 0.016f)) * 6f;
        return Mathf.CeilToInt(hn + 70f);
    }

    /// <summary>
    /// Returns how big the tree scarcity is.
    /// </summary>
    public virtual int TreeScarcity { get { return 32; } }

    /// <summary>
    /// Returns how big the mob scarcity is.
    /// </summary>
    public virtual int MobScarcity { get { return 600; } }

    /// <summary>
    /// The height of the ocean/beach.
    /// Below this height, it is sand instead of grass.
    /// </summary>
    public virtual int BeachHeight { get { return 68; } }
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public virtual bool EnableCaves { get { return true; } }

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
                if (!EnableCaves || SimplexNoise.Noise.Generate(wx * 0.024f, wy * 0.03f, wz * 0.024f) <= 0.32f || SimplexNoise.Noise.Generate(wx * 0.048f, wy * 0.06f, wz * 0.048f) <= 0.32f)
                {
                    if (wy < height - 3)
                    {
                        chunk[x,y,z] = TerrainFunctions.GenStoneLayer(wx, wy, wz);
                    }
                    else if (wy < height)
                    {
                        chunk[x,y,z] = (height <= BeachHeight) ? BlockId.Sand : BlockId.Dirt;
                    }
                    else if (wy == height)
                    {
                        if (rng.Next(0, TreeScarcity) == 0 && height > BeachHeight)
                        {
                            Structures.Trees.OakTree(wx, wy, wz);
                            chunk[x,y,z] = BlockId.Dirt;
                        }
                        else
                        {
                            chunk[x,y,z] = (height <= BeachHeight) ? BlockId.Sand : BlockId.Grass;
                        }
                    }
                    else if (wy == height + 1 && wy > 64)
                    {
                        if (rng.Next(0, MobScarcity) == 0 && height > BeachHeight)
                        {
                            switch (rng.Next(0, 3))
                            {
                                case 0:
                                    chunk[x,y,z] = BlockId.PassiveEntitySpawn_Cow;
                                    break;
                                case 1:
                                    chunk[x,y,z] = BlockId.PassiveEntitySpawn_Pig;
                                    break;
                                case 2:
                                    chunk[x,y,z] = BlockId.PassiveEntitySpawn_Chicken;
                                    break;
                            }
                        }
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
        if (EnableCaves)
        {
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
}

/// <summary>
/// A forest biome that has no caves.
/// 
/// For convenience
/// </summary>
public class StandardForestBiome_NoCaves : StandardForestBiome
{
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return false; } }
}

/// <summary>
/// A hilly forest biome
/// </summary>
public class StandardForestBiome_Hilly : StandardForestBiome
{
    /// <summary>
    /// Returns the terrain height at the specified coordinates.
    /// </summary>
    /// <param name="wx">The world x axis coordinate.</param>
    /// <param name="wz">The world z axis coordinate</param>
    /// <returns></returns>
    public override int GetHeight(int wx, int wz)
    {
        float hn = (SimplexNoise.Noise.Generate(wx * 0.064f, 0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.021f, 0f, wz * 0.021f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.008f, 0f, wz * 0.008f)) * 8f;
        return Mathf.CeilToInt(hn + 70f);
    }

    /// <summary>
    /// Returns how big the tree scarcity is.
    /// </summary>
    public override int TreeScarcity { get { return 42; } }

    /// <summary>
    /// The height of the ocean/beach.
    /// Below this height, it is sand instead of grass.
    /// </summary>
    public override int BeachHeight { get { return 67; } }

    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return true; } }
}

/// <summary>
/// For convenience
/// </summary>
public class StandardForestBiome_Hilly_NoCaves : StandardForestBiome_Hilly
{
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return false; } }
}

/// <summary>
/// A mountainous forest biome
/// </summary>
public class StandardForestBiome_Mountain : StandardForestBiome
{
    /// <summary>
    /// Returns the terrain height at the specified coordinates.
    /// </summary>
    /// <param name="wx">The world x axis coordinate.</param>
    /// <param name="wz">The world z axis coordinate</param>
    /// <returns></returns>
    public override int GetHeight(int wx, int wz)
    {
        float hn = (SimplexNoise.Noise.Generate(wx * 0.064f, 0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0f, wz * 0.008f)) * 12f;
        return Mathf.CeilToInt(hn + 70f);
    }

    /// <summary>
    /// Returns how big the tree scarcity is.
    /// </summary>
    public override int TreeScarcity { get { return 42; } }

    /// <summary>
    /// The height of the ocean/beach.
    /// Below this height, it is sand instead of grass.
    /// </summary>
    public override int BeachHeight { get { return 67; } }

    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return true; } }
}
/// <summary>
/// For convenience
/// </summary>
public class StandardForestBiome_Mountain_NoCaves : StandardForestBiome_Mountain
{
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return false; } }
}

/// <summary>
/// An ocean-mountain (very tall hills and mountains gushing out of the ocean) biome
/// </summary>
public class StandardForestBiome_OceanMountain : StandardForestBiome
{
    /// <summary>
    /// Returns the terrain height at the specified coordinates.
    /// </summary>
    /// <param name="wx">The world x axis coordinate.</param>
    /// <param name="wz">The world z axis coordinate</param>
    /// <returns></returns>
    public override int GetHeight(int wx, int wz)
    {
        float hn = (SimplexNoise.Noise.Generate(wx * 0.064f, 0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0f, wz * 0.008f)) * 12f;
        return Mathf.CeilToInt(hn + 60f);
    }

    /// <summary>
    /// Returns how big the tree scarcity is.
    /// </summary>
    public override int TreeScarcity { get { return 42; } }

    /// <summary>
    /// The height of the ocean/beach.
    /// Below this height, it is sand instead of grass.
    /// </summary>
    public override int BeachHeight { get { return 68; } }

    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return true; } }
}

/// <summary>
/// For convenience
/// </summary>
public class StandardForestBiome_OceanMountain_NoCaves : StandardForestBiome_OceanMountain
{
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return false; } }
}
