using System.IO;
using Bratevan.Compression;

namespace Torlelix.Data.Serialization
{
    /// <summary>
    /// Reads and writes region files under savePath.
    /// A region file is GZip-compressed; inside, for each of the region's 64 chunk slots in order,
    /// an int32 word count n (0 = no chunk stored) and then n ushort words, the chunk's values
    /// encoded by RunLengthEncoding. All numbers little-endian.
    /// </summary>
    public static class Serializer
    {
        public const int REGION_CHUNKS = 64;

        public static string savePath = "";

        static string RegionPath(int rx, int ry, int rz)
        {
            return savePath + rx + "." + ry + "." + rz + ".region";
        }

        /// <summary>
        /// Writes the values of a region's chunks (null where a chunk is missing).
        /// </summary>
        public static void WriteRegion(int rx, int ry, int rz, ushort[][] chunks)
        {
            MemoryStream memory = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(memory))
            {
                for (int i = 0; i < REGION_CHUNKS; i++)
                {
                    if (chunks[i] == null)
                    {
                        writer.Write(0);
                        continue;
                    }

                    ushort[] encoded = RunLengthEncoding.Encode(chunks[i]);
                    writer.Write(encoded.Length);
                    foreach (ushort word in encoded)
                        writer.Write(word);
                }
            }
            File.WriteAllBytes(RegionPath(rx, ry, rz), GZipCompression.Compress(memory.ToArray()));
        }

        /// <summary>
        /// Reads the values of a region's chunks (null where a chunk is missing), or null if there is no file.
        /// </summary>
        public static ushort[][] ReadRegion(int rx, int ry, int rz)
        {
            string path = RegionPath(rx, ry, rz);
            if (!File.Exists(path))
                return null;

            ushort[][] chunks = new ushort[REGION_CHUNKS][];
            using (BinaryReader reader = new BinaryReader(new MemoryStream(GZipCompression.Decompress(File.ReadAllBytes(path)))))
            {
                for (int i = 0; i < REGION_CHUNKS; i++)
                {
                    int length = reader.ReadInt32();
                    if (length == 0)
                        continue;

                    ushort[] encoded = new ushort[length];
                    for (int j = 0; j < length; j++)
                        encoded[j] = reader.ReadUInt16();
                    chunks[i] = RunLengthEncoding.Decode(encoded);
                }
            }
            return chunks;
        }
    }
}
