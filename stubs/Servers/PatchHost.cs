// Stands in for the patch file host (the URLs of the version check's arrresourcefileurl): the game tables as one zip of .xts files.
using System.IO;
using BraveRix;
using ICSharpCode.SharpZipLib.Zip;

namespace Servers
{
	public static class PatchHost
	{
		/// <summary>
		/// The tables' patch version: raised when data/tables change, so that a client with older tables downloads them again.
		/// </summary>
		public const int Version = 6;
		public static readonly string TablesURL = StandIns.PatchServerURL + "/" + Version + "/Tables.zip";

		private static byte[] s_tablesZip;
		private static readonly object s_lock = new object();

		public static HttpResponse Handle(HttpRequest request)
		{
			if (request.Url.AbsoluteUri != TablesURL)
			{
				return new HttpResponse(404, "text/plain", new byte[0]);
			}
			lock (s_lock)
			{
				if (s_tablesZip == null)
				{
					s_tablesZip = ZipTables();
				}
			}
			return new HttpResponse(200, "application/zip", s_tablesZip);
		}

		/// <summary>
		/// Each data/tables/*.xml is encoded with Galnevex_Xts.EncryptFile into the .xts that StaticData reads,
		/// and stored at the top of the zip that ResourceManager unpacks into Define.dataPath, beside the (blank) out-game
		/// sound bundle whose presence GameTitle takes for an installed patch.
		/// </summary>
		private static byte[] ZipTables()
		{
			string temporary = Directory.CreateTempSubdirectory("patch-host").FullName;
			MemoryStream memory = new MemoryStream();
			using (ZipOutputStream zip = new ZipOutputStream(memory))
			{
				foreach (string table in Directory.GetFiles(Path.Combine(UnityEngine.EngineHost.DataRoot, "tables"), "*.xml"))
				{
					string xts = Path.Combine(temporary, Path.GetFileNameWithoutExtension(table) + ".xts");
					Galnevex_Xts.EncryptFile(table, xts);
					byte[] bytes = File.ReadAllBytes(xts);
					zip.PutNextEntry(new ZipEntry(Path.GetFileName(xts)));
					zip.Write(bytes, 0, bytes.Length);
				}
				zip.PutNextEntry(new ZipEntry("OutgameSound.ab"));
			}
			Directory.Delete(temporary, true);
			return memory.ToArray();
		}
	}
}
