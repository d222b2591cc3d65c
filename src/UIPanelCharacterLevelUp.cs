/*
 * Drives the character level-up popup. The player places a main character in slot 1, toggles
 * material characters into a selection that slot 2 previews, sees a predicted level and experience
 * bar, and confirms to send a grow request. m_state tracks whether a main character is set (0
 * none, 1 set). Confirming starts a process animation and a server request in parallel. Update
 * waits until both the animation event (onEventAnimation with 30) and a successful
 * GrowCharCallback have arrived, then unblocks backspace and replays the button animation. The
 * callback stores its results in UIPanelCharacterLevelUpResult's static fields for that panel to
 * display.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SytaLin;
using MuhanDefine;

public class UIPanelCharacterLevelUp : UIPopupPanel
{	
	GameMain m_maingame;

	/// <summary>
	/// Holds 0 while slot 1 is empty and 1 once a main character is placed; it is set in SetSlot1,
	/// EnterPanel, setEmptySlot, the slot handlers and after the level-up animation.
	/// </summary>
	int m_state = 0;
	public int GetState() {
		return m_state;
	}
	/// <summary>
	/// Gold cost of the current selection, which onClickLevelUpOK compares with GameMoney; it is
	/// reset to 0 on each EnterPanel.
	/// </summary>
	int m_price = 0;
	/// <summary>
	/// Material characters chosen for consumption, newest first; identity is by Slot, so selecting
	/// the same slot twice removes it.
	/// </summary>
	List<iCharacterInfo> m_selectChars = new List<iCharacterInfo>();
	public GameObject m_BtnClose;
	public GameObject m_BtnLevelUpOK;
	public GameObject[] m_BtnTabs;
	public UICharacterInfo m_slot1;
	public UICharacterInfo m_slot2;
	public GameObject m_slot1Empty;
	public GameObject m_slot2Empty;
	public GameObject m_slot1Effect;
	public GameObject m_slot2Effect;
	public GameObject m_complateEffect;
	public GameObject[] m_step;
	public UILabel m_strPrice;	
	public Animation m_processAnim;
		
	public GameObject m_backSprite2;
	public GameObject m_backSprite3;

	public UILabel m_strMaxLevel;

	public UILabel m_step3_cLv;
	public UILabel m_step3_nLv;
	public UILabel m_step3_cExp;
	public UILabel m_step3_nExp;
	public UISlider m_step3_cSlider;
	public UISlider m_step3_nSlider;
	public UILabel m_step3_strNumCharacter;

	/// <summary>
	/// When this is set before the panel enters, EnterPanel loads UIPanelCharacterInfo._cinfo into
	/// slot 1 and clears the flag, so it takes effect only once.
	/// </summary>
	public static bool _Member_party = false;

	void Awake()
	{
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		// The tab buttons share one handler, which finds the clicked tab's index in m_BtnTabs.
		Define.Instance.AddClickEventListener(m_BtnTabs[0], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[2], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[3], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[4], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[5], onClickTabs);
		
		Define.Instance.AddClickEventListener(m_BtnLevelUpOK, onClickLevelUpOK);
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		
		Define.Instance.AddClickEventListener(m_slot1.gameObject, onClickSlot1);		
		Define.Instance.AddClickEventListener(m_slot2.gameObject, onClickSlot2);
	}
	
	void OnEnable()
	{
		// The panel collider stays off until a request is in flight; onClickLevelUpOK turns it on
		// and the failure path of GrowCharCallback turns it off again.
		gameObject.collider.enabled = false;
		
		m_maingame.m_panelMain.GetPanelTeamList().setPanelTabIndex(TeamManageTab.LevelUP);
	}

	bool m_isEndAnim = false;
	bool m_isReceivePacket = false;
	void Update()
	{
		// Both flags must be true because the animation end (event 30) and a successful server
		// reply can arrive in either order; only after both does the panel unblock backspace and
		// play the completion sound.
		if( m_isEndAnim && m_isReceivePacket ) {
			m_isEndAnim = false;
			m_isReceivePacket = false;
			GameMain._isBlockBackspace  = false;
			m_maingame.playAudioClip("IN_020.ogg");
			m_BtnLevelUpOK.SendMessage("onAnimActivityTriggerEvent");
		}
	}

	/// <summary>
	/// Places a character in slot 1 and shows the maximum level for its grade; the result panel
	/// calls this so the upgraded character stays selected.
	/// </summary>
	public void SetSlot1(iCharacterInfo ib)
	{
		m_state = 1;
		m_slot1.set_charinfo(ib);
		m_strMaxLevel.text = Localization.instance.Get("LevelupGuide4" , (CGameConfig.GetMaxCharLvl((byte)ib.Grade)));
	}

	public override void ReponseMessageBox(int clickType)
	{
		if (clickType == (int)UIPanelMessageBox.MsgType.MB_OK)
		{
		}
	}

	/// <summary>
	/// Resets the view for the current slot 1 contents. It rewinds the process animation to its
	/// first frame and clears the price, flags and selection. With no main character (CharID 0) it
	/// shows step 0 and both empty slots; otherwise it shows the filled slot 1 with an empty slot
	/// 2. It also runs again after a failed request and after either slot is cleared.
	/// </summary>
	public override void EnterPanel()
	{
		this.m_processAnim.Stop();
		this.m_processAnim.gameObject.SampleAnimation( this.m_processAnim.clip , 0.0f);
		m_price = 0;
		m_isEndAnim = false;
		m_isReceivePacket = false;
		if( _Member_party ) {
			m_slot1.set_charinfo(UIPanelCharacterInfo._cinfo);
			m_strMaxLevel.text = Localization.instance.Get("LevelupGuide4" , (CGameConfig.GetMaxCharLvl((byte)UIPanelCharacterInfo._cinfo.Grade)));
			_Member_party = false;
			m_state = 1;
		}
		m_selectChars.Clear();

		if(m_slot1.get_info().CharID == 0)
		{
			m_state = 0;
			m_step[0].SetActive(true);
			m_step[1].SetActive(false);
			m_step[2].SetActive(false);
			m_slot1.gameObject.SetActive(false);
			m_slot2.gameObject.SetActive(false);
			m_slot1Empty.gameObject.SetActive(true);
			m_slot2Empty.gameObject.SetActive(true);
			
			m_slot1Effect.gameObject.SetActive(true);
			m_slot2Effect.gameObject.SetActive(false);
			m_complateEffect.SetActive(false);
			m_backSprite2.SetActive(false);
			m_backSprite3.SetActive(false);
		}
		else
		{	
			m_step[0].SetActive(false);
				// The selection was cleared above, so this branch shows step[1] and hides step[2].
				m_step[1].SetActive(m_selectChars.Count == 0);
				m_step[2].SetActive(!m_step[1].activeSelf);
			
			m_slot1.gameObject.SetActive(true);
			m_slot2.gameObject.SetActive(false);
			m_slot1Empty.gameObject.SetActive(false);
			m_slot2Empty.gameObject.SetActive(true);

			m_slot1Effect.gameObject.SetActive(false);
			m_slot2Effect.gameObject.SetActive(true);
			m_complateEffect.SetActive(false);
		}

		if(m_selectChars.Count == 0)
		{
			m_strPrice.text = "0";
		}

		// With no material in slot 2, the team list's selection marks are cleared to match the
		// empty selection.
		if( m_slot2.get_info().CharID == 0 ) {
			m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
		}

		// Confirm is enabled only when at least one material is selected.
		Define.Instance.SetButtonEnable(m_BtnLevelUpOK, m_selectChars.Count > 0);

		m_popuppanelEntered = true;
	}
	
	public void setEmptySlot()
	{
		m_selectChars.Clear();
		UIPanelCharacterLevelUp._Member_party = false;
		m_slot1.setEmpty();
		m_slot2.setEmpty();
		m_state = 0;
	}

	public override void ExitPanel()
	{	
	}
	/// <summary>
	/// After the appear animation, a main character already at its grade's maximum level is removed
	/// from slot 1 through onClickSlot1, which also resets the panel.
	/// </summary>
	public override void DidEndedAppearAnim() {
		m_maingame.CheckDidEndedAppearAnim(false);
		iCharacterInfo ci = m_slot1.get_info();
		if( ci.CharID > 0 && ci.Lev >= CGameConfig.GetMaxCharLvl((byte)ci.Grade)) {
			onClickSlot1(m_slot1.gameObject);
		}
	}

	/// <summary>
	/// Returns the index in m_selectChars of the character in the given slot, or -1 when it is not
	/// selected.
	/// </summary>
	public int isSelectedCharacter(int slot)
	{
		for(int i = 0; i < m_selectChars.Count; ++i)
		{
			if(m_selectChars[i].Slot == slot) return i;
		}

		return -1;
	}

	public int get_selected_character_count()
	{
		return m_selectChars.Count;
	}

	/// <summary>
	/// Toggles a material by Slot. It then refreshes slot 2 to show the newest pick, the backing
	/// sprites for two and three or more picks, the step views, and the predicted result and price.
	/// </summary>
	public void set_selected_character(iCharacterInfo obj)
	{
		int idx = isSelectedCharacter(obj.Slot);

		if(idx == -1)
		{
			m_selectChars.Insert(0, obj);
		}
		else
		{
			m_selectChars.RemoveAt(idx);
		}

		m_slot2.gameObject.SetActive(m_selectChars.Count > 0);
		

		m_slot2Empty.SetActive(!m_slot2.gameObject.activeSelf);
		m_slot2Effect.SetActive(!m_slot2.gameObject.activeSelf);

		if(m_slot2.gameObject.activeSelf) m_slot2.set_charinfo(m_selectChars[0]);

		m_backSprite2.SetActive(m_selectChars.Count > 1);
		m_backSprite3.SetActive(m_selectChars.Count > 2);
		

		m_step[1].SetActive(m_selectChars.Count == 0);
		m_step[2].SetActive(!m_step[1].activeSelf);

		if(m_step[2].activeSelf)
		{
			iCharacterInfo ib = m_slot1.get_info();
			int nextCost = 0;
			int baseExp = 0;
			foreach(iCharacterInfo io in m_selectChars)
			{
				// Experience granted and gold cost are summed over every material; the cost
				// depends on the main character's grade and on each material's grade.
				int exp = CGameConfig.GetGrowCharExp(io.bIsAwakening, (byte)io.Grade, (byte)io.Lev);
				baseExp += exp;
				int cost = CGameConfig.GetGrowCharCost((byte)ib.Grade, (byte)io.Grade);
				nextCost += cost;
			}

			// Spends the pooled experience level by level, starting from the current level. Each
			// step subtracts that level's requirement; when the remainder drops to zero or below,
			// the amount before subtraction is kept as progress into newLevel. Example: Lev 5, Exp
			// 30, materials worth 200, needs of 100 at level 5 and 150 at level 6. Then
			// 230-100=130 continues and 130-150=-20 stops, giving newLevel 6 with 130/150.
			int tempExp = baseExp + ib.Exp;
			int newLevel = ib.Lev;
			for(; newLevel <= CGameConfig.GetMaxCharLvl((byte)ib.Grade); ++newLevel)
			{
				int maxExp = CGameConfig.GetNecessaryCharExp((byte)ib.Grade, (byte)newLevel);

				int exp = tempExp;
				tempExp -= maxExp;
				if(tempExp <= 0)
				{
					tempExp = exp;
					break;
				}
			}

			// Each bar is a fraction of the requirement at its own level; the label multiplies it
			// by 100 and truncates, so 130/150 ≈ 0.866 shows as 86%.
			float earExp = (float)ib.Exp/CGameConfig.GetNecessaryCharExp((byte)ib.Grade, (byte)ib.Lev);
			float newExp = (float)tempExp/CGameConfig.GetNecessaryCharExp((byte)ib.Grade, (byte)newLevel);
			
			// Reaching or running past the grade maximum pins the prediction at the maximum level
			// with a full bar.
			if(newLevel >= CGameConfig.GetMaxCharLvl((byte)ib.Grade))
			{
				newExp = 1.0f;
				newLevel = CGameConfig.GetMaxCharLvl((byte)ib.Grade);
			}

			m_step3_cLv.text = ib.Lev.ToString();
			m_step3_nLv.text = newLevel.ToString();
			m_step3_cExp.text = ((int)(earExp*100)) + "%";
			m_step3_nExp.text = ((int)(newExp*100)) + "%";
			m_step3_cSlider.sliderValue = earExp;
			m_step3_nSlider.sliderValue = newExp;
			m_step3_strNumCharacter.text = m_selectChars.Count.ToString() + "/10";

			// The price that is displayed and checked is the absolute value of the summed cost,
			// formatted with thousands separators.
			m_price = Mathf.Abs(nextCost);
			m_strPrice.text = m_price.ToString("#,##0");
		}

		if(m_selectChars.Count == 0)
		{
			m_strPrice.text = "0";
		}

		Define.Instance.SetButtonEnable(m_BtnLevelUpOK, m_selectChars.Count > 0);

	}
	/// <summary>
	/// Receives animation events. Value 30 marks the end of the level-up animation, resets the
	/// selection and sets m_isEndAnim for Update; value 20 only plays a sound. Handling is deferred
	/// to the end of the frame.
	/// </summary>
	public IEnumerator onEventAnimation(int intValue) 
	{
		yield return new WaitForEndOfFrame();
		
		switch( intValue )
		{
			case 30:
		{
			m_state = 1;
			m_selectChars.Clear();
			m_isEndAnim = true;
		}
		break;
			case 20:
		{
			m_maingame.playAudioClip("UI_RankUp_Shine.ogg");
			break;	
		}
		}
	}
	/// <summary>
	/// Handles the server reply to GrowChar. On success it writes the new level and experience to
	/// the cached character and recomputes its derived values with GetCharFormular. It stores the
	/// result in both character lists and in the result panel's statics, and updates gold when the
	/// value sent is non-negative. It then removes each consumed material slot, refreshes missions
	/// and the top bar, and sets m_isReceivePacket for Update. On failure it releases the input
	/// block, shows the error and resets the panel through EnterPanel.
	/// </summary>
	void GrowCharCallback( CGrowCharNotify notify )
	{
		bool result = notify.Result;
		int ErrorCode = notify.ErrorCode;
		StopNetworkLoading();
		
		if( result ) {
			int slot = notify.i16MainCharSlot;
			iCharacterInfo cinfo = iLogin.Inst.get_character_slot( slot );
			UIPanelCharacterLevelUpResult._cinfo = cinfo;
			cinfo.Lev = notify.cCharLevelInfo.u8CharLvl;
			cinfo.Exp = notify.cCharLevelInfo.i32CharExp;
			
			iCharacterInfo cinfo1 = cinfo;
			Define.Instance.GetCharFormular( ref cinfo1, out cinfo );

			iLogin.Inst.change_character_value( slot, cinfo );
			iLogin.Inst.change_joincharacter_value( slot, cinfo );
			int type = (int)notify.eGrowCharBonusType;
			UIPanelCharacterLevelUpResult._GrowType = (EGROW_CHAR_BONUS_TYPE)type;
			if( notify.i32RemainGold > -1 ) {
				iLogin.Inst.GameMoney = notify.i32RemainGold;
			}

			UIPanelCharacterLevelUpResult._ninfo = cinfo;
			if( notify.listSubCharInfo != null ) {
				int count = notify.listSubCharInfo.Count;
				for( int i = 0; i < count; ++i ) {
					int _slot = notify.listSubCharInfo[i];
					iLogin.Inst.remove_character_value( _slot );
				}
			}	
			m_strPrice.text = "0";
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
			m_maingame.update_panelMainTopPanel();
			
			m_isReceivePacket = true;
		} else {
			gameObject.collider.enabled = false;
			GameMain._isBlockBackspace = false;
			OpenMessageBox(GetErrorMsg(ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
			EnterPanel();
		}
	}	
	void  onClickTabs( GameObject go)
	{	
		m_maingame.playAudioClip("UI_Select.ogg");
		int i = 0;
		// Searches the six tab buttons; an object with no match leaves the index at 0.
		for(int j = 0; j < 6; ++j)
		{
			if( m_BtnTabs[j] == go ) { i = j; break; }
		}	
		
		m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
		UIPanelAnimScene._AtOnce = true;
		go.SendMessage("onAnimActivityTriggerEvent");
		// The index is cast straight to TeamManageTab, so the tab order in m_BtnTabs must match
		// that enum.
		m_maingame.m_panelMain.GetPanelTeamList().setPanelState( (TeamManageTab) i );
	}
	
	public void onClickLevelUpOK(GameObject go)
	{
		// With too little gold, the gold purchase scene opens and no request is sent.
		if(iLogin.Inst.GameMoney < m_price)
		{
			m_maingame.find_UIPanelAnimScene("100BuyGold").onBeginEvent();
			return;
		}

		m_processAnim.Play();
		m_complateEffect.SetActive(true);
		m_maingame.playAudioClip("UI_MemberPowerUp.ogg");
		List<short> listSlot = new List<short>();
		foreach(iCharacterInfo io in m_selectChars)
		{
			listSlot.Add((short)io.Slot);
		}
		// The collider is enabled and backspace blocked while the request is pending, and the
		// button is disabled below so the request cannot be sent twice.
		gameObject.collider.enabled = true;
		GameMain._isBlockBackspace = true;
		// The callback is registered before the request is issued so that GrowCharCallback handles
		// the reply.
		WebClient.Instance.EventDelegate.OnGrowChar = GrowCharCallback;
		CGrowCharRequest req = new CGrowCharRequest();
		req.i16MainCharSlot = (short)m_slot1.get_info().Slot;
		req.listSubCharSlotInfo = listSlot;
		WebClient.Instance.Command.GrowChar( req );
		Define.Instance.SetButtonEnable(m_BtnLevelUpOK, false);
	}

	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		m_maingame.setDefaultViewType();
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	/// <summary>
	/// Clearing slot 1 empties both slots and the selection, resets the team list's selection and
	/// sort, then rebuilds the view.
	/// </summary>
	void onClickSlot1(GameObject go)
	{		
		if( m_slot1.get_info().CharID > 0 ) {
			setEmptySlot();
			m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
			m_maingame.m_panelMain.GetPanelTeamList().onRetrySort();
			EnterPanel();
		}
	}

	/// <summary>
	/// Clearing slot 2 drops all selected materials but keeps the main character.
	/// </summary>
	public void onClickSlot2(GameObject go)
	{
		if( m_slot2.get_info().CharID > 0 ) {
			m_state = 1;
			m_selectChars.Clear();
			m_slot2.setEmpty();
			m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
			EnterPanel();
		}
	}

}
