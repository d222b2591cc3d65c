/*
 * Scrambles and restores resource files by XORing each byte with the UTF-8 bytes of skey,
 * restarting the key every skey-length bytes. Because XOR undoes itself, one transform serves both
 * directions. EncryptFile and DecryptFile read a whole file into memory, transform it and write
 * the result. XtsToXml applies Decrypt to an .xts file and parses the UTF-8 text as an XML
 * document.
 */
using BraveRix;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace BraveRix
{
    public class Galnevex_Xts
    {
        // 복호화키
        public const string skey = "XTS_KEY_PLACEHOLDER";

        /// <summary>
        /// Works in place: the caller's array is overwritten and that same array is returned. For
        /// example, with a 4-byte key, byte 5 is XORed with key byte 5 % 4 = 1.
        /// </summary>
        public static byte[] Decrypt(byte[] btEncrypted)
        {
            byte[] bskey = Encoding.UTF8.GetBytes(skey);
            for (int i = 0; i < btEncrypted.Length; ++i)
            {
                int r = i % bskey.Length;
                btEncrypted[i] = (byte)(btEncrypted[i] ^ bskey[r]);
            }

            return btEncrypted;
        }

        /// <summary>
        /// Repeats Decrypt's loop inline, so both must keep the same key and indexing for files to
        /// round-trip. FileMode.Create overwrites any existing output file.
        /// </summary>
        public static void EncryptFile(string sInputFilename, string sOutputFilename)
        {
            FileStream fsInput = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
            FileStream fsOutput = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);

            byte[] btPlaintextData = new byte[fsInput.Length];
            fsInput.Read(btPlaintextData, 0, btPlaintextData.Length);

            byte[] bskey = Encoding.UTF8.GetBytes(skey);
            for (int i = 0; i < btPlaintextData.Length; ++i)
            {
                int r = i % bskey.Length;
                btPlaintextData[i] = (byte)(btPlaintextData[i] ^ bskey[r]);
            }

            fsOutput.Write(btPlaintextData, 0, btPlaintextData.Length);

            fsOutput.Close();
            fsInput.Close();
        }

        public static void DecryptFile(string sInputFilename, string sOutputFilename)
        {
            FileStream fsInput = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
            FileStream fsOutput = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);

            byte[] btEncrypteData = new byte[fsInput.Length];
            fsInput.Read(btEncrypteData, 0, btEncrypteData.Length);

            btEncrypteData = Decrypt(btEncrypteData);

            fsOutput.Write(btEncrypteData, 0, btEncrypteData.Length);

            fsOutput.Close();
            fsInput.Close();
        }

        public static XmlDocument XtsToXml(string strXtsFilePath)
        {
            // 암호화된 Xts파일을 열기 
            FileStream fsInput = new FileStream(strXtsFilePath, FileMode.Open, FileAccess.Read);
            byte[] btEncryptedData = new byte[fsInput.Length];
            fsInput.Read(btEncryptedData, 0, btEncryptedData.Length);

            // 암호화된 Data Decrypt
            byte[] btPlaintextData = Decrypt(btEncryptedData);
            fsInput.Close();

            // byte[]를 string으로 다시 만들소
            string strXml = Encoding.UTF8.GetString(btPlaintextData);

            // string을 XmlDocument Load
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws if the decoded text is not well-formed XML, as happens when the file
            // was scrambled with a different key.
            xmlDoc.LoadXml(strXml);

            return xmlDoc;
        }

    }
}
