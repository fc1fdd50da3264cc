//-- Stand-in for the BufferSharp library: a growable byte buffer with a read cursor.
//-- Little-endian; int 4 bytes, ushort 2, ulong 8; byte[] = int length + bytes.
//-- BlitzBit.BlitPacket builds on the internal Write/Read helpers, so both share one encoding.
using System;
using System.Buffers.Binary;
using System.IO;

namespace BufferSharp
{
    public class BufferBuilder
    {
        private MemoryStream buffer;
        private int cursor;

        public BufferBuilder()
        {
            buffer = new MemoryStream();
        }

        public BufferBuilder(byte[] data)
        {
            buffer = new MemoryStream();
            buffer.Write(data, 0, data.Length);
        }

        public int Size
        {
            get { return (int)buffer.Length; }
        }

        public byte[] ToArray()
        {
            return buffer.ToArray();
        }

        //-- write

        public void Append(int value)
        {
            byte[] b = new byte[4];
            BinaryPrimitives.WriteInt32LittleEndian(b, value);
            Write(b);
        }

        public void Append(ulong value)
        {
            byte[] b = new byte[8];
            BinaryPrimitives.WriteUInt64LittleEndian(b, value);
            Write(b);
        }

        public void Append(byte[] value)
        {
            Append(value.Length);
            Write(value);
        }

        //-- read

        public int GetInt32()
        {
            return BinaryPrimitives.ReadInt32LittleEndian(Read(4));
        }

        public ushort GetUInt16()
        {
            return BinaryPrimitives.ReadUInt16LittleEndian(Read(2));
        }

        public ulong GetUInt64()
        {
            return BinaryPrimitives.ReadUInt64LittleEndian(Read(8));
        }

        public byte[] GetByteArray()
        {
            return Read(GetInt32());
        }

        //-- raw access for BlitzBit

        internal void Write(byte[] bytes)
        {
            buffer.Position = buffer.Length;
            buffer.Write(bytes, 0, bytes.Length);
        }

        internal byte[] Read(int count)
        {
            if (count < 0 || (long)cursor + count > buffer.Length)
                throw new EndOfStreamException("Read past the end of the buffer.");

            byte[] result = new byte[count];
            Array.Copy(buffer.GetBuffer(), cursor, result, 0, count);
            cursor += count;
            return result;
        }
    }
}
