using System;
using System.Collections.Concurrent;
using Torlelix.Data.Storage.Containers;
using UnityEngine;

/// <summary>
/// Huge mountain biome
/// </summary>
public class HugeMountainBiome : BiomeData
{
    private System.Random rng = new System.Random();

    /// <summary>
    /// Returns the biome name, unused
    /// </summary>
    public override string Name { get { return "Huge Mountain Biome"; } }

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
        if (Mathf.RoundToInt(SimplexNoise.Noise.Generate(wx * 0.042f, 0f, wz * 0.039f) * 21f + 90f) > 96f)
        {
            float hn = SimplexNoise.Noise.Generate(wx * 0.0169f, 0f, wz * 0.0169f);
            if (hn < 0)
            {
                hn = Mathf.Abs(hn);
            }

            if (hn > 140)
            {
                float hn2 = SimplexNoise.Noise.Generate(wx * 0.42f, 0f, wz * 0.42f);
                if (hn2 < 0)
                {
                    hn2 = Mathf.Abs(hn);
                }
                return Mathf.RoundToInt(hn2 * 21f + 83f);
            }
            return Mathf.RoundToInt(hn * 24f + 90);
        }
        return Mathf.RoundToInt(SimplexNoise.Noise.Generate(wx * 0.042f, 0f, wz * 0.042f) * 16f + 80f);
    }

    /// <summary>
    /// Returns how big the flower scarcity is.
    /// </summary>
    public virtual int FlowerScarcity { get { return 200; } }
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
                if (!EnableCaves || SimplexNoise.Noise.Generate(wx * 0.024f, wy * 0.03f, wz * 0.024f) <= 0.32f || SimplexNoise.Noise.Generate(wx * 0.068f, wy * 0.08f, wz * 0.048f) <= 0.32f)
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
                        chunk[x,y,z] = (height <= BeachHeight) ? BlockId.Sand : BlockId.Grass;
                    }
                    else if (wy == height + 1 && wy > 64)
                    {
                        if (rng.Next(0, FlowerScarcity) == 0 && height > BeachHeight)
                        {
                            chunk[x,y,z] = rng.Next(0, 2) == 0 ? BlockId.Flower_Blue : BlockId.Flower_Yellow ;
                            
                        }
                        if (rng.Next(0, MobScarcity) == 0 && height > BeachHeight)
                        {
                            switch (rng.Next(0, 2))
                            {
                                case 0:
                                    chunk[x,y,z] = BlockId.PassiveEntitySpawn_Cow;
                                    break;
                                case 1:
                                    chunk[x,y,z] = BlockId.PassiveEntitySpawn_Pig;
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
/// A huge-mountain biome that has no caves.
/// 
/// For convenience
/// </summary>
public class HugeMountainBiome_NoCaves : HugeMountainBiome
{
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return false; } }
}
/// <summary>
/// A hilly huge-mountain biome
/// </summary>
public class HugeMountainBiome_Hilly : HugeMountainBiome
{
    /// <summary>
    /// Returns the terrain height at the specified coordinates.
    /// </summary>
    /// <param name="wx">The world x axis coordinate.</param>
    /// <param name="wz">The world z axis coordinate</param>
    /// <returns></returns>
    public override int GetHeight(int wx, int wz)
    {
        float hn = SimplexNoise.Noise.Generate(wx * 0.064f, 0f, wz * 0.064f) * 1.4f + SimplexNoise.Noise.Generate(wx * 0.021f, 0f, wz * 0.021f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.008f, 0f, wz * 0.008f);
        return Mathf.CeilToInt(hn * 24f + 70f);
    }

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
public class HugeMountainBiome_Hilly_NoCaves : HugeMountainBiome_Hilly
{
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return false; } }
}

/// <summary>
/// A mountainous huge-mountain biome
/// </summary>
public class HugeMountainBiome_Mountain : HugeMountainBiome
{
    /// <summary>
    /// Returns the terrain height at the specified coordinates.
    /// </summary>
    /// <param name="wx">The world x axis coordinate.</param>
    /// <param name="wz">The world z axis coordinate</param>
    /// <returns></returns>
    public override int GetHeight(int wx, int wz)
    {
        if (Mathf.RoundToInt(SimplexNoise.Noise.Generate(wx * 0.042f, 0f, wz * 0.039f) * 15f + 90f) > 79f)
        {
            float hn = SimplexNoise.Noise.Generate(wx * 0.01f, 0f, wz * 0.01f);
            if (hn < 0)
            {
                hn = Mathf.Abs(hn);
            }

            if (hn > 70)
            {
                float hn2 = SimplexNoise.Noise.Generate(wx * 0.42f, 0f, wz * 0.42f);
                if (hn2 < 0)
                {
                    hn2 = Mathf.Abs(hn);
                }
                return Mathf.RoundToInt(hn2 * 12f + 75f);
            }
            return Mathf.RoundToInt(hn * 23f + 90);
        }
        return Mathf.RoundToInt(SimplexNoise.Noise.Generate(wx * 0.042f, 0f, wz * 0.042f) * 24f + 80f);
    }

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
public class HugeMountainBiome_Mountain_NoCaves : HugeMountainBiome_Mountain
{
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return false; } }
}

