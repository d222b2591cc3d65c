/*
 * Shows a cross-promotion banner with a hide button and an optional link button. The banner's
 * image URL and link URL are static and must be set before the panel starts. Start loads the
 * banner image asynchronously and caches it locally. Hiding stores a timestamp for one day later
 * and hands control back to the lobby flow. The link button first reports the click to the server,
 * then opens the URL and hides the panel.
 */
using UnityEngine;

public class UIPanelCrossPromotion : MonoBehaviour
{
    public GameObject m_BtnHide;
    public GameObject m_BtnGoLink;
    public UITexture m_tex;

    GameMain m_maingame;

    public static string _PromotionURL = string.Empty;
    public static string _BannerImageURL = string.Empty;

    #region INIT
    void Awake()
    {
        m_maingame = GameMain.GetGameMain();
        
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnHide, onClickHide);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnGoLink, onClickGoLink);
    }
    void Start()
    {
        // The link button is shown only if the URL contains "com" or "http"; an empty URL hides
        // it.
        m_BtnGoLink.SetActive(_PromotionURL.Contains("com") || _PromotionURL.Contains("http"));
        WWWImageManager.Instance.LoadWWWAsync(_BannerImageURL, OnProfileLoadComplete);
    }

    void OnProfileLoadComplete(WWWImageManager.WWWObject wwwObject)
    {
        // A failed download leaves the texture unset and skips saving.
        if (false == WWWImageManager.IsSuccessWWWObject(wwwObject))
        {
            return;
        }

        if (null != m_tex)
        {
            m_tex.mainTexture = wwwObject.Texture;
        }

        MuhanDefine.Define.Instance.saveProfileImageToLocal(_BannerImageURL, wwwObject.Texture);
    }
    #endregion

    #region EventHandler
    void onClickHide(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg", false);

        // The stored time is written before the lobby flow resumes and the panel is deactivated.
        SaveTommorrow();
        m_maingame.ShowLobbyWindowProcess();
        gameObject.SetActive(false);
    }

    void onClickGoLink(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg", false);

        m_maingame.StartNetworkLoading();

        WebClient.Instance.EventDelegate.OnClickCrossPromotionBanner = ClickCrossPromotionBannerCallback;
        SytaLin.NoneRequest req = new SytaLin.NoneRequest();
        WebClient.Instance.Command.ClickCrossPromotionBanner(req);
    }
    #endregion

    #region Functions
    void SaveTommorrow()
    {
        System.DateTime tommorrow = System.DateTime.Now.AddDays(1);

        // ToBinary keeps the DateTime's Kind along with its ticks. The stored string can be turned
        // back with long.Parse and DateTime.FromBinary.
        PlayerPrefs.SetString("CrossPromotionTimeBinary", tommorrow.ToBinary().ToString()); 
    }
    #endregion

    #region Server Calls
    void ClickCrossPromotionBannerCallback(SytaLin.NoneNotify notify)
    {
        m_maingame.StopNetworkLoading();
        if (notify.Result)
        {
            Application.OpenURL(_PromotionURL);
        }
        else
        {
            m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode));
        }
        // The panel is hidden whether or not the server call succeeded, after the URL has been
        // opened or the error shown.
        onClickHide(m_BtnHide);
    }    
    #endregion
}
