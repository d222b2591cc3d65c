/*
 * Shows a URL in an inline Android web view with an IMGUI bar that holds an exit button and,
 * unless forced, a toggle to hide the page for a day, then destroys itself. The caller sets the
 * URL and mode with SetUrl, and optionally an exit callback, before Start runs. Start checks a
 * hide-until time stored in PlayerPrefs under the URL key, destroys the object if the page may not
 * be shown, and otherwise scales the layout and starts a timer. Update opens the web view after
 * startDelayTime, and the exit button or Escape calls Stop. Stop writes or clears the stored time
 * and destroys the object, and OnDestroy then fires the callback.
 */
using UnityEngine;
using System;

public class PopupWebView : MonoBehaviour
{
    private const uint XOR_KEY = 24563483u;

    public const float DEFAULT_SCREEN_HEIGHT = 640.0f;
    private const float DEFAULT_DPI = 160.0f;

    public GUIStyle exitGuiStyle = new GUIStyle();
    public GUIStyle checkGuiStyle = new GUIStyle();
    public GUIStyle unCheckGuiStyle = new GUIStyle();

    public Texture2D texTopbar;
    public Texture2D texCheck;
    public Texture2D texUnCheck;
    public Texture2D texExit;

    public AudioClip sndClick;

    /// <summary>
    /// These pixel sizes are base values; Resize multiplies them by the display density once per
    /// component.
    /// </summary>
    public int topBarHeight = 72;		// 웹뷰 상단영역
    private int topLogoHeight = 50;
    public int webViewTopTerm = 64;		// 웹뷰 상단 Y좌표 margin

    public int exitBtnHeight = 50;
    public int exitBtnTerm = 7;
    public float exitBtnScale = 1.0f;

    public int checkBtnHeight = 50;
    public int checkBtnTerm = 7;
    public float checkBtnScale = 1.0f;

    public float m_scaleFactorAndroid = 1.0f;

    /// <summary>
    /// Flipped by the check button. When true, Stop stores a hide-until time one day ahead.
    /// </summary>
    private bool m_isOneDayIgnore = false;

    private string m_url;
    private bool m_isForce;
    /// <summary>
    /// With 0, Stop deletes the stored time when the toggle is off; any other value stores one day
    /// ahead anyway.
    /// </summary>
    private int m_dailyType;

    private bool m_isPlay = false;
    private bool m_isPlayWebView = false;
    private float m_playTime = 0.0f;
    /// <summary>
    /// startDelayTime delays opening the web view after Play. stopDelayTime makes Stop ignore calls
    /// that come sooner than that after Play. Both are measured against TimeHelper.time.
    /// </summary>
    public static float startDelayTime = 0.25f;
    public static float stopDelayTime = 0.5f;

    private Action CallbackExit;

    /// <summary>
    /// Guards Resize so the sizes are multiplied only once for this component.
    /// </summary>
    private bool s_resized;

    /// <summary>
    /// m_url is read here, so SetUrl must run before the first frame. Without it the URL is null,
    /// CanWebView returns false and the object destroys itself, which still fires the exit callback
    /// through OnDestroy.
    /// </summary>
    void Start()
    {
        if (CanWebView() == false)
        {
            Destroy(gameObject);
            return;
        }

        Resize();

        Play();
    }

    /// <summary>
    /// GameMain._isBlockBackspace stays set while the popup is enabled and is cleared by OnDisable,
    /// which also runs when the object is destroyed.
    /// </summary>
    void OnEnable()
    {
        GameMain._isBlockBackspace = true;
    }

    void OnDisable()
    {
        GameMain._isBlockBackspace = false;
    }

    /// <summary>
    /// A forced popup is always shown and an empty URL never is. Otherwise the stored time under
    /// the URL key, or the current time when no key exists, is compared with now through
    /// Utility.DeltaTime. The page shows unless that span is positive.
    /// </summary>
    private bool CanWebView()
    {
        if (m_isForce == true) return true;
        if (string.IsNullOrEmpty(m_url) == true) return false;
        string strNowTimeBinary = System.DateTime.Now.ToBinary().ToString();
        string nowDateTimeValue = PlayerPrefs.GetString(m_url, strNowTimeBinary);
        // A stored value that is not a number makes long.Parse throw.
        long nowDateTimeBinary = long.Parse(nowDateTimeValue);
        System.TimeSpan deltaTime = Utility.DeltaTime(Utility.CurrentNowTimeBinary(), nowDateTimeBinary);
        return (deltaTime.TotalSeconds > 0) ? false : true;
    }

