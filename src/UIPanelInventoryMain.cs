/*
 * Runs the inventory screen. A lazily created singleton drives the item list and character panels
 * and opens one popup at a time over them: item info, enhance, dismantle, combine, gem insert, gem
 * combine or gem info. Each popup panel is instantiated from a prefab on first request and stays
 * inactive until a Show method activates it. m_eOpenedPopupType records which popup is up. Show
 * methods first close that popup through HidePopup while keeping the slot selection (item info
 * opened with type 2 is the exception), and every Hide method sets the type back to None. The
 * class also handles the material-sale notification and holds static helpers for enhanced stat
 * values and equipment type colours.
 */
using System;
using UnityEngine;
using SytaLin;
using GarmeLia.Client;
using GarmeLia.Common;
using MuhanDefine;

//인벤토리 메인 패널
public class UIPanelInventoryMain : UIPopupPanel {

    /// <summary>
    /// Both Instance() and Awake assign pInstance, so whichever component wakes or is attached here
    /// becomes the singleton.
    /// </summary>
    private static UIPanelInventoryMain pInstance = null;
    public static UIPanelInventoryMain Instance() {
        if(null == pInstance) {
            // CreatePanelInventoryMain runs before the lookup of the object named PanelInventory,
            // so that call has to leave such an object in the scene. Otherwise GameObject.Find
            // returns null and AddComponent throws.
            GameMain.GetGameMain().m_panelMain.CreatePanelInventoryMain();
            // If the found object is active, Unity runs Awake inside AddComponent, and Awake
            // already sets pInstance. This assignment then stores the same component. Later calls
            // skip this block and return the cached component.
            pInstance = GameObject.Find("PanelInventory").AddComponent<UIPanelInventoryMain>();
        }

        return pInstance;
    }

    //해당 Popup 타입저장
    private InventoryPopupType m_eOpenedPopupType;

    //장비 조합창
    private bool m_bIsEquipCombine;

    // 메인창
    public UIPanelInventoryItemList m_pInventoryItemList;
    public UIPanelInventoryChar 	m_pInventoryChar;

    // 아이템 정보 출력 팝업창
    public UIPanelInventoryItemMain m_pInventoryItemMainLeft;
    /// <summary>
    /// These popup fields stay null unless set in the Inspector. The Get methods below fill them on
    /// first use.
    /// </summary>
    public UIPanelInventoryItemMain m_pInventoryItemMainRight;
    public UIPanelInventoryStrengthen m_pInventoryItemStrengthen;
    public UIPanelInventoryDevide	m_pInventoryItemDevide;
    public UIPanelInventoryCombine	m_pInventoryItemCombine;
    public UIPanelInventoryAddGem	m_pInventoryAddGem;
    public UIPanelInventoryCombineGem m_pInventoryCombineGem;
    public UIPanelInventoryGemInfo m_pInventoryGemInfo;
    
    
    // 결과 팝업창
    public GameObject m_ResultOBj;
    
    /// <summary>
    /// Cached in Awake. It is used for sounds, message boxes and the top panel refresh.
    /// </summary>
    private GameMain m_maingame;

    //해당 Popup 타입 얻어옴
    public InventoryPopupType GetOpenedPopupType() { return m_eOpenedPopupType; }
    // Use this for initialization
    void Awake(){
        pInstance = this;

        OnAwake();
        m_maingame = GameMain.GetGameMain();
        // This panel shares GameMain's message-box and loading panels, copied into the inherited
        // fields on wake, rather than owning its own.
        m_panel_msgbox  =   m_maingame.m_panel_msgbox;
        m_panel_loading =   m_maingame.m_panel_loading;
    }

    void Start ()
	{
		// Start runs once per component, so these analytics reports go out when the panel first
		// becomes active, not on every EnterPanel.
		MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent( new GAEvent("GAME_ACTION", "Inventory Main") );
        MuhanDefine.Define.Instance.SendGoogleAnalyticsScreen("Inventory Main");
    }

