/*
 * Keeps audio clips in a name-keyed cache and loads missing ones from asset bundle files whose
 * paths Awake builds. Each load opens a bundle, takes the clips it needs, stores them in
 * m_DicAudioClip and unloads the bundle. Every lookup checks the cache first, so a name is read
 * from disk at most once while it stays cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameAudioManager : MonoBehaviour
{
    private static InGameAudioManager m_instance = null;
    /// <summary>
    /// Reuses a component already in the scene. Otherwise it creates one, and Awake runs inside
    /// AddComponent to set up the paths.
    /// </summary>
    public static InGameAudioManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(InGameAudioManager)) as InGameAudioManager;
                if (null == m_instance)
                {
                    GameObject obj = new GameObject("InGameAudioManager");

                    m_instance = obj.AddComponent<InGameAudioManager>();
                }
            }
            return m_instance;
        }
    }
    private AssetBundle m_bgmAudioAssetBundle;
    private AssetBundle m_IngameAudioAssetBundle;

    string        BgmAudioAssetPath = string.Empty;
    string        EffectAudioAssetPath = string.Empty;
    string        OutGameAudioAssetPath = string.Empty;
    string        EffectAudioAndroidStreamingAssetPath = string.Empty;
    string        EffectAduioiOSStreamingAssetPath = string.Empty;

    /// <summary>
    /// Cache from clip name to clip. Add throws on a name that is already present, so
    /// AddAudioClipFromAssetBundle fails for a cached name.
    /// </summary>
    Dictionary<string, AudioClip> m_DicAudioClip = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Sets itself as the instance so a component placed in a scene wins. DontDestroyOnLoad keeps
    /// its GameObject across scene loads.
    /// </summary>
    void Awake()
    {
        gameObject.name = "InGameAudioManager";
        m_instance = this;
        DontDestroyOnLoad(this);
        
        BgmAudioAssetPath = MuhanDefine.Define.dataPath + "/SoundBGM.ab";
        EffectAudioAssetPath = MuhanDefine.Define.dataPath + "/IngameSound.ab";
        OutGameAudioAssetPath = MuhanDefine.Define.dataPath + "/OutgameSound.ab";

        EffectAudioAndroidStreamingAssetPath = Application.streamingAssetsPath + "/IngameSound.ab";
        EffectAduioiOSStreamingAssetPath = Application.dataPath + "/Rawa/IngameSound.ab";
        m_DicAudioClip.Clear();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Reads the cache only and never loads. It returns false both for an unknown name and for a
    /// name cached as null.
    /// </summary>
    public bool GetAudioClip( string filename, out AudioClip clip )
    {
        clip = null;
        if(m_DicAudioClip.TryGetValue(filename, out clip) == true)
        {
            if(clip != null)
                return true;
            else
                return false;
        }

        return false;
    }

    public void AddAudioClipFromAssetBundle(string filename, AudioClip clip)
    {
        m_DicAudioClip.Add(filename, clip);
    }

    /// <summary>
    /// The type picks which bundle file to open, and an unlisted type returns false. A name the
    /// bundle lacks is cached as null, so later calls return false without opening the bundle
    /// again.
    /// </summary>
    public bool LoadAudioClipFromAssetBundle(string filename, INGAMEAUDIO_TYPE eType, out AudioClip clip)
    {
        clip = null;
        if (m_DicAudioClip.TryGetValue(filename, out clip) == true)
        {
            if (clip != null)
                return true;
            else
                return false;
        }

        AssetBundle bundle = null;
        if (eType == INGAMEAUDIO_TYPE.BGM)
        {
            bundle = AssetBundle.CreateFromFile(BgmAudioAssetPath);
        }
        else if (eType == INGAMEAUDIO_TYPE.EFFECT)
        {
            bundle = AssetBundle.CreateFromFile(EffectAudioAssetPath);
        }
        else if( eType == INGAMEAUDIO_TYPE.OUTGAME )
        {
            bundle = AssetBundle.CreateFromFile(OutGameAudioAssetPath);
        }

        if( bundle != null)
        {
            clip = bundle.Load(filename) as AudioClip;
            m_DicAudioClip.Add(filename, clip);
            
            // Passing false frees the bundle but keeps the clip just loaded.
            bundle.Unload(false);
        }
       
        return clip != null;
    }

    /// <summary>
    /// Only the EFFECT type is read, from the streaming assets copy. The clip is not cached, so
    /// each miss reopens the bundle.
    /// </summary>
    public bool LoadAudioClipFromStreamingAssets(string filename, INGAMEAUDIO_TYPE eType, out AudioClip clip)
    {
        clip = null;
        if (m_DicAudioClip.TryGetValue(filename, out clip) == true)
        {
            if (clip != null)
                return true;
            else
                return false;
        }

        AssetBundle bundle = null;

        if (eType == INGAMEAUDIO_TYPE.EFFECT)
        {
            bundle = AssetBundle.CreateFromFile(EffectAudioAndroidStreamingAssetPath);
        }

        if( bundle != null)
        {
            clip = bundle.Load(filename) as AudioClip;
            bundle.Unload(false);
        }
        
        return clip != null;
    }

    /// <summary>
    /// Opens the bundle at dataPath/filePath once for all names. It returns an array in the same
    /// order as filename, using cached clips where present and null where a clip cannot be found.
    /// Only clips that load successfully are cached. It returns null for empty input or a bundle
    /// that cannot be opened.
    /// </summary>
    public AudioClip[] LoadAudioClipsFromAssetBundles(string[] filename, string filePath)
    {
        if(filename == null || filename.Length == 0)
        {
            return null;
        }

        string fullPath = MuhanDefine.Define.dataPath + "/" +filePath;
        AssetBundle bundle = AssetBundle.CreateFromFile(fullPath);
        if(bundle != null)
        {
            AudioClip[] clips = new AudioClip[filename.Length];
            for(int i = 0; i < filename.Length; i++)
            {
                AudioClip clip = null;
                if (m_DicAudioClip.TryGetValue(filename[i], out clip) == true)
                {
                    clips[i] = clip;
                    continue;
                }


                if (bundle != null)
                {
                    clip = bundle.Load(filename[i]) as AudioClip;
                    if(clip != null)
                    {
                        m_DicAudioClip.Add(filename[i], clip);
                    }
                }
                clips[i] = clip;
            }
            bundle.Unload(false);

            return clips;
        }

        return null;
    }
}
