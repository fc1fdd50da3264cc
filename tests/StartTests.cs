/*
 * Runs the server as a separate process and checks, from outside, what it writes to its folder,
 * prints and answers over TCP and UDP. Each test builds a ServerProcess in its own folder, may
 * write a server.conf before Start, and can Stop and Start it again on the same folder. UdpEcho
 * sends one datagram and returns the first reply.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>Start, configuration and stop, as the start command runs the server.</summary>
public class StartTests
{
    [Fact]
    public void StartInAnEmptyFolderWritesDefaultsAndListens()
    {
        using ServerProcess server = new ServerProcess(writeConf: false).Start();

        // The file is read after Start, so it holds what the server wrote back, not anything the
        // test wrote.
        string conf = File.ReadAllText(Path.Combine(server.Folder, "server.conf"));
        // The fixed ports 4444 and 5555 are the defaults written for an empty folder; the tests
        // that supply a conf use server.TcpPort and server.UdpPort.
        foreach (string line in new[] { "HOST_ADDRESS=0.0.0.0", "HOST_TCP_PORT=4444", "HOST_UDP_PORT=5555", "WORLD_NAME=world", "GENERATION_SEED=0" })
            Assert.Contains(line, conf);
        foreach (string folder in new[] { "player", "entity", "area", "meta", "stow" })
            Assert.True(Directory.Exists(server.World(folder)), folder);
        // SpinUntil polls for the init file for up to 5000 ms and returns false on timeout, which
        // fails the assert.
        Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(server.Folder, "init")), 5000));
        Assert.Contains("Starting Voxel Server.. Version: 1.0.0", server.Output);

        using TcpClient tcp = new TcpClient("127.0.0.1", 4444);
        // The server relays to the sender as well, so the only peer gets its own six bytes back
        // unchanged.
        Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 2 }, UdpEcho(5555, new byte[] { 0, 0, 0, 0, 1, 2 }));
    }

    /// <summary>A player position (UDP 0), which the server relays to every peer it has heard from, the sender too.</summary>
    public static byte[] UdpEcho(int port, byte[] datagram)
    {
        using UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // With a 10000 ms timeout, Receive throws instead of blocking forever when nothing is
        // relayed.
        udp.Client.ReceiveTimeout = 10000;
        // The client is bound to port 0, so the system picks a free local port.
        udp.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, port));
        IPEndPoint from = null;
        return udp.Receive(ref from);
    }

    [Fact]
    public void ConfigurationValuesAreUsedAndMissingKeysAdded()
    {
        using ServerProcess server = new ServerProcess(writeConf: false);
        // HOST_ADDRESS is left out and a comment line is included; the checks below expect the
        // missing key to be added and the given values kept.
        File.WriteAllText(Path.Combine(server.Folder, "server.conf"),
            "#comment\nHOST_TCP_PORT=" + server.TcpPort + "\nHOST_UDP_PORT=" + server.UdpPort + "\nWORLD_NAME=custom\nGENERATION_SEED=5");
        server.Start();

        string conf = File.ReadAllText(Path.Combine(server.Folder, "server.conf"));
        Assert.Contains("HOST_ADDRESS=0.0.0.0", conf);
        Assert.Contains("WORLD_NAME=custom", conf);
        Assert.True(Directory.Exists(Path.Combine(server.Folder, "custom", "area")));
        using (TestClient client = server.Login("conf"))
            Assert.NotEqual(0, client.ClientId);
        // Stop comes before the conf is rewritten, so the next Start reads the new seed.
        server.Stop();

        // The world keeps the seed it was made with, whatever GENERATION_SEED says later.
        File.WriteAllText(Path.Combine(server.Folder, "server.conf"), conf.Replace("GENERATION_SEED=5", "GENERATION_SEED=9"));
        server.Start();
        Assert.Contains("Loaded World Generation Seed: 5", server.Output);
        // The seed file starts with the seed as a four-byte Int32, read with BitConverter.
        Assert.Equal(5, BitConverter.ToInt32(File.ReadAllBytes(Path.Combine(server.Folder, "custom", "seed"))));
        server.Stop();
    }

    [Fact]
    public void StopSavesTheWorldAndExits()
    {
        using ServerProcess server = new ServerProcess().Start();
        using (TestClient client = server.Login("stopper"))
        {
            // Makes an edit, so there is a region for Stop to save.
            client.Send(6, 3, 90, 3, (ushort)6);
            client.Send(22);
            // Waits for the 23 reply before the client is disposed.
            client.Receive(23);
        }
        Thread.Sleep(500);
        server.Stop();

        string output = server.Output;
        // Everything checked below must come after the shutdown line, so the save happens during
        // Stop.
        int shutting = output.IndexOf("Shutting down..");
        Assert.True(shutting > 0, output);
        Assert.True(output.IndexOf("Saved Regions: 1") > shutting, output);
        Assert.True(output.IndexOf("Reached target: Shutdown.") > shutting, output);
        // "Exit." must be the last text printed.
        Assert.EndsWith("Exit.", output.TrimEnd());
        Assert.NotEmpty(Directory.GetFiles(server.World("area")));
        foreach (string file in new[] { "entity.dat", "day.epoch", "day.count.epoch" })
            Assert.True(File.Exists(server.World(file)), file);
    }
}