    void OnGUI()
    {
        if (IsPlaying == false) return;

        if (texTopbar != null)
        {
            // GUI coordinates start at the top-left, so the bar is drawn along the bottom edge, in
            // the strip PlayWebView leaves below the web view.
            GUI.DrawTexture(new Rect(0, Screen.height - topBarHeight, Screen.width, topBarHeight), texTopbar);
        }

        // The hide-for-a-day toggle is only offered when the popup is not forced; clicking it
        // swaps between the check and uncheck buttons.
        if (m_isForce == false)
        {
            if (m_isOneDayIgnore == true)
            {
                if (texCheck != null &&
                    GUI.Button(new Rect(checkBtnTerm, Screen.height - checkBtnHeight, texCheck.width * checkBtnScale, texCheck.height * checkBtnScale), string.Empty, checkGuiStyle))
                {
                    m_isOneDayIgnore = false;
                }
            }
            else
            {
                if (texUnCheck != null &&
                    GUI.Button(new Rect(checkBtnTerm, Screen.height - checkBtnHeight, texUnCheck.width * checkBtnScale, texUnCheck.height * checkBtnScale), string.Empty, unCheckGuiStyle))
                {
                    m_isOneDayIgnore = true;
                }
            }
        }

        // The exit button sits at the right edge, exitBtnTerm in from it. Stop can still refuse
        // the click if it comes within stopDelayTime of Play.
        if (GUI.Button(new Rect(Screen.width - exitBtnTerm - (texExit.width * exitBtnScale), Screen.height - exitBtnHeight, texExit.width * exitBtnScale, texExit.height * exitBtnScale), string.Empty, exitGuiStyle) == true)
        {
            if (sndClick != null)
            {
                AudioManager.Instance.PlayAudioClip(sndClick);
            }

            Stop();
        }
    }

    void Update()
    {
        // Opens the web view once, on the first frame after startDelayTime has passed since Play.
        if (m_isPlay == true &&
            m_isPlayWebView == false &&
            m_playTime + startDelayTime < TimeHelper.time)
        {
            PlayWebView();
        }

        // Escape only acts once the web view is showing. In the Main scene it also sets
        // UIEventListener._OnClickEnabledTime to 0.5 before stopping.
        if (m_isPlayWebView == true && Input.GetKeyDown(KeyCode.Escape) == true)
        {
            if (MuhanDefine.Define._currentScene == "Main")
            {
                UIEventListener._OnClickEnabledTime = 0.5f;
            }

            Stop();
        }
    }


   

    private void Resize()
    {
        if (s_resized) return;

        // The density is truncated to an int and kept at least 1, so each Max below always picks
        // size*density. For example, with density 2, topBarHeight 72 becomes 144.
        int density = Mathf.Max((int)DisplayMetricsAndroid.ScaledDensity, 1);

        topBarHeight = Mathf.Max(topBarHeight * density, topBarHeight / 2);
        webViewTopTerm = Mathf.Max(webViewTopTerm * density, webViewTopTerm / 2);

        exitBtnHeight = Mathf.Max(exitBtnHeight * density, exitBtnHeight / 2);
        exitBtnTerm = Mathf.Max(exitBtnTerm * density, exitBtnTerm / 2);
        checkBtnHeight = Mathf.Max(checkBtnHeight * density, checkBtnHeight / 2);
        checkBtnTerm = Mathf.Max(checkBtnTerm * density, checkBtnTerm / 2);
        topLogoHeight = Mathf.Max(topLogoHeight * density, topLogoHeight / 2);

        exitBtnScale = density;
        checkBtnScale = density;


        // Only the three heights and two scales get the extra Android factor; the margins and
        // topLogoHeight keep just the density multiple.
        topBarHeight = (int)(topBarHeight * m_scaleFactorAndroid);
        exitBtnHeight = (int)(exitBtnHeight * m_scaleFactorAndroid);
        checkBtnHeight = (int)(checkBtnHeight * m_scaleFactorAndroid);

        exitBtnScale = exitBtnScale * m_scaleFactorAndroid;
        checkBtnScale = checkBtnScale * m_scaleFactorAndroid;

        s_resized = true;
    }

    private void Play()
    {
        m_isPlay = true;
        m_isPlayWebView = false;
        m_playTime = TimeHelper.time;
    }

