/*
 * Encrypts and decrypts push strings with Rijndael using a 128-bit block (AES), CBC mode and PKCS7
 * padding, and exchanges the ciphertext as Base64 text. Encrypt and Decrypt build the cipher
 * identically from the static key and m_IV, so a string decrypts only with that same pair. The
 * rest of the file declares plain data classes and enums for cross-promotion requests, promotion
 * info and event reports.
 */
using BraveRix;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace BraveRix
{
    #region 푸시 암호 복호화

    public class PushEncryptor
    {
        public static string Encrypt(string Input)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();

            // The Key setter resets KeySize from the byte length of the UTF-8 key string, so that
            // length, not the 256 set here, decides the key size actually used.
            RijndaelCipher.KeySize = 256;
            RijndaelCipher.BlockSize = 128;
            RijndaelCipher.Mode = CipherMode.CBC;
            RijndaelCipher.Padding = PaddingMode.PKCS7;
            RijndaelCipher.Key = Encoding.UTF8.GetBytes(key);
            RijndaelCipher.IV = m_IV;

            ICryptoTransform encryptor = RijndaelCipher.CreateEncryptor(RijndaelCipher.Key,
                RijndaelCipher.IV);

            byte[] EncryptData = null;

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The CryptoStream must be disposed before ToArray so that its final padded block
                // is written into memoryStream.
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(Input);
                    cryptoStream.Write(data, 0, data.Length);
                }

                EncryptData = memoryStream.ToArray();
            }

            string base64 = Convert.ToBase64String(EncryptData);

            return base64;
        }
        public static string Decrypt(string Input)
        {
            RijndaelManaged RijndaelCipher = new RijndaelManaged();
            RijndaelCipher.KeySize = 256;
            RijndaelCipher.BlockSize = 128;
            RijndaelCipher.Mode = CipherMode.CBC;
            RijndaelCipher.Padding = PaddingMode.PKCS7;
            RijndaelCipher.Key = Encoding.UTF8.GetBytes(key);
            RijndaelCipher.IV = m_IV;

            // URL form decoding turns Base64 '+' characters into spaces, so spaces are changed
            // back before FromBase64String.
            Input = Input.Replace(" ", "+");

            // CreateDecryptor with no arguments uses the Key and IV just set on the cipher, which
            // are the same values Encrypt passes explicitly.
            ICryptoTransform decryptor = RijndaelCipher.CreateDecryptor();
            byte[] DecryptData = null;

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
                {
                    byte[] data = Convert.FromBase64String(Input);

                    // A wrong key or damaged input usually surfaces as a padding error when the
                    // CryptoStream is disposed at the end of this block, not at the Write call.
                    cryptoStream.Write(data, 0, data.Length);
                }

                DecryptData = memoryStream.ToArray();
            }

            string str = Encoding.UTF8.GetString(DecryptData);

            return str;
        }

        private static string key = "PUSH_KEY_16BYTES";
        private static byte[] m_IV = new byte[] { 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
    }

    #endregion

    #region 크로스 프로모션 관련

    public class CPM_PromotionInfoRequest
    {
        public string UID;
        public string ProfileURL;
    }

    public class CPM_PromotionInfo
    {
        public string PromotionKey;
        public long BeginTimeSpan;
        public long EndTimeSpan;
        public string ClientToUrl;
        public string ClientToImageUrl;
        public string ClientToOpenStores;
    }

    #endregion

    #region 크로스 프로모션 이벤트 관련

    public class CPM_EventRequest
    {
        public CPM_EventType EventType;
        public string UID;
        public double Value;
    }

    public enum CPM_EventType
    {
        Regist,
        Login,
        LevelUp,
        Tutorial,
    }

    public enum CPM_OpenStoreType
    {
        android,
        ios,
        facebook,
        amazon
    }

    #endregion
}
