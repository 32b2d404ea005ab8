using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace OE_Common
{
    /// <summary>
    /// AES with key and IV taken from the key text, so the same text and key always give the same
    /// output (stored passwords are compared that way); the output is URL-safe Base64 without padding.
    /// </summary>
    public static class EncryptString
    {
        public static string defaultKey = "OE_defaultKey";
        public static string passKey = "OE_passKey";

        private static SymmetricAlgorithm Create(string key)
        {
            Aes aes = Aes.Create();
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            using (SHA256 sha = SHA256.Create())
                aes.Key = sha.ComputeHash(keyBytes);
            using (MD5 md5 = MD5.Create())
                aes.IV = md5.ComputeHash(keyBytes);
            return aes;
        }

        public static string Encrypt(string text, string key)
        {
            using (SymmetricAlgorithm aes = Create(key))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(cipher).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        /// <summary>
        /// Undoes Encrypt(text, defaultKey).
        /// </summary>
        public static string Decrypt(string text)
        {
            string base64 = text.Replace('-', '+').Replace('_', '/');
            base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
            byte[] cipher = Convert.FromBase64String(base64);
            using (SymmetricAlgorithm aes = Create(defaultKey))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
        }
    }
}
