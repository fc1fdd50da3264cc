/*
 * Turns a whole byte array into gzip data and back, with both the input and the output held fully
 * in memory.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Bratevan.Compression
{
    public static class GZipCompression
    {
        public static byte[] Compress(byte[] input)
        {
            using MemoryStream outputStream = new();
            // leaveOpen is true, so disposing the gzip stream at the end of this block writes its
            // final bytes into outputStream without closing it. ToArray runs only after that.
            using (GZipStream compressionStream = new(outputStream, CompressionMode.Compress, true))
            {
                compressionStream.Write(input, 0, input.Length);
            }

            return outputStream.ToArray();
        }

        public static byte[] Decompress(byte[] input)
        {
            using GZipStream decompressionStream = new(new MemoryStream(input),
                CompressionMode.Decompress);
            const int size = 4096;
            var buffer = new byte[size];
            using MemoryStream memory = new();
            int count;
            do
            {
                // Each pass reads at most 4096 bytes. A return of 0 marks the end of the gzip data
                // and ends the loop.
                count = decompressionStream.Read(buffer, 0, size);
                if (count > 0)
                {
                    memory.Write(buffer, 0, count);
                }
            }
            while (count > 0);
            return memory.ToArray();
        }
    }
}
