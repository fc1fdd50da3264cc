//-- Stand-in for the BlitzBit library: TCP packet server.
//-- Accepted connections go to onClientCatch on their own thread; only clients handed back
//-- with InsertClient are read from. Frame (both directions): int packetId, int length, payload.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BlitzBit
{
    public class BlitServer
    {
        public Action<string> onLog;
        public Action<string> onError;
        public Action<int, int, byte[]> onUnknownPacket;
        public Action<int> onClientConnect;
        public Action<int> onClientDisconnect;
        public Action<TcpClient> onClientCatch;

        private TcpListener listener;
        private volatile bool stopped;
        private object clientLock = new object();
        private Dictionary<int, TcpClient> clients = new Dictionary<int, TcpClient>();
        private Dictionary<int, Action<int, byte[]>> packets = new Dictionary<int, Action<int, byte[]>>();

        public void Start(IPAddress address, int port)
        {
            stopped = false;

            listener = new TcpListener(address, port);
            listener.Start();

            onLog?.Invoke("TCP server listening on " + listener.LocalEndpoint);

            TcpListener current = listener;
            new Thread(() => AcceptLoop(current)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            List<TcpClient> all;

            lock (clientLock)
            {
                stopped = true;
                all = new List<TcpClient>(clients.Values);
                clients.Clear();
            }

            listener?.Stop();

            foreach (TcpClient client in all)
                client.Close();
        }

        public void AddPacket(int id, Action<int, byte[]> handler)
        {
            lock (packets)
                packets[id] = handler;
        }

        public void InsertClient(TcpClient client)
        {
            int id = client.GetHashCode();

            lock (clientLock)
            {
                if (stopped)
                {
                    client.Close();
                    return;
                }
                clients[id] = client;
            }

            Invoke(() => onClientConnect?.Invoke(id), "Connect handler for " + id);

            new Thread(() => ReadLoop(id, client)) { IsBackground = true }.Start();
        }

        public void RelayAll(int id, byte[] data)
        {
            SendMany(id, data, null);
        }

        public void RelayExclude(int id, byte[] data, int excludedId)
        {
            SendMany(id, data, excludedId);
        }

        public void RelayTo(int id, int clientId, byte[] data)
        {
            TcpClient client;

            lock (clientLock)
            {
                if (!clients.TryGetValue(clientId, out client))
                    return;
            }

            Send(clientId, client, Frame(id, data));
        }

        #region Internals

        private void AcceptLoop(TcpListener current)
        {
            while (true)
            {
                TcpClient client;

                try
                {
                    client = current.AcceptTcpClient();
                }
                catch (Exception e)
                {
                    if (stopped || current != listener)
                        return;
                    onError?.Invoke("Accept failed: " + e.Message);
                    continue;
                }

                new Thread(() =>
                {
                    try
                    {
                        onClientCatch?.Invoke(client);
                    }
                    catch (Exception e)
                    {
                        onError?.Invoke("Client catch failed: " + e.Message);
                        client.Close();
                    }
                }) { IsBackground = true }.Start();
            }
        }

        private void ReadLoop(int id, TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] header = new byte[8];

                while (true)
                {
                    stream.ReadExactly(header, 0, 8);
                    int packetId = BinaryPrimitives.ReadInt32LittleEndian(header);
                    byte[] data = new byte[BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(4))];
                    stream.ReadExactly(data, 0, data.Length);

                    Action<int, byte[]> handler;
                    lock (packets)
                        packets.TryGetValue(packetId, out handler);

                    if (handler == null)
                        Invoke(() => onUnknownPacket?.Invoke(id, packetId, data), "Unknown packet handler");
                    else
                        Invoke(() => handler(id, data), "Packet " + packetId + " from " + id);
                }
            }
            catch
            {
                //-- closed or broken
            }

            Drop(id, client);
        }

        private void SendMany(int id, byte[] data, int? excludedId)
        {
            List<KeyValuePair<int, TcpClient>> targets;

            lock (clientLock)
                targets = new List<KeyValuePair<int, TcpClient>>(clients);

            byte[] frame = Frame(id, data);

            foreach (KeyValuePair<int, TcpClient> target in targets)
                if (target.Key != excludedId)
                    Send(target.Key, target.Value, frame);
        }

        private void Send(int id, TcpClient client, byte[] frame)
        {
            try
            {
                lock (client)
                    client.GetStream().Write(frame, 0, frame.Length);
            }
            catch
            {
                Drop(id, client);
            }
        }

        private void Drop(int id, TcpClient client)
        {
            bool removed;

            lock (clientLock)
            {
                removed = !stopped && clients.TryGetValue(id, out TcpClient current) && current == client;
                if (removed)
                    clients.Remove(id);
            }

            client.Close();

            if (removed)
                Invoke(() => onClientDisconnect?.Invoke(id), "Disconnect handler for " + id);
        }

        private static byte[] Frame(int id, byte[] data)
        {
            byte[] frame = new byte[8 + data.Length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, id);
            BinaryPrimitives.WriteInt32LittleEndian(frame.AsSpan(4), data.Length);
            data.CopyTo(frame, 8);
            return frame;
        }

        private void Invoke(Action action, string what)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                onError?.Invoke(what + ": " + e);
            }
        }

        #endregion
    }
}
