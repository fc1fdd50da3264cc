/*
 * Defines three desert biome families on BiomeData, each a base class plus variants that change
 * only the height formula, CactusScarcity or EnableCaves. GetHeight adds three simplex-noise
 * samples taken at world (x, z), scales the sum, adds a base level and rounds up to a whole block.
 * FillStack fills one x,z column of a chunk from a given surface height, choosing stone,
 * sandstone, sand or water per cell. When caves are enabled, it carves caves and then floods
 * carved air between y 42 and 64. The three base FillStack bodies are identical; the families
 * differ in Name and height formulas.
 */
using System;
using UnityEngine;
using Torlelix.Data.Storage.Containers;
using Torlelix.Data.Storage.Management;
using Torlelix.Data.Voxel;
public class OasisDesertBiome : BiomeData
{
    public override string Name => "Oasis Desert Biome";
    public override bool Ignore => false;

    /// <summary>
    /// Worked example: if the samples return 0.5, 0.2 and -0.1, the sum is 0.2 + 0.2 - 0.1 = 0.3.
    /// Times 4 gives 1.2, plus 70 gives 71.2, and CeilToInt yields 72. The 0.064 octave adds the
    /// finest detail and is damped by 0.4.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0.0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 4f + 70f);

    /// <summary>
    /// Created without a seed and never given coordinates, so cactus placement does not follow from
    /// wx, wz or any world seed, unlike the terrain.
    /// </summary>
    System.Random rng = new System.Random();
    /// <summary>
    /// A surface cell gets a cactus when rng.Next(0, CactusScarcity) returns 0, a 1 in 128 chance
    /// here.
    /// </summary>
    public virtual int CactusScarcity { get => 128; }
    /// <summary>
    /// False disables both cave carving and the later flooding pass.
    /// </summary>
    public virtual bool EnableCaves { get => true; }

    public override void FillStack(ChunkData chunk, int x, int z, int height)
    {
        // x and z are local to the chunk; adding the chunk position gives the world coordinates
        // used for noise and cactus placement.
        int wx = chunk.position.x + x, wz = chunk.position.z + z;
        for (int y = 0; y < ChunkData.CHUNK_SIZE; ++y)
        {
            int wy = chunk.position.y + y;
            // Cells at world y -30 and lower always come from GenStoneLayer and are never carved,
            // whatever the height or EnableCaves.
            if(wy < -29)
            {
                chunk[x, y, z] = TerrainFunctions.GenStoneLayer(wx, wy, wz);
            }
            else
            {
                if(EnableCaves)
                {
                    // A cell is cave only where both fields exceed 0.32. The second field samples
                    // at double frequency, and y is scaled more than x and z (0.03 against 0.024),
                    // so caves vary faster vertically.
                    float a = SimplexNoise.Noise.Generate(wx * 0.024f, wy * 0.03f, wz * 0.024f), b = SimplexNoise.Noise.Generate(wx * 0.048f, wy * 0.06f, wz * 0.048f);
                    // continue leaves the cell unwritten, so caves cut through the sand, sandstone
                    // and water layers as well as stone.
                    if (a > 0.32f && b > 0.32f) continue;
                }
                // For height 70: wy up to 63 is stone, 64 to 66 sandstone, 67 to 69 sand, and 70
                // is the sand surface. Cells above 70 are left unwritten, since none is 64 or
                // less.
                if(wy < height - 6)
                {
                    chunk[x, y, z] = TerrainFunctions.GenStoneLayer(wx, wy, wz);
                }
                else if(wy < height - 3)
                {
                    chunk[x, y, z] = BlockId.Sandstone;
                }
                else if(wy < height)
                {
                    chunk[x, y, z] = BlockId.Sand;
                }
                else if(wy == height)
                {
                    chunk[x, y, z] = BlockId.Sand;
                    // The height test needs 4·sum + 70 above 66, that is a noise sum above -1, so
                    // cacti never stand where water covers the surface. It runs only in the chunk
                    // holding the surface cell.
                    if(rng.Next(0, CactusScarcity) == 0 && height > 60 + 6) Structures.Plants.Cactus(wx, wy, wz);
                }
                else if(wy <= 64)
                {
                    chunk[x, y, z] = BlockId.Water;
                }
            }
        }
        //fill holes below sea level with water
        if(EnableCaves)
        {
            for(int y = 0; y < ChunkData.CHUNK_SIZE; ++y)
            {
                int wy = chunk.position.y + y;
                // Runs after the first loop so it sees carved cells; cave air from 42 to 64
                // inclusive fills, while cave air below 42 stays empty.
                if(wy <= 64 && wy >= 42 && chunk[x, y, z] == BlockId.Air)
                {
                    chunk[x, y, z] = BlockId.Water;
                }
            }
        }
    }
}

/// <summary>
/// Without caves, every cell from the column bottom up to the surface is written, and the flooding
/// pass is skipped.
/// </summary>
public class OasisDesertBiome_NoCaves : OasisDesertBiome
{
    public override bool EnableCaves => false;
}

