/*
 * Encrypts password strings with DES and decrypts them again, using the fixed key and IV set in
 * EnPassword and DePassword, so a string produced by EnPassword can be restored by DePassword. The
 * ciphertext is carried as Base64 text. The private EnDES and DeDes do the stream work, and
 * CreateKey builds random key bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace Melrenia.IEOpt.Core
{
    public class PasswordHelper
    {
        /// <summary>
        /// 创建密钥
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private static byte[] CreateKey(int num)
        {
            byte[] key = new byte[num];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] one = new byte[1];
                for (int i = 0; i < num; i++)
                {
                    // Draws again while the byte is 0, so every one of the num key bytes lies in
                    // 1..255.
                    do
                    {
                        rng.GetBytes(one);
                    } while (one[0] == 0);
                    key[i] = one[0];
                }
            }
            return key;
        }


        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <param name="iv"></param>
        /// <returns></returns>
        private static string EnDES(string data, byte[] key, byte[] iv)
        {
            DES des = DES.Create();
            byte[] bt;
            ICryptoTransform cTransform = des.CreateEncryptor(key, iv);
            //ms用来储存加密后的字节
            using (MemoryStream ms = new MemoryStream())
            {
                // The dispose order matters. Disposing the writer pushes its text, encoded as
                // UTF-8 by default, through the CryptoStream. Disposing the CryptoStream then
                // writes the final padded block into ms. ms.ToArray is therefore read only after
                // both using blocks end.
                using (CryptoStream cs = new CryptoStream(ms, cTransform, CryptoStreamMode.Write))
                {
                    using (StreamWriter sw = new StreamWriter(cs))
                    {
                        sw.Write(data);
                        sw.Flush();
                    }
                }
                bt = ms.ToArray();
            }
            des.Clear();

            //注意使用base64，不适用UTF8会出现乱码
            return Convert.ToBase64String(bt);
        }


        /// <summary>
        /// DES解密
        /// </summary>
        private static string DeDes(string data, byte[] key, byte[] iv)
        {
            string ret = string.Empty;
            // Throws FormatException if data is not valid Base64.
            byte[] bt = Convert.FromBase64String(data);
            DES des = DES.Create();
            ICryptoTransform decryptTransform = des.CreateDecryptor(key, iv);
            using (MemoryStream msDecrypt = new MemoryStream(bt))
            {
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptTransform, CryptoStreamMode.Read))
                {
                    StreamReader sr = new StreamReader(csDecrypt);
                    // Returns only the first line of the decrypted text, so anything after a
                    // newline is not returned. An empty plaintext gives null.
                    ret = sr.ReadLine();
                }
            }
            return ret;
        }

        /// <summary>
        /// 加密密码
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static string EnPassword(string pwd)
        {
            // These key and IV bytes must match the ones in DePassword exactly, or strings already
            // stored can no longer be decrypted.
            var iv = new byte[8] { 0x88, 0x77, 0x66, 0x55, 0x44, 0x33, 0x22, 0x11 };
            var key = new byte[8] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
            return EnDES(pwd, key, iv);
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static string DePassword(string pwd)
        {
            var iv = new byte[8] { 0x88, 0x77, 0x66, 0x55, 0x44, 0x33, 0x22, 0x11 };
            var key = new byte[8] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
            return DeDes(pwd, key, iv);
        }
    }
}
