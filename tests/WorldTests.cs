/*
 * Tests chunk streaming and edits against a running server, plus a ray cast in-process. A player
 * logs in on one TCP connection; a second connection, opened with first byte 2 and that player's
 * id, becomes its chunk stream. A chunk request sent with packet 5 on the player connection comes
 * back on the stream as a header and a GZip-compressed run-length-encoded array, which ReadChunk
 * decodes and At indexes. RayTests uses the static ChunkManager world and shares the xUnit "world"
 * collection, so those tests do not run in parallel.
 */
using System;
using System.Threading;
using Bratevan.Compression;
using Torlelix.Core.Interaction;
using Torlelix.Data.Managers;
using Torlelix.Data.Storage.Structures;
using UnityEngine;
using Xunit;

/// <summary>Chunk streaming, terrain edits and region saving over the network.</summary>
public class WorldTests
{
    /// <summary>First byte 2, then the client id; the server answers one byte.</summary>
    public static TestClient OpenChunkStream(ServerProcess server, int clientId)
    {
        TestClient stream = new TestClient(server.TcpPort, 2);
        stream.SendRaw(BitConverter.GetBytes(clientId));
        // The server answers with a single 0 byte before any chunk is sent.
        Assert.Equal(0, stream.Stream.ReadByte());
        return stream;
    }

    /// <summary>Reads X, Y, Z, the length and GZip(RLE(values)) of one chunk.</summary>
    public static (int x, int y, int z, ushort[] values) ReadChunk(TestClient stream)
    {
        int x = BitConverter.ToInt32(stream.ReadExactly(4));
        int y = BitConverter.ToInt32(stream.ReadExactly(4));
        int z = BitConverter.ToInt32(stream.ReadExactly(4));
        // The fourth Int32 is the compressed length. ReadExactly reads whole fields, so each read
        // ends where the next frame starts.
        byte[] bytes = GZipCompression.Decompress(stream.ReadExactly(BitConverter.ToInt32(stream.ReadExactly(4))));
        ushort[] encoded = new ushort[bytes.Length / 2];
        // The decompressed bytes are copied as ushorts in machine byte order.
        Buffer.BlockCopy(bytes, 0, encoded, 0, bytes.Length);
        return (x, y, z, RunLengthEncoding.Decode(encoded));
    }

    public static ushort[] FetchChunk(TestClient player, TestClient stream, int x, int y, int z)
    {
        player.Send(5, x, y, z);
        (int cx, int cy, int cz, ushort[] values) = ReadChunk(stream);
        // The coordinates must match, because chunks arrive in the order they were requested.
        Assert.Equal((x, y, z), (cx, cy, cz));
        return values;
    }

    public static ushort At(ushort[] chunk, int x, int y, int z)
    {
        // x varies fastest, then y, then z; for example, (3, 26, 3) gives 3 + 32 × (26 + 32 × 3) =
        // 3907.
        return chunk[x + 32 * (y + 32 * z)];
    }

    [Fact]
    public void ChunksAreStreamedInTheOrderAskedOnlyToLoggedInClients()
    {
        using ServerProcess server = new ServerProcess().Start();
        using (TestClient stranger = new TestClient(server.TcpPort, 2))
        {
            stranger.SendRaw(BitConverter.GetBytes(12345));
            Assert.Equal(0, stranger.Stream.ReadByte());
            // An unknown id still gets the 0 byte, but then the server closes the connection;
            // ReadByte returns -1 at end of stream.
            Assert.Equal(-1, stranger.Stream.ReadByte());
        }

        using TestClient anna = server.Login("anna");
        using TestClient stream = OpenChunkStream(server, anna.ClientId);
        // The y 8 chunk is asked for first and must arrive first, ahead of the y -1 chunk.
        anna.Send(5, 0, 8, 0);
        anna.Send(5, 0, -1, 0);
        (int x, int y, int z, ushort[] sky) = ReadChunk(stream);
        Assert.Equal((0, 8, 0), (x, y, z));
        // 32768 is 32 × 32 × 32, a full chunk after decoding.
        Assert.Equal(32768, sky.Length);
        Assert.All(sky, value => Assert.Equal(0, value));
        (x, y, z, ushort[] ground) = ReadChunk(stream);
        Assert.Equal((0, -1, 0), (x, y, z));
        Assert.Equal(26, At(ground, 0, 0, 0));

        // A stream closed while chunks are still being sent ends alone; the server goes on.
        for (int i = 0; i < 20; i++)
            anna.Send(5, i, 1, 0);
        // Linger on with a timeout of 0 makes Dispose reset the connection instead of closing it
        // in order, while up to 20 chunks are still queued.
        stream.Tcp.Client.LingerState = new System.Net.Sockets.LingerOption(true, 0);
        stream.Dispose();
        server.WaitForLine("connection lost!");
        anna.Send(27, "still here");
        // The chat coming back shows the player connection still works after the stream failed.
        anna.ReceiveChat("still here");
    }

