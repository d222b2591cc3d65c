/*
 * Shows the player's equipment, rune and material inventory in a scrolling grid and handles
 * picking items from it, either for a sell batch or for the inventory popup that is open at the
 * time (divide, strengthen, combine, add gem, combine gem, or the plain item view). Each rebuild
 * runs the same way: a tab or popup change calls SetEntered or ComplateEquipSortting, which sorts
 * the shared equipment list, fills m_arrEquips with the filter for the open popup type, resizes
 * the scroll view, and updates the count label. The scroll view then calls cellForRowAtIndexPath
 * for each row, and that method sets each cell's selection marker from the stored selection state.
 * Clicks on cells go to onClickCharacterPortrait, which writes into m_SelectEquipItem,
 * m_PreSelectedEquipObj and the static m_SelectItemList and passes the choice on to the matching
 * popup through UIPanelInventoryMain. Buying extra slots goes through a message box, then a web
 * request, then a callback that rebuilds the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using MuhanDefine;
using SytaLin;

public class UIPanelInventoryItemList : UIPopupPanel
{
	/// <summary>
	/// Public copy of m_tabindex, written in OnEnable and SetTab whenever the tab changes. 0 shows
	/// all items, 1 equipment, 2 runes and 3 materials.
	/// </summary>
	public int _CurTabIndex = 0;

    public UICustomScrollView m_scrollViewEquip;
	public UIGrid m_gridEquip;
    public UILabel m_strItemCount;
    public UILabel m_strBuySlotPrice;

	public GameObject m_MatTabObj;
	public UILabel m_strMatNum;

	public GameObject m_BtnSellEquipItem;
	public GameObject m_BtnCancelSellEquipItem;
	public GameObject m_BtnSelectSellEquipItem;

	public GameObject m_BtnSortGrade;
	public GameObject m_BtnBuySlot;
	public GameObject m_BtnCombineGem;
	public GameObject m_BtnMaterialSell;
    public GameObject m_contentsSlotEmptyTeam1;
    public GameObject m_contentsSlotEmptyTeam2;
    public GameObject m_contentsSlotEmptyTeam3;

	/// <summary>
	/// Tab toggles in the order of the tab indexes. Awake and SetTabBtn index up to 3, so at least
	/// four must be assigned.
	/// </summary>
	public UITogglebox[] m_BtnTabs;

	/// <summary>
	/// Two selection slots, each holding an equipment entry and a rune entry. A Slot of -1 means
	/// that half is empty. Most modes use only slot 0. Item combine and gem combine fill both
	/// slots, and add gem keeps the equipment in slot 0 and the gem in slot 1.
	/// </summary>
	public iInvenItem[] m_SelectEquipItem = new iInvenItem[2];
	/// <summary>
	/// The selection-marker objects currently lit for each slot in m_SelectEquipItem, so they can
	/// be turned off when the slot is replaced or cleared.
	/// </summary>
	UnityEngine.GameObject[] m_PreSelectedEquipObj = new UnityEngine.GameObject[2];
	/// <summary>
	/// Rows now shown by the scroll view. It is rebuilt from iLogin.Inst on every
	/// CreateEquipContents call, so entries are copies made at that moment.
	/// </summary>
	List<iInvenItem> m_arrEquips = new List<iInvenItem>();

	public GameObject m_SelectSellGroup;
	public GameObject m_SellGroup;
	/// <summary>
	/// True while the sell-selection group is shown. It switches clicks and cell refreshes over to
	/// the multi-select sell list.
	/// </summary>
	bool m_bIsSelectSell;

	/// <summary>
	/// Static, so the sell batch is shared by every instance of this panel. It never holds more
	/// than 10 items, and new picks are inserted at index 0.
	/// </summary>
	static public List<iInvenItem> m_SelectItemList = new List<iInvenItem>();

	GameMain m_maingame;
    int m_tabindex;
	MuhanDefine.iRuneInfo m_SelectedGem;

	/// <summary>
	/// Index of the next slot to overwrite once both combine slots are full. It alternates 0, 1, 0…
	/// and UnselectAllSlot resets it to 0.
	/// </summary>
	public int m_nSelectSlotIndex;

	/// <summary>
	/// Order used by SortArrEquipForGrade. OnEnable sets it to true and the sort button flips it.
	/// </summary>
	bool m_bIsDescending = false;

	/// <summary>
	/// Caches the game singleton and its shared message and loading panels, then wires buttons and
	/// scroll-view callbacks. This runs once per object, so listeners are not registered again on
	/// later enables.
	/// </summary>
	void Awake(){
		m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnSortGrade, onClickSortCharacterWithGrade);
		Define.Instance.AddClickEventListener(m_BtnBuySlot, onClickBuySlot);
		Define.Instance.AddClickEventListener(m_BtnCombineGem, onClickCombineGem);
		Define.Instance.AddClickEventListener(m_BtnMaterialSell, onClickMaterialSell);
		
		Define.Instance.AddClickEventListener(m_BtnTabs[0].gameObject, onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[1].gameObject, onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[2].gameObject, onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[3].gameObject, onClickTabs);
		
		Define.Instance.AddClickEventListener(m_BtnSellEquipItem, onClickSellEquipItem);
		Define.Instance.AddClickEventListener(m_BtnCancelSellEquipItem, onClickCancelSellEquipItem);
		Define.Instance.AddClickEventListener(m_BtnSelectSellEquipItem, onClickSelectSellEquipItem);

		// The scroll view pulls row content through these callbacks instead of being handed cells.
		// Only cellForRowAtIndexPath does any work.
		m_scrollViewEquip.getProfileImage += getProfileImageURL;
		m_scrollViewEquip.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollViewEquip.removeCellContents += remove_contents;
		m_scrollViewEquip.requestNextInformation += requestNextInformation;
		m_scrollViewEquip.requestPrevInformation += requestPrevInformation;
    }
	
    /// <summary>
    /// Each time the panel is enabled it returns to tab 0 with descending sort. The list itself is
    /// rebuilt later, when DidEndedAppearAnim clicks tab 0.
    /// </summary>
    void OnEnable()
	{
		m_tabindex = 0;
		_CurTabIndex = m_tabindex;

		m_BtnCombineGem.SetActive(false);
		m_BtnMaterialSell.SetActive(false);
		m_bIsDescending = true;
	}
	void OnDisable(){}
	
	// Update is called once per frame
	void Update()
	{
	}
	void LateUpdate()
	{
	}
	
	/// <summary>
	/// Shared refresh path. It drops the one- and two-slot selections unless the caller asks to
	/// keep them, leaves sell mode (which also empties the sell batch), then sorts and rebuilds the
	/// grid.
	/// </summary>
	void SetEntered(bool bKeepSelectedSlot = false)
	{
		if(!bKeepSelectedSlot){
			UnselectAllSlot();
		}
		SetSelectSellMode(false);
        onRetrySort ();
	}
	
    public override void EnterPanel()
    {
        m_isEntered = true;
        m_popuppanelEntered = true;
    }
	
    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    /// <summary>
    /// When the opening animation finishes, this checks tab 0 and runs the normal tab-click path.
    /// That path is what first fills the grid after OnEnable.
    /// </summary>
    public override void DidEndedAppearAnim()
    {
        m_BtnTabs[0].isChecked = true;
        onClickTabs(m_BtnTabs[0].gameObject);
        m_BtnCombineGem.SetActive(false);
        m_BtnMaterialSell.SetActive(false);
    }

    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");


        go.SendMessage("onAnimActivityTriggerEvent");
    }

	/// <summary>
	/// Empties the shared sell batch and turns off the marker on every active cell. The item lists
	/// are left untouched, so a later rebuild shows no sell marks.
	/// </summary>
	public void SetAllClearSelectedItem()
	{
		m_SelectItemList.Clear();

		List<UICustomDragPanelContents> arrCell = m_scrollViewEquip.GetScrollCustomCellList();
		if(null == arrCell){ return; }
		
		foreach(UICustomDragPanelContents cell in arrCell ){
			if(cell.gameObject.activeSelf){
                UIPanelInventoryEquipContents obj = cell.GetComponentInChildren<UIPanelInventoryEquipContents>();
				if(null != obj){
					obj.m_objSelected.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Lights the cell's marker only if the row's item is in the sell batch. Equipment is matched
	/// by its equipment slot and runes by their rune slot, so the same slot number used by one
	/// equipment item and one rune never collide.
	/// </summary>
	void ResetSelectedSellItem(ref UIPanelInventoryEquipContents cell, int indexPath)
	{
		int _sellindex = -1;
		if(m_arrEquips[indexPath].bIsEquipItem)
		{
			_sellindex = IsSelectedSellItem(m_arrEquips[indexPath]._iEquip.Slot, true);
		}
		else
		{
			_sellindex = IsSelectedSellItem(m_arrEquips[indexPath]._iGem.Slot, false);
		}

		cell.m_objSelected.SetActive((_sellindex > -1));
	}

	/// <summary>
	/// Lights the marker when the stored slot equals the row's slot and also records this cell as
	/// the slot's current marker, so a later click can turn it off. A stored Slot of -1 never
	/// matches a real slot.
	/// </summary>
	void ResetSelectedItem(ref UIPanelInventoryEquipContents cell, ref GameObject PreSelectedObj, int SelectSlot, int EquipSlot, int indexPath)
	{
		if(SelectSlot == EquipSlot)
		{
			PreSelectedObj = cell.m_objSelected;
			cell.m_objSelected.SetActive(true);
		}
		else
		{
			cell.m_objSelected.SetActive(false);
		}
	}

	/// <summary>
	/// Called by the scroll view for each row index. The marker is set both on and off from stored
	/// state, so it reflects the item now in the cell and not whatever that cell showed before.
	/// Indexes past the end of m_arrEquips are ignored.
	/// </summary>
	void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if(null == content.m_cell){ return; }
		if(indexPath < m_arrEquips.Count){
            UIPanelInventoryEquipContents obj = (UIPanelInventoryEquipContents)content.m_cell;
			if (null != obj)
			{
				obj.initialize( m_arrEquips[indexPath] );

				if (m_bIsSelectSell)
				{
					ResetSelectedSellItem(ref obj, indexPath);
				}
				else if (UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.ItemDevide)
				{
					ResetSelectedItem(ref obj, ref m_PreSelectedEquipObj[0], m_SelectEquipItem[0]._iEquip.Slot, m_arrEquips[indexPath]._iEquip.Slot, indexPath);
				}
				else if (UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.AddGem)
				{
					// On the add-gem popup, tab 1 lists equipment and compares against slot 0's
					// equipment. Tab 2 lists runes and compares against slot 1's rune.
					if (m_tabindex == 1)
					{
						ResetSelectedItem(ref obj, ref m_PreSelectedEquipObj[0], m_SelectEquipItem[0]._iEquip.Slot, m_arrEquips[indexPath]._iEquip.Slot, indexPath);
					}
					else if (m_tabindex == 2)
					{
						ResetSelectedItem(ref obj, ref m_PreSelectedEquipObj[1], m_SelectEquipItem[1]._iGem.Slot, m_arrEquips[indexPath]._iGem.Slot, indexPath);
					}
				}
				else if (UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.CombineGem)
				{
					ResetSelectedItem(ref obj, ref m_PreSelectedEquipObj[0], m_SelectEquipItem[0]._iGem.Slot, m_arrEquips[indexPath]._iGem.Slot, indexPath);
					if (!obj.m_objSelected.activeSelf)
					{
						ResetSelectedItem(ref obj, ref m_PreSelectedEquipObj[1], m_SelectEquipItem[1]._iGem.Slot, m_arrEquips[indexPath]._iGem.Slot, indexPath);
					}
				}
				else
				{
					if (m_arrEquips[indexPath].bIsEquipItem)
					{
						ResetSelectedItem(ref obj, ref m_PreSelectedEquipObj[0], m_SelectEquipItem[0]._iEquip.Slot, m_arrEquips[indexPath]._iEquip.Slot, indexPath);
					}
					else
					{
						ResetSelectedItem(ref obj, ref m_PreSelectedEquipObj[0], m_SelectEquipItem[0]._iGem.Slot, m_arrEquips[indexPath]._iGem.Slot, indexPath);
					}
				}
			}
		}
	}

	string getProfileImageURL( UICustomScrollView scrollView, int indexPath )
	{
		return(string.Empty);
	}
	
	public void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
	}

	void requestNextInformation(UICustomScrollView scrollView)
	{
	}
	void requestPrevInformation(UICustomScrollView scrollView)
	{
	}

	/// <summary>
	/// StartCoroutine runs CreateEquipContents synchronously up to its only yield, so m_arrEquips
	/// is already rebuilt when set_countDisplay reads its count.
	/// </summary>
	public void SetEquipList()
	{
		StartCoroutine(CreateEquipContents());
		set_countDisplay();
	}

    /// <summary>
    /// Rebuilds the grid. It fills m_arrEquips with the filter for the open popup, resizes the
    /// scroll view to that count, hooks click handlers on the cells, sets the empty-slot
    /// placeholders and the buy-slot button for the tab, and scrolls back to the top. The loading
    /// indicator is started and stopped around this work, before the single end-of-frame yield.
    /// </summary>
    IEnumerator CreateEquipContents(bool scrollHold = false)
    {
        StartNetworkLoading();

        if(UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.ItemCombine)
		{
			CheckArrItemCombineContents();
		}
		else if(UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.AddGem)
		{
			CheckArrAddGemContents();
		}
		else if(UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.CombineGem)
		{
			CheckArrCombineGemContents();
		}
		else{ CheckArrTeamContents(); }

        // Sized from the freshly filled list. Any earlier row count no longer applies after this
        // call.
        m_scrollViewEquip.initialize(m_arrEquips.Count, true);
        m_scrollViewEquip.set_isRemoveAllWhenDisable(false);
        m_scrollViewEquip.SetShowMargin(120);
		int EquipCount = 0;

		// Counts the cells the scroll view has made active, which is used for the placeholder
		// padding below. The click handler is set only if none is present, so repeated rebuilds
		// leave already-wired cells alone.
		List<UICustomDragPanelContents> arrCell = m_scrollViewEquip.GetScrollCustomCellList();
		if(null != arrCell) {
			foreach(UICustomDragPanelContents cell in arrCell ){
				if(cell.gameObject.activeSelf){
					++EquipCount;
				}

				if( UIEventListener.Get(cell.gameObject).onClick == null ) {
					UIEventListener.Get(cell.gameObject).onClick = onClickCharacterPortrait;
				}
			}
		}

  		bool isShowBuySlot = false;


        // The equipment and rune tabs show padding placeholders and a slot-expansion offer. The
        // offer is shown only while that inventory's maximum is below 100. At 100 or more the
        // price label reads "0" and the button group is hidden.
        if (m_tabindex == 1)
        {

            SetEmptySlot(EquipCount);


            // The label shows the absolute value, 10, which matches the cost checked in
            // onClickBuySlot.
            m_strBuySlotPrice.text = Mathf.Abs(-10).ToString();

            if (Define.Instance.MaxEquipmentCount >= 100)
            {
                m_strBuySlotPrice.text = "0";
            }
            isShowBuySlot = Define.Instance.MaxEquipmentCount < 100;
            m_BtnBuySlot.transform.parent.gameObject.SetActive(isShowBuySlot);
        }
        else if (m_tabindex == 2)
        {
            SetEmptySlot(EquipCount);

            m_strBuySlotPrice.text = Mathf.Abs(-10).ToString();


            if (Define.Instance.MaxRuneInvCount >= 100)
            {
                m_strBuySlotPrice.text = "0";
            }
            isShowBuySlot = Define.Instance.MaxRuneInvCount < 100;
            m_BtnBuySlot.transform.parent.gameObject.SetActive(isShowBuySlot);
        }
        else
        {
			// The all-items and materials tabs never offer slot expansion or show placeholders.
			m_contentsSlotEmptyTeam1.SetActive(false);
			m_contentsSlotEmptyTeam2.SetActive(false);
			m_contentsSlotEmptyTeam3.SetActive(false);
        
			m_BtnBuySlot.transform.parent.gameObject.SetActive(false);
		}


        // Turning the button off and on again makes Unity call OnDisable and then OnEnable on its
        // components. A plain SetActive(true) on an already active object would not do that.
        if (isShowBuySlot)
        {
            m_BtnBuySlot.SetActive(false);
            m_BtnBuySlot.SetActive(true);
        }

        m_scrollViewEquip.resetPosClipRange(0f);
        m_scrollViewEquip.resetScrollbarValue(0.0f);

        StopNetworkLoading();
        yield return new WaitForEndOfFrame();
    }

	/// <summary>
	/// Pads the last row of four so the grid looks complete. The remainder decides how many of the
	/// three placeholders appear: 1 shows all three, 2 shows the first two, 3 shows only the first.
	/// For example, 5 items give 5 % 4 = 1, so three placeholders fill the row to 8. An exact
	/// multiple of 4, including 0, shows none.
	/// </summary>
	void SetEmptySlot(int nEquipCount)
	{
		int nMod = 0;
		nMod = nEquipCount % 4;	
		
		if(nMod > 0)
		{
			m_contentsSlotEmptyTeam1.SetActive((nMod <= 3));
			m_contentsSlotEmptyTeam2.SetActive((nMod <= 2));			
			m_contentsSlotEmptyTeam3.SetActive((nMod <= 1));
		}
		else
		{
			m_contentsSlotEmptyTeam1.SetActive(false);
			m_contentsSlotEmptyTeam2.SetActive(false);
			m_contentsSlotEmptyTeam3.SetActive(false);
		}
	}

	/// <summary>
	/// List for the add-gem popup. It always starts from an empty list, and tab 0 or 3 leave it
	/// empty.
	/// </summary>
	void CheckArrAddGemContents()
	{
		m_arrEquips.Clear();

		// Rune tab: if an equipment item is already chosen in the add-gem popup, only runes with
		// the same EquipType are listed. Otherwise every rune is listed. The unused equipment half
		// is marked -1.
		if(m_tabindex == 2)
		{
			MuhanDefine.iEquip _iEquip = UIPanelInventoryMain.Instance().GetInvenAddGem().GetEquipItem();
			if(_iEquip.Slot > -1)
			{
				for(int i=0; i<MuhanDefine.iLogin.Inst.ArrRune.Count; ++i)
				{
					iInvenItem invenItem = new iInvenItem();
					invenItem.bIsEquipItem = false;
					invenItem._iGem= MuhanDefine.iLogin.Inst.ArrRune[i];
					invenItem._iEquip.Slot = -1;
					
					if(_iEquip.EquipType == invenItem._iGem.EquipType)
					{
						m_arrEquips.Add(invenItem);
					}
				}
			}
			else
			{
				for(int i=0; i<MuhanDefine.iLogin.Inst.ArrRune.Count; ++i)
				{
					iInvenItem invenItem = new iInvenItem();
					invenItem.bIsEquipItem = false;
					invenItem._iGem= MuhanDefine.iLogin.Inst.ArrRune[i];
					invenItem._iEquip.Slot = -1;
					
					m_arrEquips.Add(invenItem);
				}				
			}
		}
		else if(m_tabindex == 1)
		{
			MuhanDefine.iRuneInfo _iGem = UIPanelInventoryMain.Instance().GetInvenAddGem().GetGemItem();
			if(_iGem.Slot > -1)
			{
				for(int i=0; i<MuhanDefine.iLogin.Inst.ArrEquip.Count; ++i)
				{
					iInvenItem invenItem = new iInvenItem();
					invenItem.bIsEquipItem = true;
					if(StaticData.Instance.CreateEquipment(MuhanDefine.iLogin.Inst.ArrEquip[i].ID, out invenItem._iEquip))
					{
						invenItem._iEquip = MuhanDefine.iLogin.Inst.ArrEquip[i];
						invenItem._iGem.Slot = -1;
						
						if(_iGem.EquipType == invenItem._iEquip.EquipType && invenItem._iEquip.EquipGrade >= 4)
						{
							m_arrEquips.Add(invenItem);
						}
					}
				}
			}
			else
			{
				for(int i=0; i<MuhanDefine.iLogin.Inst.ArrEquip.Count; ++i)
				{
					iInvenItem invenItem = new iInvenItem();
					invenItem.bIsEquipItem = true;
					if(StaticData.Instance.CreateEquipment(MuhanDefine.iLogin.Inst.ArrEquip[i].ID, out invenItem._iEquip))
					{
						invenItem._iEquip = MuhanDefine.iLogin.Inst.ArrEquip[i];
						invenItem._iGem.Slot = -1;
						
						if(invenItem._iEquip.EquipGrade >= 4)
						{
							m_arrEquips.Add(invenItem);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// List for the gem-combine popup. Runes at or above the NightMare grade are always left out.
	/// Once the popup reports a placed rune (grade above -1), only runes with that exact grade and
	/// EquipType remain, so both picks must match.
	/// </summary>
	void CheckArrCombineGemContents()
	{
		m_arrEquips.Clear();

		int nGrade = -1;
		int nEquipType = -1;

		// Both values stay -1 unless the popup writes them through the refs. That -1 is what
		// selects the unfiltered branch.
		UIPanelInventoryMain.Instance().GetInvenCombineGem().GetEquipedItemGrade(ref nGrade, ref nEquipType);

		if(nGrade > -1)
		{
			for(int i=0; i<MuhanDefine.iLogin.Inst.ArrRune.Count; ++i)
			{
				iInvenItem invenItem = new iInvenItem();
				invenItem.bIsEquipItem = false;

				if(MuhanDefine.iLogin.Inst.ArrRune[i].Grade < (int)ItemGradeNumber.NightMare)
				{
					if(MuhanDefine.iLogin.Inst.ArrRune[i].Grade == nGrade)
					{
						if(MuhanDefine.iLogin.Inst.ArrRune[i].EquipType == nEquipType)
						{
							invenItem._iGem= MuhanDefine.iLogin.Inst.ArrRune[i];
							invenItem._iEquip.Slot = -1;
							
							m_arrEquips.Add(invenItem);
						}
					}
				}
			}
		}
		else
		{
			for(int i=0; i<MuhanDefine.iLogin.Inst.ArrRune.Count; ++i)
			{
				iInvenItem invenItem = new iInvenItem();
				invenItem.bIsEquipItem = false;
				invenItem._iGem= MuhanDefine.iLogin.Inst.ArrRune[i];
				invenItem._iEquip.Slot = -1;

				if(MuhanDefine.iLogin.Inst.ArrRune[i].Grade < (int)ItemGradeNumber.NightMare) { m_arrEquips.Add(invenItem); }
			}								 
		}
	}

	/// <summary>
	/// List for the item-combine popup. With nothing placed (grade -1) every valid equipment item
	/// is listed. Once an item is placed, only items of the same EquipGrade with ReinforceLvl 10 or
	/// more remain.
	/// </summary>
	void CheckArrItemCombineContents()
	{
		m_arrEquips.Clear();

		int nGrade = UIPanelInventoryMain.Instance().GetInvenItemCombine().GetEquipedItemGrade();

		if(nGrade == -1)
		{
			{
				for(int i=0; i<MuhanDefine.iLogin.Inst.ArrEquip.Count; ++i)
				{
					iInvenItem invenItem = new iInvenItem();
					invenItem.bIsEquipItem = true;
					
					if(StaticData.Instance.CreateEquipment(MuhanDefine.iLogin.Inst.ArrEquip[i].ID, out invenItem._iEquip))
					{
						invenItem._iEquip = MuhanDefine.iLogin.Inst.ArrEquip[i];
						invenItem._iGem.Slot = -1;
						
						m_arrEquips.Add(invenItem);
					}
				}
			}
		}
		else
		{
			{
				for(int i=0; i<MuhanDefine.iLogin.Inst.ArrEquip.Count; ++i)
				{
					iInvenItem invenItem = new iInvenItem();
					invenItem.bIsEquipItem = true;

					if(MuhanDefine.iLogin.Inst.ArrEquip[i].EquipGrade == nGrade)
					{
						if(MuhanDefine.iLogin.Inst.ArrEquip[i].ReinforceLvl >= 10)
						{							
							if(StaticData.Instance.CreateEquipment(MuhanDefine.iLogin.Inst.ArrEquip[i].ID, out invenItem._iEquip))
							{
								invenItem._iEquip = MuhanDefine.iLogin.Inst.ArrEquip[i];
								invenItem._iGem.Slot = -1;
								
								m_arrEquips.Add(invenItem);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Default list. Tab 0 shows equipment followed by runes, tab 1 equipment only, tab 2 runes
	/// only. Tab 3 gets an empty list because the materials view hides the grid.
	/// </summary>
	void CheckArrTeamContents()
	{
		m_arrEquips.Clear();

		if(m_tabindex == 0 || m_tabindex == 1)
		{
			for(int i=0; i<MuhanDefine.iLogin.Inst.ArrEquip.Count; ++i)
			{
				iInvenItem invenItem = new iInvenItem();
				invenItem.bIsEquipItem = true;
				if(StaticData.Instance.CreateEquipment(MuhanDefine.iLogin.Inst.ArrEquip[i].ID, out invenItem._iEquip))
				{
					invenItem._iEquip = MuhanDefine.iLogin.Inst.ArrEquip[i];
					invenItem._iGem.Slot = -1;
					
					m_arrEquips.Add(invenItem);
				}
			}
		}
		
		if(m_tabindex == 0 || m_tabindex == 2)
		{
			for(int i=0; i<MuhanDefine.iLogin.Inst.ArrRune.Count; ++i)
			{
				iInvenItem invenItem = new iInvenItem();
				invenItem.bIsEquipItem = false;
				invenItem._iGem= MuhanDefine.iLogin.Inst.ArrRune[i];
				invenItem._iEquip.Slot = -1;
				
				m_arrEquips.Add(invenItem);
			}
		}
	}

	/// <summary>
	/// Clears the sell batch and both selection slots and then rebuilds. Unlike SetEntered, it
	/// leaves sell mode as it is.
	/// </summary>
	public void ResetSelectedSellItemList()
	{
		SetAllClearSelectedItem();
		UnselectAllSlot();
		onRetrySort ();
	}

	public void ResetEquipItemList()
	{
		SetAllClearSelectedItem();
		SetEntered(false);
	}

	/// <summary>
	/// Sorts the shared equipment list in place and then rebuilds the grid from it, so the new
	/// order shows up in m_arrEquips. Runes are not sorted and keep their stored order.
	/// </summary>
	public void ComplateEquipSortting(bool scrollHold = false){
		SortArrEquipForGrade();
		StartCoroutine(CreateEquipContents(scrollHold));
		set_countDisplay();
	}
	/// <summary>
	/// Label format is shown/maximum for the tab. For example, tab 0 with 30 rows and maxima of 50
	/// and 40 shows "30/90". The count is of the filtered rows, so under a combine filter it can be
	/// smaller than the real inventory. Tab 3 writes nothing here, and SetTab hides the label
	/// there.
	/// </summary>
	void set_countDisplay() {
        m_strItemCount.gameObject.SetActive(true);

		if(m_tabindex == 0) {
			m_strItemCount.text = m_arrEquips.Count + "/" + (Define.Instance.MaxEquipmentCount + Define.Instance.MaxRuneInvCount);
		}
		else if(m_tabindex == 1) {
			m_strItemCount.text = m_arrEquips.Count + "/" + Define.Instance.MaxEquipmentCount;
		}
		else if(m_tabindex == 2) {
			m_strItemCount.text = m_arrEquips.Count + "/" + Define.Instance.MaxRuneInvCount;
		}
	}
	/// <summary>
	/// The trailing set_countDisplay repeats the one done inside ComplateEquipSortting, and the
	/// result is the same.
	/// </summary>
	public void onRetrySort(){
		{
			ComplateEquipSortting(); //false 가 디폴트
		}
        set_countDisplay();
	}

	/// <summary>
	/// Sorts iLogin.Inst.ArrEquip itself, so the order is visible to anything else that reads that
	/// list. Descending puts the higher EquipGrade first and breaks ties by higher ID. Ascending is
	/// the mirror image. The comparer returns 0 only when both grade and ID are equal.
	/// </summary>
	public void SortArrEquipForGrade()
	{
		iLogin.Inst.ArrEquip.Sort(delegate(iEquip x, iEquip y)
		{
			if(m_bIsDescending)
			{
				if(x.EquipGrade < y.EquipGrade) { return 1; }
				else if(x.EquipGrade > y.EquipGrade) { return -1; }
				else
				{
					if(x.ID < y.ID) { return 1; }
					else if(x.ID > y.ID) { return -1; }
				}
			}
			else
			{
				if(x.EquipGrade > y.EquipGrade) { return 1; }
				else if(x.EquipGrade < y.EquipGrade) { return -1; }
				else
				{
					if(x.ID > y.ID) { return 1; }
					else if(x.ID < y.ID) { return -1; }
				}
			}
				
			return 0;
		});
	}
	
	/// <summary>
	/// In test mode only the sound plays. Otherwise the order flips and the grid is rebuilt without
	/// clearing the selection or the sell batch.
	/// </summary>
	void onClickSortCharacterWithGrade(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg");
		if(Define.Instance.isTestMode) { return; }
        
        m_bIsDescending = !m_bIsDescending;
		
		SortArrEquipForGrade();
		
		StartCoroutine(CreateEquipContents());
	}

	/// <summary>
	/// Both tabs cost 10 diamonds. With too few diamonds it opens a box tagged 251, which leads to
	/// the shop. Otherwise it opens a confirmation tagged 250, and ReponseMessageBox sends the
	/// expansion request only after that confirmation.
	/// </summary>
	void onClickBuySlot(GameObject go)
	{
        m_maingame.playAudioClip("UI_Button.ogg");

        int nCost = Mathf.Abs(-10);
        if(2 == m_tabindex)
        {
            nCost = Mathf.Abs(-10);
        }

        if ( iLogin.Inst.Diamond < nCost )
        {
            m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("NotEnoughCash"), UIPanelMessageBox.MsgType.MB_OKCancel, 251, this.gameObject);
            return;
        }

        OpenMessageBox(Localization.instance.Get("AskBuyEquipSlot"), 
                 UIPanelMessageBox.MsgType.MB_OKCancel, 250, this.gameObject);	
	}

    /// <summary>
    /// The box tag in UIPanelMessageBox.m_attribute tells the two prompts apart, and only clickType
    /// 1 acts. Tag 250 sends the expand request for the current tab after registering its callback.
    /// The loading indicator started here is stopped in that callback.
    /// </summary>
    public override void ReponseMessageBox(int clickType)
    {
        if (1 == clickType)
        {
			if( UIPanelMessageBox.m_attribute == 250 )
			{
				if(1 == m_tabindex)
				{
					StartNetworkLoading();
        
					WebClient.Instance.EventDelegate.OnExpandEquipItemInventory = this.ExpandEquipItemInventoryCallback;
					SytaLin.NoneRequest request = new SytaLin.NoneRequest();
					WebClient.Instance.Command.ExpandEquipItemInventory(request);
				}
				else if(2 == m_tabindex)
				{
					StartNetworkLoading();
        
					WebClient.Instance.EventDelegate.OnExpandRuneItemInventory = this.ExpandRuneItemInventoryCallback;
					SytaLin.NoneRequest request = new SytaLin.NoneRequest();
					WebClient.Instance.Command.ExpandRuneItemInventory(request);
				}
			}
            else if (UIPanelMessageBox.m_attribute == 251)
            {
                m_maingame.m_panelTop.GoShopToCash();
            }
        }
    }

	/// <summary>
	/// On success it stores the new equipment maximum and the remaining diamonds returned by the
	/// server, refreshes the top bar, and rebuilds the grid with selections cleared so the
	/// placeholders and buy button reflect the new limit. On failure it shows the error message for
	/// the code. The loading indicator is stopped in both cases.
	/// </summary>
	void ExpandEquipItemInventoryCallback(SytaLin.CExpandEquipItemInventoryNotify notify)
	{
		bool bResult = notify.Result;
		int nErrorCode = notify.ErrorCode;
        if(bResult)
        {
			m_maingame.playAudioClip("UI_MemberSlot_Expand.ogg");

            Define.Instance.MaxEquipmentCount = notify.u8MaxEquipInvCnt;
            iLogin.Inst.Diamond = notify.i32RemainDiamond;
            m_maingame.update_panelMainTopPanel();

            SetEntered(false);
			m_maingame.ShowLobbyWindowProcess();
        }
        else
        {
            OpenMessageBox(GetErrorMsg(nErrorCode), UIPanelMessageBox.MsgType.MB_OK);
        }

        StopNetworkLoading();
	}

	/// <summary>
	/// Same flow as the equipment callback, but it updates the rune inventory maximum.
	/// </summary>
	void ExpandRuneItemInventoryCallback(SytaLin.CExpandRuneItemInventoryNotify notify)
	{
		bool bResult = notify.Result;
		int nErrorCode = notify.ErrorCode;
		if(bResult)
		{
			m_maingame.playAudioClip("UI_MemberSlot_Expand.ogg");
			
			Define.Instance.MaxRuneInvCount = notify.u8MaxRuneInvCnt;
			iLogin.Inst.Diamond = notify.i32RemainDiamond;
			m_maingame.update_panelMainTopPanel();
			
			SetEntered(false);
			m_maingame.ShowLobbyWindowProcess();
		}
		else
		{
			OpenMessageBox(GetErrorMsg(nErrorCode), UIPanelMessageBox.MsgType.MB_OK);
		}
		
		StopNetworkLoading();
	}
	
	/// <summary>
	/// Passes m_SelectedGem by ref to the combine popup. This panel never assigns that field
	/// itself.
	/// </summary>
	void onClickCombineGem(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		UIPanelInventoryMain.Instance().ShowCombineGem(ref m_SelectedGem, true);
	}
	
	public void SetBtnCombineGem(bool bIsActive)
	{
		m_BtnCombineGem.SetActive(bIsActive);
	}
	
	void onClickMaterialSell(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		
        {
			go.SendMessage("onAnimActivityTriggerEvent");
        }
	}
	
	/// <summary>
	/// Marks the sale as a batch rather than a single item before the button's own animation event
	/// runs.
	/// </summary>
	void onClickSellEquipItem(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		UIPanelInventoryPopupSellAll.bIsSingleItem = false;
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	/// <summary>
	/// Always leaves sell mode, which also clears the batch. Multi-select selling is enabled only
	/// when no inventory popup is open.
	/// </summary>
	public void SetSelectedBtn(InventoryPopupType m_eOpenedPopupType)
	{
		SetSelectSellMode(false);
		
		bool bstate = false;
		if(m_eOpenedPopupType == InventoryPopupType.None)
		{
			bstate = true;
		}
		Define.Instance.SetButtonEnable(m_BtnSelectSellEquipItem, bstate);
	}
	
	/// <summary>
	/// Swaps the "select to sell" group for the sell/cancel group. Leaving the mode clears the
	/// batch and every marker shown for it.
	/// </summary>
	public void SetSelectSellMode(bool bflag)
	{
		m_bIsSelectSell = bflag;
		m_SelectSellGroup.SetActive(!bflag);
		m_SellGroup.SetActive(bflag);
		
		if(!bflag)
		{
			SetAllClearSelectedItem();
		}
	}
	
	void onClickCancelSellEquipItem(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		SetSelectSellMode(false);
	}
	
	/// <summary>
	/// Starts a new batch from empty. The sell button stays disabled until SetSelectedSellItem
	/// finds at least one item.
	/// </summary>
	void onClickSelectSellEquipItem(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		SetAllClearSelectedItem();
		SetSelectSellMode(true);
		Define.Instance.SetButtonEnable(m_BtnSellEquipItem, false);		
	}

	/// <summary>
	/// Keeps the current selection across the tab change only while a popup is open. With no popup
	/// open, switching tabs drops it.
	/// </summary>
	void onClickTabs(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg");
		bool isLoadAction = true;
		
		if(UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.None)
		{
			isLoadAction = false;
		}
		
		SetTab(go, isLoadAction);
	}	
	
	/// <summary>
	/// Finds the clicked tab's index among the first InventoryTabType.End toggles and falls back to
	/// 0 if there is no match. Tab 3 swaps the grid for the materials view and does not rebuild.
	/// Other tabs set the buttons and then rebuild through SetEntered.
	/// </summary>
	void SetTab(GameObject go, bool bKeepSelectedSlot = false)
	{
		int nTabIndex = 0;
		for(int i=0; i<(int)InventoryTabType.End; ++i)
		{
			if(m_BtnTabs[i].gameObject == go)
			{
				nTabIndex = i;
				break;
			}
		}
		
		m_tabindex = nTabIndex;
		_CurTabIndex = m_tabindex;

		SetSelectSellMode(false);

		if(m_tabindex == 3)
		{
			// Leaving for the materials tab hides the item-detail popup if it is open.
			if(UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.ItemMain)
			{
				UIPanelInventoryMain.Instance().HideItemMain(false);
			}
			
			m_MatTabObj.SetActive(true);
            m_scrollViewEquip.gameObject.SetActive(false);
			m_BtnCombineGem.SetActive(false);
			m_BtnSortGrade.SetActive(false);
			m_BtnMaterialSell.SetActive(true);
			m_SelectSellGroup.SetActive(false);
			
			// Material selling is enabled only when the player owns at least one material.
			Define.Instance.SetButtonEnable(m_BtnMaterialSell, (MuhanDefine.iLogin.Inst.EquipMaterialCnt > 0));
			SetMatCount();
            m_strItemCount.gameObject.SetActive(false);
		}
		else
		{
			m_MatTabObj.SetActive(false);
			m_BtnMaterialSell.SetActive(false);
            m_scrollViewEquip.gameObject.SetActive(true);
			// The grade sort only reorders equipment, so its button is hidden on the rune tab. The
			// combine-gem button is shown there unless that popup is already open.
			if(m_tabindex == (int)InventoryTabType.Gem)
			{
				if(UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.CombineGem)
				{
					m_BtnCombineGem.SetActive(false);
				}
				else
				{
					m_BtnCombineGem.SetActive(true);
				}
				m_BtnSortGrade.SetActive(false);
			}
			else
			{
				m_BtnCombineGem.SetActive(false);
				m_BtnSortGrade.SetActive(true);
			}
			
			SetEntered(bKeepSelectedSlot);
		}
	}
	
	/// <summary>
	/// The "#,###" format prints 0 as an empty string, so zero or a negative count is written as
	/// "0" directly. For example, 12345 becomes "12,345".
	/// </summary>
	public void SetMatCount()
	{
		m_strMatNum.text = MuhanDefine.iLogin.Inst.EquipMaterialCnt <= 0 ? "0" : MuhanDefine.iLogin.Inst.EquipMaterialCnt.ToString("#,###");
	}

	/// <summary>
	/// Re-enables every tab and then, for the popup being opened, forces the tab it needs and
	/// disables the tabs it cannot use. Passing true to SetTab keeps any selection already made.
	/// </summary>
	public void SetTabBtn(InventoryPopupType eOpenPopupType)
	{
		for(int i=0; i<(int)InventoryTabType.End; ++i)
		{
			Define.Instance.SetButtonEnable(m_BtnTabs[i].gameObject, true);
		}
		
		switch(eOpenPopupType)
		{
		case InventoryPopupType.ItemMain:
        {
				// The item view cannot work from the materials tab, so it is moved back to tab 0.
				if(m_tabindex == 3)
				{
					m_BtnTabs[0].isChecked = true;
					SetTab(m_BtnTabs[0].gameObject, true);
				}
				break;
		}

        case InventoryPopupType.ItemStrenthen:
		case InventoryPopupType.ItemDevide:
        case InventoryPopupType.ItemCombine:            
        { 
                m_BtnTabs[1].isChecked = true;
                SetTab(m_BtnTabs[1].gameObject, true);

                Define.Instance.SetButtonEnable(m_BtnTabs[0].gameObject, false);
                Define.Instance.SetButtonEnable(m_BtnTabs[2].gameObject, false);
                Define.Instance.SetButtonEnable(m_BtnTabs[3].gameObject, false);

                break;
        }
		// Add gem needs both the equipment and rune tabs, so only tabs 0 and 3 are locked.
		case InventoryPopupType.AddGem:
		{
			m_BtnTabs[2].isChecked = true;
			SetTab(m_BtnTabs[2].gameObject, true);
			
			Define.Instance.SetButtonEnable(m_BtnTabs[0].gameObject, false);
            Define.Instance.SetButtonEnable(m_BtnTabs[3].gameObject, false);

			break;
		}
		case InventoryPopupType.CombineGem:
		{
			m_BtnTabs[2].isChecked = true;
			SetTab(m_BtnTabs[2].gameObject, true);
			
			Define.Instance.SetButtonEnable(m_BtnTabs[0].gameObject, false);
			Define.Instance.SetButtonEnable(m_BtnTabs[1].gameObject, false);
			Define.Instance.SetButtonEnable(m_BtnTabs[3].gameObject, false);
			break;
		}
		// A reset request clears the sell batch and the selections and rebuilds, without changing
		// the tab.
		case InventoryPopupType.ResetList:
		{
			SetAllClearSelectedItem();
			SetEntered(false);			
			break;
		}
		}
	}

	/// <summary>
	/// Returns the index in m_SelectItemList of the item with this slot, or -1. Equipment and runes
	/// are searched separately by their own slot field, and a slot of -1 never matches. The index
	/// is only valid until the list next changes, because inserts go to the front.
	/// </summary>
	public int IsSelectedSellItem(int slot, bool bIEquip)
	{
		if(bIEquip)
		{
			for(int i = 0; i < m_SelectItemList.Count; ++i)
			{
				if(m_SelectItemList[i].bIsEquipItem && slot > -1)
				{
					iInvenItem _invenItem = m_SelectItemList[i];
					if(_invenItem._iEquip.Slot == slot)
					{
						return i;
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < m_SelectItemList.Count; ++i)
			{				
				if(!m_SelectItemList[i].bIsEquipItem && slot > -1)
				{				
					iInvenItem _invenItem = m_SelectItemList[i];
					if(_invenItem._iGem.Slot == slot)
					{
						return i;
					}
				}
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Toggles the item in the sell batch. A new item has its other half's slot set to -1 and is
	/// inserted at the front, but only while the batch holds fewer than 10. An item already present
	/// is removed. The sell button is then enabled only if the batch is not empty.
	/// </summary>
	public void SetSelectedSellItem(ref iInvenItem obj)
	{
		int _sellindex = -1;
		if(obj.bIsEquipItem) { _sellindex = IsSelectedSellItem(obj._iEquip.Slot, true); }
		else { _sellindex = IsSelectedSellItem(obj._iGem.Slot, false); }
		
		if(_sellindex == -1)
		{
			if(obj.bIsEquipItem) { obj._iGem.Slot = -1; }
			else { obj._iEquip.Slot = -1; }
			
			if(m_SelectItemList.Count < 10)
			{
				m_SelectItemList.Insert(0, obj);
			}
		}
		else
		{
			m_SelectItemList.RemoveAt(_sellindex);
		}
		
		// Adds up the configured sell price for each item in the batch by grade, using the
		// equipment table or the rune table as the item's type requires.
		int TotalValue = 0;
		int value = 0;
		for(int ii = 0, maxii = m_SelectItemList.Count; ii < maxii; ++ii)
		{
			
			if(m_SelectItemList[ii].bIsEquipItem)
			{
				value = CGameConfig.GetSellEquipItemPrice((byte)m_SelectItemList[ii]._iEquip.EquipGrade);
			}
			else
			{
				value = CGameConfig.GetSellRuneItemPrice((byte)m_SelectItemList[ii]._iGem.Grade);
			}
			TotalValue += value;
		}
		
		Define.Instance.SetButtonEnable(m_BtnSellEquipItem, (m_SelectItemList.Count > 0));
	}
	
	/// <summary>
	/// Handles a click on a grid cell. It first clears the cell's new-item mark and then acts on
	/// the current mode: sell selection, or the open popup type, with the plain item view as the
	/// fallback.
	/// </summary>
	public void onClickCharacterPortrait(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");

        UICustomDragPanelContents item = go.GetComponent<UICustomDragPanelContents>();
        if (null != item)
        {
			UIPanelInventoryEquipContents cell = item.GetComponentInChildren<UIPanelInventoryEquipContents>();
			if(null != cell)
			{
				iInvenItem _Item = cell.get_InvenItem();
				if(_Item.bIsEquipItem)
				{
					cell.RemoveNew(_Item._iEquip.Slot, true);
				}
				else
				{
					cell.RemoveNew(_Item._iGem.Slot, false);
				}
				
				// The marker is turned on only when the batch still has room. At 10 items an
				// unselected cell stays unmarked, and SetSelectedSellItem likewise adds nothing,
				// so the marker and the list stay in step.
				if(m_bIsSelectSell)
				{
					bool bflag = cell.m_objSelected.activeSelf;
					
					if(!bflag)
					{
						if(m_SelectItemList.Count < 10)
						{
							bflag = true;
						}
						else
						{
							bflag = false;
						}
					}
					else
					{
						bflag = false;
					}
					
					cell.m_objSelected.SetActive(bflag);
					
					iInvenItem _Item2 = cell.get_InvenItem();
					SetSelectedSellItem(ref _Item2);
				}
				else if (UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.ItemDevide)
				{            
					iInvenItem _Item2 = cell.get_InvenItem();
					SetSelectedOneSlotItem(0, ref m_PreSelectedEquipObj[0], ref cell.m_objSelected, ref _Item2);					

					// 오른쪽 슬롯에 선택정보 표시
					UIPanelInventoryMain.Instance().GetInvenItemDevide().SetItemInfo(ref m_SelectEquipItem[0]._iEquip);
				}
				else if (UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.ItemStrenthen)
				{                    
					iInvenItem _Item2 = cell.get_InvenItem();
					// Vehicle equipment cannot be reinforced, so it is rejected with a message and
					// the selection is left unchanged.
					if ( _Item2._iEquip.EquipType != (int)EEQUIP_TYPE.eEquipType_Vehicle )
					{
						SetSelectedOneSlotItem(0, ref m_PreSelectedEquipObj[0], ref cell.m_objSelected, ref _Item2);
						
						// 오른쪽 슬롯에 선택정보 표시
						UIPanelInventoryMain.Instance().GetInvenStrengthen().SetItemInfo(ref m_SelectEquipItem[0]._iEquip, false);
					}
					else
					{
						m_maingame.OpenMessageBox(Localization.instance.Get("eErrorCode_Failed_ReinforceEquipItem_CanNotReinforceVehicleEquipItem"), UIPanelMessageBox.MsgType.MB_OK);
					}
				}
				else if (UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.ItemCombine)
				{
					iInvenItem _Item2 = cell.get_InvenItem();
					// Two-slot mode fills empty slots first and then replaces them in turn. For
					// example, clicking A fills slot 0 and B fills slot 1, which sets the next
					// index to 0. Then C replaces A in slot 0 and sets the index to 1, and D
					// replaces B with the index wrapping back to 0. Clicking a lit cell clears
					// whichever slot holds it.
					if(!UIPanelInventoryMain.Instance().IsEquipItemCombine())
					{
						iEquip _iEquip = cell.get_info();
						
						bool bflag = cell.m_objSelected.activeSelf;
						if(!bflag)
						{
							if(m_SelectEquipItem[0]._iEquip.Slot < 0)
							{
								m_SelectEquipItem[0]._iEquip = _iEquip;
								UIPanelInventoryMain.Instance().GetInvenItemCombine().SetItemInfo(0, ref m_SelectEquipItem[0]._iEquip);                        
								m_PreSelectedEquipObj[0] = cell.m_objSelected;
								
								// Reached when slot 1 was already filled, so the next replacement
								// goes to slot 1 and slot 0 stays as it is.
								if(m_SelectEquipItem[0]._iEquip.Slot > -1 && m_SelectEquipItem[1]._iEquip.Slot > -1)
								{
									m_nSelectSlotIndex = 1;
								}
							}
							else if(m_SelectEquipItem[1]._iEquip.Slot < 0)
							{
								m_SelectEquipItem[1]._iEquip = _iEquip;
								UIPanelInventoryMain.Instance().GetInvenItemCombine().SetItemInfo(1, ref m_SelectEquipItem[1]._iEquip);                        
								m_PreSelectedEquipObj[1] = cell.m_objSelected;
								
								if(m_SelectEquipItem[0]._iEquip.Slot > -1 && m_SelectEquipItem[1]._iEquip.Slot > -1)
								{
									m_nSelectSlotIndex = 0;
								}
							}
							else
							{
								if(m_nSelectSlotIndex <= 1)
								{
									if(cell.m_objSelected != m_PreSelectedEquipObj[m_nSelectSlotIndex])
									{
										if(null != m_PreSelectedEquipObj[m_nSelectSlotIndex])
										{
											m_PreSelectedEquipObj[m_nSelectSlotIndex].SetActive(false);
										}
									}
									
									m_SelectEquipItem[m_nSelectSlotIndex]._iEquip = _iEquip;
									UIPanelInventoryMain.Instance().GetInvenItemCombine().SetItemInfo(m_nSelectSlotIndex, ref m_SelectEquipItem[m_nSelectSlotIndex]._iEquip);                        
									m_PreSelectedEquipObj[m_nSelectSlotIndex] = cell.m_objSelected;
									
									++m_nSelectSlotIndex;
									
									if(m_nSelectSlotIndex > 1)
									{
										m_nSelectSlotIndex = 0;
									}
								}                   
							}
						}
						else
						{
							if(m_SelectEquipItem[0]._iEquip.Slot == _iEquip.Slot)
							{
								m_SelectEquipItem[0]._iEquip.Slot = -1;
								m_PreSelectedEquipObj[0] = null;
								
								UIPanelInventoryMain.Instance().GetInvenItemCombine().SetItemInfo(0, ref m_SelectEquipItem[0]._iEquip);
							}
							else if(m_SelectEquipItem[1]._iEquip.Slot == _iEquip.Slot)
							{
								m_SelectEquipItem[1]._iEquip.Slot = -1;
								m_PreSelectedEquipObj[1] = null;
								
								UIPanelInventoryMain.Instance().GetInvenItemCombine().SetItemInfo(1, ref m_SelectEquipItem[1]._iEquip);
							}
						}
						
						
						// The cell's marker ends up opposite to its state before the click,
						// whichever branch ran.
						cell.m_objSelected.SetActive(!bflag);
						
					}
					else if(UIPanelInventoryMain.Instance().IsEquipItemCombine())
					{
						SetSelectedOneSlotItem(0, ref m_PreSelectedEquipObj[0], ref cell.m_objSelected, ref _Item2);

						UIPanelInventoryMain.Instance().GetInvenItemCombine().SetItemInfo(1, ref m_SelectEquipItem[0]._iEquip);
					}
				}
				else if (UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.AddGem)
				{
					iInvenItem _Item2 = cell.get_InvenItem();
					// Picking one half of the pair moves to the other tab if the popup still lacks
					// it. For example, choosing equipment on tab 1 with no gem placed switches to
					// tab 2. The selection is kept, and that tab's list is filtered by the choice.
					if (m_tabindex == 1)
					{
						SetSelectedOneSlotItem(0, ref m_PreSelectedEquipObj[0], ref cell.m_objSelected, ref _Item2);
						UIPanelInventoryMain.Instance().GetInvenAddGem().SetItemInfo(ref m_SelectEquipItem[0]._iEquip, false);
						
						if(!UIPanelInventoryMain.Instance().GetInvenAddGem().IsGem())
						{
							m_BtnTabs[2].isChecked = true;
							SetTab(m_BtnTabs[2].gameObject, true);
						}
					}
					else if (m_tabindex == 2)
					{
						SetSelectedOneSlotItem(1, ref m_PreSelectedEquipObj[1], ref cell.m_objSelected, ref _Item2);
						UIPanelInventoryMain.Instance().GetInvenAddGem().SetGemInfo(ref m_SelectEquipItem[1]._iGem, 0);
						
						if(!UIPanelInventoryMain.Instance().GetInvenAddGem().IsEquipItem())
						{
							m_BtnTabs[1].isChecked = true;
							SetTab(m_BtnTabs[1].gameObject, true);
						}
					}
				}
				else if (UIPanelInventoryMain.Instance().GetOpenedPopupType() == InventoryPopupType.CombineGem)
				{
					iRuneInfo runeInfo = cell.get_Geminfo();
					// Runes at NightMare grade or above cannot be combined, so the click does
					// nothing for them.
					if(runeInfo.Grade < (int)ItemGradeNumber.NightMare)
					{
						bool bflag = cell.m_objSelected.activeSelf;
						
						if(!bflag)
						{
							bool bIsResetFlag = false;
							
							// Tracks whether this click is the first pick from an empty state. In
							// that case the list is rebuilt afterwards so that
							// CheckArrCombineGemContents narrows it to runes of the same grade and
							// type.
							if(m_SelectEquipItem[0]._iGem.Slot < 0 && m_SelectEquipItem[1]._iGem.Slot < 0)
							{
								bIsResetFlag = true;
							}
							
							if(m_SelectEquipItem[0]._iGem.Slot < 0)
							{
								m_SelectEquipItem[0]._iGem = runeInfo;
								UIPanelInventoryMain.Instance().GetInvenCombineGem().SetGemInfo(0, ref m_SelectEquipItem[0]._iGem);								
								m_PreSelectedEquipObj[0] = cell.m_objSelected;
								
								if(m_SelectEquipItem[0]._iGem.Slot > -1 && m_SelectEquipItem[1]._iGem.Slot > -1)
								{
									m_nSelectSlotIndex = 1;
								}
							}
							else if(m_SelectEquipItem[1]._iGem.Slot < 0)
							{
								m_SelectEquipItem[1]._iGem = runeInfo;
								UIPanelInventoryMain.Instance().GetInvenCombineGem().SetGemInfo(1, ref m_SelectEquipItem[1]._iGem);								
								m_PreSelectedEquipObj[1] = cell.m_objSelected;
								
								if(m_SelectEquipItem[0]._iGem.Slot > -1 && m_SelectEquipItem[1]._iGem.Slot > -1)
								{
									m_nSelectSlotIndex = 0;
								}
							}
							else
							{
								if(m_nSelectSlotIndex <= 1)
								{
									if(cell.m_objSelected != m_PreSelectedEquipObj[m_nSelectSlotIndex])
									{
										if(null != m_PreSelectedEquipObj[m_nSelectSlotIndex])
										{
											m_PreSelectedEquipObj[m_nSelectSlotIndex].SetActive(false);
										}
									}
									
									m_SelectEquipItem[m_nSelectSlotIndex]._iGem = runeInfo;
									UIPanelInventoryMain.Instance().GetInvenCombineGem().SetGemInfo(m_nSelectSlotIndex, ref m_SelectEquipItem[m_nSelectSlotIndex]._iGem);
									m_PreSelectedEquipObj[m_nSelectSlotIndex] = cell.m_objSelected;
									
									++m_nSelectSlotIndex;
									
									if(m_nSelectSlotIndex > 1)
									{
										m_nSelectSlotIndex = 0;
									}
								}
							}
							
							if(bIsResetFlag)
							{
								ComplateEquipSortting();
							}
						}
						else
						{
							if(m_SelectEquipItem[0]._iGem.Slot == runeInfo.Slot)
							{
								m_SelectEquipItem[0]._iGem.Slot = -1;
								m_PreSelectedEquipObj[0] = null;
								
								UIPanelInventoryMain.Instance().GetInvenCombineGem().SetGemInfo(0, ref m_SelectEquipItem[0]._iGem);
							}
							else if(m_SelectEquipItem[1]._iGem.Slot == runeInfo.Slot)
							{
								m_SelectEquipItem[1]._iGem.Slot = -1;
								m_PreSelectedEquipObj[1] = null;
								
								UIPanelInventoryMain.Instance().GetInvenCombineGem().SetGemInfo(1, ref m_SelectEquipItem[1]._iGem);
							}
							
							// Once both slots are empty again the filter no longer applies, so the
							// full list is rebuilt.
							if(m_SelectEquipItem[0]._iGem.Slot < 0 && m_SelectEquipItem[1]._iGem.Slot < 0)
							{
								ComplateEquipSortting();
							}
						}
						
						cell.m_objSelected.SetActive(!bflag);
					}
				}
				else
				{					
					// Plain view: slot 0 is toggled, then equipment opens the item detail and a
					// rune opens the rune info. Either may show an empty slot if the click turned
					// the selection off.
					iInvenItem _Item2 = cell.get_InvenItem();
					SetSelectedOneSlotItem(0, ref m_PreSelectedEquipObj[0], ref cell.m_objSelected, ref _Item2);

					if(_Item2.bIsEquipItem)
					{
						ShowItemMain(ref m_SelectEquipItem[0]._iEquip);
					}
					else
					{	
						UIPanelInventoryMain.Instance().ShowGemInfo(ref m_SelectEquipItem[0]._iGem);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clears both slots and restarts the combine rotation at slot 0, without rebuilding the list.
	/// </summary>
	public void UnselectAllSlot()
	{
		m_nSelectSlotIndex = 0;
		
		UnselectSlot(0);
		UnselectSlot(1);		
	}
	
	/// <summary>
	/// Empties both halves of the slot and turns off its recorded marker. The list is rebuilt only
	/// when asked, which matters for the combine modes whose filter depends on the slots.
	/// </summary>
	public void UnselectSlot(int nindex, bool bIsUpdate = false)
	{
		m_SelectEquipItem[nindex]._iEquip.Slot = -1;
		m_SelectEquipItem[nindex]._iGem.Slot = -1;
		
		if(null != m_PreSelectedEquipObj[nindex])
		{
			m_PreSelectedEquipObj[nindex].SetActive(false);		
		}
		
		m_PreSelectedEquipObj[nindex] = null;
		
		if(bIsUpdate)
		{
			ComplateEquipSortting();
		}
	}

	/// <summary>
	/// Single-slot toggle. A different previously lit marker is turned off, this cell's marker is
	/// flipped, and the marker reference follows it. The stored item is then toggled the same way.
	/// Clicking the selected item twice leaves nothing selected.
	/// </summary>
	void SetSelectedOneSlotItem(int nIndex, ref GameObject PreSelectedObj, ref GameObject objSelected, ref iInvenItem _Item)
	{
		if(objSelected != PreSelectedObj)
		{
			if(null != PreSelectedObj)
			{
				PreSelectedObj.SetActive(false);
			}
		}
		
		objSelected.SetActive(!objSelected.activeSelf);
		bool bflag = objSelected.activeSelf;
		
		if(bflag)
		{
			PreSelectedObj = objSelected;
		}
		else
		{
			PreSelectedObj = null;
		}

		if(_Item.bIsEquipItem)
		{
			SetSelectedEquipItem(ref m_SelectEquipItem[nIndex]._iEquip, ref _Item._iEquip);
		}
		else
		{
			SetSelectedGem(ref m_SelectEquipItem[nIndex]._iGem, ref _Item._iGem);
		}
	}

	/// <summary>
	/// Matching slots mean the same item was clicked again, so the selection is cleared to -1.
	/// Otherwise the new item replaces the stored one.
	/// </summary>
	void SetSelectedEquipItem(ref iEquip SelectEquipItem, ref iEquip _Item)
	{
		if(SelectEquipItem.Slot == _Item.Slot)
		{
			SelectEquipItem.Slot = -1;
		}
		else
		{
			SelectEquipItem = _Item;
		}
	}

	void SetSelectedGem(ref iRuneInfo SelectGemItem, ref iRuneInfo _Item)
	{
		if(SelectGemItem.Slot == _Item.Slot)
		{
			SelectGemItem.Slot = -1;
		}
		else
		{
			SelectGemItem = _Item;
		}
	}

	/// <summary>
	/// Opens the detail for the clicked equipment. If the selected character has something attached
	/// in the slot indexed by this item's EquipType (0 to 5, non-zero ID), the attached item is
	/// shown at index 0 and the clicked one at index 2. Otherwise, or with no character selected,
	/// the clicked item is shown alone at index 1.
	/// </summary>
	void ShowItemMain(ref iEquip _iEquip)
	{
		iCharacterInfo _iChr = UIPanelInventoryChar.GetSelectedChrInfo();
		
		if(_iChr.Slot > -1)
		{
			int type = (int)_iEquip.EquipType;
			bool bflag = false;
			for(int i = 0; i < 6; ++i)
			{
				int ID = _iChr.arrAttachEquipInfo[i].ID;
				
				if(ID > 0)
				{
					if(type == i)
					{
						bflag = true;
						break;
					}
				}
			}
			
			if(bflag)
			{
				UIPanelInventoryMain.Instance().ShowItemMain(0, ref _iChr.arrAttachEquipInfo[type], true);
				UIPanelInventoryMain.Instance().ShowItemMain(2, ref _iEquip);
			}
			else
			{
				UIPanelInventoryMain.Instance().ShowItemMain(1, ref _iEquip);
			}
		}
		else
		{
			UIPanelInventoryMain.Instance().ShowItemMain(1, ref _iEquip);
		}
	}
}
