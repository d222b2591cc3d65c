using UnityEngine;

/// <summary>
/// 광고 매니저
/// </summary>
public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Created in Awake and reached through the ADMOB property; never replaced afterwards.
    /// </summary>
    Admob           plugin_admob;

    #region Singlton
    static AdManager s_instance;
    static bool     is_activated = false;

    /// <summary>
    /// AdManager 싱글톤 인스턴스
    /// </summary>
    public static AdManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                // An existing manager in the scene is reused; a new object is created only when
                // none is found.
                s_instance = (AdManager)FindObjectOfType(typeof(AdManager));

                if (s_instance == null)
                {
                    GameObject semanager = new GameObject("__AdManger");
                    // AddComponent runs Awake at once, which assigns s_instance and creates the
                    // Admob child.
                    s_instance = semanager.AddComponent<AdManager>();
                }//if
            }//if

            return s_instance;
        }//get
    }//Instance
    #endregion

    #region Member Functions
    /// <summary>
    /// 최초 호출
    /// </summary>
    void Awake()
    {
        s_instance = this;
        gameObject.name = string.Format("__{0}", GetType().ToString());

        //씬 전환에 영향을 받지 않도록 함
        DontDestroyOnLoad(this);

        Transform trans = transform;
        //admob
        plugin_admob = Admob.Create(trans);

        // Setting true only stores the flag; the banner is touched only when the flag becomes
        // false.
        IsActivated = true;
    }//Awake

    /// <summary>
    /// Admob
    /// </summary>
    public Admob ADMOB
    {
        get { return plugin_admob; }
    }//ADMOB

    /// <summary>
    /// 광고 사용여부 반환
    /// </summary>
    public static bool IsActivated
    {
        get
        {
            return is_activated;
        }//get
        set
        {
            is_activated = value;

            // Switching ads off hides the banner at once; switching back on does not show it
            // again.
            if (!value && s_instance != null)
                s_instance.plugin_admob.HideBanner();
        }//set
    }//IsActivated
    #endregion
}//AdManager
