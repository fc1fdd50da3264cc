/*
 * Streams chunk data to clients over a separate TCP connection. Packet 5 on the main server queues
 * a chunk location for the sender, and HandleChunkClient, run for one connection, drains that
 * client's queue. Both sides act only while ChunkServerCache holds an entry for the client id, and
 * removing that entry is what ends the streaming loop.
 */
using BlitzBit;
using Torlelix.Data.Storage.Structures;
using System;
using System.Net.Sockets;

public static class ChunkServer
{
    public static void Setup()
    {
        Network.tcpServer.AddPacket(5, (int senderId, byte[] e) =>
        {
            BlitPacket blitz = new BlitPacket(e);
            if (!ChunkServerCache.ClientEntryValid(senderId)) { return; }
            ChunkServerCache.AddToQueue(senderId, new ChunkLoc(blitz.GetInt32(), blitz.GetInt32(), blitz.GetInt32()));
        });
    }

    public static void HandleChunkClient(TcpClient client)
    {
        var stream = client.GetStream();
        // Handshake: the first message carries the client id in its first four bytes, and a single
        // 0 is sent back before the id is checked.
        var received = NetworkFunctions.Recv(stream);
        NetworkFunctions.SendOne(stream, 0);
        var clientId = BitConverter.ToInt32(received, 0);
        if (!ChunkServerCache.ClientEntryValid(clientId))
        {
            Bratevan.Logging.Log("Invalid Chunk-Client entry!! " + client.Client.RemoteEndPoint.ToString() + " Dropped!");
            client.Close(); stream.Close(); return;
        }
        while (true)
        {
            // Polls the queue every 8 ms instead of blocking, and sends at most one chunk per
            // pass.
            System.Threading.Thread.Sleep(8);
            if (!ChunkServerCache.ClientEntryValid(clientId)) { break; }
            if (!ChunkServerCache.QueueEmpty(clientId))
            {
                var popped = ChunkServerCache.PopQueue(clientId);
                ushort[] chunk = Bratevan.Compression.RunLengthEncoding.Encode(Torlelix.Data.Managers.ChunkManager.GetChunkValues(popped));

                // Each frame is X, Y, Z and the payload length, 4 bytes each in BitConverter's
                // byte order, followed by the gzip payload.
                stream.Write(BitConverter.GetBytes(popped.X), 0, 4);
                stream.Write(BitConverter.GetBytes(popped.Y), 0, 4);
                stream.Write(BitConverter.GetBytes(popped.Z), 0, 4);
                // Two bytes for each run-length-encoded ushort, e.g. 500 values become 1000 bytes
                // before compression.
                var result = new byte[chunk.Length * 2];
                Buffer.BlockCopy(chunk, 0, result, 0, result.Length);
                result = Bratevan.Compression.GZipCompression.Compress(result);
                stream.Write(BitConverter.GetBytes(result.Length), 0, 4);
                stream.Write(result, 0, result.Length);
            }
        }
        Bratevan.Logging.Log("ChunkServer", "Chunk Client Disbanded because client went offline");
        stream.Close();
        client.Close();
    }
}
