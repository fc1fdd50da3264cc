using Torlelix.Data.Storage.Containers;
using System;
using UnityEngine;
using SimplexNoise;

/// <summary>
/// Generates rocky mountain columns. GetHeight uses a selector noise to switch between raised peaks
/// and terrain near 80. FillStack writes stone, soil and a surface per column, but above heights 82
/// to 85 the soil and grass give way to stone. Unlike the plains biomes, there are no trees and
/// only cows and pigs. Caves are carved by noise and flooded between 42 and 64. Subclasses swap the
/// height shape, beach height or cave switch.
/// </summary>
public class StoneMountainBiome : BiomeData
{
    System.Random rng = new System.Random();
    public override string Name
    {
        get
        {
            return "Stone Mountain Biome";
        }
    }
    public override bool Ignore
    {
        get
        {
            return false;
        }
    }

    public override int GetHeight(int wx, int wz)
    {
        // The selector sample uses different x and z scales. The peak branch is taken only when n
        // * 32 + 70 rounds above 96, meaning n above roughly 0.83.
        if (Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.039f) * 32 + 70) > 96)
        {
            float hn = Noise.Generate(wx * 0.0169f, 0, wz * 0.0169f);
            if (hn < 0)
            {
                hn = Mathf.Abs(hn);
            }
            if (hn > 140)
            {
                float hn2 = Noise.Generate(wx * 0.29f, 0, wz * 0.29f);
                if (hn2 < 0)
                {
                    hn2 = Mathf.Abs(hn);
                }

                return Mathf.RoundToInt(hn2 * 24 + 70);
            }
            // In peak areas, the absolute sample scales the height. For example, hn 0.5 gives 0.5
            // * 32 + 80 = 96.
            return Mathf.RoundToInt(hn * 32 + 80);
        }
        // Outside peaks, a sample of 0.25 gives RoundToInt(0.25 * 16 + 80) = 84.
        return Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.029f) * 16 + 80);
    }
    /// <summary>
    /// There is no TreeScarcity here; FillStack in this biome places no trees.
    /// </summary>
    public virtual int FlowerScarcity { get { return 200; } }

    public virtual int MobScarcity { get { return 600; } }

    public virtual int BeachHeight { get { return 68; } }
    public virtual bool EnableCaves { get { return true; } }
    public override void FillStack(ChunkData chunk, int x, int z, int height)
    {
        int wX = chunk.position.x + x;
        int wZ = chunk.position.z + z;

        for (int y = 0; y < ChunkData.CHUNK_SIZE; y++)
        {
            int wY = chunk.position.y + y;

            if (wY < -29)
            {
                chunk[x, y, z] = TerrainFunctions.GenStoneLayer(wX, wY, wZ);
            }
            else if (EnableCaves && Noise.Generate(wX * 0.024f, wY * 0.03f, wZ * 0.024f) > 0.32f && Noise.Generate(wX * 0.048f, wY * 0.08f, wZ * 0.048f) > 0.32f)
            {
                // The second cave sample stretches y by 0.08, not the 0.06 used in the plains
                // biomes, so caves are flatter vertically.
                continue;
            }
            else if (wY < height - 3)
            {
                chunk[x, y, z] = TerrainFunctions.GenStoneLayer(wX, wY, wZ);
            }
            else if (wY < height)
            {
                // rng.Next(82, 86) returns 82 to 85. A surface at or below the draw keeps Ground,
                // and a higher one becomes stone. So height 82 or lower is always soil, 86 or
                // higher is always stone, and 83 to 85 vary from cell to cell.
                chunk[x, y, z] = (height > BeachHeight) ? (height <= rng.Next(82, 86) ? BlockTypes.Ground : TerrainFunctions.GenStoneLayer(wX, wY, wZ)) : BlockTypes.Sand;
            }
            else if (wY == height)
            {
                // The surface is drawn separately from the soil cells beneath it, so at heights 83
                // to 85 a grass top can sit on stone, or the reverse.
                chunk[x, y, z] = (height > BeachHeight) ? (height <= rng.Next(82, 86) ? BlockTypes.Grass : TerrainFunctions.GenStoneLayer(wX, wY, wZ)) : BlockTypes.Sand;
            }
            else
            {
                if (wY == height + 1 && wY > 64)
                {
                    if (rng.Next(0, FlowerScarcity) == 0 && height > BeachHeight)
                    {
                        chunk[x, y, z] = rng.Next(0, 2) == 0 ? BlockTypes.Dandelion : BlockTypes.Rose;
                    }
                    if (rng.Next(0, MobScarcity) == 0 && height > BeachHeight)
                    {
                        // Only two cases exist, so animals here are cows or pigs with equal
                        // chance.
                        switch (rng.Next(0, 2))
                        {
                            case 0:
                                chunk[x, y, z] = BlockTypes.Cow;
                                break;
                            case 1:
                                chunk[x, y, z] = BlockTypes.Pig;
                                break;
                        }
                    }
                }
                else if (wY <= 64)
                {
                    chunk[x, y, z] = BlockTypes.Water;
                }
            }
        }

        if (EnableCaves)
        {
            for (int y = 0; y < ChunkData.CHUNK_SIZE; y++)
            {
                int wY = chunk.position.y + y;
                if (wY > 64 || wY < 42)
                {
                    continue;
                }
                // Empty cave cells at world heights 42 to 64 are filled with water after the
                // column is complete.
                if (chunk[x, y, z] == BlockTypes.EMPTY)
                {
                    chunk[x, y, z] = BlockTypes.Water;
                }
            }
        }
    }
}

