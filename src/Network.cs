/*
 * Holds the process-wide TCP and UDP servers. Setup must run first: it creates both servers, wires
 * their callbacks to NetworkEvents and ConnectionHandling, and sets up ChunkServer. Other classes'
 * Setup methods then register packet handlers on these fields, and Start binds both servers to the
 * configured address.
 */
using BlitzBit;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Stores the BlitServer.
/// </summary>
public static class Network
{
    //---- tcp

    public static BlitServer tcpServer;
    public static UBlitServer udpServer;

    public static void Setup()
    {
        //---- tcp

        tcpServer = new BlitServer();

        tcpServer.onLog = NetworkEvents.OnLog;
        tcpServer.onError = NetworkEvents.OnError;

        tcpServer.onUnknownPacket = NetworkEvents.OnUnknownPacket;

        tcpServer.onClientConnect = NetworkEvents.OnClientConnect;
        tcpServer.onClientDisconnect = NetworkEvents.OnClientDisconnect;

        tcpServer.onClientCatch = ConnectionHandling.OnClientCatch;

        //---- udp

        udpServer = new UBlitServer();

        udpServer.onLog = NetworkEvents.OnUdpLog;
        udpServer.onError = NetworkEvents.OnUdpError;

        //-- setup

        ChunkServer.Setup();
    }

    /// <summary>
    /// IPAddress.Parse throws on a malformed HostAddress, in which case neither server is started.
    /// </summary>
    public static void Start()
    {
        //-- confirm ip address

        IPAddress address = IPAddress.Parse(Config.Runtime.Values.HostAddress);

        //---- start tcp and udp

        tcpServer.Start(address, Config.Runtime.Values.HostTcpPort);
        udpServer.Start(address, Config.Runtime.Values.HostUdpPort);
    }

    public static void Stop()
    {
        tcpServer.Stop();
        udpServer.Stop();
    }
}
