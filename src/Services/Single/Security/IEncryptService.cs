/*
 * Declares string encryption to bytes and back with a caller-supplied key and IV, plus a Create
 * method returning two byte arrays.
 */
using System;

namespace JalriRen.Services.Single.Security {
    internal interface IEncryptService {
        Tuple<byte[], byte[]> Create();

        byte[] EncryptStringToBytes(string plainText, byte[] key, byte[] iv);

        string DecryptStringFromBytes(byte[] cipherText, byte[] key, byte[] iv);
    }
}
