using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalriRen.Services.Single.Security
{
    /// <summary>
    /// A sealed class representing an encryption service.
    /// </summary>
    internal sealed class EncryptService : IEncryptService
    {
        /// <summary>
        /// Creates a new key and initialization vector.
        /// </summary>
        /// <returns>
        /// A tuple containing the key and initialization vector.
        /// </returns>
        public Tuple<byte[], byte[]> Create()
        {
            // The generated key and IV are read before the algorithm is disposed. With the default
            // RijndaelManaged sizes, the key is 32 bytes and the IV is 16 bytes.
            Tuple<byte[], byte[]> output = null;
            using (var sRijndael = new RijndaelManaged())
            {
                // Every call yields a fresh random pair, so anything encrypted earlier must keep
                // its own key and IV to be decrypted.
                sRijndael.GenerateKey();
                sRijndael.GenerateIV();

                output = new Tuple<byte[], byte[]>(sRijndael.Key, sRijndael.IV);
            }

            return output;
        }

        /// <summary>
        /// Encrypts a string into bytes using the Rijndael algorithm.
        /// </summary>
        /// <param name="plainText">The string to be encrypted.</param>
        /// <param name="key">The key used for encryption.</param>
        /// <param name="iv">The initialization vector used for encryption.</param>
        /// <returns>
        /// The encrypted bytes.
        /// </returns>
        public byte[] EncryptStringToBytes(string plainText, byte[] key, byte[] iv)
        {
            // Whitespace-only text such as "   " is rejected as well, so an encrypted value never
            // holds blank text.
            if (string.IsNullOrWhiteSpace(plainText))
                throw new ArgumentNullException("plainText");
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("key");
            if (iv == null || iv.Length == 0)
                throw new ArgumentNullException("iv");

            // Declare a variable used to store the encrypted data.
            byte[] encrypted;

            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (var rijAlg = new RijndaelManaged())
            {
                // Configure RijndaelManaged with the specified key
                rijAlg.Key = key;

                // Create an encryptor to perform the stream transform.
                using (ICryptoTransform ct = rijAlg.CreateEncryptor(rijAlg.Key, iv))
                {
                    // Configure RijndaelManaged
                    rijAlg.IV = iv;
                    // The encryptor was created above from the key and iv passed in, so it already
                    // holds them before these properties are set.
                    rijAlg.Mode = CipherMode.CBC;

                    // Create a memory stream and write provided bytes to it
                    using (var msEncrypt = new MemoryStream())
                    {
                        // Wrap the memory stream with cryptographic stream that is responsible for encryption
                        using (var csEncrypt = new CryptoStream(msEncrypt, ct, CryptoStreamMode.Write))
                        {
                            // Wrap the cryptographic stream in a streamWriter and write plainText to it
                            using (var swEncrypt = new StreamWriter(csEncrypt, new UTF8Encoding(false)))
                            {
                                // No byte order mark is written, so the bytes encrypted are
                                // exactly the UTF-8 form of the text.
                                swEncrypt.Write(plainText);
                            }
                        }

                        // This read runs only after the CryptoStream is disposed, because
                        // disposing writes the final padded block. With PKCS7 padding and 16-byte
                        // blocks, 5 text bytes give 16 cipher bytes and 16 text bytes give 32.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            return encrypted;
        }

        /// <summary>
        /// Decrypts a string from its encrypted bytes using the Rijndael algorithm.
        /// </summary>
        /// <param name="cipherText">The encrypted bytes to be decrypted.</param>
        /// <param name="key">The key used for decryption.</param>
        /// <param name="iv">The initialization vector used for decryption.</param>
        /// <returns>
        /// The decrypted string.
        /// </returns>
        public string DecryptStringFromBytes(byte[] cipherText, byte[] key, byte[] iv)
        {
            // An empty array is rejected because valid output from the encrypt method always holds
            // at least one full block.
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("key");
            if (iv == null || iv.Length == 0)
                throw new ArgumentNullException("iv");

            // Declare the string used to hold the decrypted text.
            string plaintext = null;

            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (var rijAlg = new RijndaelManaged())
            {
                // Configure RijndaelManaged with the specified key
                rijAlg.Key = key;

                // Create a decryptor to perform the stream transform.
                using (ICryptoTransform ct = rijAlg.CreateDecryptor(rijAlg.Key, iv))
                {
                    // Configure RijndaelManaged
                    rijAlg.IV = iv;
                    rijAlg.Mode = CipherMode.CBC;

                    // Create the streams used for decryption.
                    using (var msDecrypt = new MemoryStream(cipherText))
                    {
                        // Wrap the memory stream with cryptographic stream that is responsible for decryption
                        using (var csDecrypt = new CryptoStream(msDecrypt, ct, CryptoStreamMode.Read))
                        {
                            // Wrap the cryptographic stream in a streamReader and read plainText from it
                            using (var srDecrypt = new StreamReader(csDecrypt, new UTF8Encoding(false)))
                            {
                                // A wrong key, a wrong IV or cut-off input usually shows up here
                                // as a CryptographicException from the padding check, rather than
                                // as garbled text.
                                plaintext = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
            }

            return plaintext;
        }
    }
}