public class OasisDesertBiome_Hilly : OasisDesertBiome
{
    /// <summary>
    /// The middle octave uses frequency 0.021 at weight 0.40 instead of 0.016 at full weight. The
    /// sum is scaled by 2 around 69 rather than 4 around 70.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.021f, 0.0f, wz * 0.021f) * 0.40f + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 2f + 69f);

    /// <summary>
    /// 1 in 137, against the base's 1 in 128.
    /// </summary>
    public override int CactusScarcity => 137;
    public override bool EnableCaves => true;
}

public class OasisDesertBiome_Hilly_NoCaves : OasisDesertBiome_Hilly
{
    public override bool EnableCaves => false;
}

public class OasisDesertBiome_Mountain : OasisDesertBiome
{
    /// <summary>
    /// Same octaves as the base, scaled by 6 around 75: a sum of 0.3 gives ceil(76.8) = 77.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0.0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 6f + 75f);

    public override int CactusScarcity => 137;
    public override bool EnableCaves => true;
}

public class OasisDesertBiome_Mountain_NoCaves : OasisDesertBiome_Mountain
{
    public override bool EnableCaves => false;
}

public class OasisDesertBiome_OceanMountain : OasisDesertBiome
{
    /// <summary>
    /// Scale 1 around 69: a sum of 0.3 gives ceil(69.3) = 70, so the height moves one block per
    /// whole unit of noise sum.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0.0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 1f + 69f);

    public override int CactusScarcity => 137;
    public override bool EnableCaves => true;
}

public class OasisDesertBiome_OceanMountain_NoCaves : OasisDesertBiome_OceanMountain
{
    public override bool EnableCaves => false;
}

public class StandardDesertBiome : BiomeData
{
    public override string Name => "Standard Desert Biome";
    public override bool Ignore => false;

    /// <summary>
    /// Same octaves as the oasis base but scaled by 12: a sum of 0.3 gives ceil(73.6) = 74.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0.0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 12f + 70f);

    System.Random rng = new System.Random();
    public virtual int CactusScarcity { get => 128; }
    public virtual bool EnableCaves { get => true; }

    /// <summary>
    /// Same layering, cave and flooding rules as OasisDesertBiome.FillStack; only the height passed
    /// in differs.
    /// </summary>
    public override void FillStack(ChunkData chunk, int x, int z, int height)
    {
        int wx = chunk.position.x + x, wz = chunk.position.z + z;
        for (int y = 0; y < ChunkData.CHUNK_SIZE; ++y)
        {
            int wy = chunk.position.y + y;
            if(wy < -29)
            {
                chunk[x, y, z] = TerrainFunctions.GenStoneLayer(wx, wy, wz);
            }
            else
            {
                if(EnableCaves)
                {
                    float a = SimplexNoise.Noise.Generate(wx * 0.024f, wy * 0.03f, wz * 0.024f), b = SimplexNoise.Noise.Generate(wx * 0.048f, wy * 0.06f, wz * 0.048f);
                    if (a > 0.32f && b > 0.32f) continue;
                }
                if(wy < height - 6)
                {
                    chunk[x, y, z] = TerrainFunctions.GenStoneLayer(wx, wy, wz);
                }
                else if(wy < height - 3)
                {
                    chunk[x, y, z] = BlockId.Sandstone;
                }
                else if(wy < height)
                {
                    chunk[x, y, z] = BlockId.Sand;
                }
                else if(wy == height)
                {
                    chunk[x, y, z] = BlockId.Sand;
                    // With 12·sum + 70, the height exceeds 66 once the noise sum is above -1/3.
                    if(rng.Next(0, CactusScarcity) == 0 && height > 60 + 6) Structures.Plants.Cactus(wx, wy, wz);
                }
                else if(wy <= 64)
                {
                    chunk[x, y, z] = BlockId.Water;
                }
            }
        }
        //fill holes below sea level with water
        if(EnableCaves)
        {
            for(int y = 0; y < ChunkData.CHUNK_SIZE; ++y)
            {
                int wy = chunk.position.y + y;
                if(wy <= 64 && wy >= 42 && chunk[x, y, z] == BlockId.Air)
                {
                    chunk[x, y, z] = BlockId.Water;
                }
            }
        }
    }
}

public class StandardDesertBiome_NoCaves : StandardDesertBiome
{
    public override bool EnableCaves => false;
}

public class StandardDesertBiome_Hilly : StandardDesertBiome
{
    /// <summary>
    /// Hilly octave mix as in the oasis family, scaled by 8 around 80.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.021f, 0.0f, wz * 0.021f) * 0.40f + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 8f + 80f);

    public override int CactusScarcity => 137;
    public override bool EnableCaves => true;
}

public class StandardDesertBiome_Hilly_NoCaves : StandardDesertBiome_Hilly
{
    public override bool EnableCaves => false;
}

public class StandardDesertBiome_Mountain : StandardDesertBiome
{
    /// <summary>
    /// Scaled by 12 around 80, ten blocks above the base for the same noise.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0.0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 12f + 80f);

    public override int CactusScarcity => 137;
    public override bool EnableCaves => true;
}

