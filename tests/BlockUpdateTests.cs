/*
 * Each test checks block updates at fixed world coordinates and then asserts on the resulting cell
 * values or update-index counts. GrassCycleTests drives BlockUpdateCore in-process: it writes
 * cells through ChunkManager, queues a check with Scan, then ticks until a condition holds.
 * BlockUpdateTests instead starts a separate server process. Clients send block packets to it, and
 * the test reads back the packets and output the server produces. The grass tests use distinct x
 * ranges (400 to 410, and 420 to 439), so their cells do not overlap. They share the "world" xUnit
 * collection, so xUnit runs them one after another.
 */
using System;
using System.IO;
using BlitzBit;
using Torlelix.Data.Managers;
using Xunit;

/// <summary>The grass cycle through BlockUpdateCore, as Systems.Tick runs it.</summary>
[Collection("world")]
public class GrassCycleTests
{
    /// <summary>
    /// Returns true as soon as done() holds after a tick. It returns false only after all 40000
    /// ticks have run, so any Assert.False on it always costs the full 40000 ticks.
    /// </summary>
    static bool TicksUntil(Func<bool> done)
    {
        for (int tick = 0; tick < 40000; tick++)
        {
            BlockUpdateCore.Tick();
            if (done())
                return true;
        }
        return false;
    }

    [Fact]
    public void DirtUnderAirBesideGrassTurnsToGrassAndCoveredGrassToDirt()
    {
        ChunkManager.SetWorldValue(400, 300, 400, 1);
        ChunkManager.SetWorldValue(401, 300, 400, 2);
        // The scan is placed one cell above the dirt, at y 301 where the cell is air (0).
        BlockUpdateCore.Scan(400, 301, 400, 0);
        Assert.True(TicksUntil(() => ChunkManager.GetWorldValue(400, 300, 400, true) == 2));

        // Dirt with no grass beside it stays dirt.
        ChunkManager.SetWorldValue(410, 300, 400, 1);
        BlockUpdateCore.Scan(410, 301, 400, 0);
        // This must stay false for every one of the 40000 ticks: the dirt at x 410 has no grass
        // neighbour within the x 400 to 401 pair.
        Assert.False(TicksUntil(() => ChunkManager.GetWorldValue(410, 300, 400, true) != 1));

        // Placing value 6 directly on top of the grass at x 401, then scanning that cell, should
        // turn the covered grass back to value 1.
        ChunkManager.SetWorldValue(401, 301, 400, 6);
        BlockUpdateCore.Scan(401, 301, 400, 6);
        Assert.True(TicksUntil(() => ChunkManager.GetWorldValue(401, 300, 400, true) == 1));
    }

    [Fact]
    public void OneRunTakesEveryQueuedCellOnce()
    {
        //-- dirt and water checks whose cells were covered or dried up after the scan: all dropped in one run (water runs every tenth call)
        int grass = BlockUpdateIndex.IndexCount("dirt-to-grass"), water = BlockUpdateIndex.IndexCount("water-flow");
        // Twenty columns, x 420 to 439, each get one dirt check and one water check queued. Both
        // cells are then overwritten with 6, so none of the 40 checks still applies.
        for (int x = 420; x < 440; x++)
        {
            ChunkManager.SetWorldValue(x, 300, 400, 1);
            ChunkManager.SetWorldValue(x, 310, 400, 3);
            BlockUpdateCore.Scan(x, 301, 400, 0);
            BlockUpdateCore.Scan(x, 310, 400, 3);
            ChunkManager.SetWorldValue(x, 301, 400, 6);
            ChunkManager.SetWorldValue(x, 310, 400, 6);
        }
        GrassCycle.Run();
        // Ten calls, so the water cycle gets the one run in ten that the comment above mentions.
        for (int tick = 0; tick < 10; tick++)
            WaterCycle.Run();
        // The counts are equal to those taken before the loop, so all 20 dirt checks and all 20
        // water checks were taken and dropped. None was left queued or queued twice.
        Assert.Equal(grass, BlockUpdateIndex.IndexCount("dirt-to-grass"));
        Assert.Equal(water, BlockUpdateIndex.IndexCount("water-flow"));
    }
}

/// <summary>The water cycle and the update index on the started server.</summary>
public class BlockUpdateTests
{
    [Fact]
    public void WaterFlowsDownIntoAirAndTorchesAndStopsAtSolidBlocks()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna");
        using TestClient ben = server.Login("ben");
        // A shaft of stone: water at y 302, a stone plug at 301, air at 300, a torch at 299, stone at 298.
        for (int y = 299; y <= 302; y++)
            foreach ((int x, int z) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
                anna.Send(8, x, y, z, (ushort)6);
        anna.Send(8, 0, 298, 0, (ushort)6);
        anna.Send(8, 0, 299, 0, (ushort)20);
        anna.Send(8, 0, 301, 0, (ushort)6);
        anna.Send(8, 0, 302, 0, (ushort)3);
        // The loop below waits for a value-3 report at y 301, then 300, then 299, skipping any
        // other packet 9. The tuple's elements are evaluated left to right, so the fields are read
        // in the packet's order: x, y, z, then the ushort.
        anna.Send(6, 0, 301, 0, (ushort)0);

        foreach (int y in new[] { 301, 300, 299 })
        {
            BlitPacket flow;
            do { flow = ben.Receive(9); } while ((flow.GetInt32(), flow.GetInt32(), flow.GetInt32(), flow.GetUInt16()) != (0, y, 0, 3));
        }
        // No further packet 9 arrives within 2.5 s, so nothing is reported for the stone at y 298.
        Assert.Null(ben.TryReceive(9, 2500));
    }

    [Fact]
    public void PendingChecksAreSavedAtStopAndRestored()
    {
        using ServerProcess server = new ServerProcess().Start();
        using (TestClient anna = server.Login("anna"))
        {
            anna.Send(8, 0, 300, 0, (ushort)1);
            anna.Send(6, 0, 301, 0, (ushort)0);
            // Receive(23) blocks until the server answers packet 22, so the client is not disposed
            // before then.
            anna.Send(22);
            anna.Receive(23);
        }
        server.Stop();
        // At the first stop the output reports one pending dirt-to-grass node, and its index file
        // exists under the world's meta folder.
        Assert.Contains("dirt-to-grass, nodes: 1", server.Output);
        Assert.True(File.Exists(server.World("meta/dirt-to-grass.bui")));

        // After a restart with no clients, the second stop reports the same single node, so the
        // check was loaded from the file and saved again.
        server.Start();
        server.Stop();
        Assert.Contains("dirt-to-grass, nodes: 1", server.Output);
    }
}
