/*
 * Shows the player's characters in a custom scroll view and reuses that one list for several
 * flows: team management, level-up, enchant, mix, over-enchant, skill-up and multi-sell, chosen by
 * m_tabindex and m_isCharMultiSellEnabled. CheckArrTeamContents filters iLogin.Inst.ArrChars into
 * m_arrChars, the scroll view is initialised with that count, and cellForRowAtIndexPath binds each
 * visible cell by index and restores its highlight from the state of the active side panel. On
 * first appearance DidEndedAppearAnim builds the list in a coroutine, and Update calls SetEntered
 * once EnterPanel has run and that build has finished. Portrait clicks go through
 * onClickCharacterPortrait, which either feeds the pick to the level-up, enchant, mix, skill or
 * sell logic or opens character info with a view type taken from the tab. Sorting reorders the
 * shared ArrChars in place and then redraws the list and its padding placeholders through
 * ComplateCharacterSortting.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SytaLin;
using MuhanDefine;
using GarmeLia.Client;

public class UIPanelTeamList : UIPopupPanel
{
	/// <summary>
	/// Mode of the whole list, held in the static _ViewType; this class tests only VSTeam and
	/// Default: VSTeam hides the sell button, binds cells with mode 1 and makes portrait clicks
	/// open PvP info, while Default is required for the buy-slot button to show.
	/// </summary>
	public enum EType
	{
        Default,
        LevelUpSelect,
		EnchantMode,
        MixMode,
		SkillUpMode,
        VSTeam
	};

    /// <summary>
    /// Static, so one value is shared by every instance and can be set before the panel is entered.
    /// </summary>
    public static EType _ViewType = EType.Default;
    private GameMain			m_maingame				= null;
	
	/// <summary>
	/// Remembers the last sort button; onRetrySort maps 0 to SortCharacterTeamList(1) and 1 to
	/// SortCharacterTeamList(0), because that method treats nonzero as the level sort.
	/// </summary>
	private int					m_sorttype				= 0;		// 0:레벨  1:등급

	/// <summary>
	/// Chooses which flow the list serves; it drives the filter in CheckArrTeamContents, the count
	/// in set_countDisplay, cell highlights and what a portrait click does. It is changed only
	/// through setPanelTabIndex.
	/// </summary>
	private TeamManageTab		m_tabindex				= TeamManageTab.TeamManage;

	public GameObject			m_obj_menu				= null;
	public GameObject			m_panelListTeam			= null;

	/// <summary>
	/// Placeholder cells that pad the last row of three; ComplateCharacterSortting and
	/// RemoveSoldCharacter switch them on from a count modulo 3.
	/// </summary>
	public GameObject			m_contentsSlotEmptyTeam1		= null;
	public GameObject			m_contentsSlotEmptyTeam2		= null;

	public UICustomScrollView	m_scrollViewTeam		= null;

	public GameObject			m_BtnShop				= null;
	public GameObject			m_BtnDic				= null; 
	public GameObject			m_BtnSortLv				= null;
	public GameObject			m_BtnSortGrade			= null;
	public GameObject			m_BtnBuyCharacter		= null;
	public GameObject			m_BtnBuySlot			= null;
	public GameObject			m_BtnCharSell			= null;
	public GameObject			m_BtnConfirmToSell		= null;
	public GameObject			m_BtnCancelToSell		= null;
	public GameObject			m_ObjSellButtonGroup	= null;

	public UILabel				m_strBuySlotPrice		= null;
	public UILabel				m_strMemberCount		= null;
	public UILabel				m_strMemberText			= null;

	public GameObject			m_BtnLegendCharacter	= null;
	public UIPanelLegendCharacter m_panelLegendCharacter = null;

	private UIPanelTeam			m_panelTeam				= null;
	private UIPanelCharacterMix m_panelMix				= null;
    private UIPanelCharacterSkill m_panelSkill          = null;
	/// <summary>
	/// Overwritten by GetUICharSellConfirmPopup on every call.
	/// </summary>
	private UIPanelPopupCharSellConfirm m_panelCharSellConfirm = null;
	
    /// <summary>
    /// Last clicked portrait cell, kept so ReponseMessageBox can repeat the pick on it after a YES
    /// answer.
    /// </summary>
    private GameObject			m_selectedPortrait		= null;

	/// <summary>
	/// Set when DidEndedAppearAnim starts a build; SetCharacterMode and the skill-up sell cancel
	/// clear it, so the next appearance builds the list again.
	/// </summary>
	private bool                m_isCreateTeamContents  = false;
    /// <summary>
    /// Set only when CreateTeamContentsAsync finishes and never cleared after Awake, so after the
    /// first build every EnterPanel leads to SetEntered on the next Update.
    /// </summary>
    private bool                m_isCompleteCreateTeamContents = false;

	/// <summary>
	/// Slot number whose cell should be highlighted the next time it is bound, or -1 for none;
	/// cellForRowAtIndexPath consumes it once.
	/// </summary>
	private int					m_enableSelectedSlot	= -1;

	/// <summary>
	/// Filtered characters; entry i is row i of the scroll view, so it must be refilled by
	/// CheckArrTeamContents before the scroll view is re-initialised with its count.
	/// </summary>
	private List<iCharacterInfo>	m_arrChars			= new List<iCharacterInfo>();

	/// <summary>
	/// False until the first ComplateCharacterSortting run, which therefore skips the rebuild;
	/// later runs rebuild the list.
	/// </summary>
	private bool                m_isFirstCreate			= false;

	/// <summary>
	/// Toggled by each grade or level sort click after it has sorted; when true, the next sort of
	/// that kind, including onRetrySort, uses the ascending variant.
	/// </summary>
	private bool				m_isGradeSorted			= false;
	private bool				m_isLevelSorted			= false;

	/// <summary>
	/// Multi-sell mode: it narrows the filter in CheckArrTeamContents, routes portrait clicks to
	/// select_characterSell and keeps both buy buttons hidden in ComplateCharacterSortting.
	/// </summary>
	private bool				m_isCharMultiSellEnabled= false;
	/// <summary>
	/// Slot numbers picked for selling, or skill stone slots picked in onClickSkillBookPortrait;
	/// select_characterSell caps it at 10 and most button handlers clear it.
	/// </summary>
	private List<int>			m_listSellSlot			= new List<int>();

	/// <summary>
	/// Character cell prefab; SetCharacterMode and the skill-up sell cancel put it back into the
	/// scroll view's m_customCell.
	/// </summary>
	public GameObject			m_contentCharacter		= null;
	public GameObject			m_contentSkillStone 	= null;

	/// <summary>
	/// Wires every button and five scroll view delegates once; the scroll view calls
	/// cellForRowAtIndexPath back for each row it shows. The shared message box and loading panels
	/// are copied from GameMain into inherited fields.
	/// </summary>
	void Awake () {

        OnAwake();

		m_maingame = GameMain.GetGameMain();
		
		m_panel_msgbox				= m_maingame.m_panel_msgbox;
		m_panel_loading				= m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnShop,				new UIEventListener.VoidDelegate(onClickGoShop));
		Define.Instance.AddClickEventListener(m_BtnDic,					new UIEventListener.VoidDelegate(onClickGoDic));
		Define.Instance.AddClickEventListener(m_BtnSortLv,				new UIEventListener.VoidDelegate(onClickSortCharacterWithLv));
		Define.Instance.AddClickEventListener(m_BtnSortGrade,			new UIEventListener.VoidDelegate(onClickSortCharacterWithGrade));
		Define.Instance.AddClickEventListener(m_BtnBuyCharacter,		new UIEventListener.VoidDelegate(onClickBuyCharacter));
		Define.Instance.AddClickEventListener(m_BtnBuySlot,				new UIEventListener.VoidDelegate(onClickBuySlot));
		Define.Instance.AddClickEventListener( m_BtnLegendCharacter,	new UIEventListener.VoidDelegate(onClickLegendCharacter) );
		Define.Instance.AddClickEventListener(m_BtnCharSell,			new UIEventListener.VoidDelegate(onClickCharacterSell));
		Define.Instance.AddClickEventListener(m_BtnConfirmToSell,		new UIEventListener.VoidDelegate(onClickCharacterSellConfirm));
		Define.Instance.AddClickEventListener(m_BtnCancelToSell,		new UIEventListener.VoidDelegate(onClickCharacterSellCancel));

        // Both flags start false, so the first appearance builds the list and SetEntered waits for
        // that build.
        m_isCreateTeamContents          = false;
        m_isCompleteCreateTeamContents  = false;

		m_scrollViewTeam.getProfileImage			+= new UICustomScrollView.getProfileImageURLDelegate(getProfileImageURL);
		m_scrollViewTeam.cellForRowAtIndexPath		+= new UICustomScrollView.cellForRowAtIndexPathDelegate(cellForRowAtIndexPath);
		m_scrollViewTeam.removeCellContents			+= new UICustomScrollView.removeCellContentsDelegate(remove_contents);
		m_scrollViewTeam.requestNextInformation		+= new UICustomScrollView.requestNextInformationDelegate(requestNextInformation);
		m_scrollViewTeam.requestPrevInformation		+= new UICustomScrollView.requestPrevInformationDelegate(requestPrevInformation);

		m_BtnLegendCharacter.SetActive( iLogin.Inst.IsMakeLegendChar );
	}
	
	void Start () 
	{		
	}
	
    /// <summary>
    /// Runs SetEntered once per EnterPanel, but not before CreateTeamContentsAsync has filled the
    /// list; m_isEntered is cleared first so it fires a single time.
    /// </summary>
    void Update()
    {
        if (m_isEntered && m_isCompleteCreateTeamContents)
        {
            m_isEntered = false;
            SetEntered();
        }
    }
	
	void LateUpdate()
	{
	}
	
	void OnEnable ()
	{
	}

	/// <summary>
	/// Refreshes the panel each time it is entered: menu and legend button visibility, the slot
	/// price label, a re-sort with redraw through onRetrySort, and a reset of multi-sell mode.
	/// ExpandCharInventoryCallback also calls it after a successful purchase.
	/// </summary>
	public void SetEntered()
	{
		m_obj_menu.SetActive(true);
		m_panelListTeam.SetActive(true);
		m_BtnLegendCharacter.SetActive( iLogin.Inst.IsMakeLegendChar );
		m_strBuySlotPrice.text = "15";

		// The price label reads 15, or 0 once MaxCharacterCount reaches 120, the same limit at
		// which the buy-slot button is hidden.
		if( Define.Instance.MaxCharacterCount >= 120)
			m_strBuySlotPrice.text = "0";

		onRetrySort();

		m_isCharMultiSellEnabled = false;
		m_ObjSellButtonGroup.SetActive(false);

		// The sell button shows only on the team-manage tab, and never in VSTeam mode.
		m_BtnCharSell.SetActive((m_tabindex == TeamManageTab.TeamManage));
		m_strMemberText.text = Localization.instance.Get("CharacterNumber");

		if( _ViewType == EType.VSTeam )
			m_BtnCharSell.SetActive( false );
    }
	
	private GameMain GetMainGame()
	{
		return GameMain.GetGameMain();
	}
	
	private UIPanelTeam GetUIPanelTeam()
	{
		return GameMain.GetGameMain().m_panelMain.GetPanelTeam();
	}
	
	private UIPanelCharacterLevelUp GetUIPanelCharacterLevelUp()
	{
		return GameMain.GetGameMain().m_panelMain.GetPanelCharacterLvUp();
	}

	private UIPanelCharacterEnchant GetUIPanelCharacterEnchant()
	{
		return GameMain.GetGameMain().m_panelMain.GetPanelCharacterEnchant();
	}

	private UIPanelCharacterMix GetUIPanelCharacterMix()
	{
		return GameMain.GetGameMain().m_panelMain.GetPanelCharacterMix();
	}

    private UIPanelCharacterSkill GetUIPanelCharacterSkill()
    {
        return GameMain.GetGameMain().m_panelMain.GetPanelCharacterSkill();
    }

    private UIPanelCharacterInfo GetUIPanelCharacterInfo()
	{
		return GameMain.GetGameMain().m_panelMain.GetPanelCharacterInfo();
	}

	/// <summary>
	/// Asks the main panel to create the sell confirm popup on every call, then caches and returns
	/// it.
	/// </summary>
	private UIPanelPopupCharSellConfirm GetUICharSellConfirmPopup()
	{
		GetMainGame().m_panelMain.CreateCharacterSellConfirm();
		m_panelCharSellConfirm = GetMainGame().m_panelMain.GetCharSellPopup();

		return m_panelCharSellConfirm;
	}

	public List<iCharacterInfo> GetArrChars()
	{
		return m_arrChars;
	}


	/// <summary>
	/// Refills m_arrChars from iLogin.Inst.ArrChars in that list's order, so scroll rows follow the
	/// current sort. Each character gets a keep flag, bResult, decided by the tab branches below;
	/// in multi-sell mode on a tab with no branch, it starts from the sell rule and can only be
	/// switched off.
	/// </summary>
	private void CheckArrTeamContents()
	{
		m_arrChars.Clear();

		for( int i=0; i<iLogin.Inst.ArrChars.Count; ++i ) {
			if( i >= iLogin.Inst.ArrChars.Count ) {
				continue;
			}

			bool bResult = false;

			if( m_isCharMultiSellEnabled )
			{
				iCharacterInfo charInfo = iLogin.Inst.ArrChars[i];

				// Sell rule: in no party and Grade below 4. On the team-manage tab this stands
				// unless the character is also in an arena defence or PvP team; e.g. Grade 3 with
				// PartyIdx 0 and ArenaDefenceTeamIdx 2 is dropped.
				bResult = charInfo.PartyIdx == 0 && charInfo.Grade < 4;
			}

			// Enchant: with slot1 empty (CharID 0), any character with ReinforceLvl below 5 is
			// listed; once slot1 holds a character, every other character in no party is listed.
			if( m_tabindex == TeamManageTab.Enchant )
			{
				iCharacterInfo character	= iLogin.Inst.ArrChars[i];
				iCharacterInfo selected		= GetUIPanelCharacterEnchant().m_slot1.get_info();
			
				if( selected.CharID == 0 ) {
					if( character.ReinforceLvl < 5 ) {
						bResult = true;
					}
				} else {
					if( selected.Slot != character.Slot )
						if( character.PartyIdx == 0 )
							bResult = true;
				}

			}
			else if( m_tabindex == TeamManageTab.Mix )
			{
				// Mix: with slot1 empty, characters at the max level for their grade, with
				// ReinforceLvl 5 or more and Grade below 6; with slot1 filled, only other
				// characters of the same grade that are in no party.
				iCharacterInfo Mateiral		= GetUIPanelCharacterMix().m_slot1.get_info();
				iCharacterInfo character		= iLogin.Inst.ArrChars[i];
			
				if( Mateiral.CharID == 0 ) {
					if( character.Lev >= CGameConfig.GetMaxCharLvl((byte)character.Grade) &&
						character.ReinforceLvl >= 5 &&
                        character.Grade < 6)
						{

						bResult = true;
					}
				}else {
					if( Mateiral.Grade == character.Grade ) {
						if( Mateiral.Slot != character.Slot ) {
							if( character.PartyIdx == 0 )
								bResult = true;
						}
					}
				}
			}
			else if( m_tabindex == TeamManageTab.LevelUP ) {
			
				// Level-up: with slot1 empty, anyone below the max level of their grade; with
				// slot1 filled, anyone else of Grade below 4 who is in no party.
				iCharacterInfo character	= iLogin.Inst.ArrChars[i];

				if( GetUIPanelCharacterLevelUp().m_slot1.get_info().CharID == 0 ) {

					bResult = (character.Lev < CGameConfig.GetMaxCharLvl((byte)character.Grade));
				}
				else {

					if( character.Grade < 4 && character.Slot != GetUIPanelCharacterLevelUp().m_slot1.get_info().Slot )
						bResult = (character.PartyIdx == 0);
					else
						bResult = false;
				}
			}
			else if(m_tabindex == TeamManageTab.OverEnchant )
			{
				// Over-enchant keeps only characters whose bIsAwakening is false.
				iCharacterInfo character	= iLogin.Inst.ArrChars[i];
				bResult = !character.bIsAwakening;
			}
			else if( m_isCharMultiSellEnabled )
			{
			   iCharacterInfo character	= iLogin.Inst.ArrChars[i];
			   if( character.PartyIdx > 0 || character.ArenaDefenceTeamIdx > 0 || character.PvPBattleTeamIdx > 0)
			   {   
			       bResult = false;
			   } 
			}
			else {
				// Outside sell mode, the remaining tabs list every character.
				bResult = true;
			}

			if( bResult == true ) {
				m_arrChars.Add( iLogin.Inst.ArrChars[i] );
			}
		}
	}
	
	/// <summary>
	/// Synchronous rebuild used after tab or sell-mode changes: it refilters, re-initialises the
	/// scroll view with the new row count and a margin of 120, and gives each pooled cell the
	/// portrait click handler.
	/// </summary>
	private void CreateTeamContents()
	{
        CheckArrTeamContents();
        m_scrollViewTeam.initialize(m_arrChars.Count, true);
		m_scrollViewTeam.set_isRemoveAllWhenDisable(false);
        m_scrollViewTeam.SetShowMargin(120);

		List<UICustomDragPanelContents> ar = m_scrollViewTeam.GetScrollCustomCellList();
		foreach( UICustomDragPanelContents c in ar )
		{
			// The handler is added only when onClick is empty, so reused cells do not collect
			// duplicates that would fire one click twice.
			if( UIEventListener.Get( c.gameObject ).onClick == null )
				UIEventListener.Get( c.gameObject ).onClick += new UIEventListener.VoidDelegate(onClickCharacterPortrait);
		}
	}

	/// <summary>
	/// First build, started by DidEndedAppearAnim with the loader on. It sorts ArrChars by level
	/// (PvP variant when the info panel is in PvPInfo mode), filters, and initialises the scroll
	/// view like CreateTeamContents but with false as the second argument. Everything before the
	/// yield runs inside the StartCoroutine call; it then marks completion for Update and stops the
	/// loader.
	/// </summary>
	private IEnumerator CreateTeamContentsAsync()
	{
		iLogin.Inst.SortArrCharsForLv(UIPanelCharacterInfo._ViewType == UIPanelCharacterInfo.EType.PvPInfo ? 1 : 0);

		CheckArrTeamContents();

		m_scrollViewTeam.initialize(m_arrChars.Count, false);
		m_scrollViewTeam.set_isRemoveAllWhenDisable(false);
		m_scrollViewTeam.SetShowMargin(120);

		List<UICustomDragPanelContents> cells = m_scrollViewTeam.GetScrollCustomCellList();
		foreach( UICustomDragPanelContents cb in cells )
		{
			if( UIEventListener.Get( cb.gameObject ).onClick == null )
				UIEventListener.Get( cb.gameObject ).onClick += new UIEventListener.VoidDelegate(onClickCharacterPortrait);
		}

		m_isCompleteCreateTeamContents = true;
		StopNetworkLoading();
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Acts only on YES. The BuyCSItem attribute sends the inventory expansion request, registering
	/// ExpandCharInventoryCallback first so the reply has a handler. The None attribute repeats the
	/// pending pick on m_selectedPortrait if the active side panel is in state 1.
	/// </summary>
	public override void ReponseMessageBox(int clickType)
	{
        if( clickType != UIPanelMessageBox.YES )
			return;

		if( UIPanelMessageBox.m_attribute == (int)UIPanelMessageBox.iAttribute.BuyCSItem )
		{
			StartNetworkLoading();
			
            WebClient.Instance.EventDelegate.OnExpandCharInventory = new MuhanServer_NotifyHandler.EventHandler_ExpandCharInventory(ExpandCharInventoryCallback);

			NoneRequest req = new NoneRequest();
            WebClient.Instance.Command.ExpandCharInventory(req);
		}
		else if( UIPanelMessageBox.m_attribute == (int)UIPanelMessageBox.iAttribute.None )
		{
			if ( m_tabindex == TeamManageTab.LevelUP && GetUIPanelCharacterLevelUp().GetState() == 1 )
				select_characterLvUP( m_selectedPortrait );
			else if ( m_tabindex == TeamManageTab.Enchant && GetUIPanelCharacterEnchant().GetState() == 1 )
				select_characaterEnchant( m_selectedPortrait );
			else if ( m_tabindex == TeamManageTab.Mix && GetUIPanelCharacterMix().GetState() == 1 )
				select_characaterMix( m_selectedPortrait );
		}
	}
	
	/// <summary>
	/// Only sets flags; the visible refresh happens in Update through SetEntered.
	/// </summary>
	public override void EnterPanel() 
	{
		m_popuppanelEntered = true;
		m_isEntered = true;	
	}
			
	/// <summary>
	/// Turns multi-sell off and restores the sell button for the team-manage tab; m_listSellSlot is
	/// left as it is.
	/// </summary>
	public override void ExitPanel() 
	{
		m_BtnCharSell.SetActive((m_tabindex == TeamManageTab.TeamManage));
		m_ObjSellButtonGroup.SetActive(false);
		m_isCharMultiSellEnabled = false;

		SetSellBtnShow(true);
	}

	/// <summary>
	/// Starts the asynchronous build once; later appearances skip it until m_isCreateTeamContents
	/// is reset.
	/// </summary>
	public override void DidEndedAppearAnim()
	{
		if (!m_isCreateTeamContents)
		{
			StartNetworkLoading();
			m_isCreateTeamContents = true;
			StartCoroutine(CreateTeamContentsAsync());
		}
	}
	
	/// <summary>
	/// Repeats the last chosen sort with the ascending flags as they stand, without toggling them,
	/// then updates the member count.
	/// </summary>
	public void onRetrySort()
	{
		if (m_sorttype == 0)
			SortCharacterTeamList(1);
		else
			SortCharacterTeamList(0);

		set_countDisplay();
	}
						
	/// <summary>
	/// Rebinds the one active cell showing the given slot with fresh data from iLogin and stops at
	/// the first match; cells not active now are bound later by cellForRowAtIndexPath.
	/// </summary>
	public void updateSlotCharacter( int slot )
	{
		List<UICustomDragPanelContents> arrCell = m_scrollViewTeam.GetScrollCustomCellList();
		if( arrCell == null )
			return;
		foreach( UICustomDragPanelContents c in arrCell ) {
				
			if( c.gameObject.activeSelf == true ) {
					
				UIPanelTeamCharacterListContent t = c.GetComponentInChildren<UIPanelTeamCharacterListContent>();
					
				if( t != null ) {
					if( t.get_info().Slot == slot ) {
							
						iCharacterInfo charinfo = iLogin.Inst.get_character_slot(slot);
						t.set_charinfo( charinfo, _ViewType == EType.VSTeam ? 1 : 0 );
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Counts characters that are in no party and not in the given slot. E.g. 10 characters, 3 in
	/// parties and slot1 holding a fourth: 10 - 3 - 1 = 6. A character that is in a party and in
	/// that slot is subtracted only once.
	/// </summary>
	private int GetCharCount(int slot)
	{
		int charCount = iLogin.Inst.ArrChars.Count;
		
		for (int i=0; i<iLogin.Inst.ArrChars.Count; ++i) {
			iCharacterInfo ch = iLogin.Inst.ArrChars[i];
			
			if (ch.PartyIdx > 0 || ch.Slot == slot) {
				--charCount;
			}
		}
		
		return charCount;
	}

	/// <summary>
	/// Writes count/MaxCharacterCount to the member label. Count is the total by default, or the
	/// number of characters eligible for the current level-up, enchant or mix step.
	/// </summary>
	private void set_countDisplay()
	{
		int count = iLogin.Inst.ArrChars.Count;

		if( m_tabindex == TeamManageTab.LevelUP ) {
			
			// Level-up state 0 counts characters below the max level of their grade; state 1 uses
			// GetCharCount for slot1; any other state keeps the total.
			if( GetUIPanelCharacterLevelUp().GetState() == 0 ) {
				
	            count = 0;
	            for( int i=0 ; i<iLogin.Inst.ArrChars.Count ; ++i ) {
	                iCharacterInfo t = iLogin.Inst.ArrChars[i];
	                if( t.Lev < CGameConfig.GetMaxCharLvl((byte)t.Grade) ) {
	                    count++;
	                }
	            }
			}
			else if ( GetUIPanelCharacterLevelUp().GetState() == 1 ) {
				
				count = GetCharCount( GetUIPanelCharacterLevelUp().m_slot1.get_info().Slot );
			}
		}
		else if( m_tabindex == TeamManageTab.Enchant ) {
			
            count = 0;
			iCharacterInfo selected = GetUIPanelCharacterEnchant().m_slot1.get_info();
            for( int i=0; i<iLogin.Inst.ArrChars.Count; ++i ) {
				
                iCharacterInfo t = iLogin.Inst.ArrChars[i];
				// With slot1 empty, the enchant count uses a grade-dependent limit: below grade 5,
				// ReinforceLvl under 5; from grade 5 up, under 8. E.g. Grade 5 with ReinforceLvl 6
				// counts, Grade 4 with ReinforceLvl 6 does not.
				if( selected.CharID == 0 ) {
					if( (t.Grade < 5 && t.ReinforceLvl < 5) || ( t.Grade >= 5 && t.ReinforceLvl < 8 ) ) {
						count++;
					}
				}
				else {
					if( t.PartyIdx == 0 && selected.Slot != t.Slot ) {
						count++;
					}
				}
            }
		}
		else if( m_tabindex == TeamManageTab.Mix ) {
			
			iCharacterInfo Mateiral = GetUIPanelCharacterMix().m_slot1.get_info();
			
            count = 0;
            for( int i=0; i<iLogin.Inst.ArrChars.Count; ++i ) {

				iCharacterInfo charater = iLogin.Inst.ArrChars[i];

                // Same conditions as the mix branch of CheckArrTeamContents.
                if( Mateiral.CharID == 0 ) {
                    if( charater.Lev >= CGameConfig.GetMaxCharLvl((byte)charater.Grade) &&
                        charater.ReinforceLvl >= 5 &&
                        charater.Grade < 6)
                    {
						count++;
					}
				}
				else {
                    if( Mateiral.Grade == charater.Grade ) {
						if( Mateiral.Slot != charater.Slot ) {
							if( charater.PartyIdx == 0 ) {
								count++;
							}
						}
					}
				}
			}
		}
		
		m_strMemberCount.text = count + "/" + Define.Instance.MaxCharacterCount;
	}
	
	/// <summary>
	/// Runs after every sort. It rebuilds the list (except on the first call), recomputes padding
	/// placeholders and buy buttons, and passes a slot2 click to the level-up or enchant panel. Its
	/// body runs inside StartCoroutine up to the final yield.
	/// </summary>
	private IEnumerator ComplateCharacterSortting()
	{
		StartNetworkLoading();

		// The first call leaves the list alone and only sets m_isFirstCreate; later calls rebuild
		// it when the scroll view already has cells.
		if( m_isFirstCreate && m_scrollViewTeam.GetScrollCustomCellList() != null )
		{
			CreateTeamContents();
		}
		m_isFirstCreate = true;

		// Counts active cells, not characters.
		int charCount = 0;
		List<UICustomDragPanelContents> arrCell = m_scrollViewTeam.GetScrollCustomCellList();
		if( arrCell != null )
		{
			foreach( UICustomDragPanelContents cb in arrCell ) {
				if( cb.gameObject.activeSelf ) {
					charCount++;
				}
			}
		}
		// Padding for rows of three: (charCount+1)%3 is 0, 1 or 2. E.g. 4 active cells: 5%3 = 2,
		// one placeholder; 3 cells: 4%3 = 1, both placeholders; 5 cells: 6%3 = 0, none.
		int emptySlotCount = (charCount+1)%3;
		m_contentsSlotEmptyTeam1.SetActive( (emptySlotCount==1 || emptySlotCount==2) ? true : false );
		m_contentsSlotEmptyTeam2.SetActive( (emptySlotCount==1) ? true : false );

		// Buy slot needs Default view mode and MaxCharacterCount below 120; in multi-sell mode
		// both buy buttons stay hidden.
		bool isShowBuySlot = _ViewType == EType.Default && Define.Instance.MaxCharacterCount < 120;
		bool isShowBuyChar = true;

		m_BtnBuySlot.SetActive( isShowBuySlot && !m_isCharMultiSellEnabled );
		m_BtnBuyCharacter.SetActive(isShowBuyChar && !m_isCharMultiSellEnabled);
		
		// After each re-sort, the level-up or enchant panel gets a click on its own slot2.
		if ( m_tabindex == TeamManageTab.LevelUP ){
			
			GetUIPanelCharacterLevelUp().onClickSlot2( GetUIPanelCharacterLevelUp().m_slot2.gameObject );
		}
		else if ( m_tabindex == TeamManageTab.Enchant ){
			
			GetUIPanelCharacterEnchant().onClickSlot2( GetUIPanelCharacterEnchant().m_slot2.gameObject );
		}

		StopNetworkLoading();
		yield return new WaitForEndOfFrame();
	}
	
	public void setPanelTabIndex( TeamManageTab iTab )
	{
		// mode
		m_tabindex = iTab;
	}
	
	public TeamManageTab getPanelTabIndex()
	{
		return m_tabindex;
	}
	
	/// <summary>
	/// Switches the list to another tab: it resets the global view type, hides the sell group,
	/// shows the sell button only on team-manage, clears highlights on active cells and empties the
	/// target side panel. It does not refilter, so callers such as RemoveSoldCharacter rebuild
	/// afterwards.
	/// </summary>
	public void setPanelState( TeamManageTab iTab )
	{
		GetMainGame().setDefaultViewType();

		setPanelTabIndex( iTab );

		m_ObjSellButtonGroup.SetActive(false);

		Define.Instance.SetButtonEnable(m_BtnCharSell, true);
		m_BtnCharSell.gameObject.SetActive((iTab == TeamManageTab.TeamManage));
		
		List<UICustomDragPanelContents> arrCell = m_scrollViewTeam.GetScrollCustomCellList();
		if( arrCell != null )
		{
			foreach( UICustomDragPanelContents cb in arrCell ) {
				if( cb.gameObject.activeSelf ) {
                    UIPanelTeamCharacterListContent l = cb.GetComponentInChildren<UIPanelTeamCharacterListContent>();
                    if (l != null) {
                        l.m_objSelected.SetActive(false);
                    }
				}
			}
		}
		
		// Level-up and enchant panels are emptied with setEmptySlot and the skill panel with Init;
		// other tabs leave their panels alone.
		if ( m_tabindex == TeamManageTab.LevelUP )
		{
			if( GetUIPanelCharacterLevelUp() != null ) {
				
				GetUIPanelCharacterLevelUp().setEmptySlot();
			}
		}
		else if ( m_tabindex == TeamManageTab.Enchant )
		{
			if( GetUIPanelCharacterEnchant() != null ) {
				
				GetUIPanelCharacterEnchant().setEmptySlot();
			}
		}
        else if (m_tabindex == TeamManageTab.SkillUP)
        {
            if (GetUIPanelCharacterSkill() != null)
            {
				GetUIPanelCharacterSkill().Init();
            }
        }
	}
	
	/// <summary>
	/// Clears highlights on active cells and disarms any pending one-shot highlight, so a cell
	/// bound later is not highlighted again.
	/// </summary>
	public void setAllCharacterClearSelected()
	{
		List<UICustomDragPanelContents> arrCell = m_scrollViewTeam.GetScrollCustomCellList();
		if( arrCell == null )
			return;

		foreach( UICustomDragPanelContents cb in arrCell )
		{
			if( cb.gameObject.activeSelf ) {

                UIPanelTeamCharacterListContent l = cb.GetComponentInChildren<UIPanelTeamCharacterListContent>();
                if (l != null) {
                    l.m_objSelected.SetActive(false);
                }
			}
		}
		
		enable_selectSlot( -1 );
	}

	/// <summary>
	/// Toggles one character in the level-up selection. Adding is refused without a message once
	/// the level-up panel reports 10 picks; removing is always allowed. set_selected_character gets
	/// the info on both paths.
	/// </summary>
	private void select_characterLvUP( GameObject go )
	{
		UICustomDragPanelContents c  = go.GetComponent<UICustomDragPanelContents>();
		
		UIPanelTeamCharacterListContent slot = c.GetComponentInChildren<UIPanelTeamCharacterListContent>();

		if( slot == null )
			return;

		if( !slot.m_objSelected.activeSelf ) {

			if( GetUIPanelCharacterLevelUp().get_selected_character_count() < 10 ) {

				slot.m_objSelected.SetActive(true);
				GetUIPanelCharacterLevelUp().set_selected_character(slot.get_info());
			}
		}
		else {
			slot.m_objSelected.SetActive(false);
			GetUIPanelCharacterLevelUp().set_selected_character(slot.get_info());
		}
	}
	
	/// <summary>
	/// Single choice: highlights the cell equal to go and hands its content to the enchant panel,
	/// clearing the highlight on every other cell.
	/// </summary>
	private void select_characaterEnchant( GameObject go ) {
		
		List<UICustomDragPanelContents> arrCell = m_scrollViewTeam.GetScrollCustomCellList();
		if( arrCell == null )
			return;
		
		foreach( UICustomDragPanelContents cb in arrCell ) {
			
			if( cb.gameObject == go ) {

				UIPanelTeamCharacterListContent slot = cb.GetComponentInChildren<UIPanelTeamCharacterListContent>();
				
				if( slot != null ){

					slot.m_objSelected.SetActive(true);
					GetUIPanelCharacterEnchant().set_selected_character(slot);
				}
			}
			else {

				UIPanelTeamCharacterListContent slot = cb.GetComponentInChildren<UIPanelTeamCharacterListContent>();
				
				if( slot != null ){

					slot.m_objSelected.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// A highlighted cell is removed by finding its slot among the five slot2 entries of the mix
	/// panel and clicking that entry. An unhighlighted one is added only while the filled slot2
	/// count is below slot1's Grade minus 1; e.g. slot1 Grade 4 allows 3, so a fourth pick returns.
	/// The highlight then follows the bool from set_selected_character.
	/// </summary>
	private void select_characaterMix( GameObject go ) {
		
		List<UICustomDragPanelContents> arrCell = m_scrollViewTeam.GetScrollCustomCellList();
		if( arrCell == null )
			return;
		
		UIPanelTeamCharacterListContent slot = go.GetComponentInChildren<UIPanelTeamCharacterListContent>();
		
		if( slot.m_objSelected.activeSelf ) {
			for( int i=0; i<5; ++i ) {
				if( slot.get_info().Slot == GetUIPanelCharacterMix().m_slot2[i].get_info().Slot ) {
					GetUIPanelCharacterMix().onClickSlot2( GetUIPanelCharacterMix().m_slot2[i].gameObject );
					break;
				}
			}
		}
		else {
			int checkCount = 0;
			for( int i=0; i<5; ++i ) {

				if( GetUIPanelCharacterMix().m_slot2[i].get_info().CharID > 0 ) {

					checkCount++;
				}
			}
			
			if( checkCount >= (GetUIPanelCharacterMix().m_slot1.get_info().Grade -1) ) {
				
				return;
			}

			foreach( UICustomDragPanelContents cb in arrCell ) {
				if( cb.gameObject == go ) {
					
                    UIPanelTeamCharacterListContent l = cb.GetComponentInChildren<UIPanelTeamCharacterListContent>();
					if( l != null ){
						bool ret = GetUIPanelCharacterMix().set_selected_character(l.get_info());
						l.m_objSelected.SetActive( ret );
					}
				}
			}
		}
	}


    /// <summary>
    /// Hands the clicked content to the skill panel; no highlight is set here.
    /// </summary>
    private void select_characterSkill( GameObject go)
    {
        UICustomDragPanelContents c = go.GetComponent<UICustomDragPanelContents>();

        UIPanelTeamCharacterListContent slot = c.GetComponentInChildren<UIPanelTeamCharacterListContent>();

        if (slot != null)
        {
			GetUIPanelCharacterSkill().set_selected_character( slot );
		}
    }

	/// <summary>
	/// Arms a one-shot highlight for slotID; -1 disarms it.
	/// </summary>
	public void enable_selectSlot( int slotID )
	{
		m_enableSelectedSlot = slotID;
	}

    /// <summary>
    /// Toggles a character for sale, keeping the cell highlight paired with its slot number in
    /// m_listSellSlot; the cap of 10 is checked only when adding.
    /// </summary>
    private void select_characterSell(GameObject go)
    {
        UICustomDragPanelContents c = go.GetComponent<UICustomDragPanelContents>();

        UIPanelTeamCharacterListContent slot = c.GetComponentInChildren<UIPanelTeamCharacterListContent>();

        if (slot == null)
            return;

        if (!slot.m_objSelected.activeSelf)
        {

            if (m_listSellSlot.Count < 10)
            {

                slot.m_objSelected.SetActive(true);
				m_listSellSlot.Add( slot.get_info().Slot );
            }
        }
        else
        {
            slot.m_objSelected.SetActive(false);
			m_listSellSlot.Remove( slot.get_info().Slot );
        }
    }

	/// <summary>
	/// Linear membership test on m_listSellSlot, used to restore highlights when cells are rebound
	/// in sell mode.
	/// </summary>
	private bool isMultiSellChars(int slot)
	{
		foreach(int i in m_listSellSlot)
		{
			if (i==slot)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Called by the scroll view for each row it shows; binds m_arrChars[indexPath], then decides
	/// the highlight. A pending m_enableSelectedSlot wins and is consumed. Otherwise the highlight
	/// is recomputed from the sell list or the picks held by the active side panel, so highlights
	/// survive cell reuse.
	/// </summary>
	private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath) {
		
		if( content.m_cell == null ) {
			return;
		}
		
		if( scrollView == m_scrollViewTeam ) {
			
			// Rows past the end of m_arrChars are left unbound.
			if( indexPath < m_arrChars.Count ) {

                UIPanelTeamCharacterListContent content_cheracter = (UIPanelTeamCharacterListContent) content.m_cell;
                if (content_cheracter != null) {
                    // The second argument is 1 in VSTeam mode, else 0; updateSlotCharacter passes
                    // the same value.
                    content_cheracter.set_charinfo(m_arrChars[indexPath], _ViewType == EType.VSTeam ? 1 : 0);
					if (m_enableSelectedSlot > -1 && m_arrChars[indexPath].Slot == m_enableSelectedSlot)
					{
						content_cheracter.m_objSelected.SetActive(true);
						m_enableSelectedSlot = -1;
					}
					else
					{
						if(  m_tabindex == TeamManageTab.TeamManage )
						{
							if (!m_isCharMultiSellEnabled)
							{
								if( content_cheracter.m_objSelected.activeSelf )
									content_cheracter.m_objSelected.SetActive(false);
							}
							else
							{
								bool ret = isMultiSellChars(m_arrChars[indexPath].Slot);
								content_cheracter.m_objSelected.SetActive(ret);
							}
						}
						else if ( m_tabindex == TeamManageTab.LevelUP )
						{
							// Treated as selected when the result is above -1.
							int ret = GetUIPanelCharacterLevelUp().isSelectedCharacter( m_arrChars[indexPath].Slot );
							content_cheracter.m_objSelected.SetActive(ret > -1);
						}
                        else if (m_tabindex == TeamManageTab.SkillUP)
                        {
                            if (content_cheracter.m_objSelected.activeSelf)
                                content_cheracter.m_objSelected.SetActive(false);
                        }
						else if ( m_tabindex == TeamManageTab.Enchant )
						{
							// Highlighted only when enchant slot2 is filled and holds this slot.
							bool ret = GetUIPanelCharacterEnchant().m_slot2.get_info().CharID > 0 && m_arrChars[indexPath].Slot == GetUIPanelCharacterEnchant().m_slot2.get_info().Slot;
							content_cheracter.m_objSelected.SetActive(ret);
						}
						else if ( m_tabindex == TeamManageTab.Mix )
						{
							bool res = false;
							
							// Highlighted if any of the five mix slot2 entries holds this slot;
							// empty entries (CharID 0) are skipped.
							for( int i=0; i<5; ++i ) {
								iCharacterInfo info = GetUIPanelCharacterMix().m_slot2[i].get_info();
								
								if( info.CharID > 0 ) {
									if( info.Slot == m_arrChars[indexPath].Slot ) {
										res = true;
										break;
									}
								}
							}
                            content_cheracter.m_objSelected.SetActive(res);
						}
					}
                }
			}
		}
		else {

			// Any other scroll view is bound by index from iLogin.Inst.ArrEquip.
			if( indexPath < iLogin.Inst.ArrEquip.Count ) {
				
                UIPanelEquipContents content_ = (UIPanelEquipContents) content.m_cell;
                if (content_ != null ) {
				    content_.initialize(iLogin.Inst.ArrEquip[indexPath]);
                }
			}
		}
	}
	
	private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		string url = string.Empty;
		
		return url;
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

	/// <summary>
	/// Reply to the expansion request. On success it stores the new cap and diamond balance,
	/// refreshes missions and the top panel, and runs SetEntered so the price label and list
	/// reflect the new cap. Both paths stop the loader started in ReponseMessageBox.
	/// </summary>
	private void ExpandCharInventoryCallback( CExpandCharInventoryNotify notify )
	{
        bool bResult = notify.Result;
        int errorCode = notify.ErrorCode;
		if( bResult )
		{
			m_maingame.playAudioClip("UI_MemberSlot_Expand.ogg", false);

			Define.Instance.MaxCharacterCount = (int)notify.u8MaxCharInvCnt;
			iLogin.Inst.Diamond = (int)notify.i32RemainDiamond;
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);

			m_maingame.update_panelMainTopPanel();
			SetEntered();

			StopNetworkLoading();
			m_maingame.ShowLobbyWindowProcess();
		}
		else
		{
            OpenMessageBox( UIPanelTeamList.GetErrorMsg( errorCode ), UIPanelMessageBox.MsgType.MB_OK, 0, null);

			StopNetworkLoading();
		}
	}


	/// <summary>
	/// Switches the scroll view back to character cells: clears existing cells, restores the prefab
	/// and labels, empties the sell list and resets m_isCreateTeamContents so the next appearance
	/// rebuilds the list. It does not rebuild the list itself, and the count shown here is the raw
	/// total.
	/// </summary>
	public void SetCharacterMode()
	{
		m_scrollViewTeam.RemoveAllObject();

		m_BtnCharSell.SetActive( true );

		m_scrollViewTeam.m_customCell = m_contentCharacter;

		m_BtnBuyCharacter.SetActive( true );

		m_strMemberText.text = Localization.instance.Get("CharacterNumber");
		m_strMemberCount.text = iLogin.Inst.ArrChars.Count + "/" + Define.Instance.MaxCharacterCount;

		m_listSellSlot.Clear();

		m_isCreateTeamContents = false;
		m_ObjSellButtonGroup.SetActive(false);

		GetUIPanelCharacterSkill().EnableSkillPage( true );
	}
	
	/// <summary>
	/// Hiding the group also re-enables the skill page; showing it leaves the page as it is.
	/// </summary>
	public void SetSellBtnShow(bool bShow)
	{
		m_ObjSellButtonGroup.SetActive(bShow);
		if( !bShow )
			GetUIPanelCharacterSkill().EnableSkillPage( true );
	}

	/// <summary>
	/// Reorders iLogin.Inst.ArrChars in place: nonzero type sorts by level, zero by grade, using
	/// the ascending variant when the matching flag is set and argument 1 when the info panel is in
	/// PvPInfo mode. ComplateCharacterSortting then redraws.
	/// </summary>
	private void SortCharacterTeamList( int type )
	{
		if( type != 0 )
		{
			if( m_isLevelSorted )
				iLogin.Inst.SortArrCharsForLvAscending( UIPanelCharacterInfo._ViewType == UIPanelCharacterInfo.EType.PvPInfo ? 1 : 0);
			else
				iLogin.Inst.SortArrCharsForLv( UIPanelCharacterInfo._ViewType == UIPanelCharacterInfo.EType.PvPInfo ? 1 : 0);

			StartCoroutine(ComplateCharacterSortting());
		}
		else
		{
			if( m_isGradeSorted )
				iLogin.Inst.SortArrCharsForGradeAscending( UIPanelCharacterInfo._ViewType == UIPanelCharacterInfo.EType.PvPInfo ? 1 : 0);
			else
				iLogin.Inst.SortArrCharsForGrade( UIPanelCharacterInfo._ViewType == UIPanelCharacterInfo.EType.PvPInfo ? 1 : 0);

			StartCoroutine(ComplateCharacterSortting());
		}
	}

	/// <summary>
	/// Resets after a sale: leaves sell mode, returns to team-manage, rebuilds, restores buttons
	/// and re-sorts. Placeholders are first set from the total character count; the coroutine
	/// started by onRetrySort sets them again from active cells.
	/// </summary>
	public void RemoveSoldCharacter()
	{
		m_ObjSellButtonGroup.SetActive(false);
		m_isCharMultiSellEnabled = false;

		m_listSellSlot.Clear();

		// 팀관리 캐릭터로 상태 올림
		setPanelState(TeamManageTab.TeamManage);
		CreateTeamContents();
		
		int emptySlotCount = (iLogin.Inst.ArrChars.Count+1) %3;
		m_contentsSlotEmptyTeam1.SetActive( (emptySlotCount==1 || emptySlotCount==2) ? true : false );
		m_contentsSlotEmptyTeam2.SetActive( (emptySlotCount==1) ? true : false );

		GetUICharSellConfirmPopup().InitSellInfo();
		m_BtnCharSell.SetActive(true);

		bool isShowBuySlot = _ViewType == EType.Default && Define.Instance.MaxCharacterCount < 120;
		m_BtnBuySlot.SetActive(isShowBuySlot);

		onRetrySort();
	}

	/// <summary>
	/// Leaves sell mode without touching buttons, highlights or the scroll list.
	/// </summary>
	public void DisableSellMode()
	{
		m_isCharMultiSellEnabled = false;
		m_listSellSlot.Clear();
	}
	private void onClickGoShop( GameObject go )
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");

		m_listSellSlot.Clear();
	}
	
	private void onClickGoDic( GameObject go )
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
        m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		m_maingame.m_panelMain.CreatePanelDic();

		m_listSellSlot.Clear();
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	/// <summary>
	/// Ignored in test mode. The flag toggles after sorting, so the first click uses
	/// SortArrCharsForGrade and the next one the ascending variant.
	/// </summary>
	private void onClickSortCharacterWithGrade( GameObject go )
	{
		if( Define.Instance.isTestMode )
			return;
		
		m_sorttype = 1;
		SortCharacterTeamList( 0 );

		m_listSellSlot.Clear();

		m_isGradeSorted = !m_isGradeSorted;
	}
	
	/// <summary>
	/// Same pattern as the grade sort, using SortCharacterTeamList(1) and m_isLevelSorted.
	/// </summary>
	private void onClickSortCharacterWithLv( GameObject go )
	{
		if( Define.Instance.isTestMode )
			return;
		
		m_sorttype = 0;
		SortCharacterTeamList( 1 );

		m_listSellSlot.Clear();

		m_isLevelSorted = !m_isLevelSorted;
	}

	private void onClickLegendCharacter( GameObject go )
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
        m_maingame.playAudioClip("UI_MenuOpen.ogg", false);

		m_listSellSlot.Clear();
		
		m_maingame.m_panelMain.CreatePanelLegendCharacter();
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	/// <summary>
	/// Redraws the list and its placeholders without changing the order, then refreshes the count.
	/// </summary>
	public void onClickTabCharacterList( GameObject go )
	{
		StartCoroutine(ComplateCharacterSortting() );
		m_listSellSlot.Clear();
		
		set_countDisplay();
	}
	
	/// <summary>
	/// Sets the shop's static _TabValue to 1 before firing the activity trigger.
	/// </summary>
	private void onClickBuyCharacter( GameObject go )
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
        m_maingame.playAudioClip("UI_MenuOpen.ogg", false);

		m_listSellSlot.Clear();

		UIPanelShop._TabValue = 1;

		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	/// <summary>
	/// Asks for confirmation; ReponseMessageBox checks the BuyCSItem attribute before it sends the
	/// expansion request.
	/// </summary>
	private void onClickBuySlot( GameObject go )
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);

		m_listSellSlot.Clear();

		OpenMessageBox( Localization.instance.Get("AskBuySlot"), UIPanelMessageBox.MsgType.MB_OKCancel, (int)UIPanelMessageBox.iAttribute.BuyCSItem, this.gameObject );
	}

	/// <summary>
	/// Enters multi-sell mode. The flag must be set before CreateTeamContents, because
	/// CheckArrTeamContents uses it to narrow the list to sellable characters.
	/// </summary>
	private void onClickCharacterSell( GameObject go )
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);

		m_isCharMultiSellEnabled = true;

		m_BtnCharSell.gameObject.SetActive(false);
		m_ObjSellButtonGroup.gameObject.SetActive(true);

		m_BtnBuySlot.SetActive(false);
		m_BtnBuyCharacter.SetActive(false);

		CreateTeamContents();
		GetUICharSellConfirmPopup().InitSellInfo();

	}
	
	/// <summary>
	/// Checks each chosen slot against ArrChars. A character in a party, PvP battle team or
	/// InfinityPvE battle team stops the whole confirmation with a message and reinitialises the
	/// popup, even if earlier slots were already added. The activity trigger fires only when every
	/// slot passes; outside sell mode or with an empty list nothing happens.
	/// </summary>
	private void onClickCharacterSellConfirm( GameObject go )
	{
		if( m_isCharMultiSellEnabled && m_listSellSlot.Count > 0)
		{
            GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg", false);
			foreach(int i in m_listSellSlot )
			{
				int slot = i;

				// 파티원은 판매 할 수 없음
				if( iLogin.Inst.ArrChars.Find(x => x.Slot == slot).PartyIdx > 0 || iLogin.Inst.ArrChars.Find(x => x.Slot == slot).PvPBattleTeamIdx > 0 || iLogin.Inst.ArrChars.Find(x => x.Slot == slot).InfinityPvEBattleTeamIdx>0)
				{
					OpenMessageBox( Localization.instance.Get("NotCharSell"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
					GetUICharSellConfirmPopup().InitSellInfo();
					return;
				}
				
				GetUICharSellConfirmPopup().AddSellInfo(slot);
			}

			go.SendMessage("onAnimActivityTriggerEvent");
		}
	}

	/// <summary>
	/// In skill-up, the view is switched back to character cells and the sell button stays hidden.
	/// Elsewhere the list returns to team-manage, is rebuilt without the sell filter, and the buy
	/// buttons come back.
	/// </summary>
	public void onClickCharacterSellCancel( GameObject go )
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);

		m_ObjSellButtonGroup.SetActive(false);
		m_isCharMultiSellEnabled = false;

		m_listSellSlot.Clear();


		if( m_tabindex == TeamManageTab.SkillUP )
		{
			m_scrollViewTeam.RemoveAllObject();

			m_scrollViewTeam.m_customCell = null;
			m_scrollViewTeam.m_customCell = m_contentCharacter;

			m_isCreateTeamContents = false;

			SetSellBtnShow(false);
			SetCharacterMode();

			// SetCharacterMode showed the sell button, so it is hidden again for skill-up.
			m_BtnCharSell.SetActive(false);
		}
		else
		{
			setPanelState(TeamManageTab.TeamManage);
			CreateTeamContents();

			GetUICharSellConfirmPopup().InitSellInfo();

			m_BtnCharSell.SetActive(true);
			bool isShowBuySlot = _ViewType == EType.Default && Define.Instance.MaxCharacterCount < 120;
			m_BtnBuySlot.SetActive(isShowBuySlot);
			m_BtnBuyCharacter.SetActive(true);
		}
	}

	/// <summary>
	/// Toggles a skill stone's selection and tracks its m_Slot in m_listSellSlot. Outside sell mode
	/// the list is cleared first, so a new pick starts fresh; any non-empty list turns sell mode
	/// on, and removing the last entry does not turn it off.
	/// </summary>
	private void onClickSkillBookPortrait(GameObject go)
	{
		List<UICustomDragPanelContents> arrCell = m_scrollViewTeam.GetScrollCustomCellList();
		if (!m_isCharMultiSellEnabled)
			m_listSellSlot.Clear();

		if (arrCell == null)
			return;
        
		bool bSelected = go.GetComponentInChildren<UIPanelSkillStoneContent>().isSelected();

		go.GetComponentInChildren<UIPanelSkillStoneContent>().select(!bSelected);

		m_maingame.playAudioClip("UI_Button.ogg", false);

		if (bSelected)
		{
			m_listSellSlot.Remove(go.GetComponentInChildren<UIPanelSkillStoneContent>().m_Slot);
		}
		else
		{
			m_listSellSlot.Add(go.GetComponentInChildren<UIPanelSkillStoneContent>().m_Slot);
		}
		
		// 리스트에 하나라도 있는판매 활성화					
		if (m_listSellSlot.Count > 0)
		{
			m_isCharMultiSellEnabled = true;
		}
	}

	/// <summary>
	/// Main click handler for portrait cells. It records the character for the info panel and the
	/// cell for ReponseMessageBox, then routes the click. Sell mode, level-up, enchant and mix in
	/// state 1, and skill-up handle the click here and return; everything else falls through and
	/// opens character info.
	/// </summary>
	public void onClickCharacterPortrait( GameObject go )
	{
		if (Define.Instance.isTestMode)
		{
			return;
		}

		// VSTeam mode forces the PvP info view; the fall-through branch below leaves it untouched.
		if( _ViewType == EType.VSTeam ) {
			UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.PvPInfo;
		}

		if( UIPanelVSTeam._SelectMode > 0 ) {
			m_maingame.m_panelMain.GetPanelVSTeam().SetCancelSelectMode();
		}

		UICustomDragPanelContents c  = go.GetComponent<UICustomDragPanelContents>();
		UIPanelTeamCharacterListContent slot = c.GetComponentInChildren<UIPanelTeamCharacterListContent>();
		
		if( slot != null ) {

			m_maingame.playAudioClip("UI_Button.ogg", false);  
			
			// Stored before routing, so the info panel's character is set even when the click ends
			// up as a selection.
			UIPanelCharacterInfo._cinfo = slot.get_info();
			m_selectedPortrait			= go;
			
			if( m_isCharMultiSellEnabled ) {

				select_characterSell(go);
				return;
			}
			else if( m_tabindex == TeamManageTab.LevelUP ) {

				if( GetUIPanelCharacterLevelUp().GetState() == 1 ) {

					iCharacterInfo info = slot.get_info();

					// Grade 4 and up can be deselected but not newly picked for level-up.
					if( info.Grade >= 4 && slot.m_objSelected.activeSelf == false ) {
						OpenMessageBox( KeyTextReader.Instance.Get("WarningLvUpChar"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
            		}
					else
					{
						if (info.PartyIdx > 0)
						{
							OpenMessageBox(KeyTextReader.Instance.Get("JoinedTeamCharacter"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
						}
						else if (info.ArenaDefenceTeamIdx > 0)
						{
							OpenMessageBox(KeyTextReader.Instance.Get("JoinedArenaTeamCharacter"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
						}
						else
						{
							select_characterLvUP(go);
						}
					}
					return;
				}
			}
			else if(m_tabindex == TeamManageTab.Enchant) {
				
				if( GetUIPanelCharacterEnchant().GetState() == 1 ) {

					iCharacterInfo info = slot.get_info();

					if (info.PartyIdx > 0)
					{
						OpenMessageBox(KeyTextReader.Instance.Get("JoinedTeamCharacter"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
					}
					else if (info.ArenaDefenceTeamIdx > 0)
					{
						OpenMessageBox(KeyTextReader.Instance.Get("JoinedArenaTeamCharacter"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
					}
					else
					{
						select_characaterEnchant(go);
					}
					return;
				}
			}
			else if(m_tabindex == TeamManageTab.Mix) {

				// With mix slot1 empty, party members are refused before any state check.
				if( GetUIPanelCharacterMix().m_slot1.get_info().CharID == 0 ) {

					if( slot.get_info().PartyIdx > 0 ) {

						OpenMessageBox( Localization.instance.Get("NotCharMix"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
						return;
					}
				}

				if( GetUIPanelCharacterMix().GetState() == 1 ) {

					iCharacterInfo info = slot.get_info();

					if (info.PartyIdx > 0)
					{
						OpenMessageBox(KeyTextReader.Instance.Get("JoinedTeamCharacter"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
						return;
					}
					else if (info.ArenaDefenceTeamIdx > 0)
					{
						OpenMessageBox(KeyTextReader.Instance.Get("JoinedArenaTeamCharacter"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
						return;
					}

					select_characaterMix(go);
					return;
				}
			}
            else if (m_tabindex == TeamManageTab.SkillUP)
            {
				select_characterSkill(go);
				return;
            }

			// Fall-through: the view type comes from the tab and its side panel state, and state 0
			// selects the matching view. A tab or state outside these rules keeps Default.
			m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
			
			if( _ViewType != EType.VSTeam ) {
				UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.Default;
				
				if( m_tabindex == TeamManageTab.LevelUP && GetUIPanelCharacterLevelUp().GetState() == 0 ) {
					
					UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.LevelUpView;
				}
				else if ( m_tabindex == TeamManageTab.SkillUP && GetUIPanelCharacterSkill().GetState() == 0 ) {
					
					UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.SkillUpView;
				}
				else if( m_tabindex == TeamManageTab.Enchant && GetUIPanelCharacterEnchant().GetState() == 0 ) {
					
					UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.EnchantView;
				}
				else if( m_tabindex == TeamManageTab.Mix && GetUIPanelCharacterMix().GetState() == 0 ) {
					
					UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.MixView;
				}
				else if( m_tabindex == TeamManageTab.OverEnchant ) {
					
					UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.OverEnchant;
				}
			}
					
			slot.SendMessage("onAnimActivityTriggerEvent");
		}
	}
}