public class StandardDesertBiome_Mountain_NoCaves : StandardDesertBiome_Mountain
{
    public override bool EnableCaves => false;
}

public class StandardDesertBiome_OceanMountain : StandardDesertBiome
{
    /// <summary>
    /// Same formula as StandardDesertBiome.GetHeight, so this variant differs from the base only in
    /// CactusScarcity.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0.0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 12f + 70f);

    public override int CactusScarcity => 137;
    public override bool EnableCaves => true;
}

public class StandardDesertBiome_OceanMountain_NoCaves : StandardDesertBiome_OceanMountain
{
    public override bool EnableCaves => false;
}

public class SwampDesertBiome : BiomeData
{
    public override string Name => "Swamp Desert Biome";
    public override bool Ignore => false;

    /// <summary>
    /// Base level 60, ten below the standard desert. A sum of 0.3 gives ceil(63.6) = 64 with no
    /// water above it, while a sum of 0 gives 60 under four cells of water.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0.0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 12f + 60f);

    System.Random rng = new System.Random();
    public virtual int CactusScarcity { get => 128; }
    public virtual bool EnableCaves { get => true; }

    /// <summary>
    /// Same body as the other base FillStack methods.
    /// </summary>
    public override void FillStack(ChunkData chunk, int x, int z, int height)
    {
        int wx = chunk.position.x + x, wz = chunk.position.z + z;
        for (int y = 0; y < ChunkData.CHUNK_SIZE; ++y)
        {
            int wy = chunk.position.y + y;
            if(wy < -29)
            {
                chunk[x, y, z] = TerrainFunctions.GenStoneLayer(wx, wy, wz);
            }
            else
            {
                if(EnableCaves)
                {
                    float a = SimplexNoise.Noise.Generate(wx * 0.024f, wy * 0.03f, wz * 0.024f), b = SimplexNoise.Noise.Generate(wx * 0.048f, wy * 0.06f, wz * 0.048f);
                    if (a > 0.32f && b > 0.32f) continue;
                }
                if(wy < height - 6)
                {
                    chunk[x, y, z] = TerrainFunctions.GenStoneLayer(wx, wy, wz);
                }
                else if(wy < height - 3)
                {
                    chunk[x, y, z] = BlockId.Sandstone;
                }
                else if(wy < height)
                {
                    chunk[x, y, z] = BlockId.Sand;
                }
                else if(wy == height)
                {
                    chunk[x, y, z] = BlockId.Sand;
                    // With 12·sum + 60, the height passes the > 66 test only when the noise sum
                    // exceeds 0.5.
                    if(rng.Next(0, CactusScarcity) == 0 && height > 60 + 6) Structures.Plants.Cactus(wx, wy, wz);
                }
                else if(wy <= 64)
                {
                    chunk[x, y, z] = BlockId.Water;
                }
            }
        }
        //fill holes below sea level with water
        if(EnableCaves)
        {
            for(int y = 0; y < ChunkData.CHUNK_SIZE; ++y)
            {
                int wy = chunk.position.y + y;
                if(wy <= 64 && wy >= 42 && chunk[x, y, z] == BlockId.Air)
                {
                    chunk[x, y, z] = BlockId.Water;
                }
            }
        }
    }
}

public class SwampDesertBiome_NoCaves : SwampDesertBiome
{
    public override bool EnableCaves => false;
}

public class SwampDesertBiome_Hilly : SwampDesertBiome
{
    /// <summary>
    /// Hilly octave mix scaled by 8 around 70.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.021f, 0.0f, wz * 0.021f) * 0.40f + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 8f + 70f);

    public override int CactusScarcity => 137;
    public override bool EnableCaves => true;
}

public class SwampDesertBiome_Hilly_NoCaves : SwampDesertBiome_Hilly
{
    public override bool EnableCaves => false;
}

public class SwampDesertBiome_Mountain : SwampDesertBiome
{
    /// <summary>
    /// Scaled by 12 around 70, the same formula as StandardDesertBiome.GetHeight.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0.0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 12f + 70f);

    public override int CactusScarcity => 137;
    public override bool EnableCaves => true;
}

public class SwampDesertBiome_Mountain_NoCaves : SwampDesertBiome_Mountain
{
    public override bool EnableCaves => false;
}

public class SwampDesertBiome_OceanMountain : SwampDesertBiome
{
    /// <summary>
    /// Same formula as SwampDesertBiome.GetHeight.
    /// </summary>
    public override int GetHeight(int wx, int wz) => Mathf.CeilToInt((SimplexNoise.Noise.Generate(wx * 0.064f, 0.0f, wz * 0.064f) * 0.4f + SimplexNoise.Noise.Generate(wx * 0.016f, 0.0f, wz * 0.016f) + SimplexNoise.Noise.Generate(wx * 0.008f, 0.0f, wz * 0.008f)) * 12f + 60f);

    public override int CactusScarcity => 137;
    public override bool EnableCaves => true;
}

public class SwampDesertBiome_OceanMountain_NoCaves : SwampDesertBiome_OceanMountain
{
    public override bool EnableCaves => false;
}
