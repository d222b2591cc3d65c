/*
 * Confirms the purchase of a single point-shop item and sends the buy request to the server. Other
 * code sets the static _info and _shoptype before the panel opens, and EnterPanel renders that
 * item. The buy button registers the matching arena or deathmatch callback on WebClient before
 * sending the request, with the network-loading indicator running. On success the callback stores
 * the remaining points and grants reward characters or a buff. It then refreshes the top panel and
 * triggers the buy button's animation event; on failure it shows an error box. In both cases the
 * callback stops the loading indicator.
 */
using UnityEngine;

public class UIPanelPointShopConfirm : UIPopupPanel
{
    /// <summary>
    /// Static handoff from the shop list; it must be assigned before EnterPanel and stay unchanged
    /// until the purchase callback runs, which reads CouponID from it.
    /// </summary>
    static public MuhanDefine.iPointShop _info;
    static public UIPanelPointShop.TYPE _shoptype;

    private GameMain m_maingame;
    public UnityEngine.GameObject m_BtnClose;
    public UnityEngine.GameObject m_BtnBuyFinal;
    public UIPointShopContents m_shopContents;
    // Use this for initialization
    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();
        this.m_panel_msgbox = m_maingame.m_panel_msgbox;
        this.m_panel_loading = m_maingame.m_panel_loading;

        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBuyFinal, onClickBuyFinal);
    }

    void OnEnable()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The Escape key acts the same as pressing the close button.
        if ((m_maingame != null) && (m_maingame.isKeyUpEscapeKey()))
        {
            onClickClose(m_BtnClose);
        }
	}

    public override void ReponseMessageBox(int clickType)
    {
        if (clickType == UIPanelMessageBox.YES)
        {
        }
    }

    public override void EnterPanel()
    {
        m_isEntered = true;

        // The embedded contents cell is filled from the static item and shop type.
        m_shopContents.initialize(_shoptype,_info);
    }
    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    void onClickBuyFinal(UnityEngine.GameObject go)
    {
        m_maingame.StartNetworkLoading();

        // The callback is assigned before the command is sent, so the reply can't arrive with the
        // previous handler still in place. Only the item ID goes in the request.
        if (_shoptype == UIPanelPointShop.TYPE.Arena) {
            WebClient.Instance.EventDelegate.OnPurchaseProductFromRankingArenaShop = PurchaseProductFromRankingArenaShopCallback;
            SytaLin.CPurchaseProductFromRankingArenaShopRequest purchaseProductFromRankingArenaShopRequest = new SytaLin.CPurchaseProductFromRankingArenaShopRequest();
            purchaseProductFromRankingArenaShopRequest.i32ID = _info.ID;
            WebClient.Instance.Command.PurchaseProductFromRankingArenaShop(purchaseProductFromRankingArenaShopRequest);
        }
        else {
            WebClient.Instance.EventDelegate.OnPurchaseProductFromDeathMatchShop = PurchaseProductFromDeathMatchShopCallback;
            SytaLin.CPurchaseProductFromDeathMatchShopRequest purchaseProductFromDeathMatchShopRequest = new SytaLin.CPurchaseProductFromDeathMatchShopRequest();
            purchaseProductFromDeathMatchShopRequest.i32ID = _info.ID;
            WebClient.Instance.Command.PurchaseProductFromDeathMatchShop(purchaseProductFromDeathMatchShopRequest);
        }
    }

    /// <summary>
    /// Builds local character records for each reward character the server granted. Entries that
    /// CreateCharacter rejects are skipped, and a null list adds nothing.
    /// </summary>
    void AddResultPaymentInfo( SytaLin.CResultPaymentInfo cResultInfo )
    {
        if (cResultInfo.listRewardCharInfo != null)
        {
            foreach (SytaLin.CRecvCharInfo info in cResultInfo.listRewardCharInfo)
            {
                MuhanDefine.iCharacterInfo info2;
                // The grade comes from the server record. The stats below are computed at level 1,
                // matching the Lev = 1 set afterwards.
                if (StaticData.Instance.CreateCharacter(info.i32CharID, out info2, info.u8CurGrade))
                {
                    info2.Slot = info.i16Slot;
                    // The health, attack and defence formulas all get the same attack type, motion
                    // type, grades, reinforce level and awakening flag. The trailing arguments are
                    // passed as zero or null.
                    info2.HealthPoint = SytaLin.CContentsFormular.GetFinalCharHealthPoint((SytaLin.EATTACK_TYPE)info2.AtkType, (SytaLin.EMOTION_TYPE)info2.MotionType, (byte)info2.BaseGrade, (byte)info2.Grade, 1, (byte)info2.ReinforceLvl, info2.bIsAwakening, 0);
                    info2.AttackPower = SytaLin.CContentsFormular.GetFinalCharAttackPower((SytaLin.EATTACK_TYPE)info2.AtkType, (SytaLin.EMOTION_TYPE)info2.MotionType, (byte)info2.BaseGrade, (byte)info2.Grade, 1, (byte)info2.ReinforceLvl, info2.bIsAwakening, 0, null);
                    info2.DefencePower = SytaLin.CContentsFormular.GetFinalCharDefencePower((SytaLin.EATTACK_TYPE)info2.AtkType, (SytaLin.EMOTION_TYPE)info2.MotionType, (byte)info2.BaseGrade, (byte)info2.Grade, 1, (byte)info2.ReinforceLvl, info2.bIsAwakening, 0, null, null);
                    info2.Lev = 1;
                    MuhanDefine.iLogin.Inst.AddCharacter(info2);
                }
            }
        }
    }


    /// <summary>
    /// Handles the arena purchase reply. It stops the loading indicator on both the success and the
    /// failure path.
    /// </summary>
    void PurchaseProductFromRankingArenaShopCallback(SytaLin.CPurchaseProductFromRankingArenaShopNotify notify)
    {
        bool bResult = notify.Result;
        int errorCode = notify.ErrorCode;

        if (bResult)
        {
            m_maingame.playAudioClip("UI_ShopComplete.ogg", false);

            // The server reports the remaining balance, so it replaces the local value instead of
            // subtracting the price.
            MuhanDefine.iLogin.Inst.RankingArenaPoint = notify.i32RemainRankingArenaPoint;

            // Items with a coupon ID above zero grant rewards through cResultInfo. Every other
            // item grants the single buff in cBuffInfo.
            if (_info.CouponID > 0) {
                // A mail count of -1 leaves the local count unchanged; 0 or more overwrites it,
                // for example 3 sets MailCnt to 3.
                if (notify.cResultInfo.i16MailCnt > -1) {
                    MuhanDefine.iLogin.Inst.MailCnt = notify.cResultInfo.i16MailCnt;
                }
                AddResultPaymentInfo(notify.cResultInfo);
            }
            else {
                System.Collections.Generic.List<SytaLin.CBuffInfo> tmp = new System.Collections.Generic.List<SytaLin.CBuffInfo>();
                // The one buff is wrapped in a list because add_arrBuffInfo takes a list by
                // reference.
                tmp.Add(notify.cBuffInfo);
                GameMain.add_arrBuffInfo(ref tmp, true);
            }
            m_maingame.update_panelMainTopPanel();

            // The success text is stored before the animation event fires, so the result panel can
            // read it.
            UIPanelShopNormalResult._Comment = Localization.instance.Get("SuccessBuyShop");
            m_BtnBuyFinal.SendMessage("onAnimActivityTriggerEvent");
        }
        else
        {
            // The message box is given this panel's GameObject as its target.
            m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, base.gameObject);
        }

        m_maingame.StopNetworkLoading();
    }

    
    /// <summary>
    /// Works the same as the arena callback, but stores the remaining balance in the deathmatch
    /// point field.
    /// </summary>
    void PurchaseProductFromDeathMatchShopCallback(SytaLin.CPurchaseProductFromDeathMatchShopNotify notify)
    {
        bool bResult = notify.Result;
        int errorCode = notify.ErrorCode;

        if (bResult)
        {
            m_maingame.playAudioClip("UI_ShopComplete.ogg", false);

            MuhanDefine.iLogin.Inst.deathMatchInfo.i32DeathMatchPoint = notify.i32RemainDeathMatchPoint;
            
            if (_info.CouponID > 0) {
                if (notify.cResultInfo.i16MailCnt > -1) {
                    MuhanDefine.iLogin.Inst.MailCnt = notify.cResultInfo.i16MailCnt;
                }
                AddResultPaymentInfo(notify.cResultInfo);
            } else {
                System.Collections.Generic.List<SytaLin.CBuffInfo> tmp = new System.Collections.Generic.List<SytaLin.CBuffInfo>();
                tmp.Add(notify.cBuffInfo);
                GameMain.add_arrBuffInfo(ref tmp, true);
            }
            m_maingame.update_panelMainTopPanel();

            UIPanelShopNormalResult._Comment = Localization.instance.Get("SuccessBuyShop");
            m_BtnBuyFinal.SendMessage("onAnimActivityTriggerEvent");
        }
        else
        {
            m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, base.gameObject);
        }

        m_maingame.StopNetworkLoading();
    }
        
    void onClickClose(UnityEngine.GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg", false);
        go.SendMessage("onAnimActivityTriggerEvent");
    }
}