/// <summary>
/// An ocean-mountain (very tall hills and mountains gushing out of the ocean) huge-mountain biome
/// </summary>
public class HugeMountainBiome_OceanMountain : HugeMountainBiome
{
    /// <summary>
    /// Returns the terrain height at the specified coordinates.
    /// </summary>
    /// <param name="wx">The world x axis coordinate.</param>
    /// <param name="wz">The world z axis coordinate</param>
    /// <returns></returns>
    public override int GetHeight(int wx, int wz)
    {
        if (Mathf.RoundToInt(SimplexNoise.Noise.Generate(wx * 0.042f, 0f, wz * 0.039f) * 14f + 76f) > 80f)
        {
            float hn = SimplexNoise.Noise.Generate(wx * 0.0169f, 0f, wz * 0.0169f);
            if (hn < 0)
            {
                hn = Mathf.Abs(hn);
            }

            if (hn > 80)
            {
                float hn2 = SimplexNoise.Noise.Generate(wx * 0.42f, 0f, wz * 0.42f);
                if (hn2 < 0)
                {
                    hn2 = Mathf.Abs(hn);
                }
                return Mathf.RoundToInt(hn2 * 12f + 90f);
            }
            return Mathf.RoundToInt(hn * 32f + 80);
        }
        return Mathf.RoundToInt(SimplexNoise.Noise.Generate(wx * 0.042f, 0f, wz * 0.042f) * 16f + 70f);
    }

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
public class HugeMountainBiome_OceanMountain_NoCaves : HugeMountainBiome_OceanMountain
{
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return false; } }
}





/// <summary>
/// The Standard Mountain Biome
/// </summary>
public class StandardMountainBiome : BiomeData
{
    private System.Random rng = new System.Random();

    /// <summary>
    /// Returns the biome name, unused
    /// </summary>
    public override string Name { get { return "Standard Mountain Biome"; } }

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
        if (Mathf.RoundToInt(SimplexNoise.Noise.Generate(wx * 0.029f, 0f, wz * 0.039f) * 32f + 70f) > 96f)
        {
            float hn = SimplexNoise.Noise.Generate(wx * 0.0169f, 0f, wz * 0.0169f);
            if (hn < 0)
            {
                hn = Mathf.Abs(hn);
            }

            if (hn > 140)
            {
                float hn2 = SimplexNoise.Noise.Generate(wx * 0.29f, 0f, wz * 0.29f);
                if (hn2 < 0)
                {
                    hn2 = Mathf.Abs(hn);
                }
                return Mathf.RoundToInt(hn2 * 24f + 70f);
            }
            return Mathf.RoundToInt(hn * 32f + 80);
            
        }
        return Mathf.RoundToInt(SimplexNoise.Noise.Generate(wx * 0.029f, 0f, wz * 0.029f) * 16f + 80f);
    }

    /// <summary>
    /// Returns how big the flower scarcity is.
    /// </summary>
    public virtual int FlowerScarcity { get { return 200; } }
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
                        chunk[x,y,z] = (height <= BeachHeight) ? BlockId.Sand : BlockId.Grass;
                    }
                    else if (wy == height + 1 && wy > 64)
                    {
                        if (rng.Next(0, FlowerScarcity) == 0 && height > BeachHeight)
                        {
                            chunk[x,y,z] = rng.Next(0, 2) == 0 ? BlockId.Flower_Blue : BlockId.Flower_Yellow ;
                            
                        }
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
/// A mountain biome that has no caves.
/// 
/// For convenience
/// </summary>
public class StandardMountainBiome_NoCaves : StandardMountainBiome
{
    /// <summary>
    /// Specifies whether this biome uses caves or not.
    /// </summary>
    public override bool EnableCaves { get { return false; } }
}
