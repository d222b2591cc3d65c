// Stands in for NGUI 2.x's Localization: the texts of data/Resources/Localization/<language>.txt.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public string startingLanguage = "English";
	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject go = new GameObject("_Localization");
				DontDestroyOnLoad(go);
				mInstance = go.AddComponent<Localization>();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Setting it loads that language's file (Resources "Localization/<language>") and tells the UI.
	/// </summary>
	public string currentLanguage
	{
		get
		{
			if (mLanguage == null)
			{
				currentLanguage = startingLanguage;
			}
			return mLanguage;
		}
		set
		{
			mLanguage = value;
			TextAsset asset = Resources.Load<TextAsset>("Localization/" + value);
			mDictionary = (asset != null) ? new ByteReader(asset).ReadDictionary() : new Dictionary<string, string>();
			UIRoot.Broadcast("OnLocalize", this);
		}
	}

	void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
		}
	}

	/// <summary>
	/// The text for the key in the current language, or the key itself when the language has none.
	/// </summary>
	public string Get(string key)
	{
		string value;
		if (mLanguage == null)
		{
			currentLanguage = startingLanguage;
		}
		return (key != null && mDictionary.TryGetValue(key, out value)) ? value : key;
	}

	public string Get(string key, params object[] args)
	{
		return string.Format(Get(key), args);
	}
}
