/*
 * Drives block updates. Start restores the block update index, each Tick runs the grass cycle and
 * then the water cycle, and Scan passes a changed position and its placing id to both cycles in
 * that same order.
 */
using UnityEngine;
using Torlelix.Data;
using BlitzBit;
using Torlelix.Core;
using Bratevan;

public static class BlockUpdateCore
{
    public static void Start()
    {
        BlockUpdateIndex.DeserializeAll();
    }

    public static void Tick()
    {
        Cycle();
    }

    public static void Scan(int x, int y, int z, ushort placingId)
    {
        GrassCycle.Scan(x, y, z, placingId);
        WaterCycle.Scan(x, y, z, placingId);
    }

    private static void Cycle()
    {
        GrassCycle.Run();
        WaterCycle.Run();
    }
}
