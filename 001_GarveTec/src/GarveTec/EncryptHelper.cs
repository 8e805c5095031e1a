/*
 * Provides static string helpers for DES and AES encryption, which turn UTF-8 text into Base64
 * ciphertext and back, and an MD5 digest as lowercase hex. Each encrypt/decrypt pair needs the
 * same key, and for AES the same IV, to round-trip. DES derives its key and IV from one Base64 key
 * string, while AES uses the raw UTF-8 bytes of its key and IV. No state is shared; each call
 * builds its own cipher object.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace GarveTec
{
    public class EncryptHelper
    {
        /// <summary>
        /// DES 加密
        /// </summary>
        /// <param name="sourceString"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string DESEncrypt(string sourceString, string key)
        {
            try
            {
                // The key is the first 8 bytes of the Base64-decoded key, and the IV is its last 8
                // bytes reversed; a 16-byte decoded key b0..b15 gives key b0..b7 and IV b15..b8. A
                // null or non-Base64 key throws here, and the outer catch returns null.
                byte[] ivRgbKey = Convert.FromBase64String(key).Take(8).ToArray(); // 8
                byte[] ivRgbIV = Convert.FromBase64String(key).Reverse().Take(8).ToArray();

                var des = new DESCryptoServiceProvider();

                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] inData = Encoding.UTF8.GetBytes(sourceString);
                    // Failures from here on, such as a decoded key shorter than 8 bytes, return
                    // the plaintext unchanged instead of null.
                    try
                    {
                        using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(ivRgbKey, ivRgbIV), CryptoStreamMode.Write))
                        {
                            cs.Write(inData, 0, inData.Length);
                            // FlushFinalBlock writes the padded last block into ms, so reading ms
                            // before it would lose the trailing bytes.
                            cs.FlushFinalBlock();
                        }

                        return Convert.ToBase64String(ms.ToArray());
                    }
                    catch
                    {
                        return sourceString;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// DES 解密
        /// </summary>
        /// <param name="encryptedString"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string DESDecrypt(string encryptedString, string key)
        {
            if (encryptedString == null) return null;
            if (key == null) return null;

            // The key and IV are derived as in DESEncrypt. A malformed key or ciphertext throws to
            // the caller, because these decodes sit outside the try.
            byte[] ivRgbKey = Convert.FromBase64String(key).Take(8).ToArray(); // 8
            byte[] ivRgbIV = Convert.FromBase64String(key).Reverse().Take(8).ToArray();

            var des = new DESCryptoServiceProvider();

            using (MemoryStream ms = new MemoryStream())
            {
                byte[] inData = Convert.FromBase64String(encryptedString);

                try
                {
                    using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(ivRgbKey, ivRgbIV), CryptoStreamMode.Write))
                    {
                        cs.Write(inData, 0, inData.Length);
                        cs.FlushFinalBlock();
                    }

                    return Encoding.UTF8.GetString(ms.ToArray());
                }
                catch
                {
                    // A wrong key or corrupt ciphertext makes the decryptor throw, and the input
                    // string is returned as it was.
                    return encryptedString;
                }
            }
        }

        #region 使用AES算法加密处理


        /// <summary>
        /// AES加密 
        /// </summary>
        /// <param name="text"></param>
        /// <param name="key"></param>
        /// <param name="iv">必须是16位数字</param>
        /// <returns></returns>
        public static string AESEncrypt(string text, string key, string iv = "1234523589356780")
        {
            byte[] encryptedBytes;
            // The key is the UTF-8 bytes of key, so it must encode to 16, 24 or 32 bytes, and the
            // IV must encode to 16 bytes. Any other length throws when assigned below, and nothing
            // here catches it.
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            byte[] ivBytes = Encoding.UTF8.GetBytes(iv);

            byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes(text);
            RijndaelManaged aes = new RijndaelManaged();
            aes.Key = keyBytes;
            aes.IV = ivBytes;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            var transform = aes.CreateEncryptor();
            // One TransformFinalBlock call encrypts the whole buffer with PKCS7 padding, so output
            // length rounds up to the next multiple of 16: 20 bytes give 32, and 16 bytes also
            // give 32.
            encryptedBytes = transform.TransformFinalBlock(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
            return Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
        }

        public static string AESDecrypt(string text, string key, string iv = "1234523589356780")
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            byte[] ivBytes = Encoding.UTF8.GetBytes(iv);
            // This mirrors AESEncrypt. Bad Base64, a wrong key length or bad padding throws to the
            // caller.
            byte[] encryptedBytes = Convert.FromBase64String(text);
            RijndaelManaged aes = new RijndaelManaged();
            aes.Key = keyBytes;
            aes.IV = ivBytes;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            var transform = aes.CreateDecryptor();
            var result = transform.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);
            return Encoding.UTF8.GetString(result);
        }

        #endregion

        /// <summary>
        /// MD5加密算法
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string MD5(string code)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBye = Encoding.UTF8.GetBytes(code);
            byte[] outputBye = md5.ComputeHash(inputBye);
            StringBuilder sb = new StringBuilder();
            // Each of the 16 digest bytes becomes two lowercase hex digits, so the result is
            // always 32 characters; the byte 0x0A appends "0a".
            for (int i = 0; i < outputBye.Length; i++)
            {
                var b = outputBye[i];
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