	// Update is called once per frame
	void Update () {
        // EnterPanel raises m_isEntered and SetEnter clears it on the next Update, so the flag
        // lasts at most one frame. Here SetEnter only clears it.
        if(m_isEntered) {
            SetEnter();
        }
	}

	void OnEnable () {
	
	}
	
	void OnDisable () {
	
	}

	//입장 처리
    void SetEnter() {
        m_isEntered = false;
    }
        
    // 메인 창 열어주기
    public override void EnterPanel() {
        // Only the two main child panels are entered. No popup is opened here.
        m_isEntered = true;
        m_popuppanelEntered = true;
        m_pInventoryItemList.EnterPanel();
        m_pInventoryChar.EnterPanel();
    }

    public override void ExitPanel() {
        // The recorded popup is closed before leaving. bKeepSelectedSlot is false, so the item
        // list's slot selection is cleared as well.
        HidePopup();
        m_popuppanelEntered = false;
        m_pInventoryItemList.ExitPanel();
        m_pInventoryChar.ExitPanel();
    }

    /// <summary>
    /// Animation-end notices are forwarded to the item list and character panels only. Popups get
    /// none from here.
    /// </summary>
    public override void DidEndedAppearAnim() {
        m_pInventoryItemList.DidEndedAppearAnim();
        m_pInventoryChar.DidEndedAppearAnim();
    }

    public override void DidEndedExitAnim() {
        m_pInventoryItemList.DidEndedExitAnim();
        m_pInventoryChar.DidEndedExitAnim();
    }

    /// <summary>
    /// The two main panels have no lazy creation. They must be assigned before EnterPanel, which
    /// calls them without a null check.
    /// </summary>
    public UIPanelInventoryItemList  GetInvenItemList() { return m_pInventoryItemList; }
    public UIPanelInventoryChar		 GetInvenChar() { return m_pInventoryChar; }

    /// <summary>
    /// When the field is null, the prefab is instantiated under this panel at local z -200 and left
    /// inactive until a Show method activates it. Later calls return the same component. The other
    /// popup getters below follow this pattern with their own prefab paths.
    /// </summary>
    public UIPanelInventoryItemMain  GetInvenItemMainLeft() {
        if(null == m_pInventoryItemMainLeft) {
            GameObject go = InstantiatePanelMember("TestResources/Prefab/Popup/PanelInventoryItemLeft", transform, new Vector3(0, 0, -200));
            m_pInventoryItemMainLeft = go.GetComponent<UIPanelInventoryItemMain>();
            go.SetActive(false);
        }
        return m_pInventoryItemMainLeft;
    }

    public UIPanelInventoryItemMain  GetInvenItemMainRight() {
        if (null == m_pInventoryItemMainRight) {
            GameObject go = InstantiatePanelMember("TestResources/Prefab/Popup/PanelInventoryItemRight", transform, new Vector3(0, 0, -200));
            m_pInventoryItemMainRight = go.GetComponent<UIPanelInventoryItemMain>();
            go.SetActive(false);
        }
        return m_pInventoryItemMainRight; 
    }

    public UIPanelInventoryStrengthen GetInvenStrengthen() {
        if (null == m_pInventoryItemStrengthen) {
            GameObject go = InstantiatePanelMember("TestResources/Prefab/Popup/PanelInventoryItemEnchant", transform, new Vector3(0, 0, -200));
            m_pInventoryItemStrengthen = go.GetComponent<UIPanelInventoryStrengthen>();
            go.SetActive(false);
        }
        return m_pInventoryItemStrengthen; 
    }

    public UIPanelInventoryDevide  GetInvenItemDevide() {
        if (null == m_pInventoryItemDevide) {
            GameObject go = InstantiatePanelMember("TestResources/Prefab/Popup/PanelInventoryItemDevide", transform, new Vector3(0, 0, -200));
            m_pInventoryItemDevide = go.GetComponent<UIPanelInventoryDevide>();
            go.SetActive(false);
        }
        return m_pInventoryItemDevide; 
    }