    private void PlayWebView()
    {


        // On a 1080x1920 screen with Density 3 and topBarHeight already scaled to 216, scale is
        // 1/3. The bar becomes 72, and the view is 360 wide and 640-72=568 high, leaving the
        // bottom strip for the IMGUI bar.
        float screenheight = Screen.height * (GetDPI() / DEFAULT_DPI);

        float scale = 1;
        scale = 1f / GetResolutionXHDPIScale();

        scale = 1f / (int)DisplayMetricsAndroid.Density;


        int screenTopBarHeight = (int)(topBarHeight * scale);

        float ratio = (float)Screen.height / (float)DEFAULT_SCREEN_HEIGHT;
        EtceteraAndroid.inlineWebViewShow(m_url,
            0, 0
            // 20161120 안드로이드 6에서 이슈로 수정
            // subview 의 화면범위를 벗어나는경우, Exception이 나는 듯합니다.
            // 웹뷰 안에서 popup open 후 이미지 하나만 존재하는 webpage 로 redirect 될 때
            // 생기는 문제인데, 원인은?? 안드로이드 버그인것으로 보입니다.
            , (int)(Screen.width * scale)
            , ((int)(Screen.height * scale) - screenTopBarHeight));

        m_isPlayWebView = true;
    }

    private void Stop()
    {
        if (IsPlaying == false) return;

        // Stop does nothing unless the popup is playing and stopDelayTime has passed since Play.
        if (m_playTime + stopDelayTime > TimeHelper.time) return;

        m_isPlay = false;
        m_isPlayWebView = false;


        EtceteraAndroid.inlineWebViewClose();

        // A checked toggle or any nonzero dailyType stores now plus one day as DateTime binary
        // text under the URL key. dailyType 0 with the toggle off deletes the key, so the page
        // shows again next time.
        if (m_isOneDayIgnore == true)
        {
            // 1일 이후
            string strNowDayTime = System.DateTime.Now.AddDays(1).ToBinary().ToString();

            PlayerPrefs.SetString(m_url, strNowDayTime);
        }
        else if (m_dailyType == 0)
        {
            PlayerPrefs.DeleteKey(m_url);
        }
        else
        {
            // 1일 이후
            string strNowDayTime = System.DateTime.Now.AddDays(1).ToBinary().ToString();

            PlayerPrefs.SetString(m_url, strNowDayTime);
        }







        // Destroying the object runs OnDisable and then OnDestroy, which calls the exit callback.
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (CallbackExit != null)
        {
            CallbackExit();
        }
    }

    /// <summary>
    /// Must be called before Start, since Start reads these values to decide whether to show the
    /// page at all.
    /// </summary>
    public void SetUrl(string url, bool isforce, int dailyType)
    {
        m_url = url;
        m_isForce = isforce;
        m_dailyType = dailyType;
    }

    public void SetCallbackExit(Action callback)
    {
        CallbackExit = callback;
    }

    public bool IsPlaying { get { return m_isPlay; } }

    /// <summary>
    /// Screen.dpi is 0 when the platform cannot report it, and 160 is used in that case.
    /// </summary>
    private static float GetDPI()
    {
        return (Screen.dpi == 0) ? DEFAULT_DPI : Screen.dpi;
    }

    /// <summary>
    /// Buckets the DPI ratio into 0.75, 1, 1.5 or 2. DPI 320 gives ratio 2 and returns 2. DPI 240
    /// gives exactly 1.5, which is not above 1.5, so it returns 1.5. An unknown DPI counts as 160
    /// and returns 1.
    /// </summary>
    public static float GetResolutionScale()
    {
        float scale = GetDPI() / DEFAULT_DPI;

        if (scale > 1.5f) return 2f;
        if (scale > 1f) return 1.5f;
        if (scale > 0.75f) return 1f;

        return 0.75f;
    }

    /// <summary>
    /// Returns 2 only when the ratio exceeds 1.5, and 1 otherwise, so DPI 240 gives 1.
    /// </summary>
    public static float GetResolutionXHDPIScale()
    {
        float scale = GetDPI() / DEFAULT_DPI;

        if (scale > 1.5f) return 2f;

        return 1f;
    }


    public static float GetResolutionXHDPIScaleOrg()
    {
        float scale = GetDPI() / DEFAULT_DPI;


        return scale;
    }
}
