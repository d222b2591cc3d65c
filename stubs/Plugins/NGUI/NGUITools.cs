// Stands in for NGUI 2.x's helpers NGUITools and ByteReader.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class NGUITools
{
	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>
	/// The component of the given type on the object or on the nearest of its parents.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T component = t.GetComponent<T>();
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// The colour as the "RRGGBB" hex that label markup takes, e.g. [FF0000] for red.
	/// </summary>
	public static string EncodeColor(Color c)
	{
		return Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f).ToString("X2") +
			Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f).ToString("X2") +
			Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f).ToString("X2");
	}

	internal static List<Transform> Children(Transform parent, bool sortedByName, bool activeOnly)
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild(i);
			if (!activeOnly || GetActive(child.gameObject))
			{
				children.Add(child);
			}
		}
		if (sortedByName)
		{
			children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		}
		return children;
	}
}

public class ByteReader
{
	readonly StringReader mReader;

	public ByteReader(TextAsset asset)
	{
		mReader = new StringReader(asset != null ? asset.text : string.Empty);
	}

	/// <summary>
	/// The next line that is not empty, or null at the end.
	/// </summary>
	public string ReadLine()
	{
		string line;
		while ((line = mReader.ReadLine()) != null && line.Length == 0)
		{
		}
		return line;
	}

	/// <summary>
	/// "key = value" lines; lines starting with "//" are comments and "\n" in a value is a line break.
	/// </summary>
	public Dictionary<string, string> ReadDictionary()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		string line;
		while ((line = ReadLine()) != null)
		{
			if (line.StartsWith("//"))
			{
				continue;
			}
			string[] split = line.Split(new char[] { '=' }, 2, System.StringSplitOptions.RemoveEmptyEntries);
			if (split.Length == 2)
			{
				dictionary[split[0].Trim()] = split[1].Trim().Replace("\\n", "\n");
			}
		}
		return dictionary;
	}
}
