/*
 * Drives the main shop popup, which has seven tabs, a horizontal grid of item cells for each tab,
 * and a button that restores in-app purchases. Awake loads the shop tables. EnterPanel clears the
 * old cells and rebuilds only the grid for the static _TabValue, then restores a saved scroll
 * position after a short delay. Buying gold or stamina goes through onEventShopConfirm, which
 * records the confirming object and sends a WebClient request. Each reply handler updates the
 * player's currencies and plays the result animation on that recorded object.
 */
using UnityEngine;

public class UIPanelShop : UIPopupPanel
{
    /// <summary>
    /// Both statics persist across panel instances and may be set by other code before the panel
    /// opens. _ScrollValue is applied once and then reset to 0.
    /// </summary>
    public static int _TabValue = 0;
    public static float _ScrollValue = 0f;

    private GameMain m_maingame;
    public UnityEngine.GameObject m_BtnClose;
    public UnityEngine.GameObject m_BtnReflashPurchase;
    public UITogglebox[] m_BtnTabs;
    public UnityEngine.GameObject[] m_typecontents;
    public UIGrid[] m_contentGrid;
    public UnityEngine.GameObject m_adnotic;    //광고 비활성화

    /// <summary>
    /// Holds the object passed to onEventShopConfirm, so the purchase reply handlers can trigger
    /// its animation.
    /// </summary>
    UnityEngine.GameObject m_objConfirm;
    bool m_isForcedConsumeProducts;
    // Use this for initialization
    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();
        this.m_panel_msgbox = m_maingame.m_panel_msgbox;
        this.m_panel_loading = m_maingame.m_panel_loading;

        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnReflashPurchase, onClickReflashPurchase);
        foreach (UITogglebox btn in m_BtnTabs)
            UIEventListener.Get(btn.gameObject).onClick += onClickTabButton;

        // 기타 데이터 읽기
        StaticData.Instance.read_hiringShop();
        // These tables must be loaded before EnterPanel reads their counts in createChildContents.
        StaticData.Instance.read_EquipItemShop();
        StaticData.Instance.read_goldShop();
        StaticData.Instance.read_staminaShop();
        StaticData.Instance.read_recommendshop();
    }

    void OnEnable()
    {
        //광고 비활성화
        m_adnotic.SetActive(!MuhanDefine.iLogin.Inst.IsPurchased);
    }

    // Use this for initialization
    void Start()
    {
        MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Shop"));
        MuhanDefine.Define.Instance.SendGoogleAnalyticsScreen("Shop");
    }

    public void GoLatto()
    {
        // The Latto popup is reached by finding the object named GoLatto and sending it the
        // animation trigger.
        UnityEngine.GameObject go = UnityEngine.GameObject.Find("GoLatto");      
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    private void createChildContents()
    {
        // Seven counts, one per tab, in tab order: recommended, hiring, equipment, cash, gold,
        // stamina and special.
        int[] contentsCount = new int[]{ 
				StaticData.Instance.GetRecommendShop.Count,
				StaticData.Instance.GetHiringShop.Count,
				StaticData.Instance.GetEquipShop.Count,
				StaticData.Instance.GetCashShop.Count,
				StaticData.Instance.GetGoldShop.Count,
				StaticData.Instance.GetStaminaShop.Count,
				StaticData.Instance.GetSpecialShop.Count
			};

        int nCount = contentsCount[_TabValue];
        for ( int i = 0 ; i < nCount ; i++ )
        {
            int nIndex = i;
            // On ordinary tabs the template is one slot below the tab, so tab 2 (equipment) uses
            // m_typecontents[1]. Its shop type is the tab number, and its item index is the
            // position in the list.
            int nTypeIndex = _TabValue - 1;
            int nShopType = _TabValue;
            // Items on the recommended tab can be of any type. Each item's Type picks the template
            // (Type - 1) and the shop type, and its Index points into that type's own list. For
            // example, Type 4 with Index 2 uses m_typecontents[3] and initializes as shop 4, item
            // 2.
            if (_TabValue == 0)
            {
                MuhanDefine.iShopItem info = StaticData.Instance.GetRecommendShop[i];
                nTypeIndex = (int)info.Type - 1;
                nShopType = (int)info.Type;
                nIndex = info.Index;
            }

            UnityEngine.GameObject childObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(m_typecontents[nTypeIndex]);
            
            // Names are zero-padded to two digits, so the cell at i = 3 becomes Contents03.
            childObj.name = "Contents" + i.ToString("D2");
            childObj.transform.parent = m_contentGrid[_TabValue].transform;
            childObj.transform.localScale = new Vector3(1f, 1f, 1f);
            // The first placement is cellWidth * i along x, so with a cellWidth of 200 the cell at
            // i = 3 starts at 600. repositionNow then asks the grid to lay the cells out again.
            childObj.transform.localPosition = new Vector3(m_contentGrid[_TabValue].cellWidth * i, 0f, 0f);
            childObj.SetActive(true);
            UIShopContents script = childObj.GetComponent<UIShopContents>();
            if (script != null) {
                script.initialize(nShopType, nIndex);
            }
        }
        m_contentGrid[_TabValue].repositionNow = true;



        // The saved scroll value is applied 0.1 seconds later, not in the same frame the cells are
        // created.
        this.Invoke("SetScrollValue", 0.1f);
    }

    private void SetScrollValue()
    {
        // The draggable panel is looked up on the grid's parent. If it is missing, _ScrollValue is
        // neither applied nor reset.
        UIDraggablePanel drag = m_contentGrid[_TabValue].transform.parent.GetComponent<UIDraggablePanel>();
        if (drag != null) {
            drag.horizontalScrollBar.scrollValue = UIPanelShop._ScrollValue;
            UIPanelShop._ScrollValue = 0f;
        }
    }

    public void setTabValue(int index)
    {
        _TabValue = index;
    }

    public override void EnterPanel()
    {
        // The loop runs over seven tabs, so m_contentGrid and m_BtnTabs need at least seven
        // entries, matching the counts in createChildContents.
        for (int i = 0; i < 7; i++) {
            if (m_contentGrid[i].gameObject.activeSelf == true) {
                UIShopContents[] scripts = m_contentGrid[i].GetComponentsInChildren<UIShopContents>();
                // Old cells are destroyed right away, not at the end of the frame, so they are
                // gone before the new set is instantiated into the same grid.
                foreach (UIShopContents script in scripts)
                    UnityEngine.Object.DestroyImmediate(script.gameObject);
            }

            // Only the selected tab's grid is activated and checked, and only that grid is
            // rebuilt.
            m_contentGrid[i].gameObject.SetActive(i == _TabValue);
            m_BtnTabs[i].isChecked = (i == _TabValue);
            if (m_contentGrid[i].gameObject.activeSelf == true)
                createChildContents();
        }
        
        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public override void DidEndedAppearAnim()
    {
    }

    public override void DidEndedExitAnim()
    {
        if ((UIPanelAnimScene.isExistScene("22ShopCharacterProcess") == false) && (UIPanelAnimScene.isExistScene("22ShopEquipmentProcess") == false)) {
            GameMain.GetGameMain().ShowLobbyWindowProcess();
        }
    }

    public void onEventShopConfirm(UnityEngine.GameObject go)
    {
        // The branch is chosen by UIPanelShopConfirm._Category. Category 4 buys gold and category
        // 5 buys stamina.
        if (UIPanelShopConfirm._Category == 3)
        {
        }
        else if (UIPanelShopConfirm._Category == 4)
        {
            m_objConfirm = go;

            int ID = StaticData.Instance.GetGoldShop[UIPanelShopConfirm._Kind].ID;
            // Gold items 401 and 409 open the Latto panel with that ID instead of sending a
            // purchase request.
            if ((ID == 401) || (ID == 409)) {
                UIPanelLatto._LattoID = ID;
                GoLatto();
            }
            else {
                StartNetworkLoading();
                SytaLin.CPurchaseGoldFromGoldShopRequest request = new SytaLin.CPurchaseGoldFromGoldShopRequest();
                request.i32GoldID = ID;
                // The reply handler is assigned before the command is sent.
                WebClient.Instance.EventDelegate.OnPurchaseGoldFromGoldShop = onPurchaseGoldFromGoldShopEventHandler;
                WebClient.Instance.Command.PurchaseGoldFromGoldShop(request);
            }
        }
        else if (UIPanelShopConfirm._Category == 5)
        {
            // With no daily stamina charges left, a message is shown and the method returns before
            // loading starts or a request is sent.
            if (MuhanDefine.iLogin.Inst.DailyStaminaChargeCount < 1)
            {
                m_maingame.OpenMessageBox(Localization.instance.Get("VIPLimit"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
                return;
            }
            m_objConfirm = go;

            int ID = StaticData.Instance.GetStaminaShop[UIPanelShopConfirm._Kind].ID;
            StartNetworkLoading();
            SytaLin.CPurchaseStaminaFromStaminaShopRequest request = new SytaLin.CPurchaseStaminaFromStaminaShopRequest();
            request.i32StaminaID = ID;
            WebClient.Instance.EventDelegate.OnPurchaseStaminaFromStaminaShop = onPurchaseStaminaFromStaminaShopEventHandler;
            WebClient.Instance.Command.PurchaseStaminaFromStaminaShop(request);
        }
        else if (UIPanelShopConfirm._Category == 6)
        {
        }
    }

    void onPurchaseGoldFromGoldShopEventHandler(SytaLin.CPurchaseGoldFromGoldShopNotify notify)
    {
        // Loading stops before the result is checked, so it ends on both success and failure.
        StopNetworkLoading();
        if (notify.Result)
        {
            m_maingame.playAudioClip("UI_ShopComplete.ogg", false);
            // GameMain.PurchaseGoldFromGoldShopCallback applies the result. The panel refreshes
            // and the animation plays only when that call returns true.
            if (GameMain.PurchaseGoldFromGoldShopCallback(notify.Result, notify.ErrorCode, notify))
            {
                GameMain.GetGameMain().update_panelMainTopPanel();

                // The result panel is created and animated only if the recorded confirm object has
                // a UIPanelAnimActivity.
                UIPanelAnimActivity script = m_objConfirm.GetComponent<UIPanelAnimActivity>();
                if (script != null)
                {
                    UIPanelShopNormalResult._Comment = Localization.instance.Get("SuccessBuyShop");
                    GameMain.GetGameMain().m_panelMain.CreatePanelShopNormalResult();
                    script.onAnimActivityTriggerEvent();
                }
            }
        }
        else
        {
            OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
    }

    void onPurchaseStaminaFromStaminaShopEventHandler(SytaLin.CPurchaseStaminaFromStaminaShopNotify notify)
    {
        StopNetworkLoading();
        if (notify.Result)
        {
            m_maingame.playAudioClip("UI_ShopComplete.ogg", false);
            int moneyType = (int)notify.eMoneyType;
            int moneyAmount = notify.i32MoneyAmount;
            // Money type 0 updates Diamond, 1 updates GameMoney and 2 updates SocialPoint. A
            // negative amount, or any other type, leaves the balances unchanged.
            if (moneyType == 0)
            {
                if (moneyAmount >= 0)
                {
                    MuhanDefine.iLogin.Inst.Diamond = moneyAmount;
                }
            }
            else if (moneyType == 1)
            {
                if (moneyAmount >= 0)
                {
                    MuhanDefine.iLogin.Inst.GameMoney = moneyAmount;
                }
            }
            else if ((moneyType == 2) && (moneyAmount >= 0))
            {
                MuhanDefine.iLogin.Inst.SocialPoint = moneyAmount;
            }
            MuhanDefine.iLogin.Inst.Stamina = notify.i16Stamina;
            MuhanDefine.iLogin.Inst.setRemainChargeStaminaTime(notify.i16RemainChargeStaminaTime);
            // The local charge count is lowered by one to match the check in onEventShopConfirm,
            // so with 1 charge left the next attempt shows the limit message.
            MuhanDefine.iLogin.Inst.DailyStaminaChargeCount--;
            
            GameMain.GetGameMain().update_panelMainTopPanel();

            UIPanelAnimActivity script = m_objConfirm.GetComponent<UIPanelAnimActivity>();
            if (script != null)
            {
                UIPanelShopNormalResult._Comment = Localization.instance.Get("SuccessBuyShop");
                GameMain.GetGameMain().m_panelMain.CreatePanelShopNormalResult();
                script.onAnimActivityTriggerEvent();
            }
        }
        else
        {
            OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
    }

    public void onClickTabButton(UnityEngine.GameObject go)
    {
        for (int i = 0; i < m_BtnTabs.Length; i++)
        {
            if (m_BtnTabs[i].gameObject == go)
            {
                // Clicking the tab that is already selected does nothing, with no sound and no
                // rebuild. Any other tab updates _TabValue and rebuilds through EnterPanel.
                if (i != _TabValue) {
                    GameMain.GetGameMain().playAudioClip("UI_Select.ogg", false);
                    setTabValue(i);
                    EnterPanel();
                }

                break;
            }
        }
    }

    void onClickClose(UnityEngine.GameObject go)
    {
        GameMain.GetGameMain().playAudioClip("UI_Cancel.ogg", false);
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void onClickReflashPurchase(UnityEngine.GameObject go)
    {
        GameMain.GetGameMain().playAudioClip("UI_Button.ogg", false);
        // When m_isForcedConsumeProducts is set, the flag is cleared only if InAppManager reports
        // failed validation data and an SKU is present. Otherwise a purchase restore check runs
        // under the loading indicator.
        if (m_isForcedConsumeProducts) {
            if (InAppManager.Instance.isValidationFaileData() && (InAppListener._SKU != null))
                m_isForcedConsumeProducts = false;
        }
        else {
            StartNetworkLoading();
            // When the restore check returns false, a not-found message appears and loading stops
            // here. When it returns true, the loading indicator is left running.
            if (m_maingame.CheckInAppPurchaseRestore() == false) {
                OpenMessageBox(KeyTextReader.Instance.Get("NotFoundPurchase"));
                StopNetworkLoading();
            }
        }
    }
}
