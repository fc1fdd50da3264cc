/*
 * Produces SHA-256 digests as 64-character uppercase hex strings, from either a string or raw
 * bytes.
 */
using System.Security.Cryptography;
using System.Text;

namespace Bratevan
{
    public static class Hashing
    {
        public static string Sha256Hash(string input)
        {
            SHA256 sha256Hash = SHA256.Create();
            // Encoding.Unicode is UTF-16 little-endian, so this digest differs from passing the
            // same text's UTF-8 bytes to the byte[] overload.
            byte[] bytes = sha256Hash.ComputeHash(Encoding.Unicode.GetBytes(input));

            StringBuilder builder = new();

            foreach (var t in bytes)
            {
                builder.Append(t.ToString("X2"));
            }
            return builder.ToString();
        }

        public static string Sha256Hash(byte[] input)
        {
            SHA256 sha256Hash = SHA256.Create();
            byte[] bytes = sha256Hash.ComputeHash(input);

            StringBuilder builder = new();

            foreach (var t in bytes)
            {
                builder.Append(t.ToString("X2"));
            }
            return builder.ToString();
        }
    }
}
