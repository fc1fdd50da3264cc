/*
 * Generates ordinary plains. Noise heights sit around 70, and FillStack turns each chunk column
 * into stone, soil and a grass or sand surface, adds chance-based trees, flowers and animals, and
 * carves and floods caves. Subclasses adjust the height formula, tree rarity, beach height and
 * cave switch, which FillStack reads through virtual members.
 */
using Torlelix.Data.Storage.Containers;
using System;
using UnityEngine;
using SimplexNoise;

public class StandardPlainsBiome : BiomeData
{
    /// <summary>
    /// Draws from this generator decide decorations only; terrain shape comes from coordinate-based
    /// noise.
    /// </summary>
    System.Random rng = new System.Random();
    public override string Name
    {
        get
        {
            return "Standard Plains Biome";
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
        // Samples 0.3 and 0.2 give CeilToInt(0.5 * 6 + 70) = 73, which is above beach height 68
        // and so is grass.
        return Mathf.CeilToInt((Noise.Generate(wx * 0.082f, 0, wz * 0.082f) +
            Noise.Generate(wx * 0.016f, 0, wz * 0.016f)) * 6 + 70);
    }

    public virtual int TreeScarcity { get { return 320; } }
    public virtual int FlowerScarcity { get { return 200; } }

    /// <summary>
    /// An animal spawns on an eligible cell with chance 1 in 600, three times rarer than a flower
    /// at 1 in 200.
    /// </summary>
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
            else if(EnableCaves && Noise.Generate(wX * 0.024f, wY * 0.03f, wZ * 0.024f) > 0.32f && Noise.Generate(wX * 0.048f, wY * 0.06f, wZ * 0.048f) > 0.32f)
            {
                // Skipping leaves the cell EMPTY or unchanged. Because this check precedes the
                // soil and water branches, carved cells above the surface never receive sea water
                // here.
                continue;
            }
            else if (wY < height - 3)
            {
                chunk[x, y, z] = TerrainFunctions.GenStoneLayer(wX, wY, wZ);;
            }
            else if (wY < height)
            {
                // The three cells below the surface, height-3 to height-1, are Ground on land and
                // Sand on beaches.
                chunk[x, y, z] = (height > BeachHeight) ? BlockTypes.Ground : BlockTypes.Sand;
            }
            else if (wY == height)
            {
                if (rng.Next(0, TreeScarcity) == 0 && height > BeachHeight)
                {
                    Structures.Trees.OakTree(wX, wY, wZ);
                    // The surface cell under a tree becomes Ground, not Grass.
                    chunk[x, y, z] = BlockTypes.Ground;
                }
                else
                {
                    chunk[x, y, z] = (height > BeachHeight) ? BlockTypes.Grass : BlockTypes.Sand;
                }
            }
            else
            {
                if (wY == height + 1 && wY > 64)
                {
                    if (rng.Next(0, FlowerScarcity) == 0 && height > BeachHeight)
                    {
                        // rng.Next(0, 2) yields 0 or 1, so Dandelion and Rose are equally likely.
                        chunk[x, y, z] = rng.Next(0, 2) == 0 ? BlockTypes.Dandelion : BlockTypes.Rose;
                    }
                    if (rng.Next(0, MobScarcity) == 0 && height > BeachHeight)
                    {
                        // rng.Next(0, 3) yields 0, 1 or 2, so each animal type is equally likely.
                        switch(rng.Next(0, 3))
                        {
                            case 0: 
                                chunk[x, y, z] = BlockTypes.Cow;
                                break;
                            case 1:
                                chunk[x, y, z] = BlockTypes.Pig;
                                break;
                            case 2:
                                chunk[x, y, z] = BlockTypes.Chicken;
                                break;

                        }
                    }
                }
                else if (wY <= 64)
                {
                    // Open cells from the surface up to 64 become water.
                    chunk[x, y, z] = BlockTypes.Water;
                }
                
            }
        }

        if(EnableCaves)
        {
            // This runs after the first loop so it sees the finished column. EMPTY cells from 42
            // to 64 are flooded, covering caves and any sea cells that carving skipped.
            for (int y = 0; y < ChunkData.CHUNK_SIZE; y++)
            {
                int wY = chunk.position.y + y;
                if (wY > 64 || wY < 42)
                {
                    continue;
                }
                if (chunk[x, y, z] == BlockTypes.EMPTY)
                {
                    chunk[x, y, z] = BlockTypes.Water;
                }
            }
        }


    }
}

public class StandardPlainsBiome_NoCaves : StandardPlainsBiome
{
    public override bool EnableCaves { get { return false; } }
}

public class StandardPlainsBiome_Hilly : StandardPlainsBiome
{
    public override int GetHeight(int wx, int wz)
    {
        // Hilly shape: three weighted scales times 8 around 70, with trees rarer at 420.
        return Mathf.CeilToInt((Noise.Generate(wx * 0.064f, 0, wz * 0.064f) * 0.4f +
            Noise.Generate(wx * 0.021f, 0, wz * 0.021f) * 0.4f +
            Noise.Generate(wx * 0.008f, 0, wz * 0.008f)) * 8 + 70);
    }
    
    public override int TreeScarcity { get { return 420; } }

    public override int BeachHeight { get { return 67; } }
    public override bool EnableCaves { get { return true; } }
}

public class StandardPlainsBiome_Hilly_NoCaves : StandardPlainsBiome_Hilly
{
    public override bool EnableCaves { get { return false; } }
}

public class StandardPlainsBiome_Mountain : StandardPlainsBiome
{
    public override int GetHeight(int wx, int wz)
    {
        return Mathf.CeilToInt((Noise.Generate(wx * 0.064f, 0, wz * 0.064f) * 0.4f +
            Noise.Generate(wx * 0.016f, 0, wz * 0.016f) + 
            Noise.Generate(wx * 0.008f, 0, wz * 0.008f)) * 12 + 70);
    }
    public override int TreeScarcity { get { return 320; } }

    public override int BeachHeight { get { return 67; } }

    public override bool EnableCaves { get { return true; } }
}

public class StandardPlainsBiome_Mountain_NoCaves : StandardPlainsBiome_Mountain
{
    public override bool EnableCaves { get { return false; } }
}

public class StandardPlainsBiome_OceanMountain : StandardPlainsBiome
{
    public override int GetHeight(int wx, int wz)
    {
        // Same as the mountain shape but with offset 60 instead of 70, so more columns fall below
        // sea level 64.
        return Mathf.CeilToInt((Noise.Generate(wx * 0.064f, 0, wz * 0.064f) * 0.4f +
            Noise.Generate(wx * 0.016f, 0, wz * 0.016f) +
            Noise.Generate(wx * 0.008f, 0, wz * 0.008f)) * 12 + 60);
    }
    public override int TreeScarcity { get { return 420; } }
    public override int BeachHeight { get { return 68; } }

    public override bool EnableCaves { get { return true; } }
}

public class StandardPlainsBiome_OceanMountain_NoCaves : StandardPlainsBiome_OceanMountain
{
    public override bool EnableCaves { get { return false; } }
}
