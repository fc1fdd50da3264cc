/*
 * Frames messages on a NetworkStream with a two-byte length prefix in the machine's byte order, so
 * both ends must pair Send with Recv; SendOne and RecvOne move one unframed byte.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

public static class NetworkFunctions
{
    public static void Send(NetworkStream stream, byte[] data)
    {
        // The ushort cast wraps longer payloads: 70000 bytes would announce 4464.
        stream.Write(BitConverter.GetBytes((ushort)data.Length), 0, 2);
        stream.Write(data, 0, data.Length);
    }

    public static byte[] Recv(NetworkStream stream)
    {
        byte[] length = new byte[2];
        // ReadExactly throws EndOfStreamException if the stream ends before enough bytes arrive.
        stream.ReadExactly(length, 0, 2);
        int l = BitConverter.ToUInt16(length, 0);
        byte[] buff = new byte[1];
        List<byte> results = new List<byte>();
        for (int i = 0; i < l; i++)
        {
            stream.ReadExactly(buff, 0, 1);
            results.Add(buff[0]);
        }
        return results.ToArray();
    }

    public static void SendOne(NetworkStream stream, byte data)
    {
        stream.Write(new byte[] { data }, 0, 1);
    }

    public static byte RecvOne(NetworkStream stream)
    {
        byte[] buff = new byte[1];
        stream.ReadExactly(buff, 0, 1);
        return buff[0];
    }
}
