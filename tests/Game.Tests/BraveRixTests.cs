/*
 * Checks the client's data helpers without running the game loop. A table written as plain XML is
 * encrypted to a file by Galnevex_Xts and read back two ways: as raw bytes through Decrypt, and as
 * a parsed XmlDocument through XtsToXml. VersionEncryptor must give back its text, even when the
 * cipher's plus signs have turned into spaces. Unity's SystemLanguage values must map to the short
 * code sent at login. The tests share no state, and the first removes its temporary folder in a
 * finally block.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using BraveRix;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BraveRixTests
	{
		/// <summary>
		/// Two rows, one with a non-ASCII name, so the round trip also checks that multi-byte text
		/// survives encryption, decryption and parsing.
		/// </summary>
		const string TableXml = "<Muhan_BT_Test><Row ID=\"1\" Name=\"검\" /><Row ID=\"2\" Name=\"Shield\" /></Muhan_BT_Test>";

		[Fact]
		public void XtsFileWrittenByEncryptFileReadsBackThroughXtsToXml()
		{
			// A new GUID-named folder for each run, so repeated runs never meet each other's
			// files; the finally block deletes it with both files even when an assert fails.
			string folder = Path.Combine(Path.GetTempPath(), "xts-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				string xmlPath = Path.Combine(folder, "Muhan_BT_Test.xml");
				string xtsPath = Path.Combine(folder, "Muhan_BT_Test.xts");
				File.WriteAllText(xmlPath, TableXml);

				Galnevex_Xts.EncryptFile(xmlPath, xtsPath);

				byte[] encrypted = File.ReadAllBytes(xtsPath);
				// Bytes equal to the source would mean nothing was encrypted; Decrypt must then
				// return every byte, not just something that parses.
				Assert.NotEqual(File.ReadAllBytes(xmlPath), encrypted);
				Assert.Equal(File.ReadAllBytes(xmlPath), Galnevex_Xts.Decrypt(encrypted));
				XmlDocument document = Galnevex_Xts.XtsToXml(xtsPath);
				Assert.Equal(2, document.DocumentElement.ChildNodes.Count);
				Assert.Equal("검", document.DocumentElement.ChildNodes[0].Attributes["Name"].Value);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void VersionEncryptorDecryptGivesBackTheEncryptedText()
		{
			string text = "{\"Result\":true,\"MSG\":\"버전 1.0.3\"}";
			string cipher = VersionEncryptor.Encrypt(text);

			Assert.NotEqual(text, cipher);
			Assert.Equal(text, VersionEncryptor.Decrypt(cipher));
		}

		[Fact]
		public void VersionEncryptorReadsSpacesAsThePlusSignsAUrlTurnedThemInto()
		{
			string text = null;
			string cipher = null;
			// Encrypts numbered texts until a cipher holds a '+', so the test always has a plus to
			// turn into a space; if "version 0" has none, "version 1" is tried next.
			for (int i = 0; cipher == null || cipher.IndexOf('+') < 0; ++i)
			{
				text = "version " + i;
				cipher = VersionEncryptor.Encrypt(text);
			}

			// Swapping every '+' for a space copies how form or query decoding reads a plus, and
			// Decrypt must still return the exact text.
			Assert.Equal(text, VersionEncryptor.Decrypt(cipher.Replace('+', ' ')));
		}

		/// <summary>
		/// English, Korean, Japanese and Vietnamese each get their own code; every other language,
		/// Unknown included, falls back to "En".
		/// </summary>
		[Theory]
		[InlineData(SystemLanguage.English, "En")]
		[InlineData(SystemLanguage.Korean, "Ko")]
		[InlineData(SystemLanguage.Japanese, "Ja")]
		[InlineData(SystemLanguage.Vietnamese, "Vi")]
		[InlineData(SystemLanguage.Polish, "En")]
		[InlineData(SystemLanguage.Portuguese, "En")]
		[InlineData(SystemLanguage.Unknown, "En")]
		public void LanguageCodeSentAtLoginFollowsTheSystemLanguage(SystemLanguage language, string code)
		{
			Assert.Equal(code, GalnevexServerLanguageCode.ConvertToLanguageCode((int)language));
		}
	}
}
