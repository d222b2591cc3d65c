/*
 * Exercises library parts against files in a temporary folder: key-text lookup from a localization
 * file, resuming a resource patch through ResourceManager, and the file and memory caches of
 * WWWImageManager. Each test points EngineHost at its own random temp folder, so runs share no
 * files. The key-text test restores the previous data root and reloads the localization, so later
 * tests see the shipped text.
 */
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LibraryTests
	{
		[Fact]
		public void KeyTextReaderTakesTheMobileEntryOverThePlainKeyAndGivesBackAMissingKey()
		{
			string root = Path.Combine(Path.GetTempPath(), "LibraryTests-" + Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(root, "Resources", "Localization"));
			// The file has a plain Welcome key, a Welcome Mobile variant and a Plain key, one
			// entry per line in the form key = text.
			File.WriteAllText(Path.Combine(root, "Resources", "Localization", Define.LocalizationLanguage + ".txt"), "Welcome = Hello {0}\nWelcome Mobile = Hi {0}\nPlain = Text\n");
			string dataRoot = EngineHost.DataRoot;
			EngineHost.DataRoot = root;
			try
			{
				KeyTextReader.Instance.Load("Localization/" + Define.LocalizationLanguage);
				// Get returns the Mobile line "Hi {0}" and puts the argument in place of {0}.
				Assert.Equal("Hi Rix", KeyTextReader.Instance.Get("Welcome", "Rix"));
				Assert.Equal("Text", KeyTextReader.Instance.Get("Plain"));
				// A missing key is returned unchanged, and the argument is not put into it.
				Assert.Equal("Missing {0}", KeyTextReader.Instance.Get("Missing {0}", "Rix"));
			}
			finally
			{
				EngineHost.DataRoot = dataRoot;
				KeyTextReader.Instance.Load("Localization/" + Define.LocalizationLanguage);
			}
		}

		/// <summary>
		/// A patch resumed after one file had arrived: only the other file is fetched (through WWWImageManager's queue,
		/// from a file:// URL), its archive is unpacked into Define.dataPath except for an entry that points outside
		/// it, the file joins the resume list and the resource version is saved once the queue is empty.
		/// </summary>
		[Fact]
		public void AResumedPatchFetchesTheRestUnpacksInsideTheDataFolderOnlyAndSavesTheVersion()
		{
			// Reset and a cleared PlayerPrefs give the patch a clean start, and initialize runs
			// only after the new PersistentDataPath is set.
			EngineHost.Reset();
			EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "LibraryTests-" + Path.GetRandomFileName());
			PlayerPrefs.DeleteAll();
			Define.Instance.initialize();
			string received = "file://" + Path.Combine(EngineHost.PersistentDataPath, "Received.ab");
			string archive = Path.Combine(EngineHost.PersistentDataPath, "Sound.zip");
			File.WriteAllText(received.Substring(7), "received before");
			using (ZipOutputStream zip = new ZipOutputStream(File.Create(archive)))
			{
				// One entry stays inside the data folder. The other climbs out with ../ and must
				// not be written.
				foreach (string entry in new[] { "Sound/Inside.ab", "../Outside.ab" })
				{
					zip.PutNextEntry(new ZipEntry(entry));
					zip.Write(new byte[] { 1, 2, 3 }, 0, 3);
				}
			}
			// This saved state sets an IngameSound.ab flag, version 7 and a resume list that
			// already holds the received URL.
			PlayerPrefs.SetInt("IngameSound.ab", 1);
			PlayerPrefs.SetInt("DownloadResourceVersion", 7);
			PlayerPrefsX.SetStringArray("DownloadResourceURL", new[] { received });

			// The full URL list and the saved resume list go in together, so only the archive is
			// left to fetch.
			ResourceManager.Instance.ProcessPatch(7, new List<string> { received, "file://" + archive }, PlayerPrefsX.GetStringArray("DownloadResourceURL"));
			Session.Pump(() => !ResourceManager.Instance.IsPatching);
			Assert.True(File.Exists(Path.Combine(Define.dataPath, "Sound", "Inside.ab")));
			Assert.False(File.Exists(Path.Combine(EngineHost.PersistentDataPath, "Outside.ab")));
			// Received.ab is already on the resume list, so it is not fetched again into the data
			// folder.
			Assert.False(File.Exists(Path.Combine(Define.dataPath, "Received.ab")));
			Assert.Equal(new[] { received, "file://" + archive }, PlayerPrefsX.GetStringArray("DownloadResourceURL"));
			// The saved version is read back as plain text from the res file in the data folder.
			Assert.Equal("7", File.ReadAllText(Path.Combine(Define.dataPath, "res")));
		}

		[Fact]
		public void AnImageSavedToTheFileCacheIsServedFromItOnceTheHostHasItNoMoreAndKeptInMemory()
		{
			EngineHost.Reset();
			EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "LibraryTests-" + Path.GetRandomFileName());
			Directory.CreateDirectory(EngineHost.PersistentDataPath);
			string picture = Path.Combine(EngineHost.PersistentDataPath, "Profile.png");
			File.WriteAllBytes(picture, new byte[] { 1, 2, 3 });
			List<byte[]> loaded = new List<byte[]>();
			// The two loads differ only in the third argument, false on the first and true on the
			// second.
			WWWImageManager.Instance.LoadWWWAsync("file://" + picture, true, false, image => loaded.Add(image.www.bytes));
			Session.Pump(() => loaded.Count == 1);
			// With the source deleted, the second load can only succeed if its bytes come from the
			// cache.
			File.Delete(picture);
			WWWImageManager.Instance.LoadWWWAsync("file://" + picture, true, true, image => loaded.Add(image.www.bytes));
			Session.Pump(() => loaded.Count == 2);
			Assert.Equal(new byte[] { 1, 2, 3 }, loaded[1]);
			// LoadMemoryObject finds the cached image by its file name alone.
			Assert.Equal(loaded[1], WWWImageManager.Instance.LoadMemoryObject("Profile.png").bytes);
		}
	}
}
