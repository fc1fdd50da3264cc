/*
 * ServerProcess starts the built server with dotnet in its own temp folder, collects its stdout
 * and stderr lines under a lock, and lets tests block until a given line appears. TestClient opens
 * a TCP connection, performs the length-prefixed raw handshake, and then starts a background
 * thread that queues BlitzBit frames. Receive and TryReceive take frames from that queue by packet
 * id. WorldFixture sets static configuration and indexes for the in-process tests, and the "world"
 * collection shares one instance across those tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BlitzBit;
using Xunit;

/// <summary>
/// The server as the README's start command runs it: its own process in a folder of its own, with
/// a server.conf that listens on 127.0.0.1 and on ports picked here.
/// </summary>
public sealed class ServerProcess : IDisposable
{
    public readonly string Folder;
    /// <summary>
    /// Each port comes from FreePort and is written into server.conf.
    /// </summary>
    public readonly int TcpPort = FreePort();
    public readonly int UdpPort = FreePort();
    private Process process;
    /// <summary>
    /// Every output line, guarded by locking the list itself. Each add pulses waiting threads so
    /// WaitForLine can check again.
    /// </summary>
    private readonly List<string> lines = new List<string>();

    /// <summary>
    /// Passing an existing folder lets a test reuse it, and writeConf false lets a test write its
    /// own server.conf. The seed becomes GENERATION_SEED.
    /// </summary>
    public ServerProcess(string folder = null, bool writeConf = true, int seed = 0)
    {
        Folder = folder ?? Directory.CreateTempSubdirectory("server").FullName;
        if (writeConf)
            File.WriteAllText(Path.Combine(Folder, "server.conf"), "HOST_ADDRESS=127.0.0.1\nHOST_TCP_PORT=" + TcpPort +
                "\nHOST_UDP_PORT=" + UdpPort + "\nWORLD_NAME=world\nGENERATION_SEED=" + seed);
    }

    /// <summary>
    /// Resolves a path under the world folder, because server.conf sets WORLD_NAME to world.
    /// </summary>
    public string World(string path) { return Path.Combine(Folder, "world", path); }

    public ServerProcess Start()
    {
        // Clearing the lines matters on a restart: otherwise the previous run's startup line would
        // satisfy WaitForLine at once.
        lines.Clear();
        // Runs the same server build the tests reference, with the temp folder as its working
        // directory.
        ProcessStartInfo info = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location)
        {
            WorkingDirectory = Folder,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        process = Process.Start(info);
        // Data is null when the stream ends, so only real lines are stored.
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) { lines.Add(e.Data); Monitor.PulseAll(lines); } };
        process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) { lines.Add(e.Data); Monitor.PulseAll(lines); } };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        WaitForLine("Finished! Server started");
        return this;
    }

    public string Output { get { lock (lines) { return string.Join("\n", lines); } } }

    /// <summary>
    /// Searches all lines collected so far, so a line printed before the call returns at once. The
    /// wait is at least 1 ms, and the method throws only after a timed-out wait with the deadline
    /// passed. A pulse makes it search again.
    /// </summary>
    public void WaitForLine(string text, int timeoutMs = 30000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        lock (lines)
            while (!lines.Exists(l => l.Contains(text)))
                if (!Monitor.Wait(lines, Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds)) && DateTime.Now >= end)
                    throw new TimeoutException("No line '" + text + "' in:\n" + string.Join("\n", lines));
    }

    /// <summary>Sends SIGTERM, as a service manager does, and waits for the process to end.</summary>
    public void Stop()
    {
        // Runs the Unix kill command to send SIGTERM. The wait without a timeout comes after the
        // timed one, because it also waits for the redirected output to reach its end.
        Process.Start("kill", "-TERM " + process.Id).WaitForExit();
        Assert.True(process.WaitForExit(30000), Output);
        process.WaitForExit();
    }

    public TestClient Login(string name, string skinHash = "skin", byte[] skin = null)
    {
        return TestClient.Login(TcpPort, name, skinHash, skin);
    }

    public void Dispose()
    {
        // Dispose kills the process if it is still running, and any error while deleting the
        // folder is ignored.
        if (process != null && !process.HasExited)
            process.Kill();
        try { Directory.Delete(Folder, true); } catch { }
    }

    /// <summary>
    /// Binding to port 0 lets the OS choose a free port, which is read back and released for the
    /// server to use.
    /// </summary>
    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}

/// <summary>
/// A game client: the raw handshakes of ConnectionHandling, then BlitzBit frames.
/// </summary>
public sealed class TestClient : IDisposable
{
    public readonly TcpClient Tcp;
    public readonly NetworkStream Stream;
    /// <summary>
    /// ClientId and PlayerData are filled from the login reply.
    /// </summary>
    public int ClientId;
    public byte[] PlayerData;
    private readonly List<(int id, byte[] data)> frames = new List<(int, byte[])>();

    /// <summary>
    /// The first byte picks the server's handshake: 0 for a ping and 1 for a login. The 10-second
    /// ReadTimeout applies to raw reads and to the frame reader.
    /// </summary>
    public TestClient(int port, byte first)
    {
        Tcp = new TcpClient("127.0.0.1", port);
        Stream = Tcp.GetStream();
        Stream.ReadTimeout = 10000;
        Stream.WriteByte(first);
    }

    /// <summary>First byte 1, then username, skin hash and version; on success the skin when asked.</summary>
    public static TestClient Login(int port, string name, string skinHash = "skin", byte[] skin = null, string version = "1.0.0")
    {
        TestClient client = new TestClient(port, 1);
        BlitPacket request = new BlitPacket();
        request.Append(name);
        request.Append(skinHash);
        request.Append(version);
        client.SendRaw(request.ToArray());
        // The reply holds an int32 status (0 on success), an int32 that is 1 when the server wants
        // the skin, the stored player data and the client id.
        BlitPacket response = new BlitPacket(client.RecvRaw());
        Assert.Equal(0, response.GetInt32());
        bool needSkin = response.GetInt32() == 1;
        client.PlayerData = response.GetByteArray();
        client.ClientId = response.GetInt32();
        if (needSkin)
        {
            // The server answers an uploaded skin with the single byte 1, and after that the
            // client writes its own confirmation byte.
            client.SendRaw(skin ?? new byte[] { 1, 2, 3 });
            Assert.Equal(1, client.Stream.ReadByte());
        }
        client.Stream.WriteByte(1);
        new Thread(client.ReadFrames) { IsBackground = true }.Start();
        // The join message (28) comes once the server has added and inserted the player.
        lock (client.frames)
            while (!client.frames.Exists(f => f.id == 28))
                Assert.True(Monitor.Wait(client.frames, 10000), "not inserted");
        return client;
    }

    /// <summary>NetworkFunctions.Send: a ushort length, then the bytes.</summary>
    public void SendRaw(byte[] data)
    {
        // The length is a ushort written with BitConverter, and RecvRaw reads it back the same
        // way.
        Stream.Write(BitConverter.GetBytes((ushort)data.Length));
        Stream.Write(data);
    }

    public byte[] RecvRaw()
    {
        // ReadExactly throws if the server closes the connection before the full message arrives.
        byte[] data = new byte[BitConverter.ToUInt16(ReadExactly(2))];
        Stream.ReadExactly(data);
        return data;
    }

    public byte[] ReadExactly(int count)
    {
        byte[] data = new byte[count];
        Stream.ReadExactly(data);
        return data;
    }

    /// <summary>A BlitzBit frame: packet id, payload length, payload.</summary>
    public void Send(int id, BlitPacket packet)
    {
        byte[] data = packet.ToArray();
        // Locking the stream keeps the three writes of one frame together when tests send from
        // several threads.
        lock (Stream)
        {
            Stream.Write(BitConverter.GetBytes(id));
            Stream.Write(BitConverter.GetBytes(data.Length));
            Stream.Write(data);
        }
    }

    public void Send(int id, params object[] values)
    {
        Send(id, Packet(values));
    }

    /// <summary>
    /// Values are appended by runtime type. Any other type, such as a double or a byte, is skipped,
    /// which is why the tests write float literals with f.
    /// </summary>
    public static BlitPacket Packet(params object[] values)
    {
        BlitPacket packet = new BlitPacket();
        foreach (object value in values)
            switch (value)
            {
                case int i: packet.Append(i); break;
                case ushort u: packet.Append(u); break;
                case float f: packet.Append(f); break;
                case ulong l: packet.Append(l); break;
                case string s: packet.Append(s); break;
                case byte[] b: packet.Append(b); break;
            }
        return packet;
    }

    /// <summary>
    /// Each frame is an int32 id, an int32 payload length and the payload. The first failed read,
    /// such as the socket closing, ends the thread, but frames already queued can still be taken.
    /// </summary>
    private void ReadFrames()
    {
        try
        {
            while (true)
            {
                int id = BitConverter.ToInt32(ReadExactly(4));
                byte[] data = ReadExactly(BitConverter.ToInt32(ReadExactly(4)));
                lock (frames) { frames.Add((id, data)); Monitor.PulseAll(frames); }
            }
        }
        catch (Exception) { }
    }

    /// <summary>Waits for the next frame with this packet id and takes it; null after the timeout.</summary>
    public BlitPacket TryReceive(int id, int timeoutMs = 10000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        lock (frames)
            while (true)
            {
                // Only the first matching frame is removed, and frames with other ids stay in
                // order for their own readers.
                int index = frames.FindIndex(f => f.id == id);
                if (index >= 0)
                {
                    byte[] data = frames[index].data;
                    frames.RemoveAt(index);
                    return new BlitPacket(data);
                }
                int left = (int)(end - DateTime.Now).TotalMilliseconds;
                if (left <= 0)
                    return null;
                // Any new frame wakes the wait, and the search runs again with the time left.
                Monitor.Wait(frames, left);
            }
    }

    public BlitPacket Receive(int id, int timeoutMs = 10000)
    {
        BlitPacket packet = TryReceive(id, timeoutMs);
        Assert.True(packet != null, "no packet " + id);
        return packet;
    }

    /// <summary>
    /// Chat frames (28) that do not match are consumed and discarded. When none matches, the
    /// Receive timeout fails the test.
    /// </summary>
    public string ReceiveChat(string containing)
    {
        while (true)
        {
            string message = Receive(28).GetString();
            if (message.Contains(containing))
                return message;
        }
    }

    public void Dispose()
    {
        Tcp.Close();
    }
}

/// <summary>
/// The world in this process, for the tests that call the server's classes directly: a world
/// folder of its own, the biomes and blocks indexed, and a network that is set up but not started.
/// </summary>
public sealed class WorldFixture
{
    public readonly string Folder = Directory.CreateTempSubdirectory("world").FullName;

    public WorldFixture()
    {
        // This configuration is static and shared by every test in the collection.
        Config.Runtime.Values.WorldPath = Path.Combine(Folder, "world");
        foreach (string sub in new[] { "area", "meta", "stow", "player", "entity" })
            Directory.CreateDirectory(Path.Combine(Config.Runtime.Values.WorldPath, sub));
        // ChunkManagerTests points savePath at a temp folder of its own for each test, replacing
        // this value.
        Torlelix.Data.Serialization.Serializer.savePath = Config.Runtime.Values.WorldPath + "/area/";
        BiomeIndex.InitializeBiomeData();
        BiomeIndex.InitializeBiomes();
        Torlelix.Data.Blocks.Argosy.InitializeBlocks();
        Network.Setup();
    }
}

/// <summary>
/// xUnit builds one WorldFixture for all classes marked [Collection("world")] and runs their tests
/// one after another.
/// </summary>
[CollectionDefinition("world")]
public class WorldCollection : ICollectionFixture<WorldFixture>
{
}
