//-- Stand-in for the BlitzBit library: UDP packet server.
//-- Datagram: int packetId, then the payload. Every sender becomes a peer; Relay sends to all peers.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BlitzBit
{
    public class UBlitServer
    {
        public Action<string> onLog;
        public Action<string> onError;

        private UdpClient socket;
        private volatile bool stopped;
        private HashSet<IPEndPoint> peers = new HashSet<IPEndPoint>();
        private Dictionary<int, Action<byte[]>> packets = new Dictionary<int, Action<byte[]>>();

        public void Start(IPAddress address, int port)
        {
            stopped = false;

            socket = new UdpClient(new IPEndPoint(address, port));

            onLog?.Invoke("UDP server listening on " + socket.Client.LocalEndPoint);

            UdpClient current = socket;
            new Thread(() => ReceiveLoop(current)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            stopped = true;
            socket?.Close();

            lock (peers)
                peers.Clear();
        }

        public void AddPacket(int id, Action<byte[]> handler)
        {
            lock (packets)
                packets[id] = handler;
        }

        public void Relay(int id, byte[] data)
        {
            List<IPEndPoint> targets;

            lock (peers)
                targets = new List<IPEndPoint>(peers);

            byte[] datagram = new byte[4 + data.Length];
            BinaryPrimitives.WriteInt32LittleEndian(datagram, id);
            data.CopyTo(datagram, 4);

            foreach (IPEndPoint peer in targets)
            {
                try
                {
                    socket.Send(datagram, datagram.Length, peer);
                }
                catch (Exception e)
                {
                    onError?.Invoke("UDP send to " + peer + " failed: " + e.Message);
                }
            }
        }

        private void ReceiveLoop(UdpClient current)
        {
            while (true)
            {
                IPEndPoint sender = null;
                byte[] datagram;

                try
                {
                    datagram = current.Receive(ref sender);
                }
                catch (Exception e)
                {
                    if (stopped || current != socket)
                        return;
                    //-- e.g. ICMP port unreachable from an earlier send; keep listening
                    onError?.Invoke("UDP receive failed: " + e.Message);
                    continue;
                }

                if (datagram.Length < 4)
                    continue;

                lock (peers)
                    peers.Add(sender);

                Action<byte[]> handler;
                lock (packets)
                    packets.TryGetValue(BinaryPrimitives.ReadInt32LittleEndian(datagram), out handler);

                if (handler == null)
                    continue;

                try
                {
                    handler(datagram.AsSpan(4).ToArray());
                }
                catch (Exception e)
                {
                    onError?.Invoke("UDP packet handler: " + e);
                }
            }
        }
    }
}