    [Fact]
    public void EditsAreRelayedAndSurviveARestart()
    {
        using ServerProcess server = new ServerProcess().Start();
        using (TestClient anna = server.Login("anna"))
        using (TestClient ben = server.Login("ben"))
        using (TestClient stream = OpenChunkStream(server, anna.ClientId))
        {
            anna.Send(6, 3, 90, 3, (ushort)6);
            BlitzBit.BlitPacket edit = ben.Receive(7);
            Assert.Equal((3, 90, 3, (ushort)6), (edit.GetInt32(), edit.GetInt32(), edit.GetInt32(), edit.GetUInt16()));
            anna.Send(8, -5, 90, -40, (ushort)7);
            edit = ben.Receive(9);
            Assert.Equal((-5, 90, -40, (ushort)7), (edit.GetInt32(), edit.GetInt32(), edit.GetInt32(), edit.GetUInt16()));
            // The sender does not get its own edit back within 300 ms.
            Assert.Null(anna.TryReceive(7, 300));

            // World y 90 is chunk y 2 (2 × 32 = 64), local y 26; x 3 and z 3 lie in chunk 0.
            Assert.Equal(6, At(FetchChunk(anna, stream, 0, 2, 0), 3, 26, 3));
            // -5 falls in chunk x -1 at local 27 (-5 + 32), and -40 falls in chunk z -2 at local
            // 24 (-40 + 64).
            Assert.Equal(7, At(FetchChunk(anna, stream, -1, 2, -2), 27, 26, 24));
        }
        server.Stop();
        server.Start();
        using (TestClient anna = server.Login("anna"))
        using (TestClient stream = OpenChunkStream(server, anna.ClientId))
        {
            // After the restart on the same folder, the values can only come from what was saved
            // to disk.
            Assert.Equal(6, At(FetchChunk(anna, stream, 0, 2, 0), 3, 26, 3));
            Assert.Equal(7, At(FetchChunk(anna, stream, -1, 2, -2), 27, 26, 24));
        }
    }
}

/// <summary>The ray, through the world that ChunkManager keeps.</summary>
[Collection("world")]
public class RayTests
{
    [Fact]
    public void RayHitsTheFirstSelectableBlockAndReportsTheCellBefore()
    {
        ChunkManager.SetWorldValue(100, 200, 100, 6);
        Assert.True(TorlelixRay.Fire(new Vector3(100, 203, 100), new Vector3(0, -1, 0), out RayResult result));
        Assert.True(result.hit == new GridCell(100, 200, 100, 6));
        // The normal is the empty cell the ray passed through just before the hit, here the one
        // above it.
        Assert.True(result.normal == new GridCell(100, 201, 100, 0));

        Assert.False(TorlelixRay.Fire(new Vector3(100, 201, 100), new Vector3(0, 1, 0), out result));
        // When nothing is hit, Fire returns false and sets both hit and normal to GridCell.Zero.
        Assert.True(result.hit == GridCell.Zero && result.normal == GridCell.Zero);
    }
}
