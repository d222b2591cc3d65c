// Stands in for the Unity engine: player preferences, application folders and scenes, resources and asset bundles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Values
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}

		internal static void Reload() { store = null; }

		/// <summary>
		/// Each setter rewrites the JSON file at once, while Unity writes preferences to disk on
		/// Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); Values.Ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); Values.Floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); Values.Strings[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { int value; return Values.Ints.TryGetValue(key, out value) ? value : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { float value; return Values.Floats.TryGetValue(key, out value) ? value : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string value; return Values.Strings.TryGetValue(key, out value) ? value : defaultValue; }

		public static bool HasKey(string key) { return Values.Ints.ContainsKey(key) || Values.Floats.ContainsKey(key) || Values.Strings.ContainsKey(key); }

		public static void DeleteKey(string key) { Remove(key); Save(); }

		public static void DeleteAll() { store = new Store(); Save(); }

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

		static void Remove(string key)
		{
			Values.Ints.Remove(key);
			Values.Floats.Remove(key);
			Values.Strings.Remove(key);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }
		public static SystemLanguage systemLanguage { get { return EngineHost.SystemLanguage; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string bundleIdentifier { get { return EngineHost.BundleIdentifier; } }

		public static string persistentDataPath { get { return Folder(EngineHost.PersistentDataPath); } }
		public static string temporaryCachePath { get { return Folder(Path.Combine(EngineHost.PersistentDataPath, "cache")); } }
		public static string dataPath { get { return Folder(EngineHost.DataRoot); } }
		public static string streamingAssetsPath { get { return Folder(Path.Combine(EngineHost.DataRoot, "StreamingAssets")); } }

		static string Folder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}

		public static int loadedLevel { get { return EngineHost.LoadedLevel; } }
		public static string loadedLevelName { get { return EngineHost.LoadedLevelName; } }

		public static void LoadLevel(string name) { EngineHost.RequestScene(name); }

		public static void LoadLevel(int index) { EngineHost.RequestScene(EngineHost.SceneName(index)); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			EngineHost.RequestScene(name);
			return EngineHost.PendingLoad = new AsyncOperation { isDone = false };
		}

		/// <summary>
		/// Only raises a flag for the host, while Unity shuts down the running player.
		/// </summary>
		public static void Quit() { EngineHost.IsQuitting = true; }

		public static void OpenURL(string url)
		{
			// No browser opens here: the URL is recorded for the host and logged, while Unity
			// hands the URL to the system.
			EngineHost.OpenedUrls.Add(url);
			Debug.Log("OpenURL: " + url);
		}
	}

	public class TextAsset : Object
	{
		internal byte[] content = new byte[0];

		public string text { get { return new UTF8Encoding(false).GetString(content).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return content; } }
	}

	public static class Resources
	{
		/// <summary>
		/// When no file matches, this returns a placeholder GameObject rather than null as Unity
		/// does. The placeholder is either built by the host or blank.
		/// </summary>
		public static Object Load(string path)
		{
			Object found = LoadText(path);
			return found != null ? found : Placeholder(path, typeof(GameObject));
		}

		public static Object Load(string path, Type type)
		{
			// For any type other than TextAsset or Object, this never searches files and returns a
			// placeholder. Unity would return null for a missing asset.
			return type == typeof(TextAsset) || type == typeof(Object) ? LoadText(path) ?? (type == typeof(Object) ? Placeholder(path, typeof(GameObject)) : null) : Placeholder(path, type);
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		static TextAsset LoadText(string path)
		{
			string folder = Path.GetDirectoryName(Path.Combine(EngineHost.DataRoot, "Resources", path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), content = File.ReadAllBytes(file) };
		}

		internal static Object Placeholder(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = EngineHost.BuildPrefab(path) ?? new GameObject(name, true) { isBlank = true };
				if (type == typeof(GameObject))
					return prefab;
				return prefab.GetComponent(type) ?? prefab.AddComponent(type);
			}
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
	}

	public class AssetBundle : Object
	{
		/// <summary>
		/// Never reads the file and never returns null, unlike Unity, which gives null when the
		/// bundle cannot be loaded.
		/// </summary>
		public static AssetBundle CreateFromFile(string path) { return new AssetBundle { name = Path.GetFileName(path) }; }

		/// <summary>
		/// Yields a placeholder for any name, while Unity returns null for an asset the bundle
		/// lacks.
		/// </summary>
		public Object Load(string name) { return Resources.Placeholder(this.name + "/" + name, typeof(GameObject)); }

		public Object Load(string name, Type type) { return Resources.Placeholder(this.name + "/" + name, type); }

		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type) }; }

		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