public class StoneMountainBiome_NoCaves : StoneMountainBiome
{
    public override bool EnableCaves { get { return false; } }
}

public class StoneMountainBiome_Hilly : StoneMountainBiome
{
    public override int GetHeight(int wx, int wz)
    {
        // Rolling hills with scale 24 around 70. For example, samples 0.5, 0.5 and 0.5 give
        // CeilToInt(0.9 * 24 + 70) = 92.
        return Mathf.CeilToInt((Noise.Generate(wx * 0.064f, 0, wz * 0.064f) * 0.4f +
            Noise.Generate(wx * 0.021f, 0, wz * 0.021f) * 0.4f +
            Noise.Generate(wx * 0.008f, 0, wz * 0.008f)) * 24 + 70);
    }

    public override int BeachHeight { get { return 67; } }
    public override bool EnableCaves { get { return true; } }
}

public class StoneMountainBiome_Hilly_NoCaves : StoneMountainBiome_Hilly
{
    public override bool EnableCaves { get { return false; } }
}

public class StoneMountainBiome_Mountain : StoneMountainBiome
{
    public override int GetHeight(int wx, int wz)
    {
        if (Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.039f) * 32 + 70) > 96)
        {
            float hn = Noise.Generate(wx * 0.0169f, 0, wz * 0.0169f);
            if (hn < 0)
            {
                hn = Mathf.Abs(hn);
            }
            if (hn > 140)
            {
                float hn2 = Noise.Generate(wx * 0.29f, 0, wz * 0.29f);
                if (hn2 < 0)
                {
                    hn2 = Mathf.Abs(hn);
                }

                return Mathf.RoundToInt(hn2 * 24 + 75);
            }
            return Mathf.RoundToInt(hn * 16 + 80);
        }
        return Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.029f) * 6 + 80);
    }
    public override int BeachHeight { get { return 67; } }

    public override bool EnableCaves { get { return true; } }
}

public class StoneMountainBiome_Mountain_NoCaves : StoneMountainBiome_Mountain
{
    public override bool EnableCaves { get { return false; } }
}

public class StoneMountainBiome_OceanMountain : StoneMountainBiome
{
    public override int GetHeight(int wx, int wz)
    {
        // Same peak selector as the base class. Outside peaks, the sample is scaled by 16 around
        // 70 instead of 80, giving lower ground near the sea.
        if (Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.039f) * 32 + 70) > 96)
        {
            float hn = Noise.Generate(wx * 0.0169f, 0, wz * 0.0169f);
            if (hn < 0)
            {
                hn = Mathf.Abs(hn);
            }
            if (hn > 140)
            {
                float hn2 = Noise.Generate(wx * 0.29f, 0, wz * 0.29f);
                if (hn2 < 0)
                {
                    hn2 = Mathf.Abs(hn);
                }

                return Mathf.RoundToInt(hn2 * 24 + 60);
            }
            return Mathf.RoundToInt(hn * 32 + 80);
        }
        return Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.029f) * 16 + 70);
    }
    public override int BeachHeight { get { return 68; } }

    public override bool EnableCaves { get { return true; } }
}

public class StoneMountainBiome_OceanMountain_NoCaves : StoneMountainBiome_OceanMountain
{
    public override bool EnableCaves { get { return false; } }
}
