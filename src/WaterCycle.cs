/*
 * Spreads water through erodable blocks using the "water-flow" queue in BlockUpdateIndex. Scan
 * queues any water at a changed position or at its six face neighbours. Every tenth call, Run lets
 * each queued water cell fill the erodable cells below it and beside it, and those new water cells
 * are queued for the next run.
 */
using Torlelix.Data.Blocks;
using Torlelix.Data.Storage.Structures;

public static class WaterCycle
{
    public static void Scan(int x, int y, int z, ushort placingId)
    {
        AppendCheck(x, y, z);
        AppendCheck(x + 1, y, z);
        AppendCheck(x - 1, y, z);
        AppendCheck(x, y + 1, z);
        AppendCheck(x, y - 1, z);
        AppendCheck(x, y, z + 1);
        AppendCheck(x, y, z - 1);
    }

    private static int runCounter;

    public static void Run()
    {
        // The post-increment compares the old value, so calls that see 0 to 8 return, and the
        // tenth call, seeing 9, resets the counter to 0 and runs.
        if (runCounter++ > 8) { runCounter = 0; } else { return; }
        for (int i = 0, count = BlockUpdateIndex.IndexCount("water-flow"); i < count; i++)
        {
            // Processed cells are not put back, so only water created by Flow is queued.
            GridCell c = BlockUpdateIndex.PopIndex("water-flow");
            // Water flows down and to the four sides, never up.
            if (BlockUpdateFunctions.Get(c.x, c.y, c.z) == BlockId.Water)
            {
                // we have flow
                Flow(c.x, c.y, c.z, c.x, c.y - 1, c.z);
                Flow(c.x, c.y, c.z, c.x + 1, c.y, c.z);
                Flow(c.x, c.y, c.z, c.x - 1, c.y, c.z);
                Flow(c.x, c.y, c.z, c.x, c.y, c.z + 1);
                Flow(c.x, c.y, c.z, c.x, c.y, c.z - 1);
            }
        }
    }

    private static void AppendCheck(int x, int y, int z)
    {
        ushort block = BlockUpdateFunctions.Get(x, y, z);
        if (block == BlockId.Water)
        {
            BlockUpdateIndex.AppendIndex("water-flow", new GridCell(x, y, z, BlockId.Water));
        }
    }

    private static void Flow(int ox, int oy, int oz, int x, int y, int z)
    {
        ushort block = BlockUpdateFunctions.Get(x, y, z);
        // Only erodable targets are replaced. Each one becomes water and is queued, so water
        // advances one block per processed run.
        if (!Argosy.Get(block).Erodable) { return; }
        BlockUpdateFunctions.Set(x, y, z, BlockId.Water);
        BlockUpdateIndex.AppendIndex("water-flow", new GridCell(x, y, z, BlockId.Water));
    }
}
