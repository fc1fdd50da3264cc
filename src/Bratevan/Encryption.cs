/*
 * Encrypts and decrypts byte arrays with Triple DES in ECB mode with PKCS7 padding, keyed by the
 * UTF-8 bytes of a string. Both methods use the same settings, so data decrypts only with the key
 * string that encrypted it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Bratevan
{
    public static class Encryption
    {
        public static byte[] Encrypt(byte[] input, string key)
        {
            //Encoding Option
            TripleDESCryptoServiceProvider desEncryptor = new()
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            //Encrypt the byte array
            ICryptoTransform encryptor = desEncryptor.CreateEncryptor();

            Console.WriteLine("test");

            // The whole input is handled in one call, and PKCS7 pads it up to a multiple of 8
            // bytes, so 10 input bytes give 16.
            byte[] returnableArray = encryptor.TransformFinalBlock(input, 0, input.Length);

            desEncryptor.Clear();

            return returnableArray;
        }

        public static byte[] Decrypt(byte[] input, string key)
        {
            try
            {
                //Decoding Option
                TripleDESCryptoServiceProvider desEncryptor = new()
                {
                    Key = Encoding.UTF8.GetBytes(key),
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };

                //Decrypt the byte array
                ICryptoTransform decryptor = desEncryptor.CreateDecryptor();

                Console.WriteLine("tesst");

                byte[] returnableArray = decryptor.TransformFinalBlock(input, 0, input.Length);

                desEncryptor.Clear();

                return returnableArray;
            }
            catch
            {
                // Every exception raised in the try is replaced by this one, including a key whose
                // UTF-8 length is not a valid Triple DES key size, so the original cause is lost.
                throw new ArgumentException("Decryption Error; Failed to Decrypt input! It's likely the Decryption-Key wasn't a match for the data.");
            }
        }
    }
}
