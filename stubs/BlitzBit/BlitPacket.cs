//-- Stand-in for the BlitzBit library: packet payload builder/reader.
//-- Same encoding as BufferSharp.BufferBuilder (which it wraps): little-endian; int 4 bytes,
//-- ushort 2, float 4 (IEEE), ulong 8; string = int byte length + UTF-8; byte[] = int length + bytes.
using System.Buffers.Binary;
using System.Text;
using BufferSharp;

namespace BlitzBit
{
    public class BlitPacket
    {
        private BufferBuilder buffer;

        public BlitPacket()
        {
            buffer = new BufferBuilder();
        }

        public BlitPacket(byte[] data)
        {
            buffer = new BufferBuilder(data);
        }

        public byte[] ToArray()
        {
            return buffer.ToArray();
        }

        //-- write

        public void Append(int value)
        {
            buffer.Append(value);
        }

        public void Append(ushort value)
        {
            byte[] b = new byte[2];
            BinaryPrimitives.WriteUInt16LittleEndian(b, value);
            buffer.Write(b);
        }

        public void Append(float value)
        {
            byte[] b = new byte[4];
            BinaryPrimitives.WriteSingleLittleEndian(b, value);
            buffer.Write(b);
        }

        public void Append(ulong value)
        {
            buffer.Append(value);
        }

        public void Append(string value)
        {
            buffer.Append(Encoding.UTF8.GetBytes(value));
        }

        public void Append(byte[] value)
        {
            buffer.Append(value);
        }

        //-- read

        public int GetInt32()
        {
            return buffer.GetInt32();
        }

        public ushort GetUInt16()
        {
            return buffer.GetUInt16();
        }

        public float GetSingle()
        {
            return BinaryPrimitives.ReadSingleLittleEndian(buffer.Read(4));
        }

        public ulong GetUInt64()
        {
            return buffer.GetUInt64();
        }

        public string GetString()
        {
            return Encoding.UTF8.GetString(buffer.GetByteArray());
        }

        public byte[] GetByteArray()
        {
            return buffer.GetByteArray();
        }
    }
}