    public UIPanelInventoryCombine  GetInvenItemCombine() {
        if (null == m_pInventoryItemCombine) {
            GameObject go = InstantiatePanelMember("TestResources/Prefab/Popup/PanelInventoryItemCombine", transform, new Vector3(0, 0, -200));
            m_pInventoryItemCombine = go.GetComponent<UIPanelInventoryCombine>();
            go.SetActive(false);
        }
        return m_pInventoryItemCombine; 
    }

    public UIPanelInventoryAddGem GetInvenAddGem() {
        if (null == m_pInventoryAddGem) {
            GameObject go = InstantiatePanelMember("TestResources/Prefab/Popup/PanelInventoryJewelInsert", transform, new Vector3(0, 0, -200));
            m_pInventoryAddGem = go.GetComponent<UIPanelInventoryAddGem>();
            go.SetActive(false);
        }
        return m_pInventoryAddGem;
    }

    public UIPanelInventoryCombineGem GetInvenCombineGem() {
        if (null == m_pInventoryCombineGem) {
            GameObject go = InstantiatePanelMember("TestResources/Prefab/Popup/PanelInventoryJewelCombine", transform, new Vector3(0, 0, -200));
            m_pInventoryCombineGem = go.GetComponent<UIPanelInventoryCombineGem>();
            go.SetActive(false);
        }
        return m_pInventoryCombineGem;
    }

    public UIPanelInventoryGemInfo GetInvenGemInfo() {
        if (null == m_pInventoryGemInfo) {
            GameObject go = InstantiatePanelMember("TestResources/Prefab/Popup/PanelInventoryItemJewelRight", transform, new Vector3(0, 0, -200));
            m_pInventoryGemInfo = go.GetComponent<UIPanelInventoryGemInfo>();
            go.SetActive(false);
        }
        return m_pInventoryGemInfo;
    }


    // ------------------------------------------------------------------------
    // PRIVATE FUNC
    // ------------------------------------------------------------------------
    private void HidePopup(bool bKeepSelectedSlot = false) {
        // Dispatches on the recorded type to the matching Hide method, and each of those resets
        // the type to None. With None, or any value not listed, nothing is hidden. Show methods
        // pass true so a picked slot stays selected while one popup replaces another.
        switch(m_eOpenedPopupType) {
            case InventoryPopupType.ItemMain:		HideItemMain(bKeepSelectedSlot);		break;
            case InventoryPopupType.ItemStrenthen:	HideItemStrengthen(bKeepSelectedSlot);	break;
            case InventoryPopupType.ItemDevide:		HideItemDevide(bKeepSelectedSlot);		break;
            case InventoryPopupType.ItemCombine:	HideItemCombine(bKeepSelectedSlot);		break;
            case InventoryPopupType.AddGem:			HideAddGem(bKeepSelectedSlot);			break;
            case InventoryPopupType.CombineGem:		HideCombineGem(bKeepSelectedSlot);		break;
            case InventoryPopupType.GemInfo:		HideGemInfo(bKeepSelectedSlot);			break;
        }
    }

