/*
 * Runs the equipment purchase step between the shop and the equipment or gem result screen.
 * EnterPanel starts the entry animation and sets m_isEntered; the next LateUpdate sends the
 * purchase request once. The response handler stores the new item in
 * UIPanelShopEquipmentResult._cinfo and sets m_isReceive. LateUpdate then waits for the animation
 * to end before onClickAutoClose creates the right result panel and triggers the transition.
 * Callers set the static tab, rune and repurchase flags before entering.
 */
using UnityEngine;
using System.Collections;

public class UIPanelShopEquipmentProcess : UIPopupPanel
{
    /// <summary>
    /// Chooses the gem result panel instead of the equipment one in onClickAutoClose; OnDisable
    /// sets it back to false.
    /// </summary>
    public static bool _selectBuyTabWithRune = false;
    public static int _selectBuyTab = -1;
    public static bool _isRePurchase = false;

    GameMain m_maingame;

    public GameObject m_BtnAutoClose;
    public GameObject m_BtnAutoPrevious;

    private bool m_animbool = false;
    private bool m_isReceive = false;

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
        // UIEventListener._OnClickEnabledTime is a shared static; it is raised only while this
        // panel is enabled and put back to 0 in OnDisable.
        UIEventListener._OnClickEnabledTime = 100.0f;
        m_isReceive = false;
    }

    void OnDisable()
    {
        UIEventListener._OnClickEnabledTime = 0.0f;
        _selectBuyTabWithRune = false;
    }
    
    void LateUpdate()
    {
        if (m_animstate != null) {
            // Same completion test as the character process panel: the animation has ended or its
            // time is exactly 0, and a response is waiting.
            if (m_animstate.time >= m_animstate.length || m_animstate.time == 0.0f) {
                {
                    if (MuhanDefine.Define.Instance.isTestMode) {
                        m_isReceive = true;
                    }
                }
                if (m_animbool == false && m_isReceive == true) {
                    m_isReceive = false;
                    m_animbool = true;
                    onClickAutoClose(m_BtnAutoClose);
                }
            }
        }

        if (m_isEntered == true)
        {
            // Cleared before sending, so the request goes out only once per EnterPanel.
            m_isEntered = false;
            if (MuhanDefine.Define.Instance.isTestMode == false)
            {
                if (_selectBuyTabWithRune == true)
                {
                }
                else
                {
                    SytaLin.CPurchaseEquipItemFromEquipItemShopRequest gameQueryRequset = new SytaLin.CPurchaseEquipItemFromEquipItemShopRequest();

                    gameQueryRequset.bIsRePurchase = _isRePurchase;
                    gameQueryRequset.i32TabID = _selectBuyTab;

                    // The handler is assigned with = before the command is sent, so the reply is
                    // routed here and replaces any earlier handler.
                    WebClient.Instance.EventDelegate.OnPurchaseEquipItemFromEquipItemShop = onPurchaseEquipItemFromEquipItemShopEventHandler;
                    WebClient.Instance.Command.PurchaseEquipItemFromEquipItemShop(gameQueryRequset);
                }
            }        
        }
    }
    
    public override void EnterPanel()
    {
        foreach (AnimationState item in animation) {
            m_animstate = item;
            break;
        }
 
        m_isEntered = true; 
        m_animbool = false;
        m_isReceive = false;
        // Starting at 0.01 keeps LateUpdate's time == 0 test from firing before the animation has
        // advanced.
        m_animstate.time = 0.01f;

        m_maingame.playAudioClip("UI_Gatcha_Item.ogg");
        
        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public IEnumerator onEventAnimation(int intValue)
    {
        yield return null;
    }

    public override void ReponseMessageBox(int clickType) {
        m_BtnAutoPrevious.SendMessage("onAnimActivityPreviousRestore");
    }

    /// <summary>
    /// Builds the bought equipment from static data, copies its slot and database ID, charges any
    /// non-free currency, and updates free-gacha and mission state.
    /// </summary>
    void onPurchaseEquipItemFromEquipItemShopEventHandler(SytaLin.CPurchaseEquipItemFromEquipItemShopNotify notify)
    {
        StopNetworkLoading();

        if (notify.Result == true)
        {
            int equipid = notify.cEquipItemInfo.i32EquipID;

            MuhanDefine.iEquip data;

            if (StaticData.Instance.CreateEquipment(equipid, out data) == true)
            {
                data.Slot = notify.cEquipItemInfo.i16Slot;
                data.ItemDBID = notify.cEquipItemInfo.i64ItemDBID;

                int moneytype = (int)notify.eMoneyType;
                int moneyamount = notify.i32MoneyAmount;

                // Free pulls leave the displayed money unchanged.
                if (moneytype == (int)StaticDataDefine.PaymentType.Free)
                {
                }
                else
                {
                    m_maingame.update_moneyInfo(moneytype, moneyamount);
                }

                // Read by UIPanelShopEquipmentResult.EnterPanel, which rebuilds the item and adds
                // it to the inventory.
                UIPanelShopEquipmentResult._cinfo = data;

                m_isReceive = true;
            }
            else
            {
                OpenMessageBox(Localization.instance.Get("NotFindEquipID"),
                    UIPanelMessageBox.MsgType.MB_OK, 14, this.gameObject);
            }

            // Only the first free-gacha entry with a matching i32ID is replaced, stamped with the
            // local clock as its refresh time.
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

            GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);

            // Cleared only on success, so a failed repurchase keeps the flag.
            _isRePurchase = false;
        }
        else 
        {
            OpenMessageBox(GetErrorMsg(notify.ErrorCode),
                UIPanelMessageBox.MsgType.MB_OK, 0, this.gameObject);
        }
    }

    void onClickAutoClose(GameObject go)
    {
        if (animation != null)
        {
            animation.Stop();
        }

        if (MuhanDefine.Define.Instance.isTestMode)
        {
            go.SendMessage("onBeginEvent", go, SendMessageOptions.DontRequireReceiver);
        }
        else {
            m_maingame.playAudioClip("UI_MenuOpen.ogg");

            // The result panel is created and its scene queued before onAnimActivityTriggerEvent
            // is sent, so the trigger has a target to move to.
            if (_selectBuyTabWithRune == true)
            {
                m_maingame.m_panelMain.CreatePanelShopGemResult();
                UIPanelAnimActivity.InsertActivityTriggerScene(m_BtnAutoClose, "21ShopGemResult");
            }
            else
            {
                m_maingame.m_panelMain.CreatePanelShopEquipResult();
                UIPanelAnimActivity.InsertActivityTriggerScene(m_BtnAutoClose, "21ShopEquipmentResult");
            }

            go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
        }
    }
}
