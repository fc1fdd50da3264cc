/*
 * Starts the built server as a separate process for each test and talks to it over TCP through
 * TestClient. The first byte a client writes picks the handshake: 0 for a ping and 1 for a login,
 * while any other value gets the connection closed. The tests cover the ping reply (player count
 * and icon bytes), login refusals for a wrong version or a name already in use, join and leave
 * announcements, skin caching and serving, player data files, and what a disconnect releases.
 * Where the server sends nothing back, its log lines, read through WaitForLine and Output, are the
 * evidence.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using BlitzBit;
using BufferSharp;
using Xunit;

/// <summary>Ping, login, unknown clients and packets, skins, player data and disconnect over TCP.</summary>
public class ConnectionTests
{
    /// <summary>
    /// Reads one length-prefixed reply and then writes the confirmation byte the server waits for.
    /// The reply holds an int32 player count followed by the icon as a byte array.
    /// </summary>
    static BufferBuilder Ping(ServerProcess server)
    {
        using TestClient ping = new TestClient(server.TcpPort, 0);
        BufferBuilder reply = new BufferBuilder(ping.RecvRaw());
        ping.Stream.WriteByte(1);
        return reply;
    }

    [Fact]
    public void PingReportsPlayersAndTheIconUnlessTooLarge()
    {
        using ServerProcess server = new ServerProcess().Start();
        BufferBuilder reply = Ping(server);
        // No one has logged in yet, and the temp folder has no icon file.
        Assert.Equal(0, reply.GetInt32());
        Assert.Empty(reply.GetByteArray());

        using TestClient player = server.Login("pinger");
        // The icon is written after startup, so the server must read the file again on each ping.
        File.WriteAllBytes(Path.Combine(server.Folder, "server-icon.png"), new byte[] { 137, 80, 78, 71 });
        reply = Ping(server);
        Assert.Equal(1, reply.GetInt32());
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, reply.GetByteArray());

        // An icon this large is replaced by an empty array and logged as too large, while the
        // player count is still reported.
        File.WriteAllBytes(Path.Combine(server.Folder, "server-icon.png"), new byte[40000]);
        reply = Ping(server);
        Assert.Equal(1, reply.GetInt32());
        Assert.Empty(reply.GetByteArray());
        server.WaitForLine("is too large");

        //-- a pinger that leaves without its confirmation byte is dropped
        using (TestClient gone = new TestClient(server.TcpPort, 0))
        {
            gone.RecvRaw();
            // Closing only the sending side makes the server see end of stream in place of the
            // confirmation byte. ReadByte returning -1 then shows that the server closed the
            // connection.
            gone.Tcp.Client.Shutdown(SocketShutdown.Send);
            Assert.Equal(-1, gone.Stream.ReadByte());
        }
        server.WaitForLine("failed to respond");
    }

    /// <summary>
    /// Attempts a login that must be refused. A refusal starts with int32 -1 followed by strings,
    /// and the client still writes its confirmation byte.
    /// </summary>
    static BlitPacket Refused(ServerProcess server, string name, string version)
    {
        using TestClient client = new TestClient(server.TcpPort, 1);
        client.SendRaw(TestClient.Packet(name, "skin", version).ToArray());
        BlitPacket response = new BlitPacket(client.RecvRaw());
        client.Stream.WriteByte(1);
        Assert.Equal(-1, response.GetInt32());
        return response;
    }

    [Fact]
    public void LoginChecksVersionAndNameThenAnnouncesThePlayer()
    {
        using ServerProcess server = new ServerProcess().Start();
        BlitPacket wrongVersion = Refused(server, "anna", "0.0.1");
        Assert.Equal("Failed to Initialize!", wrongVersion.GetString());
        // The second string names the version the server expects.
        Assert.Contains("'1.0.0'", wrongVersion.GetString());

        using TestClient anna = server.Login("anna", "hashA", new byte[] { 7, 7 });
        // The skin uploaded during login is stored in skindex, with its hash as the file name.
        Assert.Equal(new byte[] { 7, 7 }, File.ReadAllBytes(Path.Combine(server.Folder, "skindex", "hashA")));
        // A name whose player is still connected is refused.
        Assert.Equal("Username taken!", Refused(server, "anna", "1.0.0").GetString());

        using TestClient ben = server.Login("ben", "hashB");
        // Packet 1 announces the newcomer (name, then skin hash) to players already connected. The
        // newcomer gets one packet 1 for each player already present.
        BlitPacket joined = anna.Receive(1);
        Assert.Equal("ben", joined.GetString());
        Assert.Equal("hashB", joined.GetString());
        BlitPacket other = ben.Receive(1);
        Assert.Equal("anna", other.GetString());
        Assert.Equal("hashA", other.GetString());
        anna.ReceiveChat("<color=yellow>ben joined the game</color>");
        ben.ReceiveChat("<color=yellow>ben joined the game</color>");
        Assert.NotEqual(anna.ClientId, ben.ClientId);

        //-- the two length bytes of a raw message in two pieces
        using TestClient split = new TestClient(server.TcpPort, 1);
        // NoDelay sends the low length byte as a separate segment, and the sleep makes the server
        // read the two-byte prefix in two reads. It must still put the prefix together before
        // reading the body.
        split.Tcp.NoDelay = true;
        byte[] request = TestClient.Packet("carl", "hashA", "1.0.0").ToArray();
        split.Stream.WriteByte((byte)request.Length);
        Thread.Sleep(200);
        split.Stream.WriteByte((byte)(request.Length >> 8));
        split.Stream.Write(request);
        Assert.Equal(0, new BlitPacket(split.RecvRaw()).GetInt32());
    }

    [Fact]
    public void UnknownClientIsDroppedAndUnknownPacketLogged()
    {
        using ServerProcess server = new ServerProcess().Start();
        // First byte 7 matches neither handshake, so the server closes the socket without a reply.
        using (TestClient unknown = new TestClient(server.TcpPort, 7))
            Assert.Equal(-1, unknown.Stream.ReadByte());

        using TestClient player = server.Login("carl");
        player.Send(99, new byte[] { 1, 2, 3 });
        server.WaitForLine("Sent an Unknown-Packet of size: 7");
        // The chat echo that follows shows the connection survived the unknown packet.
        player.Send(27, "still here");
        player.ReceiveChat("<carl> still here");
    }

    [Fact]
    public void SkinsAreServedAtOnceOrWhenUploaded()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna", "stored", new byte[] { 1, 1 });
        // Packet 3 asks for a skin by hash. When the hash is already stored, the reply is packet 4
        // with the hash and the skin bytes.
        anna.Send(3, "stored");
        BlitPacket skin = anna.Receive(4);
        Assert.Equal("stored", skin.GetString());
        Assert.Equal(new byte[] { 1, 1 }, skin.GetByteArray());

        // A hash nobody has uploaded gets no answer. The request stays pending until a login
        // uploads that hash, and then it is answered.
        anna.Send(3, "later");
        Assert.Null(anna.TryReceive(4, 500));
        using TestClient ben = server.Login("ben", "later", new byte[] { 2, 2, 2 });
        skin = anna.Receive(4);
        Assert.Equal("later", skin.GetString());
        Assert.Equal(new byte[] { 2, 2, 2 }, skin.GetByteArray());

        using TestClient carl = server.Login("carl", "huge", new byte[56097]);
        server.WaitForLine("Failed to cache skin!");
        Assert.False(File.Exists(Path.Combine(server.Folder, "skindex", "huge")));
    }

    [Fact]
    public void PlayerDataIsSavedAndReturnedAtTheNextLogin()
    {
        using ServerProcess server = new ServerProcess().Start();
        using (TestClient anna = server.Login("anna"))
        {
            // The first login of a name returns empty player data.
            Assert.Empty(anna.PlayerData);
            anna.Send(33, new BlitPacket(new byte[] { 4, 5, 6 }));
            // Packet 33 stores its byte array as world/player/<name>.
            server.WaitForLine("Saved playerdata for 'anna', size of: 3");
        }
        Assert.Equal(new byte[] { 4, 5, 6 }, File.ReadAllBytes(server.World("player/anna")));
        // A name that is still connected is refused, so the server is given time to drop the first
        // session before the same name logs in again.
        Thread.Sleep(500);
        using (TestClient anna = server.Login("anna"))
            Assert.Equal(new byte[] { 4, 5, 6 }, anna.PlayerData);

        using TestClient outside = server.Login("..");
        outside.Send(33, new BlitPacket(new byte[] { 1 }));
        outside.Send(27, "done");
        outside.ReceiveChat("<..> done");
        Assert.DoesNotContain("Saved playerdata for '..'", server.Output);
    }

    [Fact]
    public void DisconnectAnnouncesLeavingReleasesLocksAndEndsTheChunkStream()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna");
        // Not in a using block, because ben is disposed partway through the test.
        TestClient ben = server.Login("ben");
        anna.ReceiveChat("ben joined the game");
        using TestClient chunks = WorldTests.OpenChunkStream(server, ben.ClientId);
        // Ben opens a chest (24) and a furnace (30) and so holds both locks.
        ben.Send(24, 1, 2, 3);
        ben.Receive(25);
        ben.Send(30, 4, 5, 6);
        ben.Receive(29);
        ben.Dispose();

        // Packet 2 carries the name of the player who left.
        Assert.Equal("ben", anna.Receive(2).GetString());
        anna.ReceiveChat("<color=yellow>ben left the game</color>");
        server.WaitForLine("Saved Entites: 0");
        // Anna can now open the same chest and furnace, which shows that ben's locks were released
        // when he disconnected.
        anna.Send(24, 1, 2, 3);
        anna.Receive(25);
        anna.Send(30, 4, 5, 6);
        anna.Receive(29);
        // -1 means the server closed the extra connection opened for ben.
        Assert.Equal(-1, chunks.Stream.ReadByte());
    }
}
