using System;
using System.Security.Cryptography;
using System.Text;

namespace FT.GenericBL
{
    public class GenericMethods
    {
        /// <summary>
        /// Decrypts Base64 AES-CBC (PKCS7) text with the UTF-8 bytes of key and iv
        /// </summary>
        public static string DecryptAES(string strCipherText, string strKey, string strIV)
        {
            byte[] bCipher = Convert.FromBase64String(strCipherText);
            // Aes.Create defaults to CBC with PKCS7 padding. The UTF-8 byte length must be 16, 24
            // or 32 for the key and 16 for the IV, or CreateDecryptor throws.
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(Encoding.UTF8.GetBytes(strKey), Encoding.UTF8.GetBytes(strIV)))
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bCipher, 0, bCipher.Length));
            }
        }

        /// <summary>
        /// HMAC-SHA256 of the data, as lowercase hex
        /// </summary>
        public static string CalcHMACSHA256Hash(string strData, string strKey)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(strKey)))
            {
                // Each hash byte becomes two hex digits, so bytes 0x0A, 0xFF give "0aff".
                return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(strData))).Replace("-", "").ToLower();
            }
        }
    }
}
