/*
 * Turns an object graph into a byte array and back by running BinaryFormatter over an in-memory
 * stream; Deserialize hands back a plain object that the caller must cast.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Bratevan
{
    /// <summary>
    /// Turns serializable objects into bytes and back, with the BinaryFormatter.
    /// </summary>
    public static class Serialization
    {
        public static byte[] Serialize(object input)
        {
            using MemoryStream stream = new();
            new BinaryFormatter().Serialize(stream, input);
            // ToArray returns every byte written, whatever the stream's current position.
            return stream.ToArray();
        }

        public static object Deserialize(byte[] input)
        {
            using MemoryStream stream = new(input);
            return new BinaryFormatter().Deserialize(stream);
        }
    }
}
