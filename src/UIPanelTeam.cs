/*
 * Drives the team-management popup. It shows the three party members from
 * iLogin.Inst.ArrJoinChars, along with the selected member's details, skill slots and 3D model. It
 * also decides which of the level-up, enchant, mix and skill buttons apply. Clicking a member or
 * an action button switches the team list to another tab through onClickTabs and passes the member
 * on through static fields such as UIPanelCharacterInfo._cinfo. While m_teamEnterMode is above
 * zero, a click instead places UIPanelCharacterInfo._cinfo into a party slot: it sends an
 * UpdatePartyInfo request, and UpdateCharPartyInfoCallBack feeds the server's slot-to-party map
 * into SetInfo, which rewrites local party state and the cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;

public class UIPanelTeam : UIPopupPanel {

	GameMain m_maingame;

	/// <summary>
	/// Nonzero while a character is being placed into the party; SetInfo treats 2 specially by
	/// emptying the member's old join slot. Reset to 0 on disable, on cancel and at the end of
	/// SetInfo.
	/// </summary>
	int m_teamEnterMode = 0;

	public GameObject m_BtnClose;
	public GameObject[] m_BtnTabs;
	/// <summary>
	/// Cells for party positions 0 to 2; cell i corresponds to party index i+1 in update requests.
	/// </summary>
	public UIPanelTeamCharacterListContent[] m_joinedChar;
	public UICharacterInfo m_selectChar;
	/// <summary>
	/// Empty-slot placeholders; only indices 1 and 2 are wired and toggled, since position 0, the
	/// leader, never shows one.
	/// </summary>
	public GameObject[] m_objCharEmpty;

	public GameObject m_BtnLevelUp;
	public GameObject m_BtnLevelUpFull;
	public GameObject m_BtnEnchant;
	public GameObject m_BtnEnchantFull;
	public GameObject m_BtnMix;
	public GameObject m_BtnSkill;
	public GameObject m_BtnSkillFull;

	public GameObject m_charParent;
	public GameObject[] m_joinArrow;
	public UISkillSlot[] m_skillInfo;
	public UIViewport m_vportCamera;
	public UILabel m_strTeamPower;

    /// <summary>
    /// Member whose details are shown; replaced by setCurrentJoinCharacterInfo and handed to the
    /// level-up, enchant, mix and skill screens.
    /// </summary>
    private MuhanDefine.iCharacterInfo m_selectCharacter = new MuhanDefine.iCharacterInfo();

	void Awake() {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		// Tab 0 gets no listener here, although onClickTabs still searches all six entries.
		Define.Instance.AddClickEventListener(m_BtnTabs[1], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[2], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[3], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[4], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[5], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_joinedChar[0].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_joinedChar[1].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_joinedChar[2].gameObject, onClickJoinCharacter);
		Define.Instance.AddClickEventListener(m_objCharEmpty[1], onClickEmptyJoinSlot);
		Define.Instance.AddClickEventListener(m_objCharEmpty[2], onClickEmptyJoinSlot);
		Define.Instance.AddClickEventListener(m_BtnLevelUp, onClickLevelUp);
		Define.Instance.AddClickEventListener(m_BtnEnchant, onClickEnchant);
		Define.Instance.AddClickEventListener(m_BtnMix, onClickMix);
		Define.Instance.AddClickEventListener(m_BtnSkill, onClickSkillUp);
		// The panel's own collider catches clicks outside the cells to leave placement mode;
		// SetEntered enables it only while m_teamEnterMode is above zero.
		Define.Instance.AddClickEventListener(gameObject, onClickCancelSelectMode);
	}
	void Start() {
		Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Team"));
		Define.Instance.SendGoogleAnalyticsScreen("Team");
	}
	void OnEnable() {
		m_maingame.m_panelMain.GetPanelTeamList().setPanelTabIndex(TeamManageTab.TeamManage);
		m_maingame.setDefaultViewType();

		setViewPortCameraEnable(true);
		m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;
	}
	void OnDisable() {
		m_teamEnterMode = 0;
	}

	/// <summary>
	/// Frames left before the selected member's 3D model loads. setCurrentJoinCharacterInfo resets
	/// it to 6, so switching members quickly restarts the wait and only the last choice is loaded.
	/// </summary>
	private int m_3dcharacterCount = 0;
	
	void Update() {
		// EnterPanel only raises this flag, so SetEntered runs on the next Update.
		if (m_isEntered) {
			m_isEntered = false;
			SetEntered();
		}

		if (m_3dcharacterCount > 0) {
			m_3dcharacterCount--;
			if (m_3dcharacterCount == 0) {
				StartCoroutine (setCharacter3D (m_selectChar.get_info()));
			}
		}
	}
	/// <summary>
	/// Rebuilds the three member cells from ArrJoinChars. A cell shows when its CharID is above 0;
	/// for positions 1 and 2, a CharID of 0 shows the placeholder and hides the cell. It then
	/// selects the leader, clears the list selection and shows the team power.
	/// </summary>
	void SetEntered() {
		if (Define.Instance.isTestMode)
			return;
		
		gameObject.collider.enabled = (m_teamEnterMode > 0);
		for (int i = 0; i < 3; i++) {
			m_joinArrow[i].SetActive ((m_teamEnterMode > 0));
			m_joinedChar[i].gameObject.SetActive (iLogin.Inst.ArrJoinChars [i].CharID > 0);

			if (i > 0) {
				m_objCharEmpty[i].SetActive(iLogin.Inst.ArrJoinChars [i].CharID == 0);
				if(m_objCharEmpty[i].activeSelf == true && m_joinedChar[i].gameObject.activeSelf == true)
				{
					m_joinedChar[i].gameObject.SetActive(false);
				}
			}

			if (iLogin.Inst.ArrJoinChars [i].CharID > 0)
				m_joinedChar[i].set_charinfo (iLogin.Inst.ArrJoinChars [i], 0);
		}

		setCurrentJoinCharacterInfo (0);

		m_maingame.m_panelMain.GetPanelTeamList ().setAllCharacterClearSelected ();

		m_strTeamPower.text = iLogin.Inst.GetTeamPower ().ToString ();
	}

	public override void EnterPanel() {
		m_isEntered = true;
		m_popuppanelEntered = true;
		// The model parent is activated one frame later by Wait3DShow; ExitPanel hides it again.
		StartCoroutine (Wait3DShow ());
		SetViewportCameraToGameMain();
	}
	IEnumerator Wait3DShow() {
		yield return null;
		m_charParent.SetActive (true);
	}
	public override void ExitPanel() {
		m_popuppanelEntered = false;
		m_charParent.SetActive (false);
	}
	public override void DidEndedAppearAnim() {
		m_maingame.CheckDidEndedAppearAnim(false);
	}
	public void onEventAnimation(int intValue) {
	}
	public int getTeamEnterMode() {
		return m_teamEnterMode;
	}
	public void setTeamEnterMode(int iMode) {
		m_teamEnterMode = iMode;
	}
	public void setViewPortCameraEnable(bool bEanble) {
		m_vportCamera.gameObject.SetActive (bEanble);
	}
	
	IEnumerator setCharacter3D(iCharacterInfo ib) {
		m_maingame.load_character (ib, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, true);
		m_maingame.apply_characterAnim (m_charParent.GetComponentInChildren<Animator>(), false);
		yield return null;
	}

	/// <summary>
	/// Makes the member at position index the selected one, highlights its cell and decides which
	/// upgrade buttons show.
	/// </summary>
	void setCurrentJoinCharacterInfo(int index) {

		bool hasNeedStone = false;
		m_selectCharacter = iLogin.Inst.ArrJoinChars [index];
		var ic = m_selectCharacter;

		GameMain.SetCharacterSkillSlot(ic, m_skillInfo);

		for (int i = 0; i < 3; i++) {
			m_joinedChar[i].m_objSelected.SetActive(i == index);
			if (i > 0)
				m_objCharEmpty[i].SetActive(m_joinedChar[i].gameObject.activeSelf == false);
		}
		m_selectChar.set_charinfo (ic);
		// Starts the frame countdown that Update uses to load the 3D model.
		m_3dcharacterCount = 4+2;

		// Skill upgrading stays offered when any skill has no stone (ID 0) or has a stone below
		// level 7; a stone ID missing from the static table counts as neither.
		foreach (var item in ic.Skill)
		{
			if(item.Value.i32SkillStoneID == 0)
			{
				hasNeedStone = true;
				break;
			}
			else
			{
				iSkillStoneItem stone;
				if(StaticData.Instance.GetSkillStoneItem.TryGetValue(item.Value.i32SkillStoneID,out stone) && stone.SkillLvl < 7)
				{
					hasNeedStone = true;
					break;
				}
			}
		}

		int maxLvl = SytaLin.CGameConfig.GetMaxCharLvl((byte)ic.Grade);
		bool levelup = ic.Lev < maxLvl;
		bool levelupfull = !levelup;
		// Mix needs grade below 6, max level and reinforce of at least 5, and when it applies both
		// level buttons are hidden.
		bool mix = ic.Grade < 6 && ic.Lev >= maxLvl && ic.ReinforceLvl >= 5;
		bool enchant = ic.ReinforceLvl < 5;
		bool enchantfull = !enchant;
		bool skill = hasNeedStone;
		bool skillfull = !hasNeedStone;

		if (mix) {
			levelup = levelupfull = false;
		}

		// Grade 5 at max level forces mix regardless of reinforce: for example, grade 5 at max
		// level with reinforce 3 shows both the enchant and mix buttons and no level button.
		if (ic.Grade == 5 && ic.Lev >= maxLvl) {
			levelup = levelupfull = false;
			mix = true;
		}

		m_BtnLevelUp.SetActive (levelup);
		m_BtnLevelUpFull.SetActive (levelupfull);

		m_BtnEnchant.SetActive (enchant);
		m_BtnMix.SetActive (mix);

		m_BtnEnchantFull.SetActive (enchantfull);
		m_BtnSkill.SetActive (skill);
		m_BtnSkillFull.SetActive (skillfull);

		if (m_BtnEnchant.activeSelf) {
			Define.Instance.SetButtonEnable(m_BtnEnchant, (ic.ReinforceLvl < 5));
		}
	}
	public override void ReponseMessageBox(int clickType) {
		if (clickType == 1) {
		}
	}

	public void onClickTabs(GameObject go) {
		
		m_maingame.playAudioClip ("UI_Select.ogg");

		// A GameObject that is not one of the tabs falls back to index 0.
		int clickTabIndex = 0;
		for (int i = 0; i < 6; i++) {
			if (m_BtnTabs [i] == go) {
				clickTabIndex = i;
				break;
			}
		}
		UIPanelAnimScene._AtOnce = true;
		go.SendMessage ("onAnimActivityTriggerEvent");
		m_maingame.m_panelMain.GetPanelTeamList ().setPanelState ((TeamManageTab)clickTabIndex);
	}
	public void onClickJoinCharacter(GameObject go) {

		for (int i = 0; i < 3; i++) {
			if (m_joinedChar[i].gameObject == go) {
				if(m_teamEnterMode > 0)
				{
					// Placing a character onto the slot it already holds just leaves placement
					// mode, without sending a request.
					if(UIPanelCharacterInfo._cinfo.PartyIdx == i+1)
					{
						onClickCancelSelectMode(gameObject);
						return;
					}

					StartNetworkLoading();

					// The callback is registered before the command is sent, so the reply reaches
					// UpdateCharPartyInfoCallBack.
					WebClient.Instance.EventDelegate.OnUpdatePartyInfo = UpdateCharPartyInfoCallBack;
					SytaLin.CUpdatePartyInfoRequest req= new SytaLin.CUpdatePartyInfoRequest();
					req.eUpdatePartyIdx = (SytaLin.EPARTY_INDEX)(i+1);
					req.i16CharSlot = (short)(UIPanelCharacterInfo._cinfo.Slot);
					WebClient.Instance.Command.UpdatePartyInfo(req);
				}
				else
				{
					// A second click on the already-selected member opens its info screen; a click
					// on another member only selects it.
					if (m_selectCharacter.Slot == iLogin.Inst.ArrJoinChars [i].Slot)
					{
						m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
						m_maingame.m_panelMain.GetPanelTeamList().DisableSellMode();

						if(m_maingame.m_panelMain.GetCharSellPopup() != null)
						{
							m_maingame.m_panelMain.GetCharSellPopup().InitSellInfo();
						}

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
	public void onClickEmptyJoinSlot(GameObject go) {
		if (m_teamEnterMode > 0) {
			// Placeholders map to party indices 2 and 3, matching cells 1 and 2.
			int partyIdx = (go == m_objCharEmpty[1])? 2 : 3;

			// The current leader (party index 1) cannot be moved into an empty slot.
			if(UIPanelCharacterInfo._cinfo.PartyIdx == 1)
			{
				return;
			}

			StartNetworkLoading();

			WebClient.Instance.EventDelegate.OnUpdatePartyInfo = UpdateCharPartyInfoCallBack;
			SytaLin.CUpdatePartyInfoRequest req= new SytaLin.CUpdatePartyInfoRequest();
			req.eUpdatePartyIdx = (EPARTY_INDEX)partyIdx;
			req.i16CharSlot = (short)(UIPanelCharacterInfo._cinfo.Slot);
			WebClient.Instance.Command.UpdatePartyInfo(req);
		}
	}
	void onClickLevelUp(GameObject go) {

		if (Define.Instance.isTestMode)
			return;

		onClickTabs(m_BtnTabs[1]);
		UIPanelTeamList._ViewType = UIPanelTeamList.EType.LevelUpSelect;

		if (m_selectCharacter.CharID > 0) {
			UIPanelCharacterInfo._cinfo = m_selectCharacter;
		}
		UIPanelCharacterLevelUp._Member_party = true;
	}
	void onClickEnchant(GameObject go) {

		if (Define.Instance.isTestMode)
			return;

		onClickTabs(m_BtnTabs[3]);
		UIPanelTeamList._ViewType = UIPanelTeamList.EType.EnchantMode;
		if (m_selectCharacter.CharID > 0) {
			UIPanelCharacterInfo._cinfo = m_selectCharacter;
		}
		UIPanelCharacterEnchant._MemberParty = true;
	}
	void onClickMix(GameObject go) {

		if (Define.Instance.isTestMode)
			return;

		// Party members cannot be mixed; a message box is shown instead.
		if(m_selectCharacter.PartyIdx > 0)
		{
			OpenMessageBox (Localization.instance.Get("NotCharMix"));
			return;
		}

		onClickTabs(m_BtnTabs[4]);
		UIPanelTeamList._ViewType = UIPanelTeamList.EType.MixMode;
		if (m_selectCharacter.CharID > 0) {
			UIPanelCharacterInfo._cinfo = m_selectCharacter;
		}
		UIPanelCharacterMix._MemberParty = true;
	}
	void onClickSkillUp(GameObject go) {

		if (Define.Instance.isTestMode)
			return;

		onClickTabs (m_BtnTabs [2]);
		UIPanelTeamList._ViewType = UIPanelTeamList.EType.SkillUpMode;
		m_maingame.m_panelMain.GetPanelCharacterSkill().SetCharacter(m_selectCharacter);
		m_maingame.m_panelMain.GetPanelCharacterSkill().m_isSetCharacterFromCharInfoPanel = true;
	}
	void onClickCancelSelectMode(GameObject go) {

		gameObject.collider.enabled = false;
		m_teamEnterMode = 0;
		for (int i = 0; i < 3; i++) {
			m_joinArrow [i].SetActive (false);
		}
	}
	void onClickClose(GameObject go) {
		m_maingame.playAudioClip ("UI_Cancel.ogg");
		m_maingame.setDefaultViewType ();
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Ends the network loading in both outcomes; on success it applies the server's slot-to-party
	/// map, and on failure it shows the error text for the code.
	/// </summary>
	void UpdateCharPartyInfoCallBack (SytaLin.CUpdatePartyInfoNotify notify)
	{

		bool result = notify.Result;
		int errCode = notify.ErrorCode;

		StopNetworkLoading ();


		if (result)
		{
			SetInfo(notify.DicUpdatePartyInfo);
		}
		else
		{
			OpenMessageBox (GetErrorMsg(errCode));
		}

	}

	/// <summary>
	/// Applies a map from character slot to new party index. For example, {12: 2} gives the
	/// character in slot 12 PartyIdx 2, stores it in ArrJoinChars[1], shows cell 1, hides
	/// placeholder 1 and selects that member.
	/// </summary>
	private void SetInfo(Dictionary<short,SytaLin.EPARTY_INDEX> dic)
	{
		int partyIdx = 0;
		int dirty_slot = 0;
		if (dic != null)
		{
			for (int i = 0; i < 3; i++) 
			{
				m_joinArrow [i].SetActive (false);
				// In mode 2 the moved character's previous join slot is cleared first, so a later
				// map entry can refill it.
				if(m_teamEnterMode == 2 && iLogin.Inst.ArrJoinChars [i].Slot == UIPanelCharacterInfo._cinfo.Slot)
				{
					iLogin.Inst.ArrJoinChars[i].CharID = 0;
					m_joinedChar[i].gameObject.SetActive(false);
				}

			}
			foreach (var item in dic)
			{
				dirty_slot = item.Key;
				partyIdx = (int)item.Value;
				
				for(int j = 0 ; j < iLogin.Inst.ArrChars.Count; j ++) 
				{
					iCharacterInfo target = iLogin.Inst.ArrChars [j];
					
					if(target.Slot == dirty_slot)
					{
						target.PartyIdx = partyIdx;
						iLogin.Inst.change_character_value(dirty_slot,target);
						m_maingame.m_panelMain.GetPanelTeamList().updateSlotCharacter(target.Slot);

						// A party index of 0 only updates the list record; the member cells are
						// left as they are.
						if(partyIdx > 0)
						{
							int memberIdx = partyIdx - 1;
							iLogin.Inst.ArrJoinChars[memberIdx] = target;
							m_joinedChar[memberIdx].gameObject.SetActive(true);
							m_joinedChar[memberIdx].set_charinfo(target,0);

							if(memberIdx == 0)
								m_maingame.SetMainTopDefaultProfile(ref iLogin.Inst.ArrJoinChars[memberIdx]);
							if(memberIdx > 0)
								m_objCharEmpty[memberIdx].SetActive(false);

							setCurrentJoinCharacterInfo(memberIdx);
						}
						
						iLogin.Inst.change_joincharacter_value(dirty_slot,target);				
						break;
					}
				}
				
				m_maingame.m_panelMain.GetPanelTeamList().onRetrySort();

			}
		}

		// Runs even when the map is null, ending placement mode and refreshing the 3D model and
		// team power.
		m_teamEnterMode = 0;
		m_maingame.adjustment_character3d (m_selectChar.get_info ().CharID);


		m_strTeamPower.text = iLogin.Inst.GetTeamPower().ToString ();
	}
}
