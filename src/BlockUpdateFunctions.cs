/*
 * Reads and writes block ids at world positions, and every write is sent to all connected clients.
 */
using System.Linq;
using Torlelix.Data;
using BlitzBit;
using Torlelix.Data.Managers;
using Torlelix.Core;
using Bratevan;

/// <summary>
/// Utillity-Class for many BlockUpdate functions
/// </summary>
public static class BlockUpdateFunctions
{
    public static ushort Get(int x, int y, int z)
    {
        return ChunkManager.GetWorldValue(x, y, z, true);
    }
    public static void Set(int x, int y, int z, ushort id)
    {
        ChunkManager.SetWorldValue(x, y, z, id);

        BlitPacket p = new BlitPacket();
        p.Append(x);
        p.Append(y);
        p.Append(z);
        p.Append(id);

        // Packet 9 carries x, y and z as ints followed by the id as a ushort, so readers must use
        // the same order. Only Set broadcasts; Get sends nothing.
        Network.tcpServer.RelayAll(9, p.ToArray());
    }
}
