/*
 * Encrypt and Decrypt are a pair. Both derive the AES key as the SHA-256 hash of the key text, so
 * the same text always gives the same 256-bit key. Decrypt reads back the IV that Encrypt put in
 * front of the cipher text. Aes.Create defaults to CBC mode with PKCS7 padding, and both methods
 * rely on those defaults.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LicenseControl.DI
{
    /// <summary>
    /// AES with a key derived from the given text; the result is Base64 of the random IV followed
    /// by the cipher text.
    /// </summary>
    public static class LicenseServiceEncryptAndDecrypt
    {
        public static string Encrypt(string text, string key)
        {
            using (var aes = CreateAes(key))
            using (var encryptor = aes.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                var cipher = encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
                // Worked example: 100 UTF-8 bytes pad to 112 bytes of cipher; with the 16-byte IV
                // that makes 128 bytes, or 172 Base64 characters.
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        public static string Decrypt(string text, string key)
        {
            // Text that is not valid Base64 throws FormatException here.
            var bytes = Convert.FromBase64String(text);
            using (var aes = CreateAes(key))
            {
                // The first 16 bytes are the IV. A remaining body whose length is not a multiple
                // of 16 makes TransformFinalBlock throw CryptographicException.
                aes.IV = bytes.Take(aes.BlockSize / 8).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                {
                    var ivLength = aes.IV.Length;
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, ivLength, bytes.Length - ivLength));
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            // Aes.Create picks a random key and IV. The key is replaced below, and the random IV
            // is what Encrypt uses and prepends.
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }
    }
}
