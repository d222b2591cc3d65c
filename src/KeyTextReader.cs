/*
 * Holds a key-to-text table read through ByteReader. Lookups prefer the key's " Mobile" variant
 * and fall back to the key text itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class KeyTextReader
{
    private static KeyTextReader m_instance;
    public static KeyTextReader Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new KeyTextReader();
            }
            return m_instance;
        }
    }

    KeyTextReader() { }

    /// <summary>
    /// Fills the table from the asset and broadcasts OnLocalize so UI listeners refresh. The
    /// Instance property uses the empty private constructor instead.
    /// </summary>
    public KeyTextReader(TextAsset asset)
    {
        var stream = new ByteReader(asset);
        mDictionary = stream.ReadDictionary();

        UIRoot.Broadcast("OnLocalize", this);
    }

    public TextAsset[] languages;

    Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Replaces the whole table with the TextAsset loaded from Resources.
    /// </summary>
    public void Load(string filename)
    {
        TextAsset bundle = Resources.Load(filename) as TextAsset;

        ByteReader stream = new ByteReader(bundle);
        mDictionary = stream.ReadDictionary();
        bundle = null;
    }

    public bool isHaveKey(string key)
    {
        return mDictionary.ContainsKey(key);
    }

    /// <summary>
    /// A null or empty key gives an empty string. For "Title", a "Title Mobile" entry wins over
    /// "Title", and a missing key returns "Title" itself.
    /// </summary>
    public string Get(string key)
    {
        if (key == null)
            return string.Empty;
        if (key.Length < 1)
            return string.Empty;

        string val;
        if (mDictionary.TryGetValue(key + " Mobile", out val))
            return val;
        return mDictionary.TryGetValue(key, out val) ? val : key;
    }

    /// <summary>
    /// Format is applied only when the key was found, meaning the result differs from the key, and
    /// arguments were given.
    /// </summary>
    public string Get(string key, params object[] args)
    {
        string res = Get(key);

        if (!key.Equals(res))
        {
            if (args.Length > 0)
                res = string.Format(res, args);
        }

        return res;
    }

    /// <summary>
    /// A missing key returns the key text, which Parse then rejects with a FormatException.
    /// </summary>
    public bool GetBoolean(string key) { return bool.Parse(Get(key)); }
    public Int32 GetInt32(string key) 
    {
        return int.Parse(Get(key));
    }
}
