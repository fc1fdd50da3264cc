/*
 * Starts a server process for each test and checks gameplay packets between logged-in clients. The
 * tests cover chat broadcast, the /time command and the day clock it controls (including the
 * clock's rollover and its files across a restart), chest and furnace locks with their saved data,
 * position relay over TCP and UDP, and relays addressed to one named player or to everyone. A chat
 * round trip often serves as a barrier: when the echo arrives, the server has handled every
 * earlier frame from that client.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BlitzBit;
using Xunit;

/// <summary>Chat, the /time command, the day clock, chests, furnaces, positions and the event relay.</summary>
public class GameplayTests
{
    [Fact]
    public void ChatReachesEveryone()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna");
        using TestClient ben = server.Login("ben");
        anna.Send(27, "hello");
        Assert.Equal("<anna> hello", anna.ReceiveChat("hello"));
        Assert.Equal("<anna> hello", ben.ReceiveChat("hello"));
    }

    /// <summary>
    /// Sends a command (32) and waits for the chat reply. Even a /time error broadcasts a clock
    /// packet (23) to both clients. Both are consumed so that later reads do not pick up stale
    /// frames, and the sender's day value is returned.
    /// </summary>
    static float TimeCommand(TestClient sender, TestClient other, string command, string reply)
    {
        sender.Send(32, command);
        sender.ReceiveChat(reply);
        float day = sender.Receive(23).GetSingle();
        other.Receive(23);
        return day;
    }

    [Fact]
    public void TimeCommandSetsAndAddsOrExplainsTheError()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna");
        using TestClient ben = server.Login("ben");
        // The ranges allow for the clock advancing during the round trip: "set day" lands near
        // 100, adding 50 gives 150 to 152, and "set night" lands near 820.
        Assert.InRange(TimeCommand(anna, ben, "/time set day", "Set the Time to Day!"), 100, 101);
        Assert.InRange(TimeCommand(anna, ben, "/time add 50", "Added 50 to the Time."), 150, 152);
        Assert.InRange(TimeCommand(anna, ben, "/time set night", "Set the Time to Night!"), 820, 821);
        TimeCommand(anna, ben, "/time set noon", "<color=red>Failed to set Time: Invalid arguments!</color>");
        TimeCommand(anna, ben, "/time add x", "<color=red>Failed to add Time: Invalid arguments!</color>");

        anna.Send(32, "/time");
        anna.ReceiveChat("<color=red>Failed to modify Time: Incorrect arguments!</color>");
        anna.Send(32, "/weather clear");
        anna.ReceiveChat("<color=red>Unknown Command!</color>");
        // A bare "/time" and an unknown command broadcast no clock packet.
        Assert.Null(ben.TryReceive(23, 500));
    }

    /// <summary>
    /// An empty packet 22 asks for the clock. The 23 reply holds the day as a float and the day
    /// count as an int32.
    /// </summary>
    static (float day, int count) Clock(TestClient client)
    {
        client.Send(22);
        BlitPacket clock = client.Receive(23);
        return (clock.GetSingle(), clock.GetInt32());
    }

    [Fact]
    public void DayClockRisesWrapsAndIsRestored()
    {
        using ServerProcess server = new ServerProcess();
        server.Start();
        using (TestClient anna = server.Login("anna"))
        {
            float start = Clock(anna).day;
            Thread.Sleep(2500);
            // After 2.5 seconds the day has risen by 2 to 3, which is about one unit per second.
            Assert.InRange(Clock(anna).day - start, 2, 3);

            // Adds enough to bring the day to about 1438, so it rolls over to the next day during
            // the 3.5-second sleep that follows.
            anna.Send(32, "/time add " + (1438 - Clock(anna).day));
            // The broadcast from the command is consumed here, so the Clock call that follows
            // reads its own reply.
            anna.Receive(23);
            Thread.Sleep(3500);
            (float day, int count) = Clock(anna);
            Assert.Equal(1, count);
            Assert.InRange(day, 0, 3);
            // The day count is also written as an int32 to world/day.count.epoch.
            Assert.Equal(1, BitConverter.ToInt32(File.ReadAllBytes(server.World("day.count.epoch"))));
        }
        server.Stop();
        // Stopping writes the day to world/day.epoch, and after the restart the clock resumes from
        // that value.
        float saved = BitConverter.ToSingle(File.ReadAllBytes(server.World("day.epoch")));
        server.Start();
        using (TestClient anna = server.Login("anna"))
        {
            (float day, int count) = Clock(anna);
            Assert.Equal(1, count);
            Assert.InRange(day, saved, saved + 3);
        }
    }

    /// <summary>A chest (25) or furnace (29) opened at x, y, z: its stored data.</summary>
    static byte[] Opened(TestClient client, int id, int x, int y, int z)
    {
        BlitPacket opened = client.Receive(id);
        // The opened packet repeats the coordinates as three int32 values before the data.
        Assert.Equal(new[] { x, y, z }, new[] { opened.GetInt32(), opened.GetInt32(), opened.GetInt32() });
        return opened.GetByteArray();
    }

    [Fact]
    public void ChestsLockForTheOpenerAndSaveFromTheHolderOnly()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna");
        using TestClient ben = server.Login("ben");
        anna.Send(24, 1, 2, 3);
        // A chest never saved opens with empty data.
        Assert.Empty(Opened(anna, 25, 1, 2, 3));

        ben.Send(24, 1, 2, 3);
        // Anna holds the lock, so ben gets no reply.
        Assert.Null(ben.TryReceive(25, 500));
        // Ben's save is ignored because he does not hold the chest. Only anna's data reaches
        // stow/1o2o3, named by x, y and z joined with "o".
        ben.Send(26, 1, 2, 3, new byte[] { 6 });
        anna.Send(26, 1, 2, 3, new byte[] { 9, 9 });
        anna.Send(27, "sync");
        anna.ReceiveChat("sync");
        Assert.Equal(new byte[] { 9, 9 }, File.ReadAllBytes(server.World("stow/1o2o3")));

        // Ben can open the chest after anna's save, so the holder's save also releases the lock.
        ben.Send(24, 1, 2, 3);
        Assert.Equal(new byte[] { 9, 9 }, Opened(ben, 25, 1, 2, 3));
    }

    /// <summary>
    /// Takes the next block-set frame (9), checks that it is for the furnace at 5, 70, 5, and
    /// returns the block value: 9 after the furnace is opened and 10 once it is lit.
    /// </summary>
    static ushort FurnaceBlock(TestClient client)
    {
        BlitPacket set = client.Receive(9);
        Assert.Equal(new[] { 5, 70, 5 }, new[] { set.GetInt32(), set.GetInt32(), set.GetInt32() });
        return set.GetUInt16();
    }

    [Fact]
    public void FurnacesLockSaveAndLightByTheirData()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna");
        using TestClient ben = server.Login("ben");
        anna.Send(30, 5, 70, 5);
        Assert.Empty(Opened(anna, 29, 5, 70, 5));
        Assert.Equal(9, FurnaceBlock(anna));
        Assert.Equal(9, FurnaceBlock(ben));

        // ushort 1, then a byte array, then ushort 1: the furnace burns.
        byte[] lit = { 1, 0, 2, 0, 0, 0, 8, 8, 1, 0 };
        // Ben's send is ignored, so only anna's save lights the furnace, and it is written to
        // meta/F5o70o5.
        ben.Send(31, 5, 70, 5, lit);
        anna.Send(31, 5, 70, 5, lit);
        Assert.Equal(10, FurnaceBlock(ben));
        Assert.Equal(lit, File.ReadAllBytes(server.World("meta/F5o70o5")));

        // Reopening returns the saved data and sends the lit block again.
        ben.Send(30, 5, 70, 5);
        Assert.Equal(lit, Opened(ben, 29, 5, 70, 5));
        Assert.Equal(10, FurnaceBlock(ben));
    }

    [Fact]
    public void PlayerPositionsAreRelayed()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna");
        using TestClient ben = server.Login("ben");
        anna.Send(0, 1f, 2f, 3f);
        BlitPacket position = ben.Receive(0);
        Assert.Equal(1f, position.GetSingle());
        // A TCP position (0) goes to the other players but not back to the sender.
        Assert.Null(anna.TryReceive(0, 500));

        using UdpClient first = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        using UdpClient second = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // Over UDP, a datagram comes back to its own sender. A datagram from a second endpoint
        // also reaches the endpoint that sent earlier, so the server keeps endpoints that have
        // sent to it.
        second.Client.ReceiveTimeout = 10000;
        IPEndPoint target = new IPEndPoint(IPAddress.Loopback, server.UdpPort), from = null;
        second.Send(new byte[] { 0, 0, 0, 0, 1 }, 5, target);
        Assert.Equal(new byte[] { 0, 0, 0, 0, 1 }, second.Receive(ref from));
        first.Send(new byte[] { 0, 0, 0, 0, 2 }, 5, target);
        Assert.Equal(new byte[] { 0, 0, 0, 0, 2 }, second.Receive(ref from));
    }

    [Fact]
    public void EventsAreRelayedToTheNamedPlayerOrToAll()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna");
        using TestClient ben = server.Login("ben");
        anna.Send((int)Packet.ReqUserData, "ben");
        // A user-data request with a name goes only to that player, not back to the sender. The
        // "all" request and the user chunk reach every player, the sender included.
        Assert.Equal("ben", ben.Receive((int)Packet.SendUserData).GetString());
        Assert.Null(anna.TryReceive((int)Packet.SendUserData, 500));
        anna.Send((int)Packet.ReqAllUserData, "all");
        Assert.Equal("all", anna.Receive((int)Packet.SendAllUserData).GetString());
        Assert.Equal("all", ben.Receive((int)Packet.SendAllUserData).GetString());
        ben.Send((int)Packet.SendUserChunk, "chunk");
        Assert.Equal("chunk", anna.Receive((int)Packet.RecvUserChunk).GetString());
        Assert.Equal("chunk", ben.Receive((int)Packet.RecvUserChunk).GetString());
    }
}
