/*
 * Runs the rewarded-video popup: it shows the ad offer, plays an ad through UnityAdsManager, then
 * lets the player claim the reward from the server. On enable, the panel registers the ad
 * callbacks and checks the daily limit held in i32CPICnt against MaxUnityAdsCount, then starts
 * DoReady. DoReady polls ad readiness before enabling the show button. A finished ad swaps to the
 * claim section. A successful claim stores the new count and restarts DoReady. The static
 * bIsIngame picks whether the message box, the loading panel and the close path come from the
 * in-game UI or from GameMain.
 */
using UnityEngine;
using System.Collections;

public class UIPanelAD : UIPopupPanel
{
    public GameObject m_BtnClose;

    public GameObject m_BtnShowAd;
    public GameObject m_BtnClaim;

    public UILabel m_strNotice;

    public GameObject m_ObjImageCash;
    public GameObject m_ObjImageGold;

    public UILabel m_strRewardCash;
    public UILabel m_strRewardGold;

    public GameObject m_ObjShowAd;
    public GameObject m_ObjReward;

    ////////////////////////////////////////////////////////////////

    GameMain m_maingame;

    /// <summary>
    /// Daily ad limit, read from external settings in Awake. Opening the panel, pressing the show
    /// button, and error code 178 from the server all compare against it or report it.
    /// </summary>
    int m_nMaxUnityAdsCount;
    /// <summary>
    /// Read only when Awake runs, which picks the message box and loading panels, and on close.
    /// OnDisable resets it to false, so the caller must set it again before each in-game showing.
    /// </summary>
    public static bool bIsIngame = false;
    int m_nUityAdsRewardCash;
    int m_nUityAdsRewardGold;
    #region INIT
    void Awake()
    {
        OnAwake();
        // In-game mode leaves m_maingame null. That also turns off Escape handling in Update and
        // the top-panel refresh after a claim.
        if( true == bIsIngame)
        {
            m_maingame = null;
            m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
            m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
        }
        else
        {
            m_maingame = GameMain.GetGameMain();
            m_panel_msgbox = m_maingame.m_panel_msgbox;
            m_panel_loading = m_maingame.m_panel_loading;
        }

        
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnShowAd, onClickShowAd);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClaim, onClickClaim);

        m_nMaxUnityAdsCount = MuhanDefine.Define.Instance.ExternValue.GetInt32("MaxUnityAdsCount");
        // The reward labels show the raw configured strings; no number is parsed here.
        m_strRewardCash.text = MuhanDefine.Define.Instance.ExternValue.Get("UityAdsRewardCash");
        m_strRewardGold.text = MuhanDefine.Define.Instance.ExternValue.Get("UityAdsRewardGold");
    }

    void Start()
    {
    }

    void Update()
    {
        if (m_isEntered)
        {
            SetEnter();
        }
        // Escape closes the panel only in lobby mode, because m_maingame is null in game.
        if ( null != m_maingame && m_maingame.isKeyUpEscapeKey() )
        {
            onClickClose(m_BtnClose);
        }
    }
    #endregion
    
    void SetEnter()
    {
        m_isEntered = false;
    }
    void OnEnable()
    {
        // The callbacks are assigned when the panel is enabled and cleared in OnDisable, so ad
        // results reach this panel only while it is active.
        UnityAdsManager.Instance.ShowFinished = onShowFinished;
        UnityAdsManager.Instance.ShowFailed = onShowFailed;
        UnityAdsManager.Instance.ShowSkipped = onShowSkipped;

        // At or above the limit, no readiness polling starts. The message uses attribute 101,
        // whose OK closes the panel in ReponseMessageBox.
        if (MuhanDefine.iLogin.Inst.i32CPICnt >= m_nMaxUnityAdsCount)
        {
            string strMessage = Localization.instance.Get("eErrorCode_Failed_ExceedMaxDailyCPICnt", m_nMaxUnityAdsCount);
            OpenMessageBox(strMessage, UIPanelMessageBox.MsgType.MB_OK, 101, gameObject);
            return;
        }

        StartCoroutine(DoReady());
    }
    void OnDisable()
    {
        UnityAdsManager.Instance.ShowFinished = null;
        UnityAdsManager.Instance.ShowFailed = null;
        UnityAdsManager.Instance.ShowSkipped = null;
        bIsIngame = false;
    }
    //panel entered
    public override void EnterPanel()
    {
        m_isEntered = true;
        m_popuppanelEntered = true;
    }
    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    void onClickClose(GameObject go)
    {
        if ( bIsIngame )
        {
            // In game the panel is simply deactivated. In the lobby the clicked button gets the
            // animation trigger message instead.
            gameObject.SetActive(false);
        }
        else
        {
            go.SendMessage("onAnimActivityTriggerEvent");
        }
    }

    void onClickShowAd(GameObject go)
    {
        if (MuhanDefine.iLogin.Inst.i32CPICnt >= m_nMaxUnityAdsCount)
        {
            string strMessage = Localization.instance.Get("eErrorCode_Failed_ExceedMaxDailyCPICnt", m_nMaxUnityAdsCount);
            OpenMessageBox(strMessage, UIPanelMessageBox.MsgType.MB_OK, 101, gameObject);
            return;
        }

        // The loading indicator started here is stopped by whichever ad callback fires: finished,
        // failed or skipped.
        StartNetworkLoading();
        UnityAdsManager.Instance.ShowAds();
    }
    void onClickClaim(GameObject go)
    {
        StartNetworkLoading();

        // RewardCPICallback handles the server's answer and also stops the loading started just
        // above.
        WebClient.Instance.EventDelegate.OnRewardCPI = RewardCPICallback;
        SytaLin.NoneRequest req = new SytaLin.NoneRequest();
        WebClient.Instance.Command.RewardCPI(req);
    }

    // Ads Call Back
    void onShowFinished()
    {
        StopNetworkLoading();

        m_ObjShowAd.SetActive(false);
        m_ObjReward.SetActive(true);
    }
    void onShowFailed()
    {
        StopNetworkLoading();
        OpenMessageBox(Localization.instance.Get("AdMovieInfo_Fail"), UIPanelMessageBox.MsgType.MB_OK, 100, gameObject);
    }
    void onShowSkipped()
    {
        StopNetworkLoading();
        OpenMessageBox(Localization.instance.Get("AdMovieInfo_Skip"));
    }

    #region message box
    public override void ReponseMessageBox(int clickType)
    {
        if (clickType == UIPanelMessageBox.YES)
        {
            // Attributes 100 (ad failed, or no ad ready) and 101 (daily limit reached) both close
            // the panel when confirmed.
            if (UIPanelMessageBox.m_attribute == 100)
            {
                onClickClose(m_BtnClose);
            }
            else if (UIPanelMessageBox.m_attribute == 101)
            {
                onClickClose(m_BtnClose);
            }
        }
    }
    #endregion

    IEnumerator DoReady()
    {
        m_ObjShowAd.SetActive(true);
        m_ObjReward.SetActive(false);
        // The show button stays disabled until an ad is reported ready, so it cannot be pressed
        // during the polling below.
        MuhanDefine.Define.Instance.SetButtonEnable(m_BtnShowAd, false);

        // A count of 0 or less shows the cash image and notice. Any higher count shows the gold
        // image and the other notice text.
        if (MuhanDefine.iLogin.Inst.i32CPICnt <= 0)
        {
            m_ObjImageCash.SetActive(true);
            m_ObjImageGold.SetActive(false);
            m_strNotice.text = Localization.instance.Get("AdMovieInfo2");
        }
        else
        {
            m_ObjImageCash.SetActive(false);
            m_ObjImageGold.SetActive(true);
            m_strNotice.text = Localization.instance.Get("AdMovieInfo16");
        }

        StartNetworkLoading();
        bool bIsReady = false;
        int nMaxCount = 12;
        int nCount = 0;
        // Polls up to 12 times, 0.25 seconds apart, so the wait is about 3 seconds before giving
        // up.
        while (nCount < nMaxCount)
        {
            if (UnityAdsManager.Instance.IsReady())
            {
                bIsReady = true;
                break;
            }
            yield return new WaitForSeconds(0.25f);
            ++nCount;
        }
        StopNetworkLoading();
        // If no ad became ready, the message uses attribute 100, whose OK closes the panel.
        if (bIsReady == false)
        {
            OpenMessageBox(Localization.instance.Get("Promotion_Nothing"), UIPanelMessageBox.MsgType.MB_OK, 100, gameObject);
        }
        else
        {
            MuhanDefine.Define.Instance.SetButtonEnable(m_BtnShowAd, true);
        }
    }

    void RewardCPICallback(SytaLin.CRewardCPINotify notify)
    {
        StopNetworkLoading();
        if (notify.Result)
        {
            // Both counts are taken from the server's reply, not incremented locally.
            MuhanDefine.iLogin.Inst.i32CPICnt = notify.i32CPICnt;
            MuhanDefine.iLogin.Inst.MailCnt = notify.i16MailCnt;
            
            if (null != m_maingame)
            {
                m_maingame.update_panelMainTopPanel();
            }

            // Restarting DoReady brings back the show-ad section, disables the button again, and
            // picks the image from the updated count.
            StartCoroutine(DoReady());
        }
        else
        {
            // Error 178 shows the same daily-limit message as the local checks, and its OK closes
            // the panel.
            if (notify.ErrorCode == 178)
            {
                string strMessage = Localization.instance.Get("eErrorCode_Failed_ExceedMaxDailyCPICnt", m_nMaxUnityAdsCount);
                OpenMessageBox(strMessage, UIPanelMessageBox.MsgType.MB_OK, 101, gameObject);
                return;
            }

            OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode));
        }
    }
}