    // Load prefab, instantiate and return
    private GameObject InstantiatePanelMember(string path, Transform parent, Vector3 pos) {
        // The path is relative to a Resources folder. For a missing prefab, Resources.Load returns
        // null and the instantiate call fails.
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(path));
        // Assigning transform.parent keeps the world transform. Local position and scale are
        // therefore set afterwards so the clone sits relative to its parent at unit scale.
        go.transform.parent = parent;
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;
        return go;
    }

    // ------------------------------------------------------------------------
    //	아이템 정보(instance화된 팝업 정보 화면을 보여줌)
    // ------------------------------------------------------------------------
    public void ShowItemMain(int nType, ref iEquip _Equip, bool bIsEquip = false) {
		// Both item-info panels are fetched first so they exist before either one is activated or
		// has activeSelf checked.
		UIPanelInventoryItemMain pLeft	= GetInvenItemMainLeft();
		UIPanelInventoryItemMain pRight = GetInvenItemMainRight();


		// nType chooses the target. 0 opens the left panel and hides the character. 1 closes the
		// current popup, then opens the right panel. 2 opens the right panel without closing
		// anything. Example: with the left panel open, a call with 2 turns nType into 1, keeps the
		// character hidden because the left panel is active, and shows both panels. Any other
		// value only records the type and updates the selected button.
		if(2 == nType) {
			//우측에서 displayItemInfo 할 경우
            nType = 1;
        } else {
			//잠시 occured한 모든 팝업 or 해당 아이템 정보 팝업을 닫아줌
            HidePopup(true);
        }

        m_eOpenedPopupType = InventoryPopupType.ItemMain;
        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        if(0 == nType) {
			//왼쪽
            m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);
            m_pInventoryChar.SetActiveCharacter(false);
            pLeft.gameObject.SetActive(true);
            pLeft.SetItemInfo(ref _Equip, bIsEquip);
            
        } else if(1 == nType) {
			//우측
            m_pInventoryChar.SetActiveCharacter(!pLeft.gameObject.activeSelf);
            pRight.gameObject.SetActive(true);
            pRight.SetItemInfo(ref _Equip, bIsEquip);
        }
	}

    // 아이템 정보 보여주는 화면 숨김
    public void HideItemMain(bool bKeepSelectedSlot = false) {
        // Both item-info panels are closed together, whichever was open, and the character view
        // comes back.
        UIPanelInventoryItemMain pLeft = GetInvenItemMainLeft();
        UIPanelInventoryItemMain pRight = GetInvenItemMainRight();

        m_eOpenedPopupType = InventoryPopupType.None;
        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryChar.SetActiveCharacter(true);
        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);

        // With bKeepSelectedSlot false, as from ExitPanel or a direct call, the item list's
        // selection is also cleared.
        if(!bKeepSelectedSlot) {
            m_pInventoryItemList.UnselectAllSlot();
        }

        pLeft.gameObject.SetActive(false);
        pRight.gameObject.SetActive(false);
    }

    // ------------------------------------------------------------------------
    //	프리팹 강화 화면을 보여줌.
    // ------------------------------------------------------------------------
    public void ShowItemStrengthen(ref iEquip _Equip, bool bIsEquipedItem) {
        UIPanelInventoryStrengthen pStrengthen = GetInvenStrengthen();

        //떠 있는 모든 팝업 창을 잠시 닫아줌.
        HidePopup(true);

        // The new type is set only after HidePopup, because HidePopup dispatches on the old value
        // and the Hide method it calls overwrites the field with None.
        m_eOpenedPopupType = InventoryPopupType.ItemStrenthen;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryChar.SetActiveCharacter(false);
        pStrengthen.gameObject.SetActive(true);
        pStrengthen.SetItemInfo(ref _Equip, bIsEquipedItem);
        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);
    }

    // 프리팹 강화화면 숨김
    public void HideItemStrengthen(bool bKeepSelectedSlot = false) {
        UIPanelInventoryStrengthen pStrengthen = GetInvenStrengthen();

        m_eOpenedPopupType = InventoryPopupType.None;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryChar.SetActiveCharacter(true);
        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);

        if(!bKeepSelectedSlot) {
            m_pInventoryItemList.UnselectAllSlot();
        }

        pStrengthen.gameObject.SetActive(false);
    }


    // ------------------------------------------------------------------------
    //	프리팹 분해 화면을 보여줌.
    // ------------------------------------------------------------------------
    public void ShowItemDevide(ref iEquip _Equip) {
        UIPanelInventoryDevide pDevide = GetInvenItemDevide();

        //떠 있는 모든 팝업 창을 잠시 닫아줌.
        HidePopup(true);

        m_eOpenedPopupType = InventoryPopupType.ItemDevide;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryChar.SetActiveCharacter(false);
        pDevide.gameObject.SetActive(true);
        // Init runs on every show, before SetItemInfo loads the chosen item.
        pDevide.Init();
        pDevide.SetItemInfo(ref _Equip);
        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);
    }

    // 프리팹 분해화면 숨김
    public void HideItemDevide(bool bKeepSelectedSlot = false) {
        UIPanelInventoryDevide pDevide = GetInvenItemDevide();

        m_eOpenedPopupType = InventoryPopupType.None;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);
        m_pInventoryChar.SetActiveCharacter(true);

        if(!bKeepSelectedSlot) {
            m_pInventoryItemList.UnselectAllSlot();
        }

        pDevide.gameObject.SetActive(false);
    }

	/// <summary>
	/// Returns the bEquip flag from the most recent ShowItemCombine. Hiding the combine popup does
	/// not reset it, so it keeps its last value until the next show.
	/// </summary>
	public bool IsEquipItemCombine() { return m_bIsEquipCombine; }
    // ------------------------------------------------------------------------
    //	프리팹 조합 화면을 보여줌.
    // ------------------------------------------------------------------------
    public void ShowItemCombine(ref iEquip _Equip, bool bEquip) {
        UIPanelInventoryCombine pCombine = GetInvenItemCombine();

        //떠 있는 모든 팝업 창을 잠시 닫아줌.
        HidePopup(true);

        m_bIsEquipCombine = bEquip;

        m_eOpenedPopupType = InventoryPopupType.ItemCombine;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryChar.SetActiveCharacter(false);
        pCombine.gameObject.SetActive(true);
        pCombine.Init();
        pCombine.SetItemInfo(0, ref _Equip);
        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);
 
	}

    // 프리팹 조합화면 숨김
    public void HideItemCombine(bool bKeepSelectedSlot = false) {
        UIPanelInventoryCombine pCombine = GetInvenItemCombine();

        m_eOpenedPopupType = InventoryPopupType.None;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);

        // The combine and gem-combine hide paths also call ResetEquipItemList on the item list.
        // Hiding item info, enhance, dismantle or gem insert does not.
        m_pInventoryItemList.ResetEquipItemList();

        m_pInventoryChar.SetActiveCharacter(true);

        if(!bKeepSelectedSlot) {
            m_pInventoryItemList.UnselectAllSlot();
        }

        pCombine.gameObject.SetActive(false);
    }

    // ------------------------------------------------------------------------
    //	보석 장착 화면을 보여줌.
    // ------------------------------------------------------------------------
    public void ShowAddGem(ref iEquip _Equip, bool bIsEquipedItem) {
        UIPanelInventoryAddGem pAddGem = GetInvenAddGem();

        //떠 있는 모든 팝업 창을 잠시 닫아줌.
        HidePopup(true);

        m_eOpenedPopupType = InventoryPopupType.AddGem;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryChar.SetActiveCharacter(false);
        pAddGem.gameObject.SetActive(true);
        pAddGem.Init();
        pAddGem.SetItemInfo(ref _Equip, bIsEquipedItem);
        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);
    }

    // 보석 장착화면 숨김
    public void HideAddGem(bool bKeepSelectedSlot = false) {
        UIPanelInventoryAddGem pAddGem = GetInvenAddGem();

        m_eOpenedPopupType = InventoryPopupType.None;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        // Gem insert passes ResetList to SetTabBtn where the other hide methods pass None.
        m_pInventoryItemList.SetTabBtn(InventoryPopupType.ResetList);
        m_pInventoryChar.SetActiveCharacter(true);

        if(!bKeepSelectedSlot) {
            m_pInventoryItemList.UnselectAllSlot();
        }

        pAddGem.gameObject.SetActive(false);
    }

    // ------------------------------------------------------------------------
    //	보석 조합 화면을 보여줌.
    // ------------------------------------------------------------------------
    public void ShowCombineGem(ref iRuneInfo _Equip, bool bIsEmptySlot = true) {
        UIPanelInventoryCombineGem pCombine = GetInvenCombineGem();

        //떠 있는 모든 팝업 창을 잠시 닫아줌.
        HidePopup(true);

        m_eOpenedPopupType = InventoryPopupType.CombineGem;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryChar.SetActiveCharacter(false);
        pCombine.gameObject.SetActive(true);
        pCombine.Init();

        // bIsEmptySlot defaults to true, which opens the combine panel after Init with no gem set.
        // With false, _Equip is handed to SetGemInfo with 0 as its first argument.
        if(!bIsEmptySlot) {
            pCombine.SetGemInfo(0, ref _Equip);
        }


        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);
        // The item list's combine-gem button is turned off while this popup is open, and
        // HideCombineGem turns it back on.
        m_pInventoryItemList.SetBtnCombineGem(false);
    }

    // 보석 조합화면 숨김
    public void HideCombineGem(bool bKeepSelectedSlot = false) {
        UIPanelInventoryCombineGem pCombine = GetInvenCombineGem();

        m_eOpenedPopupType = InventoryPopupType.None;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryItemList.SetBtnCombineGem(true);
        m_pInventoryItemList.SetTabBtn(m_eOpenedPopupType);

        m_pInventoryItemList.ResetEquipItemList();

        m_pInventoryChar.SetActiveCharacter(true);

        if(!bKeepSelectedSlot) {
            m_pInventoryItemList.UnselectAllSlot();
        }

        pCombine.gameObject.SetActive(false);
    }

    // ------------------------------------------------------------------------
    //	보석 정보 화면을 보여줌.
    // ------------------------------------------------------------------------
    public void ShowGemInfo(ref iRuneInfo _Gem) {
        UIPanelInventoryGemInfo pGemInfo = GetInvenGemInfo();

        //떠 있는 모든 팝업 창을 잠시 닫아줌.
        HidePopup(true);

        m_eOpenedPopupType = InventoryPopupType.GemInfo;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        // Unlike the other popups, gem info keeps the character view visible and leaves the tab
        // button untouched. HideGemInfo also leaves the tab unchanged.
        m_pInventoryChar.SetActiveCharacter(true);
        pGemInfo.gameObject.SetActive(true);
        pGemInfo.SetGemInfo(ref _Gem);
    }

    // 보석 정보화면 숨김
    public void HideGemInfo(bool bKeepSelectedSlot = false) {
        UIPanelInventoryGemInfo pGemInfo = GetInvenGemInfo();

        m_eOpenedPopupType = InventoryPopupType.None;

        m_pInventoryItemList.SetSelectedBtn(m_eOpenedPopupType);
        m_pInventoryChar.SetActiveCharacter(true);

        if(!bKeepSelectedSlot) {
            m_pInventoryItemList.UnselectAllSlot();
        }

        pGemInfo.gameObject.SetActive(false);
    }


    // 결과 팝업창 출력
    public void ShowResultPopUP() {
        // SendMessage calls onAnimActivityTriggerEvent on every component of this GameObject that
        // defines it. With Unity's default option, a missing receiver is reported as an error.
        this.gameObject.SendMessage("onAnimActivityTriggerEvent");
    }

    // ------------------------------------------------------------------------
    //	코스튬 판매 요청 callback 
    // ------------------------------------------------------------------------
    public void SellEquipMaterialToShopCallback(CSellEquipMaterialToShopNotify notify) {
        bool result = notify.Result;
        int errorcode = notify.ErrorCode;

        // On success, the stored material count and gold are replaced with the remaining totals
        // sent in the notification, not adjusted by a difference. The material label and top panel
        // are then refreshed.
        if(result) {
            m_maingame.playAudioClip("UI_ShopComplete.ogg", false);

            iLogin.Inst.EquipMaterialCnt = notify.i32RemainEquipMaterialCnt;
            Instance().GetInvenItemList().SetMatCount();
            iLogin.Inst.GameMoney = notify.i32RemainGold;
            m_maingame.update_panelMainTopPanel();
            m_maingame.OpenMessageBox(Localization.instance.Get("SellMaterial"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        } else {
            // On failure only the error text is shown, and the stored counts stay as they were.
            m_maingame.OpenMessageBox(GetErrorMsg(errorcode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }

        // This runs on both paths, so the loading indicator stops whether the sale succeeded or
        // failed.
        this.StopNetworkLoading();
    }

    //인벤토리 공용 함수
    public static void GetAttrValue(ref iEquip pEquip, ref UILabel m_strStat1, ref UILabel m_strNumStat1) {
        // Fills a stat-name label and a value label for one item. Base stats come from the static
        // equipment table entry with the item's ID, while the enhance level comes from the item
        // passed in. An ID missing from the table leaves both labels unchanged.
        iEquip _temp;

        if (StaticData.Instance.GetEquipments.TryGetValue(pEquip.ID, out _temp)) {
            int nReinforceLvl = pEquip.ReinforceLvl;
            int StatValue_Origin = 0;
            int StatType = -1;
            // The six base stats are checked in this fixed order. The first positive one is shown,
            // and its index is passed on as the stat type. Example: AttackPower 0 and DefencePower
            // 50 give StatType 1 and a base of 50, so GetStrengthenFormular switches on 1 + 1 = 2.
            Int32[] refStat = new Int32[] { _temp.AttackPower, _temp.DefencePower, _temp.HealthPoint, _temp.CriticalRate, _temp.AttackSpeed, _temp.CounterAttackRate };

            for (int i = 0; i < 6; i++) {
                if (refStat[i] > 0 && StatValue_Origin == 0) {
                    StatValue_Origin = refStat[i];
                    StatType = i;
                    break;
                }
            }

            // When none of the six is positive, the extra attribute is shown instead.
            // EquipAttrType is reduced by one so it matches the 0-based index used both by
            // GetStrengthenFormular and by the "Stat" label keys.
            if (StatType > -1) {
                // 강화 수치 반영한 스탯 포인트
                int StatValue = GetStrengthenFormular(StatType, StatValue_Origin, nReinforceLvl);

                m_strStat1.text = Localization.instance.Get("Stat" + StatType);
                m_strNumStat1.text = UIPanelEquipContents.getPointString(StatType, StatValue);
            } else {
                // 강화 수치 반영한 스탯 포인트
                int StatValue = GetStrengthenFormular(_temp.EquipAttrType - 1, _temp.EquipAttrValue, nReinforceLvl);

                // 쿨타임 감소는 1/1000/, 비율은 1/100 적용
                m_strStat1.text = Localization.instance.Get("Stat" + (_temp.EquipAttrType - 1));

                // Example: an enhanced cooldown value of 1500 becomes 1.5 and is inserted into the
                // Sec text, while 1234 shows as 1.2 because F1 keeps one decimal. A rate of 250
                // shows as "2.5%".
                if (_temp.EquipAttrType == (byte)SytaLin.EEQUIP_ATTR_TYPE.DecSkillCoolTime
                    || _temp.EquipAttrType == (byte)SytaLin.EEQUIP_ATTR_TYPE.DecTeamChargeCoolTime) {
                    float temp = (float)StatValue / 1000.0f;
                    m_strNumStat1.text = Localization.instance.Get("Sec", temp.ToString("F1"));
                } else {
                    float temp = (float)StatValue / 100.0f;
                    m_strNumStat1.text = temp.ToString("F1") + "%";
                }
            }
        }
    }

    /// <summary>
    /// 공식 받아오기
    /// </summary>
    public static int GetStrengthenFormular(int statType, int statPoint, int nReinforceLvl) {
        // Picks the formula matching the stat type and returns its result for the base value and
        // enhance level. nReinforceLvl is cast to byte for every formula, so only levels 0 to 255
        // pass through unchanged; 256 would arrive as 0.
        int StatValue = statPoint;

        // Zero or negative values are returned as they are, with no enhancement applied. A stat
        // type not in the list below also keeps its base value. statType counts from 0, one below
        // EEQUIP_ATTR_TYPE.
        if (statPoint > 0) {
            switch (statType + 1) {
                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncAttackPower:
                    StatValue = SytaLin.CContentsFormular.GetEquipAttackPower(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncDefencePower:
                    StatValue = SytaLin.CContentsFormular.GetEquipDefencePower(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncHealthPoint:
                    StatValue = SytaLin.CContentsFormular.GetEquipHealthPoint(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncCriticalRate:
                    StatValue = SytaLin.CContentsFormular.GetEquipCriticalRate(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncAttackSpeed:
                    StatValue = SytaLin.CContentsFormular.GetEquipAttackSpeed(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncCounterAttackRate:
                    StatValue = SytaLin.CContentsFormular.GetEquipCounterAttackRate(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncAcquireGoldRatio:
                    StatValue = SytaLin.CContentsFormular.GetEquipAcquireGoldRatio(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncAcquireExpRatio:
                    StatValue = SytaLin.CContentsFormular.GetEquipAcquireExpRatio(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncAcquireCharRatio:
                    StatValue = SytaLin.CContentsFormular.GetEquipAcquireCharRatio(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncAcquireEquipRatio:
                    StatValue = SytaLin.CContentsFormular.GetEquipAcquireEquipRatio(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.DecSkillCoolTime:
                    StatValue = SytaLin.CContentsFormular.GetEquipDecSkillCoolTime(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.DecTeamChargeCoolTime:
                    StatValue = SytaLin.CContentsFormular.GetEquipDecTeamChangeCoolTime(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncApplyEffect:
                    StatValue = SytaLin.CContentsFormular.GetEquipIncApplyEffect(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncResistEffect:
                    StatValue = SytaLin.CContentsFormular.GetEquipIncResistEffect(statPoint, (byte)nReinforceLvl, 0);
                    break;

                case (int)SytaLin.EEQUIP_ATTR_TYPE.IncCriticalDamage:
                    StatValue = SytaLin.CContentsFormular.GetEquipIncCriticalDamage(statPoint, (byte)nReinforceLvl, 0);
                    break;
            }
        }

        return StatValue;
    }

    // 장비 종류에 따라 색 바꿔주기
    public static void SetEquipTypeColor(ref UISprite pUISprite, int nType) {
        // Tints the sprite by equipment type, with each channel written as a 0–255 value divided
        // by 255. Example: a jacket gets (161, 37, 0). Pants and accessories share the same blue,
        // and a type not listed leaves the current colour.
        switch (nType) {
            case (int)SytaLin.EEQUIP_TYPE.eEquipType_Jacket:
                pUISprite.color = new Color(161.0f / 255.0f, 37.0f / 255.0f, 0);
                break;

            case (int)SytaLin.EEQUIP_TYPE.eEquipType_Pants:
                pUISprite.color = new Color(1.0f / 255.0f, 66.0f / 255.0f, 141.0f / 255.0f);
                break;

            case (int)SytaLin.EEQUIP_TYPE.eEquipType_Vehicle:
                pUISprite.color = new Color(40.0f / 255.0f, 111.0f / 255.0f, 0);
                break;

            case (int)SytaLin.EEQUIP_TYPE.eEquipType_Accessary:
                pUISprite.color = new Color(1.0f / 255.0f, 66.0f / 255.0f, 141.0f / 255.0f);
                break;

            case (int)SytaLin.EEQUIP_TYPE.eEquipType_NightSnack:
                pUISprite.color = new Color(119.0f / 255.0f, 41.0f / 255.0f, 169.0f / 255.0f);
                break;

            case (int)SytaLin.EEQUIP_TYPE.eEquipType_Weapon:
                pUISprite.color = new Color(186.0f / 255.0f, 88.0f / 255.0f, 0);
                break;
        }
    }
}
