using System;
using System.IO;
using System.Linq;
using Torlelix.Data.Managers;
using Torlelix.Data.Serialization;
using Torlelix.Data.Storage.Containers;
using Torlelix.Data.Storage.Structures;
using Torlelix.ProceduralGeneration.Structures;
using Xunit;

/// <summary>
/// World generation in-process: the noise, the layers of a column, seeds and heights, structure
/// cells across chunks.
/// </summary>
[Collection("world")]
public class WorldGenerationTests
{
    static readonly ushort[] Ground = { 1, 2, 5, 6, 28, 35, 36, 37, 38 };

    public WorldGenerationTests()
    {
        Serializer.savePath = Directory.CreateTempSubdirectory("area").FullName + "/";
    }

    static ChunkData Generate(int cx, int cy, int cz)
    {
        ChunkData chunk = new ChunkData(new ChunkLoc(cx, cy, cz));
        TerrainGenerator.Generate(chunk);
        return chunk;
    }

    /// <summary>
    /// Highest ground cell of each column of chunk column (cx, cz) between y 32 and 159; drops the
    /// tree cells waiting around it, so a later call starts clean.
    /// </summary>
    static int[] Heights(int seed, int cx, int cz)
    {
        int before = Config.Runtime.Values.GenerationSeed;
        Config.Runtime.Values.GenerationSeed = seed;
        int[] heights = new int[32 * 32];
        try
        {
            for (int cy = 1; cy <= 4; cy++)
            {
                ChunkData chunk = Generate(cx, cy, cz);
                for (int x = 0; x < 32; x++)
                    for (int z = 0; z < 32; z++)
                        for (int y = 0; y < 32; y++)
                            if (Ground.Contains(chunk[x, y, z]))
                                heights[x + 32 * z] = chunk.position.y + y;
            }
        }
        finally
        {
            Config.Runtime.Values.GenerationSeed = before;
            for (int x = cx - 1; x <= cx + 1; x++)
                for (int y = 0; y <= 6; y++)
                    for (int z = cz - 1; z <= cz + 1; z++)
                        StructureCache.Take(new ChunkLoc(x, y, z));
        }
        return heights;
    }

    [Fact]
    public void ColumnHasBedrockStoneAndNetherBelow()
    {
        ChunkData deep = Generate(0, -1, 0);
        Assert.Equal(26, deep[0, 0, 0]);

        //-- y -29 to -1: stone, ores or caves
        for (int y = 3; y < 32; y++)
            Assert.Contains(deep[0, y, 0], new ushort[] { 0, 6, 35, 36, 37, 38 });
        Assert.True(deep.values.Count(v => v == 6) > deep.values.Length / 2);

        ChunkData nether = Generate(0, -3, 0);
        Assert.Contains((ushort)23, nether.values);
        Assert.DoesNotContain((ushort)6, nether.values);
    }

    [Fact]
    public void SeedDecidesHeights()
    {
        int[] first = Heights(0, 3000, -3000);
        int[] again = Heights(0, 3000, -3000);
        int[] other = Heights(987654, 3000, -3000);

        Assert.Equal(first, again);
        Assert.NotEqual(first, other);
        Assert.All(first, h => Assert.InRange(h, 33, 159));
    }

    /// <summary>A chunk whose origin is y0 blocks up, filled by fill; scattered nether blocks (34) read as air.</summary>
    static ushort[] Filled(int y0, Action<ChunkData> fill)
    {
        ChunkData chunk = new ChunkData(new ChunkLoc(40, 0, 40));
        chunk.position.y = y0;
        fill(chunk);
        return chunk.values.Select(v => v == 34 ? (ushort)0 : v).ToArray();
    }

    [Fact]
    public void CavesLineUpWhereChunksOverlap()
    {
        //-- the same world cells filled from chunks 16 blocks apart come out the same
        Action<ChunkData> nether = NetherTerrain.FillChunk;
        var fills = typeof(BiomeData).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && t.IsSubclassOf(typeof(BiomeData)))
            .Select(t => (Activator.CreateInstance(t) as BiomeData))
            .Select(b => (b.Name, (Action<ChunkData>)(c => { for (int x = 0; x < 32; x++) for (int z = 0; z < 32; z++) b.FillStack(c, x, z, 200); })))
            .Append(("nether", nether));
        foreach ((string name, Action<ChunkData> fill) in fills)
        {
            int y0 = name == "nether" ? -96 : 0;
            ushort[] low = Filled(y0, fill), high = Filled(y0 + 16, fill);
            for (int i = 0; i < low.Length; i++)
                if ((i / 32) % 32 >= 16)
                    Assert.True(low[i] == high[i - 16 * 32], name);
        }
    }

    [Fact]
    public void MountainBiomesRaisePeaks()
    {
        //-- only the peak branch goes above the flat fallback
        foreach (BiomeData mountain in new BiomeData[] { new StandardMountainBiome_Mountain(), new StoneMountainBiome_Mountain() })
        {
            int highest = 0;
            for (int x = 0; x < 400; x += 4)
                for (int z = 0; z < 400; z += 4)
                    highest = Math.Max(highest, mountain.GetHeight(x, z));
            Assert.True(highest > 86, mountain.Name + ": " + highest);
        }
    }

    [Fact]
    public void StructureCellsLandBeforeAndAfterGeneration()
    {
        //-- chunk not generated yet: the cell waits for it
        Assert.False(ChunkManager.IsGenerated(new ChunkLoc(-3100, 2, 3100)));
        StructureCache.Add(-3100 * 32 + 5, 70, 3100 * 32 + 7, 27);
        Assert.Equal(27, ChunkManager.GetWorldValue(-3100 * 32 + 5, 70, 3100 * 32 + 7, true));

        //-- chunk generated: the cell is set at once, later ones win
        StructureCache.Add(-3100 * 32 + 6, 71, 3100 * 32 + 7, 17);
        StructureCache.Add(-3100 * 32 + 6, 71, 3100 * 32 + 7, 11);
        Assert.Equal(11, ChunkManager.GetWorldValue(-3100 * 32 + 6, 71, 3100 * 32 + 7, false));
    }
}
