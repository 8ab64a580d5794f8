using System;
using System.Security.Cryptography;
using System.Text;

namespace GALMEZA.Library
{
    /// <summary>
    /// Jednoduché kryptografické funkce.
    /// </summary>
    public static class SimpleCrypto
    {
        /// <summary>
        /// SHA-1 z UTF-8 bajtů textu jako hexadecimální řetězec velkými písmeny (40 znaků).
        /// </summary>
        public static string String2SHA1HEX(string text)
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// Dešifruje text v Base64 šifrou DES (CBC, PKCS7). Klíčem i inicializačním vektorem je
        /// prvních 8 bajtů klíče (UTF-8, kratší klíč se doplní nulami).
        /// </summary>
        public static string Des2String(string key, string data)
        {
            byte[] keyBytes = new byte[8];
            byte[] keyText = Encoding.UTF8.GetBytes(key);
            Array.Copy(keyText, keyBytes, Math.Min(keyText.Length, keyBytes.Length));
            byte[] input = Convert.FromBase64String(data);
            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.CBC;
                des.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform decryptor = des.CreateDecryptor(keyBytes, keyBytes))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(input, 0, input.Length));
                }
            }
        }
    }
}
