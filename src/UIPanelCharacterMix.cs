/*
 * Runs a panel that raises one character's grade by consuming other characters. A base character
 * goes in the main slot and up to five others go in the material slots; set_selected_character
 * fills the main slot while m_state is 0 and the first free material slot while it is 1. Each
 * change redraws the panel through update_displayType, which shows current stats beside a preview
 * copy with grade one higher. Confirming opens message box 870, after which ReponseMessageBox
 * plays the completion animation and sends the request, and EvolveCharCallback handles the reply.
 * Update clears the slots only after both the animation event (value 30) and a successful reply
 * have set their flags, in either order.
 */
using UnityEngine;
using System.Collections;

public class UIPanelCharacterMix : UIPopupPanel {
	GameMain					m_maingame;

	/// <summary>
	/// 0 while the main slot is empty and 1 once it holds a character; later selections then go to
	/// material slots.
	/// </summary>
	int 						m_state;
	/// <summary>
	/// Set outside this class. When true, update_displayType copies UIPanelCharacterInfo._cinfo
	/// into the main slot once and then clears the flag.
	/// </summary>
	public static bool			_MemberParty = false;

	/// <summary>
	/// Set by onEventAnimation when the animation reports 30, and read together with
	/// m_isReceivePacket in Update.
	/// </summary>
	bool						m_isEndAnim;
	/// <summary>
	/// Set only on a successful EvolveCharCallback, so a failed reply never reaches the slot
	/// clearing in Update.
	/// </summary>
	bool						m_isReceivePacket;

	/// <summary>
	/// Fraction taken off the price in SetMixPrice; for example, 0.2 on a cost of 1000 removes 200.
	/// </summary>
	float						m_discountMix;

	public GameObject			m_BtnClose;
	public GameObject			m_BtnMixOK;
	public GameObject[]			m_BtnTabs;
	public GameObject			m_BtnHelp;

	public UICharacterInfo		m_slot1;
	public GameObject			m_slot1Empty;

	/// <summary>
	/// Five material slots; a slot is shown only while its CharID is above zero.
	/// </summary>
	public UICharacterInfo[]	m_slot2;
	/// <summary>
	/// Open placeholders, shown for an empty material slot that the main character's grade unlocks.
	/// </summary>
	public GameObject[]			m_slot2Empty;
	/// <summary>
	/// Shown for a material slot that holds no character and is not open at the current grade.
	/// </summary>
	public GameObject[]			m_slot2XXX;

	/// <summary>
	/// Three hints: [0] while the main slot is empty, [1] when it is filled but there are no
	/// materials, and [2] once any material is set. Index 2 also gates the new-skill preview.
	/// </summary>
	public GameObject[]			m_slot2Step;
	
	public UILabel				m_strMixPrice;

	public Animation			m_animComplete;
	public GameObject			m_effectComplete;

	public UISkillSlot			m_newSkill;
	public UISprite				m_nextGrade;

	public UILabel				m_strCurMaxLv;
	public UILabel				m_strNextMaxLv;

	public UILabel				m_strCurLv;
	public UILabel				m_strNextLv;

	public UILabel				m_strCurHP;
	public UILabel				m_strNextHP;

	public UILabel				m_strCurAP;
	public UILabel				m_strNextAP;

	public UILabel				m_strCurDF;
	public UILabel				m_strNextDF;

	public UILabel				m_strCurCR;
	public UILabel				m_strNextCR;

	public UILabel				m_strCurCA;
	public UILabel				m_strNextCA;

	public UILabel				m_strCurEA;
	public UILabel				m_strNextEA;
	public UILabel				m_strCurER;
	public UILabel				m_strNextER;

