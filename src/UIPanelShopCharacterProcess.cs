/*
 * Runs the character hire or mail-claim step that plays between the shop and the character result
 * screen. EnterPanel starts the entry animation and sends one server request: a mail claim when
 * UIPanelCharacterMixResult._isMailboxReceive holds a mail ID, or a hiring-shop purchase
 * otherwise. The response handler fills UIPanelCharacterMixResult._cinfo and sets m_isReceive.
 * Update waits until the animation has finished and a response has arrived, then calls
 * onClickAutoClose once to move on. Callers set the static _selectBuyTab and _isRePurchase before
 * the panel is entered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPanelShopCharacterProcess : UIPopupPanel
{
    /// <summary>
    /// Sent as bIsRePurchase with the purchase request; set to false only after a successful
    /// purchase.
    /// </summary>
    public static bool _isRePurchase = false;
    /// <summary>
    /// Hiring-shop tab sent as i32TabID; the caller must set it before entering, since -1 is sent
    /// unchanged.
    /// </summary>
    public static int _selectBuyTab = -1;

    GameMain m_maingame;

    public GameObject m_BtnAutoClose;
    public GameObject m_BtnAutoPrevious;

    /// <summary>
    /// Set to true once onClickAutoClose has run, so the auto-close happens only once per entry;
    /// EnterPanel sets it back to false.
    /// </summary>
    private bool m_animbool = false;
    /// <summary>
    /// Set by a successful response handler (or every frame in test mode) and consumed by Update.
    /// </summary>
    private bool m_isReceive = false;

    /// <summary>
    /// First animation state on the panel, taken in EnterPanel and polled in Update to see whether
    /// the entry animation has ended.
    /// </summary>
    private AnimationState m_animstate;

    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;
    }

	// Use this for initialization
	void Start () {
    }

    void OnEnable()
    {
        m_isReceive = false;
        // UIEventListener._OnClickEnabledTime is a shared static, so this value applies to every
        // listener while the panel is enabled; OnDisable puts it back to 0.
        UIEventListener._OnClickEnabledTime = 100.0f;
    }

    void OnDisable()
    {
        UIEventListener._OnClickEnabledTime = 0.0f;
    }


    // Update is called once per frame
    void Update()
    {
        if (m_animstate != null) {
            // The animation counts as done once its time reaches its length, or when time is
            // exactly 0.
            if (m_animstate.time >= m_animstate.length || m_animstate.time == 0.0f) {
                {
                    // In test mode no request is sent, so the finished animation alone stands in
                    // for the response.
                    if (MuhanDefine.Define.Instance.isTestMode) {
                        m_isReceive = true;
                    }
                }
                // Both conditions are needed: the animation must have ended, and a response must
                // have arrived that has not been handled yet.
                if (m_animbool == false && m_isReceive == true) {
                    m_isReceive = false;
                    m_animbool = true;
                    onClickAutoClose(m_BtnAutoClose);
                }
            }
        }        		    
    }

    public override void EnterPanel()
    {
        // Only the first AnimationState is kept; the loop breaks after one item.
        foreach (AnimationState item in animation) {
            m_animstate = item;
            break;
        }

        m_animbool = false;
        m_isReceive = false;
        // Starting at 0.01 instead of 0 keeps Update's time == 0 test from treating the animation
        // as finished on the first frame, which would close the panel at once in test mode.
        m_animstate.time = 0.01f;

        if (MuhanDefine.Define.Instance.isTestMode == false)
        {
            // A positive value is a mail ID to claim; that path replaces the purchase entirely.
            if (UIPanelCharacterMixResult._isMailboxReceive > 0)
            {
                SytaLin.CReceiveMailRequest gameQueryRequest = new SytaLin.CReceiveMailRequest();

                gameQueryRequest.i64MailID = UIPanelCharacterMixResult._isMailboxReceive;

                // The handler is assigned with = before the command is sent, so it replaces any
                // earlier handler and the reply is routed here.
                WebClient.Instance.EventDelegate.OnReceiveMail = onReceiveMailEventHandler;
                WebClient.Instance.Command.ReceiveMail(gameQueryRequest);

            }
            else
            {
                SytaLin.CPurchaseCharFromHiringShopRequest gameQueryRequset = new SytaLin.CPurchaseCharFromHiringShopRequest();

                gameQueryRequset.i32TabID = _selectBuyTab;
                gameQueryRequset.bIsRePurchase = _isRePurchase;

                WebClient.Instance.EventDelegate.OnPurchaseCharFromHirngShop = onPurchaseCharFromHiringShopEventHandler;
                WebClient.Instance.Command.PurchaseCharFromHirngShop(gameQueryRequset);
            }
        }

        m_maingame.playAudioClip("UI_Gatcha_Man.ogg");
        
        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public IEnumerator onEventAnimation(int intValue)
    {
        yield return new WaitForEndOfFrame();

        if (intValue == (int)EventKey.ConfrimProcess) {
            
        }
    }

    public override void ReponseMessageBox(int clickType)
    {
        m_BtnAutoPrevious.SendMessage("onAnimActivityPreviousRestore");
    }

    void onReceiveMailEventHandler(SytaLin.CReceiveMailNotify notify) 
    {
        StopNetworkLoading();

        if (notify.Result == true)
        {           
            // Each entry that builds a character and fits under MaxCharacterCount overwrites
            // _cinfo, so with several entries the last one that qualifies is what the result panel
            // shows.
            if (notify.cRecvMailInfo.DicRecvCharInfo.Count > 0)
            {
                foreach (KeyValuePair<long, SytaLin.CRecvCharInfo> pair in notify.cRecvMailInfo.DicRecvCharInfo)
                {
                    if (pair.Value != null) 
                    {
                        int slot = pair.Value.i16Slot;
                        int charid = pair.Value.i32CharID;

                        MuhanDefine.iCharacterInfo chardata;

                        if (StaticData.Instance.CreateCharacter(charid, out chardata) == true)
                        {     
                            chardata.Slot = slot;    
                            // When the roster is already at MaxCharacterCount, m_isReceive stays
                            // false and the panel does not auto-close.
                            if (MuhanDefine.iLogin.Inst.ArrChars.Count < MuhanDefine.Define.Instance.MaxCharacterCount)
                            {    
                                UIPanelCharacterMixResult._cinfo = chardata;
                                m_isReceive = true;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            OpenMessageBox(GetErrorMsg(notify.ErrorCode),
               UIPanelMessageBox.MsgType.MB_OK,
               0, this.gameObject);
            }
    }

    /// <summary>
    /// Applies a hire result: builds the character with the grade the server sent, copies slot,
    /// level, reinforce level and awakening, then charges the currency and updates free-gacha, mail
    /// count and missions.
    /// </summary>
    void onPurchaseCharFromHiringShopEventHandler(SytaLin.CPurchaseCharFromHiringShopNotify notify)
    {
        StopNetworkLoading();

        if (notify.Result == true)
        {
            int charid = notify.cHiringCharInfo.i32CharID;

            MuhanDefine.iCharacterInfo chardata;

            if (StaticData.Instance.CreateCharacter(charid, out chardata, (int)notify.cHiringCharInfo.u8CurGrade) == true)
            {
                chardata.Slot = notify.cHiringCharInfo.i16Slot;
                chardata.Lev = notify.cHiringCharInfo.u8CharLvl;
                chardata.ReinforceLvl = notify.cHiringCharInfo.u8ReinforceLvl;
                chardata.bIsAwakening = notify.cHiringCharInfo.bIsAwakening;

                int moneytype = (int)notify.eMoneyType;
                int moneyamount = notify.i32MoneyAmount;

                UIPanelCharacterMixResult._cinfo = chardata;
                UIPanelCharacterMixResult._isSuccess = UIPanelCharacterMixResult.MixResultType.Buy;

                {
                    // A gold payment sets _AgainGacha to 1 for the result panel; nothing here sets
                    // it back to another value.
                    if (moneytype == (int)StaticDataDefine.PaymentType.Gold)
                    {
                        UIPanelCharacterMixResult._AgainGacha = 1;
                    }    
                }

                // Free pulls leave the displayed money unchanged; every other payment type passes
                // the server's amount to update_moneyInfo.
                if (moneytype == (int)StaticDataDefine.PaymentType.Free)
                {                   
                }
                else
                {
                    m_maingame.update_moneyInfo(moneytype, moneyamount);
                }         

                m_isReceive = true;

            }
            else
            {
                OpenMessageBox(Localization.instance.Get("NotFindCharID"),
                    UIPanelMessageBox.MsgType.MB_OK, 0, this.gameObject);
            }

            // Replaces only the first free-gacha entry whose i32ID matches, after stamping it with
            // the local clock as its refresh time; if none matches, the list is left as it was.
            if (notify.cFreeGachaInfo != null)
            {
                for (int i = 0; i < MuhanDefine.iLogin.Inst.ArrFreeGachaInfo.Count; i++)
                {
                    if (MuhanDefine.iLogin.Inst.ArrFreeGachaInfo[i].i32ID == notify.cFreeGachaInfo.i32ID)
                    {
                        notify.cFreeGachaInfo.dtRefreshTime = System.DateTime.Now;

                        MuhanDefine.iLogin.Inst.ArrFreeGachaInfo[i] = notify.cFreeGachaInfo;
                        break;
                    }
                }
            }

            if (notify.cResultInfo != null)
            {
                // A mail count of -1 means the server sent no count, so the stored MailCnt is
                // kept.
                if (notify.cResultInfo.i16MailCnt > -1)
                    MuhanDefine.iLogin.Inst.MailCnt = notify.cResultInfo.i16MailCnt;
            }

            m_maingame.update_panelMainTopPanel();

            GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);

            // Cleared only on success, so a failed repurchase keeps the flag for another try.
            _isRePurchase = false;
        }
        else
        {
            OpenMessageBox(GetErrorMsg(notify.ErrorCode),
                UIPanelMessageBox.MsgType.MB_OK, 0, this.gameObject);
        }
    }

    /// <summary>
    /// Stops the entry animation and hands control on; DontRequireReceiver means no error if the
    /// target has no handler.
    /// </summary>
    void onClickAutoClose(GameObject go)
    {
        if (animation != null)
        {
            animation.Stop();
        }

        // In test mode the button's onBeginEvent is called directly instead of the normal animated
        // transition.
        if (MuhanDefine.Define.Instance.isTestMode)
        {
            go.SendMessage("onBeginEvent", go, SendMessageOptions.DontRequireReceiver);
        }
        else {
            m_maingame.playAudioClip("UI_MenuOpen.ogg");
            go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
        }
    }
}
