/*
 * Starts a server process for each test and checks entity packets between clients. Creating an
 * entity sends a spawn to every player in range, and changes, destroys and relayed text frames
 * reach the other clients. In the range test, players move with position packets (10), which makes
 * the server spawn or despawn the entity for each player separately and hand control to the
 * nearest player. Entities must also outlive a restart and a burst of simultaneous disconnects.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bratevan.Compression;
using BlitzBit;
using Xunit;

/// <summary>Entities over the network: created, changed, spawned by range, controlled and saved.</summary>
public class EntityTests
{
    /// <summary>
    /// Takes the next spawn frame (19), checks the entity type and the first float, which every
    /// test creates as 4, and returns the id the server assigned.
    /// </summary>
    static ulong Spawned(TestClient client, int type)
    {
        BlitPacket spawn = client.Receive(19);
        ulong id = spawn.GetUInt64();
        Assert.Equal(type, spawn.GetInt32());
        Assert.Equal(4f, spawn.GetSingle());
        return id;
    }

    /// <summary>
    /// Takes the next controller frame (11): the entity id and the controlling player's name. An
    /// empty name means no player controls it.
    /// </summary>
    static (ulong, string) Controller(TestClient client)
    {
        BlitPacket control = client.Receive(11);
        return (control.GetUInt64(), control.GetString());
    }

    [Fact]
    public void CreateChangeAndDestroyReachEveryClient()
    {
        using ServerProcess server = new ServerProcess().Start();
        using TestClient anna = server.Login("anna");
        using TestClient ben = server.Login("ben");
        // Create fields: type, three floats and a data byte array. Both the creator and the other
        // client get the spawn, with the same id.
        anna.Send(15, 2, 4f, 5f, 6f, new byte[] { 1 });
        ulong id = Spawned(anna, 2);
        Assert.Equal(id, Spawned(ben, 2));

        anna.Send(17, id, 1f, 2f, 3f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 1f);
        Assert.Equal(id, ben.Receive(17).GetUInt64());
        anna.Send(18, id, new byte[] { 2 });
        Assert.Equal(id, ben.Receive(18).GetUInt64());
        foreach (int relayed in new[] { 12, 14 })
        {
            anna.Send(relayed, "x");
            Assert.Equal("x", ben.Receive(relayed).GetString());
        }
        Assert.Equal(new byte[] { 21, 0, 0, 0, 7 }, StartTests.UdpEcho(server.UdpPort, new byte[] { 21, 0, 0, 0, 7 }));

        anna.Send(16, id);
        // The destroy packet (20) goes to the creator as well as to the other client.
        Assert.Equal(id, anna.Receive(20).GetUInt64());
        Assert.Equal(id, ben.Receive(20).GetUInt64());
    }

    [Fact]
    public void EntitiesSpawnByRangeFollowTheNearestPlayerAndSurviveARestart()
    {
        using ServerProcess server = new ServerProcess().Start();
        ulong id;
        using (TestClient anna = server.Login("anna"))
        {
            TestClient ben = server.Login("ben");
            anna.Send(15, 3, 4f, 0f, 0f, new byte[0]);
            id = Spawned(anna, 3);
            Spawned(ben, 3);

            ben.Send(10, "ben", 1000f, 0f, 0f);
            // The entity sits at x 4. At x 1000 ben is out of range, and returning to x 10 spawns
            // it again for ben only, so anna receives no second spawn.
            ben.Send(10, "ben", 10f, 0f, 0f);
            Assert.Equal(id, Spawned(ben, 3));
            Assert.Null(anna.TryReceive(19, 500));
            // Ben's move puts him in control, and anna is told about it too.
            Assert.Equal((id, "ben"), Controller(anna));

            Assert.Equal((id, "ben"), Controller(ben));
            anna.Send(10, "anna", 5f, 0f, 0f);
            // Anna at x 5 is 1 away, against 6 for ben, so control passes to her.
            Assert.Equal((id, "anna"), Controller(ben));

            // At x 500 the entity despawns for ben only.
            ben.Send(10, "ben", 500f, 0f, 0f);
            Assert.Equal(id, ben.Receive(20).GetUInt64());
            Assert.Null(anna.TryReceive(20, 500));

            anna.Send(10, "anna", 500f, 0f, 0f);
            // Frames are taken in arrival order. The first 11 frame here is the earlier hand-over
            // to anna, still queued, and the one after it shows control cleared once she is out of
            // range too.
            Assert.Equal((id, "anna"), Controller(anna));
            Assert.Equal((id, ""), Controller(anna));

            // Back in range, then gone: a returning player is sent the entity again.
            ben.Send(10, "ben", 10f, 0f, 0f);
            Assert.Equal(id, Spawned(ben, 3));
            ben.Dispose();
            anna.Receive(2);
            using TestClient back = server.Login("ben");
            back.Send(10, "ben", 10f, 0f, 0f);
            Assert.Equal(id, Spawned(back, 3));
        }
        // After the restart the entity must come from the saved world, at its old id.
        server.Stop();
        server.Start();
        using (TestClient anna = server.Login("anna"))
        {
            anna.Send(10, "anna", 0f, 0f, 0f);
            Assert.Equal(id, Spawned(anna, 3));
        }
    }

    [Fact]
    public void PlayersLeavingTogetherKeepTheEntitySave()
    {
        using ServerProcess server = new ServerProcess().Start();
        // Five players log in, and the first one creates three entities.
        TestClient[] players = Enumerable.Range(0, 5).Select(i => server.Login("p" + i)).ToArray();
        for (int i = 0; i < 3; i++)
        {
            players[0].Send(15, 1, 4f, 0f, 0f, new byte[0]);
            Spawned(players[0], 1);
        }

        // The players disconnect concurrently. The loop waits for five save or failure log lines
        // before it checks the file.
        Parallel.ForEach(players, player => player.Dispose());
        DateTime end = DateTime.Now.AddSeconds(30);
        while (server.Output.Split('\n').Count(l => l.Contains("Saved Entites") || l.Contains("Failed to save entities")) < 5)
        {
            // On timeout, the server output becomes the failure message.
            Assert.True(DateTime.Now < end, server.Output);
            Thread.Sleep(50);
        }

        Assert.DoesNotContain("Failed to save entities", server.Output);
        // The first four bytes of the decompressed entity.dat, read as an int32, equal the three
        // entities created.
        Assert.Equal(3, BitConverter.ToInt32(GZipCompression.Decompress(File.ReadAllBytes(server.World("entity.dat")))));
    }
}
