/*
 * Applies block edits sent by clients. Packets 6 and 8 both carry x, y, z and a block id. Both
 * pass the edit on to the other clients (as 7 and 9) and write it into ChunkManager, and only
 * packet 6 then runs BlockUpdateCore.Scan on the changed block.
 */
using BlitzBit;

using Torlelix.Data.Managers;

/// <summary>
/// Handles terrain editing.
/// </summary>
public static class WorldManager
{
    #region Network

    public static void Setup()
    {
        //---- listen for terrain sets

        Network.tcpServer.AddPacket(6, (int senderId, byte[] data) =>
        {
            //-- receive

            BlitPacket receive = new BlitPacket(data);

            int x = receive.GetInt32();
            int y = receive.GetInt32();
            int z = receive.GetInt32();
            ushort nextBlock = receive.GetUInt16();

            //-- relay

            BlitPacket relay = new BlitPacket();
            // The relay is rebuilt from the parsed fields, so any bytes after the block id are not
            // forwarded.
            relay.Append(x);
            relay.Append(y);
            relay.Append(z);
            relay.Append(nextBlock);

            Network.tcpServer.RelayExclude(7, relay.ToArray(), senderId);

            //-- set

            ChunkManager.SetWorldValue(x, y, z, nextBlock);

            //-- scan

            BlockUpdateCore.Scan(x, y, z, nextBlock);
        });

        //---- listen for silent terrain set

        Network.tcpServer.AddPacket(8, (int senderId, byte[] data) =>
        {
            //-- receive

            BlitPacket receive = new BlitPacket(data);

            int x = receive.GetInt32();
            int y = receive.GetInt32();
            int z = receive.GetInt32();
            ushort nextBlock = receive.GetUInt16();

            //-- relay

            BlitPacket relay = new BlitPacket();
            relay.Append(x);
            relay.Append(y);
            relay.Append(z);
            relay.Append(nextBlock);

            // Same as packet 6, except that no update scan follows the write.
            Network.tcpServer.RelayExclude(9, relay.ToArray(), senderId);

            //-- set

            ChunkManager.SetWorldValue(x, y, z, nextBlock);
        });
    }

    #endregion
}
