/*
 * Lets the player arrange a five-position ranking-arena team and start a ranked match with it. The
 * static edit mode decides whether that is the offense team or the defence team. Entering the
 * panel copies the chosen team from iLogin into the m_saveChars working copy, and Update redraws
 * the slots and the character list on the next frame. While UIPanelVSTeam._SelectMode is nonzero,
 * UIPanelCharacterInfo._cinfo holds a picked character, and tapping a position places, swaps or
 * removes members in both the working copy and iLogin. SetOriginDefenceTeamIndex must snapshot the
 * team before editing, because Close restores that snapshot and Save compares against it. Saving
 * the defence team and starting a match are server requests, and their callbacks update the shared
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MuhanDefine;

public class UIPanelRankTeam : UIPopupPanel 
{
	public enum EDITMODE
	{
		Offense,
		Defence
	}
	/// <summary>
	/// Shared across instances and set by SetOriginDefenceTeamIndex. It decides whether GetMember,
	/// EnterPanel, the sort calls and the editing code use iLogin's offense arrays or its defence
	/// arrays.
	/// </summary>
	public static EDITMODE _EditMode = EDITMODE.Offense;

	public enum TEAM
	{
		TopRow,
		MidLtRow,
		MidMidRow,
		MidRtRow,
		BottomRow
	}

	GameMain m_maingame = null;
	MuhanDefine.iCharacterInfo m_selectCharacter = new MuhanDefine.iCharacterInfo();
	List<MuhanDefine.iCharacterInfo> m_arrChars = new List<MuhanDefine.iCharacterInfo>();

	int m_3dcharacterCount = 0;

	public UIPanelTeamCharacterListContent[] m_joinedChar;
	public UICharacterInfo m_selectChar;
	public GameObject[] m_objCharEmpty;
	public GameObject m_objInfoEmpty;
	public UILabel m_strEmpty;
	public GameObject m_objInfo;
	public UILabel m_strTeamPower;
	public GameObject m_charParent;

	public GameObject[] m_joinArrow;

	public UIViewport m_vportCamera;
	public UISkillSlot[] m_skillInfo;

	public GameObject m_BtnClose;
	public GameObject m_BtnSaveTeamRankingArena;
	public GameObject m_BtnStartRankingArena;
	public UICustomScrollView m_scrollViewTeam;
	public GameObject m_BtnSortLv;
	public GameObject m_BtnSortGrade;
	public GameObject m_BtnBuyCharacter;
	public UILabel m_strMemberCount;

	int m_sorttype = 0;
	bool m_isCreateTeamContents = false;
	bool m_isFirstCreate = false;

	/// <summary>
	/// Working copy of the five team positions being edited; entry i is the character whose team
	/// index is i+1. EnterPanel fills it and SetArenaTeamCharacter pushes it into iLogin.
	/// </summary>
	MuhanDefine.iCharacterInfo[] m_saveChars = new MuhanDefine.iCharacterInfo[5];

	/// <summary>
	/// Opponent for the next match. Its Pid goes into the start request and its NickName is shown
	/// once the match is confirmed, so it must be set before the start button is pressed.
	/// </summary>
	public static MuhanDefine.iRankingArenaRankerInfo _Opponent = new MuhanDefine.iRankingArenaRankerInfo();
	/// <summary>
	/// Slot numbers of the team as it was when SetOriginDefenceTeamIndex ran, with -1 for an empty
	/// position. It is used for both modes despite the name; Close restores it and Save compares
	/// against it.
	/// </summary>
	static int[] _arrPrevDefenceTeam = { -1, -1, -1, -1, -1 };
	UIPanelVSSearch m_panelSearch;
	/// <summary>
	/// m_startSearching stays true from the start request until the match scene loads or the search
	/// fails. m_receiveMatch becomes true only when the start callback succeeds, and Update acts on
	/// both.
	/// </summary>
	bool m_receiveMatch = false;
	bool m_startSearching = false;

	/// <summary>
	/// Wires every button. The five filled slots share one handler and the five empty slots
	/// another, and each handler finds its position by comparing the clicked GameObject. The
	/// panel's own object gets the cancel handler, which can only be hit while SetEntered leaves
	/// its collider enabled.
	/// </summary>
	void Awake()
	{
		OnAwake();

		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnStartRankingArena, onClickStartRankingArena);
		Define.Instance.AddClickEventListener(m_BtnSaveTeamRankingArena, onClickSaveArenaDefenceTeam);
		Define.Instance.AddClickEventListener(gameObject, onClickCancelSelectMode);  //취소화면.
		Define.Instance.AddClickEventListener(m_BtnSortLv, onClickSortCharacterWithLv);
		Define.Instance.AddClickEventListener(m_BtnSortGrade, onClickSortCharacterWithGrade);
		Define.Instance.AddClickEventListener(m_BtnBuyCharacter, onClickBuyCharacter);

		Define.Instance.AddClickEventListener(m_joinedChar[0].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_joinedChar[1].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_joinedChar[2].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_joinedChar[3].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_joinedChar[4].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_objCharEmpty[0], onClickEmptyJoinSlot);
		Define.Instance.AddClickEventListener(m_objCharEmpty[1], onClickEmptyJoinSlot);
		Define.Instance.AddClickEventListener(m_objCharEmpty[2], onClickEmptyJoinSlot);
		Define.Instance.AddClickEventListener(m_objCharEmpty[3], onClickEmptyJoinSlot);
		Define.Instance.AddClickEventListener(m_objCharEmpty[4], onClickEmptyJoinSlot);

		// The scroll view pulls cell contents through these callbacks; only cellForRowAtIndexPath
		// does any work.
		m_scrollViewTeam.getProfileImage += getProfileImageURL;
		m_scrollViewTeam.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollViewTeam.removeCellContents += remove_contents;
		m_scrollViewTeam.requestNextInformation += requestNextInformation;
		m_scrollViewTeam.requestPrevInformation += requestPrevInformation;
	}

	void OnEnable()
	{
		// The 3D viewport renders through GameMain's 2D UI camera.
		m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;

		// Only one action button shows: Save in defence mode, Start in offense mode.
		m_BtnSaveTeamRankingArena.SetActive(_EditMode == EDITMODE.Defence);
		m_BtnStartRankingArena.SetActive(_EditMode == EDITMODE.Offense);

		// Checks iLogin's stored defence team rather than the working copy, so Save starts enabled
		// only if that team already has all five members.
		CheckEnableSaveDefenceTeamButton(iLogin.Inst.ArrArenaDefenceChars);
	}

	void OnDisable()
	{
		// Leaving the panel drops any pending pick so it cannot carry into the next visit.
		UIPanelVSTeam._SelectMode = 0;
    }

    void CheckEnableSaveDefenceTeamButton(iCharacterInfo[] ib)
    {
        // Turns the button off when any of the five entries is empty (CharID 0); for example, four
        // members and one empty position keep Save disabled.
        bool isDisable = ib[0].CharID == 0 || ib[1].CharID == 0 || ib[2].CharID == 0 || ib[3].CharID == 0 || ib[4].CharID == 0;

        Define.Instance.SetButtonEnable(m_BtnSaveTeamRankingArena, !isDisable);
    }

    void Update()
    {
        // EnterPanel only raises m_isEntered, so the actual redraw runs here on the following
        // frame.
        if (m_isEntered)
        {
            m_isEntered = false;
            SetEntered();
        }

        // setCurrentJoinCharacterInfo sets this counter to 5, so the 3D model loads on the fifth
        // Update after the last selection (5→4→3→2→1→0). Choosing another slot before then
        // restarts the countdown, so only the final choice is loaded.
        if (m_3dcharacterCount > 0)
        {
            if (--m_3dcharacterCount == 0)
            {
                StartCoroutine(setCharacter3D(m_selectChar.get_info()));
            }
        }

        // While searching, the 3D character is hidden whenever the search panel is visible and
        // shown again when it is not.
        if (m_startSearching)
        {
            if (m_panelSearch.gameObject.activeSelf)
            {
                if (m_charParent.activeSelf)
                {
                    m_charParent.SetActive(false);
                }
            }
            else if (m_charParent.activeSelf == false)
            {
                m_charParent.SetActive(true);
            }

            // Once the match is confirmed and the search panel's activity object is gone, both
            // flags reset and the in-game scene loads. Until then, while the panel is visible, the
            // opponent's nickname and first defender are passed to it each frame and its animation
            // is switched on.
            if (!m_panelSearch.GetActivityObject() && m_receiveMatch)
            {
                m_startSearching = false;
                m_receiveMatch = false;

                m_maingame.LoadIngameScene(false);
            }
            else if (m_panelSearch.gameObject.activeSelf && m_receiveMatch)
            {
                m_panelSearch.SetEnemyInfo(iPvPBattleTeamInfo.NickName, iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0]);

                if (m_panelSearch.animation.enabled == false)
                {
                    m_panelSearch.animation.enabled = true;
                }
            }
        }
    }

	/// <summary>
	/// Reads the given position from iLogin's team array for the current mode, not from
	/// m_saveChars.
	/// </summary>
	MuhanDefine.iCharacterInfo GetMember(int index)
	{
		return (_EditMode == EDITMODE.Offense) ? MuhanDefine.iLogin.Inst.ArrArenaOffenseChars[index] : MuhanDefine.iLogin.Inst.ArrArenaDefenceChars[index];
	}

	void SetEntered()
	{
		if (Define.Instance.isTestMode)
		{
			return;
		}

		// The full-panel collider catches taps only in select mode, where a tap on the background
		// cancels the pick.
		collider.enabled = UIPanelVSTeam._SelectMode > 0;

		// Clearing the selected ID lets the code below tell whether any slot got selected.
		m_selectCharacter.CharID = 0;
		int power = 0;
		// Each position shows either its character card or the empty placeholder. Only filled
		// positions add to the team power.
		for (int i = 0; i < 5; i++)
		{
			m_joinArrow[i].SetActive(UIPanelVSTeam._SelectMode > 0);
			m_objCharEmpty[i].SetActive(m_saveChars[i].CharID == 0);
			m_joinedChar[i].gameObject.SetActive(m_saveChars[i].CharID > 0);
			if (m_saveChars[i].CharID > 0)
			{
				m_joinedChar[i].set_charinfo(m_saveChars[i], 2);
				power += m_saveChars[i].GetPower();
			}
		}
		// The format "#,###" groups thousands, so 12345 prints as "12,345"; a total of 0 prints as
		// an empty string.
		m_strTeamPower.text = power.ToString("#,###");
		InitSelectedJoinObj();

		// Selects the lowest filled position for the info panel and 3D preview; for example, with
		// positions 1 and 2 empty and 3 filled, index 2 is selected.
		bool isSetted = false;
		for (int i = 0; i < 5; i++)
		{
			if (m_saveChars[i].CharID > 0)
			{
				setCurrentJoinCharacterInfo(i);
				isSetted = true;
				break;
			}
		}

		// With no member to show, any animated model still under the viewport parent is moved
		// under GameMain so it leaves the preview.
		if (!isSetted)
		{
			Animator anim = m_charParent.GetComponentInChildren<Animator>();
			if (anim != null)
			{
				anim.transform.parent = m_maingame.transform;
			}
		}

		// The info panel and its empty placeholder are mutually exclusive, keyed on whether a
		// member was selected above.
		m_objInfoEmpty.SetActive(m_selectCharacter.CharID == 0);
		m_objInfo.SetActive(!m_objInfoEmpty.activeSelf);
		if (m_selectCharacter.CharID == 0)
		{
			m_selectChar.setEmpty();
		}

		// Re-applies the last chosen sort so the list cells reflect the edited team.
		onRetrySort();
	}

	void InitSelectedJoinObj()
	{
		for (int i = 0; i < 5; i++)
		{
			m_joinedChar[i].m_objSelected.SetActive(false);
		}
	}

	/// <summary>
	/// Records the mode and snapshots the current team's slot numbers, for offense as well as
	/// defence. Run it before editing so Close can restore the team and Save can detect changes.
	/// </summary>
	public static void SetOriginDefenceTeamIndex(EDITMODE mode)
	{
		_EditMode = mode;
		for (int i = 0; i < 5; i++)
		{
			if (_EditMode == EDITMODE.Defence)
			{
				var v = iLogin.Inst.ArrArenaDefenceChars[i];
				_arrPrevDefenceTeam[i] = (v.CharID > 0) ? v.Slot : -1;
			}
			else
			{
				var v = iLogin.Inst.ArrArenaOffenseChars[i];
				_arrPrevDefenceTeam[i] = (v.CharID > 0) ? v.Slot : -1;
			}
		}
	}

	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
		m_isEntered = true;

		// Reads the offense positions saved in PlayerPrefs, which default to five -1s. A saved
		// slot is restored into position i only if the character exists (Slot >= 0) and is still
		// marked on the offense team; otherwise iLogin's entry is kept.
		int[] arrOffSaveSlot = PlayerPrefsX.GetIntArray("ArenaOffenseCharacters", -1, 5);
		for (int i = 0; i < 5; i++)
		{
			if (arrOffSaveSlot[i] > -1)
			{
				MuhanDefine.iCharacterInfo ic = iLogin.Inst.get_character_slot(arrOffSaveSlot[i]);
				if (ic.Slot >= 0 && ic.ArenaOffenseTeamIdx > 0)
				{
					iLogin.Inst.ArrArenaOffenseChars[i] = ic;
				}
			}
		}

		// Working copy for this visit; later edits go here first.
		for (int i = 0; i < 5; i++)
		{
			m_saveChars[i] =(_EditMode == EDITMODE.Offense) ? iLogin.Inst.ArrArenaOffenseChars[i] : iLogin.Inst.ArrArenaDefenceChars[i];
		}
		SetViewportCameraToGameMain();
    }

	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}

	/// <summary>
	/// Builds the character list only on the first finished appearance. Later visits reuse it and
	/// only re-sort from SetEntered.
	/// </summary>
	public override void DidEndedAppearAnim()
	{
		if (m_isCreateTeamContents == false)
		{
			StartNetworkLoading();
			m_isCreateTeamContents = true;
			StartCoroutine(CreateTeamContentsAsync());
        }
    }

	public override void ReponseMessageBox(int clickType)
	{
		if (clickType == UIPanelMessageBox.YES)
		{
		}
	}

	/// <summary>
	/// Loads the character model under the viewport parent on the GUI3DViewport layer, then applies
	/// its animation to the Animator found there.
	/// </summary>
	IEnumerator setCharacter3D(MuhanDefine.iCharacterInfo ib)
	{
		m_maingame.load_character(ib, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, true);
		Animator ani = m_charParent.GetComponentInChildren<Animator>();
		m_maingame.apply_characterAnim(ani, false);
		yield return null;
	}

	/// <summary>
	/// Returns false and leaves SelectCharacter untouched when iLogin's team entry at index is
	/// empty; otherwise it replaces SelectCharacter with that entry.
	/// </summary>
	bool GetSelectCharacter(int index, ref MuhanDefine.iCharacterInfo SelectCharacter)
	{
		if (GetMember(index).CharID == 0)
		{
			return false;
		}
		SelectCharacter = GetMember(index);
		return true;
	}

	/// <summary>
	/// Needs both the working copy and iLogin's team entry at index to be filled. It then shows the
	/// skills, highlights only that slot, fills the info card and starts the 3D load countdown.
	/// </summary>
	void setCurrentJoinCharacterInfo(int index)
	{
		if (m_saveChars[index].CharID == 0)
			return;
		m_selectCharacter = m_saveChars[index];
		if (!GetSelectCharacter(index, ref m_selectCharacter))
			return;

		MuhanDefine.iCharacterInfo ib = m_selectCharacter;
		GameMain.SetCharacterSkillSlot(ib, m_skillInfo);
		for (int i = 0; i < 5; i++)
		{
			m_joinedChar[i].m_objSelected.SetActive(i == index);
        }
        m_selectChar.set_charinfo(ib);
        m_3dcharacterCount = 5;
    }

    //게임시작 준비되었거나 아레나 도전/방어 설정완료
	public void SetCancelSelectMode()
	{
		onClickCancelSelectMode(gameObject);
	}

	/// <summary>
	/// Rebuilds m_arrChars as a copy of iLogin.Inst.ArrChars in its current sorted order; cell
	/// indexes refer to this list.
	/// </summary>
	void CheckArrTeamContents()
	{
		m_arrChars.Clear();
		for (int i = 0; i < iLogin.Inst.ArrChars.Count; i++)
		{
			if (i >= iLogin.Inst.ArrChars.Count)
				continue;
			m_arrChars.Add(iLogin.Inst.ArrChars[i]);
		}
	}

	/// <summary>
	/// Re-initialises the scroll view with the current count. A portrait handler is attached only
	/// to cells that have none, so a reused cell never fires it twice.
	/// </summary>
	void CreateTeamContents()
	{
		CheckArrTeamContents();
		m_scrollViewTeam.initialize(m_arrChars.Count, true);
		m_scrollViewTeam.set_isRemoveAllWhenDisable(false);
		m_scrollViewTeam.SetShowMargin(120);

        //아래는 새로운 캐릭터 추가되었을때는 scroll에 항목이 더 있기 때문에 다시 여기서 셋팅해준다.
        var cells = m_scrollViewTeam.GetScrollCustomCellList();
        foreach (var cell in cells)
        {
            if (UIEventListener.Get(cell.gameObject).onClick == null)
            {
                UIEventListener.Get(cell.gameObject).onClick += onClickCharacterPortrait;
            }
        }
    }

	/// <summary>
	/// First build: sorts by level for the current mode, fills the list, attaches handlers the same
	/// way as CreateTeamContents, and hides the loading indicator before yielding one frame.
	/// </summary>
	IEnumerator CreateTeamContentsAsync()
	{
        iLogin.Inst.SortArrCharsForLv(_EditMode == EDITMODE.Offense ? 2 : 4);

		CheckArrTeamContents();
		m_scrollViewTeam.initialize(m_arrChars.Count, false);
		m_scrollViewTeam.set_isRemoveAllWhenDisable(false);
		m_scrollViewTeam.SetShowMargin(120);

        //아래는 새로운 캐릭터 추가되었을때는 scroll에 항목이 더 있기 때문에 다시 여기서 셋팅해준다.
        List<UICustomDragPanelContents> cells = m_scrollViewTeam.GetScrollCustomCellList();
        foreach (var cell in cells)
        {
            if (UIEventListener.Get(cell.gameObject).onClick == null)
            {
                UIEventListener.Get(cell.gameObject).onClick += onClickCharacterPortrait;
            }
        }

        StopNetworkLoading();

        yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// An m_sorttype of 0 means sort by level and 1 means sort by grade.
	/// </summary>
	public void onRetrySort()
	{
		if (m_sorttype == 0)
		{
			onClickSortCharacterWithLv(m_BtnSortLv);
		}
		else
		{
			onClickSortCharacterWithGrade(m_BtnSortGrade);
		}

		set_countDisplay();
	}

	/// <summary>
	/// Refreshes, with fresh data from iLogin, only the first active cell showing the given slot. A
	/// character scrolled out of view is left alone.
	/// </summary>
	public void updateSlotCharacter(int slot)
	{
		var cells = m_scrollViewTeam.GetScrollCustomCellList();
		if (cells == null)
		{
			return;
		}

		int charType = 2;
		foreach (var v in cells)
		{
			if (v.gameObject.activeSelf)
			{
				UIPanelTeamCharacterListContent chars = v.gameObject.GetComponentInChildren<UIPanelTeamCharacterListContent>();
				if (chars != null)
				{
					if (chars.get_info().Slot == slot)
					{
						MuhanDefine.iCharacterInfo chscinfo = iLogin.Inst.get_character_slot(slot);
						chars.set_charinfo(chscinfo, charType);
						break;
					}
				}
			}
		}
	}

	bool IsBattleTeamIdx(ref MuhanDefine.iCharacterInfo ib)
	{
		return (_EditMode == EDITMODE.Offense) ? ib.ArenaOffenseTeamIdx > 0 : ib.ArenaDefenceTeamIdx > 0;
	}

	/// <summary>
	/// Counts characters that are not in a party (PartyIdx &gt; 0), not at the given slot and, when
	/// usePartyMember is true, not on the current mode's team. Each character subtracts at most
	/// once: for example, 10 characters with 2 in parties, 3 on the team and 1 at the slot leaves
	/// 4.
	/// </summary>
	int GetCharCount(int slot, bool usePartyMember = true)
	{
		int Count = iLogin.Inst.ArrChars.Count;
		for (int i = 0; i < iLogin.Inst.ArrChars.Count; i++)
		{
			MuhanDefine.iCharacterInfo ic = iLogin.Inst.ArrChars[i];
			if (ic.PartyIdx > 0 || (usePartyMember && IsBattleTeamIdx(ref ic)) || ic.Slot == slot)
			{
				Count--;
			}

		}
		return Count;
	}

	void set_countDisplay()
	{
		int characterCount = iLogin.Inst.ArrChars.Count;
		// Shows the owned count over the limit, for example "23/50".
		m_strMemberCount.text = characterCount + "/" + Define.Instance.MaxCharacterCount;
	}

	/// <summary>
	/// The first call only marks the list as created, because DidEndedAppearAnim builds it. Every
	/// later call rebuilds the list so the cells follow the new sort order.
	/// </summary>
	IEnumerator ComplateCharacterSortting()
	{
		StartNetworkLoading();
		if (m_isFirstCreate && m_scrollViewTeam.GetScrollCustomCellList() != null)
		{
			CreateTeamContents();
		}
		m_isFirstCreate = true;

		int charCount = 0;
		List<UICustomDragPanelContents> arrCell = m_scrollViewTeam.GetScrollCustomCellList();
		if (arrCell != null)
		{
			foreach (var v in arrCell)
			{
				if (v.gameObject.activeSelf)
				{
					charCount++;
				}
			}
		}
		StopNetworkLoading();

		yield return new WaitForEndOfFrame();
    }

	/// <summary>
	/// Fills one visible cell from m_arrChars, passing set_charinfo 2 in offense mode and 3 in
	/// defence mode. Indexes past the end of the list and cells without content are skipped.
	/// </summary>
	void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if (content.m_cell == null)
		{
			return;
		}

		int charType = 2;
		if (_EditMode == EDITMODE.Defence)
		{
			charType = 3;
		}
		if (indexPath < m_arrChars.Count)
		{
			UIPanelTeamCharacterListContent chars = (UIPanelTeamCharacterListContent)content.m_cell;
			if (chars != null)
			{
				chars.set_charinfo(m_arrChars[indexPath], charType);
			}
		}
	}

	string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		return string.Empty;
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
	/// Places the pending pick (UIPanelCharacterInfo._cinfo) at position index and gives it team
	/// index index+1. If the pick was already on the team at position p, the previous occupant of
	/// index moves to p, so moving the member at position 2 to position 4 sends position 4's member
	/// to position 2. If the pick was not on the team, any previous occupant gets team index 0, is
	/// written back to iLogin and leaves the team.
	/// </summary>
	void SetArenaTeamCharacter(int index, bool isEmptySlot)
	{
		m_maingame.playAudioClip("UI_Select.ogg", false);

        if (_EditMode == EDITMODE.Offense)
        {
            var v = m_saveChars[index];
            m_saveChars[index] = UIPanelCharacterInfo._cinfo;
            m_saveChars[index].ArenaOffenseTeamIdx = index + 1;
            if (UIPanelCharacterInfo._cinfo.ArenaOffenseTeamIdx > 0)
            {
                v.ArenaOffenseTeamIdx = UIPanelCharacterInfo._cinfo.ArenaOffenseTeamIdx;
                m_saveChars[UIPanelCharacterInfo._cinfo.ArenaOffenseTeamIdx - 1] = v;
            }
            else if (v.CharID > 0)
            {
                v.ArenaOffenseTeamIdx = 0; // 내려놓기
                iLogin.Inst.change_joincharacter_value(v.Slot, v);
                iLogin.Inst.change_character_value(v.Slot, v);
            }
        }
        else
        {
            var v = m_saveChars[index];
            m_saveChars[index] = UIPanelCharacterInfo._cinfo;
            m_saveChars[index].ArenaDefenceTeamIdx = index + 1;
            if (UIPanelCharacterInfo._cinfo.ArenaDefenceTeamIdx > 0)
            {
                 v.ArenaDefenceTeamIdx = UIPanelCharacterInfo._cinfo.ArenaDefenceTeamIdx;
                m_saveChars[UIPanelCharacterInfo._cinfo.ArenaDefenceTeamIdx - 1] = v;
            }
            else if (v.CharID > 0)
            {
                v.ArenaDefenceTeamIdx = 0; // 내려놓기
                iLogin.Inst.change_joincharacter_value(v.Slot, v);
                iLogin.Inst.change_character_value(v.Slot, v);
            }

            // Saving the defence team becomes possible only once all five positions are filled.
            CheckEnableSaveDefenceTeamButton(m_saveChars);
        }
		
		//팀캐릭터의 slot비우지 않게 하기 위해 먼저 장착된 캐릭터 index로 slot을 갱신해준다.
		for (int i = 0; i < 5; i++)
		{
			if (m_saveChars[i].CharID > 0)
			{
				iLogin.Inst.change_joincharacter_value(m_saveChars[i].Slot, m_saveChars[i]);
				iLogin.Inst.change_character_value(m_saveChars[i].Slot, m_saveChars[i]);
			}
		}

		// Replaces iLogin's team for the mode with the whole working copy. The placed character is
		// then written again, so its new team index is the last value stored.
		if (_EditMode == EDITMODE.Offense)
		{
			for (int i = 0; i < 5; i++)
			{
				iLogin.Inst.ArrArenaOffenseChars[i] = m_saveChars[i];
			}
		}
		else
		{
			for (int i = 0; i < 5; i++)
			{
				iLogin.Inst.ArrArenaDefenceChars[i] = m_saveChars[i];
            }
		}
		iLogin.Inst.change_joincharacter_value(m_saveChars[index].Slot, m_saveChars[index]);
		iLogin.Inst.change_character_value(m_saveChars[index].Slot, m_saveChars[index]);

		// Ends select mode. Only the offense team goes to SaveArenaOffenseRegister here; the
		// defence team is sent to the server by the Save button.
		UIPanelVSTeam._SelectMode = 0;
		if (_EditMode == EDITMODE.Offense)
		{
			Define.Instance.SaveArenaOffenseRegister(m_saveChars);
		}

		// SetEntered redraws the slots, and onRetrySort re-sorts the list around the new team.
		SetEntered();
		onRetrySort();
	}

	/// <summary>
	/// True when the slot was part of the team snapshot.
	/// </summary>
	bool isContainPrevTeam(int slot)
	{
		for (int i = 0; i < 5; i++)
		{
			if (_arrPrevDefenceTeam[i] == slot)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Discards this visit's edits. It refills iLogin's team for the mode from the snapshot,
	/// restamping each member's team index from its position, and blanks positions that were empty.
	/// </summary>
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		onClickCancelSelectMode(gameObject);
		UIPanelRank._NotUpdateLoad = true;
		UIPanelRank._NotUpdateMatch = true;
		for (int i = 0; i < 5; i++)
		{
			if (_arrPrevDefenceTeam[i] > -1)
			{
				MuhanDefine.iCharacterInfo ibif = iLogin.Inst.get_character_slot(_arrPrevDefenceTeam[i]);
				if (_EditMode == EDITMODE.Offense)
				{
					ibif.ArenaOffenseTeamIdx = i + 1;
					iLogin.Inst.ArrArenaOffenseChars[i] = ibif;
				}
				else
				{
                    ibif.ArenaDefenceTeamIdx = i + 1;
                    iLogin.Inst.ArrArenaDefenceChars[i] = ibif;
				}
			}
			else
			{
				if (_EditMode == EDITMODE.Offense)
				{
					iLogin.Inst.ArrArenaOffenseChars[i].CharID = 0;
				}
				else
				{
					iLogin.Inst.ArrArenaDefenceChars[i].CharID = 0;
				}
			}
		}

		// Writes every restored entry back to the character records, empty entries included.
		for (int i = 0; i < 5; i++)
		{
			MuhanDefine.iCharacterInfo ic = (_EditMode == EDITMODE.Offense) ? iLogin.Inst.ArrArenaOffenseChars[i] : iLogin.Inst.ArrArenaDefenceChars[i];
			iLogin.Inst.change_character_value(ic.Slot, ic);
			iLogin.Inst.change_joincharacter_value(ic.Slot, ic);
		}
		// Clears the team index of any character added during this visit, meaning its team index
		// is set but its slot is not in the snapshot. For example, if the snapshot held slots 3,
		// 5, 7, 8 and 9 and slot 12 was placed, slot 12 is cleared.
		for (int i = 0; i < 5; i++)
		{
			int idx = ((_EditMode == EDITMODE.Offense) ? m_saveChars[i].ArenaOffenseTeamIdx : m_saveChars[i].ArenaDefenceTeamIdx);
			if (idx > 0 && !isContainPrevTeam(m_saveChars[i].Slot))
			{
				if (_EditMode == EDITMODE.Offense)
				{
					m_saveChars[i].ArenaOffenseTeamIdx = 0;
				}
				else
				{
					m_saveChars[i].ArenaDefenceTeamIdx = 0;
				}
				iLogin.Inst.change_character_value(m_saveChars[i].Slot, m_saveChars[i]);
			}
		}

		// Fires the trigger on the clicked object; onClickSaveArenaDefenceTeam passes m_BtnClose
		// here.
		go.SendMessage("onAnimActivityTriggerEvent");
    }

    /// <summary>
    /// In select mode, tapping the position where the pick already sits only cancels, and any other
    /// position places the pick there. Outside select mode, tapping the member already selected
    /// opens its detail view, and tapping another member selects it for preview.
    /// </summary>
    void onClickJoinCharacter(GameObject go)
    {
		for (int i = 0; i < 5; i++)
		{
			if (m_joinedChar[i].gameObject == go)
			{
				m_maingame.playAudioClip("UI_Select.ogg", false);
				if (UIPanelVSTeam._SelectMode > 0)
				{
					if (_EditMode == EDITMODE.Offense)
					{
						if (UIPanelCharacterInfo._cinfo.ArenaOffenseTeamIdx == i + 1)
						{
							// 이미 해당 슬롯에 해당 캐릭터가 있으면 선택모드 해제
							onClickCancelSelectMode(gameObject);
							return;
						}
					}
					else
					{
						if (UIPanelCharacterInfo._cinfo.ArenaDefenceTeamIdx == i + 1)
						{
							// 이미 해당 슬롯에 해당 캐릭터가 있으면 선택모드 해제
							onClickCancelSelectMode(gameObject);
							return;
						}
					}
					SetArenaTeamCharacter(i, false);
				}
				else
				{
					if (IsEqualSlot(m_selectCharacter.Slot, i))
					{
						UIPanelCharacterInfo._ViewType = (_EditMode == EDITMODE.Defence) ? UIPanelCharacterInfo.EType.NewPvPInfoDefence : UIPanelCharacterInfo.EType.NewPvPInfoOffense;
						UIPanelCharacterInfo._cinfo = m_selectCharacter;
						go.SendMessage("onAnimActivityTriggerEvent");
					}
					else
					{
						setCurrentJoinCharacterInfo(i);
					}
				}
				break;
			}
		}
    }

	/// <summary>
	/// True when the working-copy entry at nIndex has the slot nSlot.
	/// </summary>
	bool IsEqualSlot(int nSlot, int nIndex)
	{
		if (nSlot == m_saveChars[nIndex].Slot)
			return true;
		return false;
	}

    /// <summary>
    /// Empty positions accept only a pending pick; outside select mode, taps on them are ignored.
    /// </summary>
    void onClickEmptyJoinSlot(GameObject go)  //go는 objCharEmpty오브젝트
    {
		if (UIPanelVSTeam._SelectMode > 0)
		{
			m_maingame.playAudioClip("UI_Select.ogg", false);
			for (int i = 0; i < 5; i++)
			{
				if (go == m_objCharEmpty[i])
				{
					SetArenaTeamCharacter(i, true);
					break;
				}
			}
		}
    }

    /// <summary>
    /// Undoes select mode: the background stops catching taps, the pick flag clears and the arrows
    /// hide. The pending _cinfo is left unchanged.
    /// </summary>
    void onClickCancelSelectMode(GameObject go)
    {
        UIPanelRank._NotUpdateLoad = true;

        collider.enabled = false;
        UIPanelVSTeam._SelectMode = 0;
        for (int i = 0; i < 5; i++)
        {
            m_joinArrow[i].SetActive(false);
        }
    }


    /// <summary>
    /// Saving needs all five positions filled. If every slot matches the snapshot in order, nothing
    /// is sent and the panel closes as if Close were pressed. Otherwise the callback is registered
    /// first and the five slots go to the server in position order.
    /// </summary>
    void onClickSaveArenaDefenceTeam(GameObject go)  //저장하기 
    {
		for (int i = 0; i < 5; i++)
		{
			if (m_saveChars[i].CharID == 0)
			{
				return;
			}
		}

        UIPanelRank._NotUpdateLoad = true;
        UIPanelRank._NotUpdateMatch = true;

		bool isChanged = false;
		for (int i = 0; i < 5; i++)
		{
			if (m_saveChars[i].Slot != _arrPrevDefenceTeam[i])
			{
				isChanged = true;
				break;
			}
		}
		if (!isChanged)
		{
			onClickClose(m_BtnClose);
			return;
		}

		StartNetworkLoading();

		WebCommunityClient.Instance.EventDelegate.OnUpdateRankingArenaDefenceTeamInfo = UpdateRankingArenaDefenceTeamInfoCallback;
        SytaLin.CUpdateRankingArenaDefenceTeamInfoRequest request = new SytaLin.CUpdateRankingArenaDefenceTeamInfoRequest();
		for (int i = 0; i < 5; i++)
		{
			request.listDefenceTeamInfo.Add((short)m_saveChars[i].Slot);
		}
		WebCommunityClient.Instance.Command.UpdateRankingArenaDefenceTeamInfo(request);
    }

	/// <summary>
	/// Requires full offense and defence teams in iLogin and no remaining cooldown before showing
	/// the search panel. The request carries the opponent's Pid and the offense slots from the
	/// working copy in position order, and Update then tracks the search.
	/// </summary>
	void onClickStartRankingArena(GameObject go)   //게임시작
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);

		// 출전캐릭터, 방어캐릭터 5명 모두 설정 확인
		for( int i=0 ; i<5; ++i )
		{
			if( iLogin.Inst.ArrArenaOffenseChars[i].CharID == 0 || iLogin.Inst.ArrArenaDefenceChars[i].CharID == 0 )
			{
				OpenMessageBox(KeyTextReader.Instance.Get("WarningNewPvPMsg1"));
				return;
			}
		}

		// 도전 쿨타임 확인
		if( iLogin.Inst.RemainCoolTimeForRankingArena > 0 )
		{
			// 도전 쿨타임 알림 메시지
			OpenMessageBox(KeyTextReader.Instance.Get("There is cooldown."));
			return;
		}

		m_maingame.m_panelMain.CreatePanelVSSearch();
		m_panelSearch = m_maingame.m_panelMain.GetPanelVSSearch();
		m_panelSearch.gameObject.SetActive(true);
		m_panelSearch.SetActivityObjectType(true);

		m_panelSearch.SetUserInfo(iLogin.Inst.nickname, iLogin.Inst.ArrArenaOffenseChars[0], iLogin.Inst.UserLevel);
		m_startSearching = true;

		// 실제 게임 시작
		StartGameInfo.GameType = SytaLin.EGAME_TYPE.eGameType_RankingArena;

		WebCommunityClient.Instance.EventDelegate.OnStartGameForRankingArena = StartGameForRankingArenaCallback;
		SytaLin.CStartGameForRankingArenaRequest request = new SytaLin.CStartGameForRankingArenaRequest();
		request.i64OpponentPID = _Opponent.Pid;
		for( int i=0; i<5; ++i )
		{
			request.listOffenseTeamInfo.Add((short)m_saveChars[i].Slot);
		}
		WebCommunityClient.Instance.Command.StartGameForRankingArena(request);
	}

	/// <summary>
	/// Sorts iLogin's character list by grade with an argument that depends on the mode, then
	/// rebuilds the list; it does nothing in test mode.
	/// </summary>
	void onClickSortCharacterWithGrade(GameObject go)
	{
		if (Define.Instance.isTestMode)
		{
			return;
		}

		m_sorttype = 1;
		iLogin.Inst.SortArrCharsForGrade(_EditMode == EDITMODE.Offense ? 2 : 4);
		StartCoroutine(ComplateCharacterSortting());  //버튼활성화 관련 계산.

	}

	/// <summary>
	/// Sorts iLogin's character list by level with an argument that depends on the mode, then
	/// rebuilds the list; it does nothing in test mode.
	/// </summary>
	void onClickSortCharacterWithLv(GameObject go)
	{
		if (Define.Instance.isTestMode)
		{
			return;
		}

        iLogin.Inst.SortArrCharsForLv(_EditMode == EDITMODE.Offense ? 2 : 4);
		m_sorttype = 0;

		StartCoroutine(ComplateCharacterSortting());  //버튼활성화 관련 계산.
	}

	/// <summary>
	/// Sets the shop tab value to 1 before triggering the button's action.
	/// </summary>
	void onClickBuyCharacter(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		UIPanelShop._TabValue = 1;
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Stores the tapped cell's character as the pending pick and sets the detail view type from
	/// the mode, then triggers the cell's action. Taps do nothing in test mode.
	/// </summary>
	void onClickCharacterPortrait(GameObject go)
	{
		if (Define.Instance.isTestMode)  //튜토리얼일때 캐릭터상세정보기능 안될때
		{
			return;
		}

        UIPanelCharacterInfo._ViewType = (_EditMode == EDITMODE.Defence) ? UIPanelCharacterInfo.EType.NewPvPInfoDefence : UIPanelCharacterInfo.EType.NewPvPInfoOffense;
		UICustomDragPanelContents cm = go.GetComponent<UICustomDragPanelContents>();
		UIPanelTeamCharacterListContent chars = cm.GetComponentInChildren<UIPanelTeamCharacterListContent>();
		if (chars != null)
		{
			m_maingame.playAudioClip("UI_Button.ogg", false);  //버튼누르는 소리
			UIPanelCharacterInfo._cinfo = chars.get_info();
			m_maingame.playAudioClip("UI_MenuOpen.ogg", false);  //무엇이 나오는 창.
			chars.SendMessage("onAnimActivityTriggerEvent");
        }
    }

	/// <summary>
	/// Ends a search: hides the loading indicator and the search panel, shows msg if one is given,
	/// and resets both search flags so Update stops polling.
	/// </summary>
	void StopMatchingNetwork(string msg)
	{
		StopNetworkLoading();

		if (msg != null)
		{
			OpenMessageBox(msg, UIPanelMessageBox.MsgType.MB_OK);
		}

		if (m_panelSearch != null)
		{
			m_panelSearch.gameObject.SetActive(false);
		}
		m_startSearching = false;
		m_receiveMatch = false;
	}

    /// <summary>
    /// On success, the reply lists the defence slots in position order. Each slot found in ArrChars
    /// gets its position as team index and is written to iLogin, the visible cell, the working
    /// copy, the stored defence team and the slot view. index advances only when a slot is found,
    /// so an unmatched slot does not use up a position; afterwards the close button is triggered.
    /// </summary>
    void UpdateRankingArenaDefenceTeamInfoCallback(SytaLin.CUpdateRankingArenaDefenceTeamInfoNotify notify)
	{
		int nResult = notify.Result == true ? 1 : 0;
        int nErrorCode = notify.ErrorCode;

        StopNetworkLoading();

        if (nResult == 1)
        {
			int index = 1;
            if (notify.listDefenceTeamInfo != null)
            {
				for (int j = 0; j < 5; j++)
                {
					m_joinArrow[j].SetActive(false);
                }

				UIPanelVSTeam._SelectMode = 0;
				foreach (var v in notify.listDefenceTeamInfo)
                {
					for (int i = 0; i < iLogin.Inst.ArrChars.Count; i++)
					{
						MuhanDefine.iCharacterInfo ic = iLogin.Inst.ArrChars[i];
						if (ic.Slot == v)
						{
							ic.ArenaDefenceTeamIdx = index;
							iLogin.Inst.change_character_value(v, ic);
							updateSlotCharacter(ic.Slot);

							//저장된 배틀팀 정상화
							if (index > 0)
							{
								int mapindex = index - 1;
								m_saveChars[mapindex] = ic;
								iLogin.Inst.ArrArenaDefenceChars[mapindex] = ic;
								m_joinedChar[mapindex].gameObject.SetActive(true);
								m_joinedChar[mapindex].set_charinfo(ic, 2);
								m_objCharEmpty[mapindex].SetActive(false);
								setCurrentJoinCharacterInfo(mapindex);
								iLogin.Inst.change_joincharacter_value(v, ic);
							}

							index++;
							break;
						}
					}
                }

                m_BtnClose.SendMessage("onAnimActivityTriggerEvent");
			}
        }
        else
        {
            OpenMessageBox(GetErrorMsg(nErrorCode), UIPanelMessageBox.MsgType.MB_OK);
        }
    }

	/// <summary>
	/// On success, stores the game token and remaining play count, resets the cooldown and clear
	/// counters, and rebuilds both teams from the reply. It then sets m_receiveMatch so Update can
	/// continue to the match. On failure the search is abandoned with an error message, and the
	/// loading indicator stops either way.
	/// </summary>
	void StartGameForRankingArenaCallback(SytaLin.CStartGameForRankingArenaNotify notify)
    {
		int nResult = notify.Result == true ? 1 : 0;
        int nErrorCode = notify.ErrorCode;

		if (nResult == 1)
        {
            GameMain._ArenaBattleCount++;
            GameMain._ClearLastActNo = 0;
            GameMain._ClearLastStageNo = 0;

			StartGameInfo.GameToken = notify.i32GameToken;
			iLogin.Inst.RankingArenaBattleCnt = notify.u8RemainPlayCnt;
			iLogin.Inst.RemainCoolTimeForRankingArena = 900f;

			iPvPBattleTeamInfo.NickName = _Opponent.NickName;
			if (notify.listPlayerOffenseTeamInfo != null)
			{
				for (int i = 0; i < notify.listPlayerOffenseTeamInfo.Count; ++i)
				{
					// Each offense entry names its 1-based position, and entries with position 0
					// are skipped. The working-copy character at that position keeps its other
					// fields but takes the server's ID, level, reinforce level, awakening, skills
					// and equipment, then replaces iLogin's offense entry.
					int PvP_Idx = (int)notify.listPlayerOffenseTeamInfo[i].u8ArenaOffenseTeamIdx;
					if (PvP_Idx > 0)
					{
						iCharacterInfo PvP_Character = m_saveChars[PvP_Idx - 1];
						PvP_Character.CharID = notify.listPlayerOffenseTeamInfo[i].i32CharID;
						PvP_Character.Lev = (int)notify.listPlayerOffenseTeamInfo[i].u8CharLvl;
						PvP_Character.ReinforceLvl = (int)notify.listPlayerOffenseTeamInfo[i].u8ReinforceLvl;
						PvP_Character.bIsAwakening = notify.listPlayerOffenseTeamInfo[i].bIsAwakening;
						PvP_Character.Skill.Clear();
						foreach (var v in notify.listPlayerOffenseTeamInfo[i].DicSkillInfo)
						{
							PvP_Character.Skill.Add(v.Key, v.Value);
						}

						GameMain.UpdateCharacterEquipmentInfo(ref notify.listPlayerOffenseTeamInfo[i].DicAttachEquipInfo, ref PvP_Character);

						iLogin.Inst.ArrArenaOffenseChars[PvP_Idx - 1] = PvP_Character;
					}
				}
			}

			if (notify.listOpponentDefenceTeamInfo != null)
			{
				// Opponent defenders are built from static data by character ID and grade and
				// stored at the same list index. When CreateCharacter fails, that index keeps its
				// previous content.
				for (int i = 0; i < notify.listOpponentDefenceTeamInfo.Count; ++i)
				{
					int PvP_CharID = notify.listOpponentDefenceTeamInfo[i].i32CharID;
					iCharacterInfo PvP_Character = new iCharacterInfo();
					if (StaticData.Instance.CreateCharacter(PvP_CharID, out PvP_Character, notify.listOpponentDefenceTeamInfo[i].u8CurGrade))
					{
						PvP_Character.Lev = (int)notify.listOpponentDefenceTeamInfo[i].u8CharLvl;
						PvP_Character.ReinforceLvl = (int)notify.listOpponentDefenceTeamInfo[i].u8ReinforceLvl;
						PvP_Character.bIsAwakening = notify.listOpponentDefenceTeamInfo[i].bIsAwakening;
						PvP_Character.Skill.Clear();

						foreach (var v in notify.listOpponentDefenceTeamInfo[i].DicSkillInfo)
						{
							PvP_Character.Skill.Add(v.Key, v.Value);
						}

						GameMain.UpdateCharacterEquipmentInfo(ref notify.listOpponentDefenceTeamInfo[i].DicAttachEquipInfo, ref PvP_Character);

						iPvPBattleTeamInfo.arrPvPBattleTeamInfo[i] = PvP_Character;
					}
				}
			}

			GameMain.update_missionInfo(notify.listUpdateMissionInfo);

			// Notifies the search panel by message; Update then uses m_receiveMatch to show the
			// opponent and load the scene.
			m_panelSearch.SendMessage("ReceivedPacket");

            m_receiveMatch = true;
		}
        else
        {
            m_panelSearch.gameObject.SetActive(false);
            m_startSearching = false;
            OpenMessageBox(GetErrorMsg(nErrorCode), UIPanelMessageBox.MsgType.MB_OK);
        }

        StopNetworkLoading();
    }

}
