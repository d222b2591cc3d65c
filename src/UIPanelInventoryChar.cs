/*
 * Shows one character's six equipment slots, a 3D model of that character and a scrollable list of
 * the player's characters to choose from. Awake wires the buttons and the scroll-view callbacks.
 * After the appear animation, DidEndedAppearAnim picks the starting character and builds the list
 * in CreateTeamContentsAsync; once that build completes, Update calls SetEntered, which re-sorts
 * the list and reselects. Every selection goes through setCurrentJoinCharacterInfo, which
 * refreshes the equip slots and restarts a frame countdown in Update that loads the 3D model. The
 * highlighted list row is tracked by slot number in m_enableSelectedSlot and by its highlight
 * object in m_PreSelectedObj, and the selected character is also published through a static field.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MuhanDefine;

// 인벤토리 내 장착화면.
public class UIPanelInventoryChar: UIPopupPanel
{
	/// <summary>
	/// OnDisable resets this to 0, so the "From InvenChar" path lasts for a single opening only.
	/// </summary>
	public static int _OpenType = 0; // 0 is from Mainmenu, 1 is From InvenChar
	
	public GameObject m_BtnClose;
	
	public GameObject m_panelListTeam;
	
	public GameObject m_BtnLegend;
	public GameObject m_BtnCharInfo;
	
	public GameObject m_charParent;
	
	public UICharacterInfo m_selectChar;
	
	public UICustomScrollView m_scrollViewTeam;

	/// <summary>
	/// Both arrays are indexed by equipment type, and the code reads indices 0 to 5, so each needs
	/// at least six elements; m_equipEmpty[i] is the placeholder shown while m_equip[i] is hidden.
	/// </summary>
	public UIEquipSlot[] m_equip;
	public GameObject[] m_equipEmpty;
	
	public UIViewport m_UIViewport;
	
	public GameObject m_pEquipItemObj;
	public GameObject m_pListItemObj;
	
	/// <summary>
	/// This stays false until the first ComplateCharacterSortting run, which skips rebuilding the
	/// list because CreateTeamContentsAsync has just built it.
	/// </summary>
	private bool m_isFirstCreate = false;
	private int m_sorttype = 0;

	/// <summary>
	/// The first flag guards DidEndedAppearAnim, so the starting selection and list build happen
	/// once per instance; the second is set only when that build finishes and gates SetEntered in
	/// Update.
	/// </summary>
	private bool m_isCreateTeamContents = false;
	private bool m_isCompleteCreateTeamContents = false;

	/// <summary>
	/// Counts the frames left before the 3D model is loaded. setCurrentJoinCharacterInfo sets it to
	/// 6 and Update decrements it, so the model loads on the sixth Update (5, 4, 3, 2, 1, 0); a new
	/// selection restarts the count, so only the last pick is loaded.
	/// </summary>
	private int m_3dcharacterCount = 0;
	
	/// <summary>
	/// Holds the slot number of the character whose list row should be highlighted; -1 means none,
	/// and OnDisable resets it to -1.
	/// </summary>
	private int m_enableSelectedSlot = -1;
	
	private GameObject m_PreSelectedObj = null;

	private GameMain m_maingame = null;

	/// <summary>
	/// Static so other panels can read the highlighted character through GetSelectedChrInfo without
	/// a reference to this panel.
	/// </summary>
	private static iCharacterInfo m_selectedChaInfo;
	
	public static iCharacterInfo GetSelectedChrInfo()
	{
		return m_selectedChaInfo;
	}
	
	public UIPanelInventoryChar()
	{
	}
	
	void Awake ()
	{
		m_maingame = GameMain.GetGameMain();
		this.m_panel_msgbox = m_maingame.m_panel_msgbox;
		this.m_panel_loading = m_maingame.m_panel_loading;
				
		Define.Instance.AddClickEventListener (m_BtnClose, onClickClose); 
		
		Define.Instance.AddClickEventListener(m_BtnLegend, onClickLegendEquip);
		Define.Instance.AddClickEventListener(m_BtnCharInfo, onClickCharInfo);
		
		m_BtnLegend.SetActive(iLogin.Inst.IsMakeEquipItem);

		for(int i=0; i< 6; ++i)
		{ 
			Define.Instance.AddClickEventListener(m_equip[i].gameObject, onClickEquipSlot);
		}
		
		m_scrollViewTeam.getProfileImage += getProfileImageURL;
		m_scrollViewTeam.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollViewTeam.removeCellContents += remove_contents;
		m_scrollViewTeam.requestNextInformation += requestNextInformation;
		m_scrollViewTeam.requestPrevInformation += requestPrevInformation;
		
		m_isCreateTeamContents = false;
		m_isCompleteCreateTeamContents = false;
		
		m_UIViewport.sourceCamera = m_maingame.m_uicamera2d;
	}
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		// Hides the model parent; DidEndedAppearAnim shows it again after the next appear
		// animation.
		m_charParent.SetActive(false);
		
		m_enableSelectedSlot = -1;
		
		_OpenType = 0;
	}
	
	void Update()
	{		
		// Runs SetEntered once per EnterPanel, but only after the list build has finished, since
		// onRetrySort may rebuild the scroll view's cells.
		if( m_isEntered && m_isCompleteCreateTeamContents )
		{
			m_isEntered = false;
			SetEntered();
		}

		// When the countdown reaches zero, the model of whichever character is selected at that
		// moment is loaded.
		if( m_3dcharacterCount > 0 )
		{
			if( --m_3dcharacterCount == 0 )
			{
				StartCoroutine(setCharacter3D(m_selectChar.get_info()));	
			}
		}
	}

	IEnumerator setCharacter3D(iCharacterInfo ib)
	{
		// Loads the character model under m_charParent on the GUI3DViewport layer, then applies
		// animation to the first Animator found beneath it.
		m_maingame.load_character(ib, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, true);
				
		m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>());
				
		yield return null;
	}

	private void SetEntered()
	{
		m_panelListTeam.SetActive(true);//panelListTeam ON
		
		onRetrySort();
	}
	/// <summary>
	/// This is the common selection path: it records the slot for list highlighting, shows the info
	/// widget, restarts the 3D countdown and refreshes the equip slots.
	/// </summary>
	private void setCurrentJoinCharacterInfo(iCharacterInfo iInfo)
	{
		enable_selectSlot(iInfo.Slot);
		
		m_selectChar.gameObject.SetActive(true);
		m_selectChar.set_charinfo(iInfo);
		
		m_3dcharacterCount = 6;
		
		update_display();
	}
	
	public void setEmptySlot()
	{
		m_selectChar.setEmpty();
		m_selectChar.gameObject.SetActive(false);
	}

	/// <summary>
	/// For each of the six equipment types, shows the equip slot when its ID is positive and the
	/// empty placeholder otherwise. A character with CharID 0 first hides the info widget, but the
	/// slot loop still runs on its data.
	/// </summary>
	public void update_display()
	{
		if( m_selectChar.get_info().CharID == 0 ) 
		{
			setEmptySlot();
		}

		iCharacterInfo currChar = m_selectChar.get_info();
				
		for (int i = 0, iend = 6; i < iend; ++i)
		{
			int _Eid = currChar.arrAttachEquipInfo[i].ID;
			
			m_equip[i].gameObject.SetActive( _Eid > 0 );
			if( m_equip[i].gameObject.activeSelf )
			{
				m_equip[i].initialize(ref currChar.arrAttachEquipInfo[i]);
			}
			
			m_equipEmpty[i].SetActive(!m_equip[i].gameObject.activeSelf);
		}
	}
	
	public override void EnterPanel()
	{
		m_isEntered = true;
		m_popuppanelEntered = true;

		this.SetViewportCameraToGameMain();
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
		m_charParent.SetActive(false);
	}
	
	/// <summary>
	/// Linear search of ArrChars by CharID, used to detect that the last selected character is no
	/// longer in the list.
	/// </summary>
	public bool IsFindChar(int nID)
	{
		int iend = iLogin.Inst.ArrChars.Count;
		for(int j=0; j < iend; ++j)
		{
			if( nID == iLogin.Inst.ArrChars[j].CharID )
			{
				return true;
			}
		}
		return false;
	}

	public override void DidEndedAppearAnim()
	{
		m_charParent.SetActive(true);
		
		if( !m_isCreateTeamContents )
		{
			StartNetworkLoading();
			
			// From the main menu, the previous selection is kept if it still exists; otherwise the
			// first entry of ArrJoinChars is used, so that list must not be empty. From the other
			// path, the character stored in UIPanelCharacterInfo._cinfo is shown.
			if( 0 == _OpenType ) // Mainmenu
			{
				//Check No Item
				if( ! IsFindChar(m_selectChar.get_info().CharID))
				{
					m_selectChar.set_charinfo(iLogin.Inst.ArrJoinChars[0]);
				}
				
				setCurrentJoinCharacterInfo(m_selectChar.get_info());
			}
			else // From InvenChar
			{
				setCurrentJoinCharacterInfo(UIPanelCharacterInfo._cinfo);
			}
			
			m_isCreateTeamContents = true;
			StartCoroutine(CreateTeamContentsAsync());
		}
	}
	
	public void SelectEquipItem(iEquip _Equipinfo)
	{
		if( Define.Instance.isTestMode ) return;

		UIPanelInventoryMain.Instance().ShowItemMain(0, ref _Equipinfo, true) ;
	}
	
	public void onClickEquipSlot(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		for(int i =0; i < 6; ++i)
		{
			if( m_equip[i].gameObject == go )
			{
				SelectEquipItem(m_equip[i].get_info());
				break;
			}
		}
	}
	
	public void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		
		// SendMessage reaches the components on the clicked button, which drive the panel
		// transition.
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickLegendEquip(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickCharInfo(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg", false);
	
		// Stored before the animation trigger so the character info panel opened next can read it.
		UIPanelCharacterInfo._cinfo = m_selectChar.get_info();

		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onRetrySort()
	{
		if( Define.Instance.isTestMode ) return;
		
		// Sorts by grade, passing 1 when the character info view type is PvPInfo and 0 otherwise;
		// CreateTeamContentsAsync sorts by level with the same key.
		iLogin.Inst.SortArrCharsForGrade(UIPanelCharacterInfo._ViewType == UIPanelCharacterInfo.EType.PvPInfo ? 1 : 0);
		
		if( 0 == _OpenType ) // Mainmenu
		{
			//Check No Item
			if( ! IsFindChar(m_selectChar.get_info().CharID))
			{
				m_selectChar.set_charinfo(iLogin.Inst.ArrJoinChars[0]);
			}
			setCurrentJoinCharacterInfo(m_selectChar.get_info());
		}
		else // From InvenChar
		{
			setCurrentJoinCharacterInfo(UIPanelCharacterInfo._cinfo);
		}
		
		StartCoroutine(ComplateCharacterSortting());
		
		set_countDisplay();
	}
	
	IEnumerator ComplateCharacterSortting()
	{
		StartNetworkLoading();
		
		// The first call only sets the flag; later calls rebuild the list cells in the newly
		// sorted order.
		if( m_isFirstCreate && null != m_scrollViewTeam.GetScrollCustomCellList() )
		{
			CreateTeamContents();
		}
		
		m_isFirstCreate = true;
		
		StopNetworkLoading();

		yield return new WaitForEndOfFrame();
	}
	
	void set_countDisplay()
	{
	}

	/// <summary>
	/// Scroll-view callback that fills one row; indices beyond ArrChars are left untouched. A row
	/// whose character's slot equals m_enableSelectedSlot gets its highlight turned on and becomes
	/// the tracked selection, and every other row has its highlight turned off, so recycled cells
	/// do not keep a stale highlight.
	/// </summary>
	private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if (null == content.m_cell) return;

		if (scrollView == m_scrollViewTeam)
		{
			if ( indexPath < iLogin.Inst.ArrChars.Count )
			{
				UIPanelTeamCharacterListContent cell = (UIPanelTeamCharacterListContent)content.m_cell;
				
				if(null != cell)
				{
					cell.set_charinfo(iLogin.Inst.ArrChars[indexPath]);

					if( m_enableSelectedSlot > -1 && iLogin.Inst.ArrChars[indexPath].Slot == m_enableSelectedSlot )
					{
						m_selectedChaInfo = cell.get_info();
						m_PreSelectedObj = cell.m_objSelected;
						
						cell.m_objSelected.SetActive(true);
					}
					else
					{
						if( cell.m_objSelected.activeSelf )cell.m_objSelected.SetActive(false);
					}
				}
			}
		}
	}

	private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		return String.Empty;
	}

	public void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
	}

	private void requestNextInformation(UICustomScrollView scrollView)
	{
	}

	private void requestPrevInformation(UICustomScrollView scrollView)
	{
	}

	void CreateTeamContents()
	{
		CheckArrTeamContents();

		m_scrollViewTeam.initialize(iLogin.Inst.ArrChars.Count, true);
		m_scrollViewTeam.set_isRemoveAllWhenDisable(false);	
		m_scrollViewTeam.SetShowMargin(120);
		
		
		List<UICustomDragPanelContents> cells= m_scrollViewTeam.GetScrollCustomCellList();
		
		// Cells that already have a click handler keep it, so a rebuild does not replace existing
		// handlers.
		foreach(UICustomDragPanelContents cb in cells)
		{
			if( null == UIEventListener.Get(cb.gameObject).onClick )
				UIEventListener.Get(cb.gameObject).onClick = onClickCharacterPortrait;
		}

	}
	
	
	IEnumerator CreateTeamContentsAsync()
	{
		
		 //메인에서 처음 들어왔을때 캐릭터목록 정렬
		iLogin.Inst.SortArrCharsForLv(UIPanelCharacterInfo._ViewType == UIPanelCharacterInfo.EType.PvPInfo ? 1 : 0);
		
		CheckArrTeamContents();
		
		m_scrollViewTeam.initialize(iLogin.Inst.ArrChars.Count, false);
		m_scrollViewTeam.set_isRemoveAllWhenDisable(false);	
		m_scrollViewTeam.SetShowMargin(120);
		
		List<UICustomDragPanelContents> cells= m_scrollViewTeam.GetScrollCustomCellList();
		
		foreach(UICustomDragPanelContents cb in cells)
		{
			if( null == UIEventListener.Get(cb.gameObject).onClick )
				UIEventListener.Get(cb.gameObject).onClick = onClickCharacterPortrait;
		}
		
		// Setting this lets Update go on to SetEntered.
		m_isCompleteCreateTeamContents = true;

		StopNetworkLoading();

		yield return new WaitForEndOfFrame();
	}
	
	/// <summary>
	/// The previous row's highlight is cleared before the new one is lit, so only one row stays
	/// highlighted; the clicked character then goes through setCurrentJoinCharacterInfo like any
	/// other selection.
	/// </summary>
	void onClickCharacterPortrait(GameObject go)
	{
		if( Define.Instance.isTestMode ) return;
		
		UICustomDragPanelContents ConfigPanelLineContentsManager = go.GetComponent<UICustomDragPanelContents >();
		UIPanelTeamCharacterListContent cell = ConfigPanelLineContentsManager.GetComponentInChildren<UIPanelTeamCharacterListContent>();

		if( null != cell )
		{
			m_maingame.playAudioClip("UI_Button.ogg", false);

			if( null != m_PreSelectedObj)
			{
				m_PreSelectedObj.SetActive(false);
			}
			
			enable_selectSlot(cell.get_info().Slot);
			
			cell.m_objSelected.SetActive(true);
			m_selectedChaInfo = cell.get_info();
			m_PreSelectedObj = cell.m_objSelected;
			
			m_selectChar.set_charinfo(cell.get_info());
			
			setCurrentJoinCharacterInfo(m_selectChar.get_info());
		}
	}
	
	public void enable_selectSlot(int slotID)
	{
		m_enableSelectedSlot = slotID;
	}

	private void CheckArrTeamContents()
	{
	}
	
	public void SetActiveCharacter(bool bShow)
	{
		m_UIViewport.gameObject.SetActive(bShow);
	}
	
	public iCharacterInfo GetSelectedCharInfo() { return m_selectChar.get_info(); }
	
	public void SetSelectedCharInfo( ref iCharacterInfo _CharacterInfo )
	{
		m_selectChar.set_charinfo(_CharacterInfo);
	}
	
	// From UIPanelInventoryMain
	public void UpdateSelectedCharEquipInfo(int nEquipType, bool bEquip)
	{
		// After an equip change, rereads the character by slot from iLogin, refreshes the changed
		// slot, republishes the character as the selection, redraws all six slots and updates the
		// matching list row. On unequip, the slot's ID is zeroed on the fetched data, so
		// update_display shows the placeholder for that slot.
		iCharacterInfo currChar = iLogin.Inst.get_character_slot(m_selectChar.get_info().Slot);
		
		if( bEquip )
		{
			m_equip[nEquipType].initialize(ref currChar.arrAttachEquipInfo[nEquipType]);
			m_equip[nEquipType].gameObject.SetActive(true);
			m_selectedChaInfo = currChar;
			m_selectChar.set_charinfo(currChar);
			update_display();
			UpdateDragPanelData(ref currChar);
		}
		else
		{
			currChar.arrAttachEquipInfo[nEquipType].ID = 0;
			m_equip[nEquipType].initialize(0);
			m_equip[nEquipType].gameObject.SetActive(false);
			m_equipEmpty[nEquipType].SetActive(!m_equip[nEquipType].gameObject.activeSelf);
			m_selectedChaInfo = currChar;
			m_selectChar.set_charinfo(currChar);
			update_display();
			UpdateDragPanelData(ref currChar);
		}
	}

	/// <summary>
	/// Finds the list cell whose character has the same slot, refreshes it and moves the highlight
	/// to it, stopping at the first match.
	/// </summary>
	private void UpdateDragPanelData(ref iCharacterInfo ib)
	{
		List<UICustomDragPanelContents> cells = m_scrollViewTeam.GetScrollCustomCellList();
		foreach (UICustomDragPanelContents cb in cells)
		{
			UIPanelTeamCharacterListContent cell = cb.GetComponentInChildren<UIPanelTeamCharacterListContent>();
			if ( null != cell )
			{
				if (cell.get_info().Slot == ib.Slot)
				{
					cell.set_charinfo(ib);
					
					if( null != m_PreSelectedObj)
					{
						m_PreSelectedObj.SetActive(false);
					}
			
					enable_selectSlot(cell.get_info().Slot);
					
					cell.m_objSelected.SetActive(true);
					m_PreSelectedObj = cell.m_objSelected;
					
					break;
				}
			}
		}
	}
}
