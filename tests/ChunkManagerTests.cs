/*
 * Runs the static ChunkManager world store inside the test process. The constructor points the
 * serializer at a fresh temp folder for each test. The tests write values by world coordinate,
 * read them back by world coordinate or by chunk, then save and unload regions so that later reads
 * have to come from disk. The "world" collection gives the tests the shared WorldFixture setup,
 * and xUnit does not run tests in the same collection in parallel.
 */
using System.IO;
using Torlelix.Data.Managers;
using Torlelix.Data.Serialization;
using Torlelix.Data.Storage.Structures;
using Xunit;

/// <summary>
/// The world storage in-process: floor division at negative coordinates, saving and reading back
/// region files, IsGenerated.
/// </summary>
[Collection("world")]
public class ChunkManagerTests
{
    public ChunkManagerTests()
    {
        // savePath is static, and xUnit creates a new class instance for each test, so each test
        // reads and writes region files in its own empty directory.
        Serializer.savePath = Directory.CreateTempSubdirectory("area").FullName + "/";
    }

    static void UnloadAll()
    {
        //-- the first call clears the used marks, the second unloads
        ChunkManager.CollectGarbage();
        ChunkManager.CollectGarbage();
        // With no regions left in memory, the reads that follow must load from disk.
        Assert.Equal(0, ChunkManager.GetRegionCount());
    }

    [Fact]
    public void NegativeCoordinatesUseFloorDivision()
    {
        //-- x -1 is chunk -1 local 31; y -33 is chunk -2 local 31; z -70 is chunk -3 local 26
        ChunkManager.SetWorldValue(-1, -33, -70, 77);
        // X 0 falls in chunk 0 at local 0, right beside x -1 across the chunk boundary. Truncating
        // division would put both in chunk 0, because -1/32 truncates to 0.
        ChunkManager.SetWorldValue(0, -33, -70, 78);

        Assert.Equal(77, ChunkManager.GetWorldValue(-1, -33, -70, true));
        Assert.Equal(78, ChunkManager.GetWorldValue(0, -33, -70, true));
        // The chunk array runs x fastest, then y, then z, with 32 per side. For local (31, 31, 26)
        // the index is 31 + 32 * (31 + 32 * 26) = 31 + 32 * 863 = 27647.
        Assert.Equal(77, ChunkManager.GetChunkValues(new ChunkLoc(-1, -2, -3))[31 + 32 * (31 + 32 * 26)]);
        Assert.Equal(78, ChunkManager.GetChunkValues(new ChunkLoc(0, -2, -3))[0 + 32 * (31 + 32 * 26)]);
    }

    [Fact]
    public void SavedRegionIsReadBackUnchanged()
    {
        // 5000 is chunk 156 at local 8 (156 * 32 = 4992), and 40 is chunk 1 at local 8.
        ChunkManager.SetWorldValue(5000, 40, 5000, 77);
        ushort[] before = ChunkManager.GetChunkValues(new ChunkLoc(156, 1, 156));

        ChunkManager.SaveAll();
        Assert.Equal(0, ChunkManager.GetUnsavedCount());
        UnloadAll();
        // Passing false does not load the chunk, so reading 0 here shows the region really left
        // memory.
        Assert.Equal(0, ChunkManager.GetWorldValue(5000, 40, 5000, false));

        // Assert.Equal compares the arrays element by element, so every value in the chunk must
        // come back from the file.
        Assert.Equal(before, ChunkManager.GetChunkValues(new ChunkLoc(156, 1, 156)));
        Assert.Equal(77, ChunkManager.GetWorldValue(5000, 40, 5000, true));
        // A chunk loaded from disk does not count as unsaved.
        Assert.Equal(0, ChunkManager.GetUnsavedCount());
    }

    [Fact]
    public void UnloadedRegionIsSavedFirst()
    {
        // No SaveAll here, so the value can only survive if unloading writes the region first.
        // -7000 falls in chunk floor(-218.75) = -219.
        ChunkManager.SetWorldValue(-7000, 70, 3000, 78);
        UnloadAll();

        Assert.Equal(78, ChunkManager.GetWorldValue(-7000, 70, 3000, true));
    }

    [Fact]
    public void IsGeneratedInMemoryAndOnDisk()
    {
        ChunkLoc loc = new ChunkLoc(-900, 3, 900);
        Assert.False(ChunkManager.IsGenerated(loc));

        ChunkManager.GetChunkValues(loc);
        Assert.True(ChunkManager.IsGenerated(loc));
        // An adjacent chunk is still reported as not generated, so the check works per chunk.
        Assert.False(ChunkManager.IsGenerated(new ChunkLoc(-900, 3, 901)));

        UnloadAll();
        // Once the region is unloaded, the answer has to come from the saved file.
        Assert.True(ChunkManager.IsGenerated(loc));
    }
}
