namespace SytaLin
{
	/// <summary>
	/// Cipher of the game packets: the AES scheme and key of BraveRix.VersionEncryptor, Base64 text on the wire.
	/// </summary>
	public class MuhanPacketEncryptor
	{
		public static string Encrypt(string input)
		{
			return BraveRix.VersionEncryptor.Encrypt(input);
		}

		public static string Decrypt(string input)
		{
			return BraveRix.VersionEncryptor.Decrypt(input);
		}
	}
}
