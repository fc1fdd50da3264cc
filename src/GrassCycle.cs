/*
 * Turns dirt into grass and grass into dirt over time, using two queues in BlockUpdateIndex. Scan
 * takes a position and a placed block id and queues that cell or the one below whenever the
 * placement makes it a candidate to change. Run gives each queued cell a small random chance to
 * convert and puts back the cells that are still candidates.
 */
using Torlelix.Data.Blocks;
using Torlelix.Data.Storage.Structures;
using System;

public static class GrassCycle
{
    private static Random random = new Random();

    public static void Scan(int x, int y, int z, ushort placingId)
    {
        // A non-solid block over dirt makes the dirt below a grass candidate, and a solid block
        // over grass makes that grass a dirt candidate.
        if (!Argosy.Get(placingId).Solid)
        {
            if (BlockUpdateFunctions.Get(x, (y - 1), z) == BlockId.Dirt)
            {
                BlockUpdateIndex.AppendIndex("dirt-to-grass", new GridCell(x, (y - 1), z, BlockId.Dirt));
            }
        }
        else
        {
            if (BlockUpdateFunctions.Get(x, (y - 1), z) == BlockId.Grass)
            {
                BlockUpdateIndex.AppendIndex("grass-to-dirt", new GridCell(x, (y - 1), z, BlockId.Grass));
            }
        }
        // The placed cell itself is queued when it is dirt with a non-solid block above, or grass
        // with a solid block above.
        if (placingId == BlockId.Dirt)
        {
            if (!Argosy.Get(BlockUpdateFunctions.Get(x, (y + 1), z)).Solid)
            {
                BlockUpdateIndex.AppendIndex("dirt-to-grass", new GridCell(x, y, z, BlockId.Dirt));
            }
        }
        if (placingId == BlockId.Grass)
        {
            if (Argosy.Get(BlockUpdateFunctions.Get(x, (y + 1), z)).Solid)
            {
                BlockUpdateIndex.AppendIndex("grass-to-dirt", new GridCell(x, y, z, BlockId.Grass));
            }
        }
    }

    public static void Run()
    {
        // The count is fixed before the loop, so cells re-appended during this pass wait for the
        // next Run and are not handled again now.
        for (int i = 0, count = BlockUpdateIndex.IndexCount("dirt-to-grass"); i < count; i++)
        {
            GridCell c = BlockUpdateIndex.PopIndex("dirt-to-grass");
            // Dirt under a solid block is dropped from the queue and not re-appended.
            if (Argosy.Get(BlockUpdateFunctions.Get(c.x, (c.y + 1), c.z)).Solid) { continue; }
            // Checks the 24 cells of the 3x3x3 cube around the cell but leaves out its vertical
            // column (dx == 0 and dz == 0), so the cell itself and the cells directly above and
            // below are never counted.
            for (int x = -1; x <= 1; x++)
                for (int y = -1; y <= 1; y++)
                    for (int z = -1; z <= 1; z++)
                        if (!(x == 0 && z == 0)) {
                            // Once the cell is no longer dirt, this break leaves only the
                            // innermost loop. The outer loops keep going, but every later pass
                            // breaks at once.
                            if (BlockUpdateFunctions.Get(c.x, c.y, c.z) != BlockId.Dirt) { break; }
                            ushort block = BlockUpdateFunctions.Get(c.x + x, c.y + y, c.z + z);
                            if (block == BlockId.Grass)
                            {
                                // Each grass neighbour is a separate 1-in-2048 draw, e.g. 4 grass
                                // neighbours give 4 draws per Run.
                                if (random.Next(0, 2048) == 0)
                                {
                                    BlockUpdateFunctions.Set(c.x, c.y, c.z, BlockId.Grass);
                                }
                            }
                        }
            // Cells that are still dirt go back on the queue, and cells that became grass drop
            // out.
            if (BlockUpdateFunctions.Get(c.x, c.y, c.z) == BlockId.Dirt)
            {
                BlockUpdateIndex.AppendIndex("dirt-to-grass", c);
            }
        }
        for (int i = 0, count = BlockUpdateIndex.IndexCount("grass-to-dirt"); i < count; i++)
        {
            GridCell c = BlockUpdateIndex.PopIndex("grass-to-dirt");
            // Entries that are no longer grass are dropped.
            if (BlockUpdateFunctions.Get(c.x, c.y, c.z) == BlockId.Grass)
            {
                if (Argosy.Get(BlockUpdateFunctions.Get(c.x, (c.y + 1), c.z)).Solid)
                {
                    // Grass under a solid block turns to dirt with a 1-in-2048 chance per Run.
                    // Grass that stays grass is re-queued whether or not it is covered.
                    if (random.Next(0, 2048) == 0)
                    {
                        BlockUpdateFunctions.Set(c.x, c.y, c.z, BlockId.Dirt);
                    }
                }
                if (BlockUpdateFunctions.Get(c.x, c.y, c.z) == BlockId.Grass)
                {
                    BlockUpdateIndex.AppendIndex("grass-to-dirt", c);
                }
            }
        }
    }    
}