	void Awake() {
		OnAwake();
		
		// GameMain must exist before this panel wakes, because its message box and loading panels
		// are taken from it here.
		m_maingame				= GameMain.GetGameMain();
		m_panel_msgbox			= m_maingame.m_panel_msgbox;
		m_panel_loading			= m_maingame.m_panel_loading;
		
		// 이벤트 리스너
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTabs[0], onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTabs[1], onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTabs[2], onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTabs[3], onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTabs[5], onClickTabs);
		
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnMixOK, onClickMixOK);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnHelp, onClickHelp);

		
		// A click on the main slot resets the whole panel; see onClickSlot1.
		MuhanDefine.Define.Instance.AddClickEventListener(m_slot1.gameObject, onClickSlot1);

		// All five material slots share one handler, which finds the index by comparing
		// GameObjects.
		MuhanDefine.Define.Instance.AddClickEventListener(m_slot2[0].gameObject, onClickSlot2);
		MuhanDefine.Define.Instance.AddClickEventListener(m_slot2[1].gameObject, onClickSlot2);		
		MuhanDefine.Define.Instance.AddClickEventListener(m_slot2[2].gameObject, onClickSlot2);
		MuhanDefine.Define.Instance.AddClickEventListener(m_slot2[3].gameObject, onClickSlot2);
		MuhanDefine.Define.Instance.AddClickEventListener(m_slot2[4].gameObject, onClickSlot2);
	}


	public int GetState() {
		return m_state;
	}
	public void SetSlot1(MuhanDefine.iCharacterInfo ib) {
		// Does not redraw; the view catches up on the next update_displayType call, for example
		// from EnterPanel.
		m_state = 1;
		m_slot1.set_charinfo(ib);
	}
	
	void OnEnable() {
		m_maingame.m_panelMain.GetPanelTeamList().setPanelTabIndex(MuhanDefine.TeamManageTab.Mix);
	}
	void OnDisable() {
		// Drops materials and the main character, so reopening the panel starts empty.
		stop_calc();
		m_slot1.setEmpty();
	}

	void Update() {
		// Both flags are needed because the animation end and the server reply can arrive in
		// either order; whichever comes second triggers this block once.
		if(m_isEndAnim && m_isReceivePacket) {
			m_isEndAnim			= false;
			m_isReceivePacket	= false;
			GameMain._isBlockBackspace = false;
			
			stop_calc();
			// This is the button that EvolveCharCallback registered with the result scene, so this
			// opens the mix result.
			m_BtnMixOK.SendMessage("onAnimActivityTriggerEvent");
			setEmptySlot();
		}
	}
	
	public override void ReponseMessageBox(int clickType)	{
		
		if (clickType == 1)	{
			// 870 is the attribute onClickMixOK passes to its confirm box, so only that box's OK
			// starts the request.
			if(UIPanelMessageBox.m_attribute == 870) {
				m_animComplete.Play();
				m_effectComplete.SetActive(true);
				m_maingame.playAudioClip("UI_MemberPowerUp.ogg");
				// Stays enabled while the request runs; EnterPanel or the failure branch of the
				// callback turns it off again.
				collider.enabled = true;
				GameMain._isBlockBackspace = true;
				
				// The callback is assigned before the request is sent so the reply is routed here.
				WebClient.Instance.EventDelegate.OnEvolveChar	= EvolveCharCallback;
				
				SytaLin.CEvolveCharRequest reqtmp = new SytaLin.CEvolveCharRequest();
				
				reqtmp.i16MainSlot = (short)m_slot1.get_info().Slot;
				reqtmp.listSubSlot.Clear();
				// Only active slots are sent, and update_displayType activates a slot only when it
				// holds a character.
				for(int i=0; i<5; ++i) {
					if(m_slot2[i].gameObject.activeSelf == true) {
						reqtmp.listSubSlot.Add((short)m_slot2[i].get_info().Slot);
					}
				}
				WebClient.Instance.Command.EvolveChar(reqtmp);
			}
		}
	}
	
	public override void EnterPanel() {
		collider.enabled = false;
		
		m_isEndAnim				= false;
		m_isReceivePacket		= false;
		// Derived from the main slot, so re-entering after removing a material keeps the main
		// character selected.
		m_state					= m_slot1.get_info().CharID > 0 ? 1 : 0;
		
		m_strMixPrice.text = "0";
		m_animComplete.Stop();
		// After Stop, sampling at time zero puts the animated objects back on their first frame.
		m_animComplete.gameObject.SampleAnimation(m_animComplete.clip, 0.0f);
		m_effectComplete.SetActive(false);
		
		update_displayType();
		
		m_popuppanelEntered	= true;
	}
	
	public override void ExitPanel() {
	}
	
	public void setEmptySlot() {
		m_slot1.setEmpty();
		for(int i=0; i<5; ++i) {
			m_slot2[i].setEmpty();
		}
	}
	
	void update_displayType() {
		if(_MemberParty) {	// 넘어온 데이터가 잇다면 슬롯1 에 셋팅
			m_slot1.set_charinfo(UIPanelCharacterInfo._cinfo);
			_MemberParty = false;
			m_state = 1;
		}

		if(m_state > 0 && UIPanelCharacterInfo._cinfo.Grade == 1)
			SetMixPrice();

		MuhanDefine.iCharacterInfo slot1 = m_slot1.get_info();
		MuhanDefine.iCharacterInfo new_grade = slot1;
		MuhanDefine.iCharacterInfo slot2n1 = m_slot2[0].get_info();
		MuhanDefine.iCharacterInfo slot2n2 = m_slot2[1].get_info();
		MuhanDefine.iCharacterInfo slot2n3 = m_slot2[2].get_info();
		MuhanDefine.iCharacterInfo slot2n4 = m_slot2[3].get_info();
		MuhanDefine.iCharacterInfo slot2n5 = m_slot2[4].get_info();
		// True when none of the five material slots holds a character.
		bool is_empty_slot = slot2n1.CharID == 0 && slot2n2.CharID == 0  && slot2n3.CharID == 0 && slot2n4.CharID == 0 && slot2n5.CharID == 0;
		
		// slot1
		m_slot1.gameObject.SetActive(slot1.CharID > 0);
		m_slot1Empty.gameObject.SetActive(!m_slot1.gameObject.activeSelf);
		
		// 조합될 슬롯 셋팅
		m_slot2[0].gameObject.SetActive(slot2n1.CharID > 0);
		m_slot2[1].gameObject.SetActive(slot2n2.CharID > 0);
		m_slot2[2].gameObject.SetActive(slot2n3.CharID > 0);
		m_slot2[3].gameObject.SetActive(slot2n4.CharID > 0);
		m_slot2[4].gameObject.SetActive(slot2n5.CharID > 0);
		
		// Slot i opens only when the main grade exceeds i+1. For example, grade 3 opens slots 0
		// and 1, and an empty main slot opens none.
		m_slot2Empty[0].gameObject.SetActive(!m_slot2[0].gameObject.activeSelf && slot1.Grade > 1);
		m_slot2Empty[1].gameObject.SetActive(!m_slot2[1].gameObject.activeSelf && slot1.Grade > 2);
		m_slot2Empty[2].gameObject.SetActive(!m_slot2[2].gameObject.activeSelf && slot1.Grade > 3);
		m_slot2Empty[3].gameObject.SetActive(!m_slot2[3].gameObject.activeSelf && slot1.Grade > 4);
		m_slot2Empty[4].gameObject.SetActive(!m_slot2[4].gameObject.activeSelf && slot1.Grade > 5);
		
		// Each slot shows exactly one of three states: filled, open placeholder, or this marker.
		m_slot2XXX[0].SetActive(!m_slot2[0].gameObject.activeSelf  &&  !m_slot2Empty[0].activeSelf);
		m_slot2XXX[1].SetActive(!m_slot2[1].gameObject.activeSelf  &&  !m_slot2Empty[1].activeSelf);
		m_slot2XXX[2].SetActive(!m_slot2[2].gameObject.activeSelf  &&  !m_slot2Empty[2].activeSelf);
		m_slot2XXX[3].SetActive(!m_slot2[3].gameObject.activeSelf  &&  !m_slot2Empty[3].activeSelf);
		m_slot2XXX[4].SetActive(!m_slot2[4].gameObject.activeSelf  &&  !m_slot2Empty[4].activeSelf);

		m_slot2Step[0].SetActive(slot1.CharID == 0);
		m_slot2Step[1].SetActive(!m_slot2Step[0].activeSelf && is_empty_slot);
		m_slot2Step[2].SetActive(!is_empty_slot);



		// 스킬 개방
		int countsub = 0;
		// With an empty main slot the stat labels are not touched and keep their previous text.
		if(slot1.CharID > 0) {
			m_strCurMaxLv.text = slot1.Lev.ToString();
			m_strCurLv.text = slot1.Lev.ToString();
			m_strCurHP.text = slot1.GetHealthPoint(true).ToString();
			m_strCurAP.text = slot1.GetAttPoint(true).ToString();
			m_strCurDF.text = slot1.GetDefencePoint(true).ToString();
			
			m_strCurCR.text = slot1.GetCriticalPoint(true).ToString("F1") + "%";
			m_strCurCA.text = slot1.GetCounterAttackRate(true).ToString("F1") + "%";
			m_strCurEA.text = slot1.GetEffectApplication(true).ToString("F1") + "%";
			m_strCurER.text = slot1.GetEffectResistance(true).ToString("F1") + "%";
			
			// The preview resets level and reinforcement and adds one grade; for example, grade 2
			// at level 30 previews grade 3 at level 1, with max level read from config for grade
			// 3.
			new_grade.Lev = 1;
			new_grade.ReinforceLvl = 0;
			new_grade.Grade++;
			new_grade.ReinforcePoint = 0;
			m_nextGrade.spriteName = "IconGrade" + new_grade.GetGradeString(false);
			m_nextGrade.MakePixelPerfect();
			m_strNextMaxLv.text = SytaLin.CGameConfig.GetMaxCharLvl((byte)new_grade.Grade).ToString();
			m_strNextLv.text = new_grade.Lev.ToString();
			m_strNextHP.text = new_grade.GetHealthPoint(true).ToString();
			
			m_strNextAP.text = new_grade.GetAttPoint(true).ToString();
			
			m_strNextDF.text = new_grade.GetDefencePoint(true).ToString();
			
			m_strNextCR.text = new_grade.GetCriticalPoint(true).ToString("F1") + "%";
			m_strNextCA.text = new_grade.GetCounterAttackRate(true).ToString("F1") + "%";
			m_strNextEA.text = new_grade.GetEffectApplication(true).ToString("F1") + "%";
			m_strNextER.text = new_grade.GetEffectResistance(true).ToString("F1") + "%";
			
			for(int i=0; i<5; ++i) {
				if(m_slot2[i].get_info().CharID > 0) {
					++countsub;
				}
			}
		}
		// Called even with an empty main slot; set_nextskill itself hides the skill unless the
		// step-2 hint is active.
		set_nextskill(new_grade);
		// Enabled when the main character has a grade and at least grade−1 materials are set. For
		// example, grade 3 needs 2 materials and grade 1 needs none.
		MuhanDefine.Define.Instance.SetButtonEnable(m_BtnMixOK, (slot1.Grade > 0 && countsub >= slot1.Grade-1));
	}
	
	void SetMixPrice() {
		MuhanDefine.iCharacterInfo charinfo = m_slot1.get_info();
		// Cost is looked up for the target grade, and Abs keeps it positive. The discount applies
		// only below grade 6 and reinforcement 5; for example, 10000 with 0.1 becomes 9000, shown
		// as "9,000".
		int Cost = Mathf.Abs(SytaLin.CGameConfig.GetEvolveCharCost((byte)(charinfo.Grade + 1)));
		if(m_discountMix > 0.0f && charinfo.Grade < 6 && charinfo.ReinforceLvl < 5)
			Cost -= Mathf.RoundToInt(Cost * m_discountMix);
		m_strMixPrice.text = Cost.ToString("#,##0");
	}

	/// <summary>
	/// 캐릭터 조합 화면내 캐릭터 삽입.
	/// </summary>
	/// <returns>신규 캐릭터라면 <c>true</c>, 이미 등록된 캐릭터라면<c>false</c>.</returns>
	/// <param name="data">캐릭터 정보</param>
	public bool set_selected_character(MuhanDefine.iCharacterInfo data) {
		// False only when a party member is offered as material; the main-slot pick has no party
		// check here.
		bool can = true;

		if(m_state == 0) {
			m_slot1.set_charinfo(data);
			m_state = 1;
		} else if(m_state == 1) {
			if (data.PartyIdx > 0)
			{
				can = false;
				OpenMessageBox(Localization.instance.Get("NotCharMix"), UIPanelMessageBox.MsgType.MB_OK);
			}
			else 
			{
				SetMixPrice();
				// Fills the first empty slot. If all five are full, nothing changes and true is
				// still returned.
				for(int i=0; i<5; ++i) {
					if(m_slot2[i].get_info().CharID == 0) {
						m_slot2[i].set_charinfo(data);
						break;
					}
				}
			}
		}

		update_displayType();
		
		return can;
	}
	
	void set_nextskill(MuhanDefine.iCharacterInfo next) {
		// The step hints must already be set by update_displayType, because visibility is copied
		// from hint 2.
		m_newSkill.gameObject.SetActive(m_slot2Step[2].activeSelf);
		
		if(m_newSkill.gameObject.activeSelf) {
			int skillno = 0;
			StaticData.iMuhan_BT_Char charstat;
			// If the lookup fails, nothing below runs and the slot keeps what it last showed.
			if(StaticData.Instance.GetMuhan_BT_Char(next.CharID, out charstat)) {
				//일반모드
				if(charstat.SkillOpenType == 0)	{
					//일반
					if(charstat.AttackType == 0) {
						skillno = int.Parse(next.Grade == 1 ? charstat.Skill[0] : next.Grade == 3 ? charstat.Skill[1] : next.Grade == 5 ? charstat.Skill[3] : "0");
					//마법
					} else {
						skillno = int.Parse(next.Grade == 1 ? charstat.Skill[0] : next.Grade == 3 ? charstat.Skill[3] : next.Grade == 5 ? charstat.Skill[4] : "0");
					}
				}
				//칼 사격 모드
				else {
					//일반
					if(charstat.AttackType == 0) {
						skillno = int.Parse(next.Grade == 1 ? charstat.Skill[0] : next.Grade == 2 ? charstat.Skill[1] : next.Grade == 4 ? charstat.Skill[3] : next.Grade == 6 ? charstat.Skill[2] : "0");
					//마법
					} else {
						skillno = int.Parse(next.Grade == 1 ? charstat.Skill[0] : next.Grade == 2 ? charstat.Skill[3] : next.Grade == 4 ? charstat.Skill[1] : next.Grade == 6 ? charstat.Skill[4] : "0");
					}
				}

				if(skillno > 0) {
					m_newSkill.initialize(skillno, next);
					m_newSkill.m_strLv.text = "1";
				} else {
					m_newSkill.gameObject.SetActive(false);
				}
			}
		}
	}

	void stop_calc() {
		// Empties and hides all five material slots and shows every open placeholder regardless of
		// grade; the main slot is left as it is.
		for(int i=0; i<5; ++i) {
			m_slot2[i].setEmpty();
			m_slot2[i].gameObject.SetActive(false);
			m_slot2Empty[i].gameObject.SetActive(true);
			if(m_slot2XXX[i] != null) {
			    m_slot2XXX[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Waits for the end of the frame before acting. Value 30 marks the animation as finished, 20
	/// plays a sound, and other values are ignored.
	/// </summary>
	public IEnumerator onEventAnimation(int intValue) {
		yield return new WaitForEndOfFrame();
		switch(intValue) {
		case 30:
			m_isEndAnim = true;
			break;
		case 20:
			m_maingame.playAudioClip("UI_RankUp_Shine.ogg");
			break;
		}
	}

	void EvolveCharCallback(SytaLin.CEvolveCharNotify notify) {
		bool result = notify.Result;
		int error = notify.ErrorCode;
		StopNetworkLoading();

		if (result == true) {
			// Removes each material the server lists as consumed from the local roster.
			for(int i=0;i<notify.listSubSlot.Count;++i) {
				MuhanDefine.iLogin.Inst.remove_character_value(notify.listSubSlot[i]);
			}

			// A negative gold value means the reply carries no balance, so the local gold is left
			// unchanged.
			if (notify.i32RemainGold > -1)
			{
				MuhanDefine.iLogin.Inst.GameMoney = notify.i32RemainGold;
			}
			
			MuhanDefine.iCharacterInfo beforeinfo = m_slot1.get_info();
			MuhanDefine.iCharacterInfo afterinfo;
			// Rebuilds the character from static data at the server's new grade. It keeps the slot
			// index, equipment, awakening and skills, then removes the old entry. If creation
			// fails, no result scene is queued, but the reply still counts as received.
			if(StaticData.Instance.CreateCharacter(beforeinfo.CharID, out afterinfo, notify.u8CurGrade)) {
				afterinfo.Slot = notify.i16MainSlot;
				afterinfo.Lev = 1;
				afterinfo.arrAttachEquipInfo = beforeinfo.arrAttachEquipInfo;	// 역사적으로 아이템 복사해준 코드
				afterinfo.bIsAwakening = beforeinfo.bIsAwakening; // 각성 유무 복사.
				
				// Clears the defaults and then copies every learned skill from the old entry.
				afterinfo.Skill.Clear();
				
				foreach(System.Collections.Generic.KeyValuePair<int,SytaLin.CSkillInfo> kvp in beforeinfo.Skill)
				{
					afterinfo.Skill.Add(kvp.Key,kvp.Value);
				}
				
				MuhanDefine.iLogin.Inst.remove_character_value(beforeinfo.Slot);
				
				// These static fields are how the result panel receives the outcome; it reads them
				// when it enters.
				UIPanelCharacterMixResult._cinfo				= afterinfo;
				UIPanelCharacterMixResult._isSuccess			= UIPanelCharacterMixResult.MixResultType.Success;
				UIPanelCharacterMixResult._isMailboxReceive		= 0;
				UIPanelCharacterMixResult._AgainGacha			= 0;
				UIPanelAnimActivity.InsertActivityTriggerScene( m_BtnMixOK, "12CharacterMixResult");
			}
			
			m_strMixPrice.text				= "0";
			m_isReceivePacket				= true;
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
			m_maingame.update_panelMainTopPanel();
		} else {
			// On failure, input is unlocked, the error is shown, the animation is rewound and the
			// materials are dropped; the main character stays.
			this.collider.enabled	= false;
			GameMain._isBlockBackspace = false;
			OpenMessageBox(UIPopupPanel.GetErrorMsg(error), UIPanelMessageBox.MsgType.MB_OK, 0);
			m_animComplete.Stop();
			m_animComplete.gameObject.SampleAnimation(m_animComplete.clip, 0.0f);
			stop_calc();
		}
	}
	
	public void onClickHelp(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickTabs(GameObject go) {
		m_maingame.playAudioClip("UI_Select.ogg");

		int num = 0;
		// If the clicked object matches no tab, num stays 0.
		for(int i=0; i<6; ++i) {
			if(m_BtnTabs[i] == go) { num = i; break; }
		}

		UIPanelAnimScene._AtOnce				= true;	// 씬으로 셋팅해달라고 함!
		go.SendMessage("onAnimActivityTriggerEvent");
		
		m_maingame.m_panelMain.GetPanelTeamList().setPanelState((MuhanDefine.TeamManageTab)num);
	}
	
	void onClickMixOK(GameObject go) {
		MuhanDefine.iCharacterInfo charinfo = m_slot1.get_info();
		// The gold check uses the undiscounted cost. The checks run in order: gold, then party,
		// then arena team, and the first failure ends the click.
		int subtom = Mathf.Abs(SytaLin.CGameConfig.GetEvolveCharCost((byte)(charinfo.Grade + 1)));
		if(MuhanDefine.iLogin.Inst.GameMoney < subtom) {
			m_maingame.find_UIPanelAnimScene("100BuyGold").onBeginEvent();
			return;
		} else if (charinfo.PartyIdx > 0) {
			OpenMessageBox(Localization.instance.Get("NotCharMix"), UIPanelMessageBox.MsgType.MB_OK);
			return;
		} else if (charinfo.ArenaDefenceTeamIdx > 0) {
			OpenMessageBox(Localization.instance.Get("NotCharSellArena"), UIPanelMessageBox.MsgType.MB_OK);
			return;            
		}
		
		OpenMessageBox(KeyTextReader.Instance.Get("MixNotic2"), UIPanelMessageBox.MsgType.MB_OKCancel, 870, gameObject);
	}
	
	void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg");
		m_maingame.setDefaultViewType();
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickSlot1(GameObject go) {
		// Acts only on a filled main slot. It clears every slot and the team list's selections,
		// re-sorts the list and redraws through EnterPanel.
		if(m_slot1.get_info().CharID > 0) {
			setEmptySlot();
			_MemberParty = false;
			m_state = 0;
			m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
			m_maingame.m_panelMain.GetPanelTeamList().onRetrySort();
			EnterPanel();
		}
	}
	
	public void onClickSlot2(GameObject go) {
		int num = 0;
		// If no slot matches, num stays 0.
		for(int i=0; i<5; ++i) {
			if(go == m_slot2[i].gameObject) {
				num = i;
				break;
			}
		}
		
		if(m_slot2[num].get_info().CharID > 0) {
			m_slot2[num].setEmpty();
			_MemberParty = false;
			// Removes one material but keeps the main character, so the state stays 1.
			m_state = 1;
			m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
			m_maingame.m_panelMain.GetPanelTeamList().onRetrySort();
			EnterPanel();
		}
	}
}
