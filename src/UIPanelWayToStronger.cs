/*
 * Tip popup that suggests one way to make the team stronger, drawn at random from the ways the
 * player's roster qualifies for. After the appear animation, DidEndedAppearAnim clears state and
 * calls setType. setType builds the candidate list, picks one, sets the talk and button texts and
 * the scene name, and for some choices sets static state in other panels straight away. The tutor
 * sprite is then chosen from the picked type. Go sends the scene name and the activity event to
 * its button, and the end of the exit animation returns to the lobby.
 */
using UnityEngine;
using System.Collections.Generic;
using MuhanDefine;

public class UIPanelWayToStronger : UIPopupPanel
{
	public GameObject 	m_btnClose;
	public GameObject	m_BtnGo;
	public UISprite		m_Tutor;
	public UILabel		m_strTalkBox;
	public UILabel		m_strButtonDesc;
	public UILabel		m_strLaterBtnDesc;
	
	private GameMain 	m_maingame;
	/// <summary>
	/// Candidate tutor types stored as ints and rebuilt on every appearance.
	/// </summary>
	private List<int> 	m_listAvailableType = new List<int>();
	
	/// <summary>
	/// Indexed by the integer value of m_eType, so the order has to follow eTutorType's numbering
	/// and cover every value that can be picked.
	/// </summary>
	private string[] 	m_arrSpriteName = new string[] { "None", "Stronger5", "Stronger3", "Stronger2", "Stronger1", 
														"Stronger0", "Stronger4", "TutorialGirl" }; 
	private eTutorType	m_eType;
	/// <summary>
	/// Scene name sent to the Go button. It stays empty if the picked type matches no case in
	/// setType.
	/// </summary>
	private string		m_strAnimSceneName;
														
	void Awake() {
		OnAwake();
		m_maingame	= GameMain.GetGameMain();
		m_panel_msgbox	= m_maingame.m_panel_msgbox;
		m_panel_loading	= m_maingame.m_panel_loading;
	}
	
	void Start()
	{
		Define.Instance.AddClickEventListener(m_btnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnGo, onClickGo);
	}
	void Update()
	{
		// The escape key acts like the close button.
		if(m_maingame != null && m_maingame.isKeyUpEscapeKey()) {
		    onClickClose(m_btnClose);
		}
	}
	
	void OnOpenPanelAnimation() {
	}

	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	
	public override void DidEndedExitAnim()
	{
		// When the closing animation ends, the lobby window is shown again.
		m_maingame.ShowLobbyWindowProcess();
	}
	
	public override void DidEndedAppearAnim() {
		// Clearing first matters because setType only appends; without it, candidates would pile
		// up across openings and skew the random pick.
		m_listAvailableType.Clear();
		m_strAnimSceneName = string.Empty;
		
		// setType has to run before the sprite lookup below, because the lookup reads the m_eType
		// it sets.
		setType();
		
		// texture setting
		m_Tutor.spriteName = m_arrSpriteName[(int)m_eType];
		m_Tutor.MakePixelPerfect();
	}
	
	private void setType() {
		// The two shop types are always added, so the list is never empty and the Random.Range
		// call below always has a valid index.
		m_listAvailableType.Add((int)eTutorType.eShopGear); // 장비샵
		m_listAvailableType.Add((int)eTutorType.eShopHire); // 고용상점
		
		// 5명 이상이면 레벨 업, 파워 강화 가능.
		if (iLogin.Inst.ArrChars.Count > 4) {
			m_listAvailableType.Add((int)eTutorType.eLevelUp);
			m_listAvailableType.Add((int)eTutorType.ePowerUp);
		}
		
		// 장비가 1개 이상이면...
		if (iLogin.Inst.ArrEquip.Count > 0) {
			// Gear enchanting becomes a candidate once the player owns at least one piece of
			// equipment.
			m_listAvailableType.Add((int)eTutorType.eEnchantGear); // 장비강화
		}
		
		// 30이상 클로니와 같은 등급이 7명이상일때 이면...
		bool bCloniExists = false;
		// Only the first character at level 30 or above decides which grade is counted. If that
		// character is grade 3 and seven characters in the roster are grade 3, promotion is added;
		// the grades of other level-30 characters are not checked.
		iCharacterInfo temp = iLogin.Inst.ArrChars.Find(x => (int)x.Lev >= 30);
		bCloniExists = (temp.CharID > 0);
		if (bCloniExists) {
			int id = temp.Grade;
			var result = iLogin.Inst.ArrChars.FindAll(x => {return x.Grade == id;});
			if (result.Count >= 7) {
				m_listAvailableType.Add((int)eTutorType.ePromotion); // 승급.
			}
		}
		
		// The integer overload of Random.Range excludes the upper bound, so 3 candidates give
		// index 0, 1 or 2.
		int index = UnityEngine.Random.Range(0, m_listAvailableType.Count);
		m_eType = (eTutorType)m_listAvailableType[index];
		
		// Each case sets the scene name and the three texts. Some cases also change other panels'
		// static or tab state at once, before the player presses either button.
		switch(m_eType) {
			case eTutorType.eLevelUp:
				m_strAnimSceneName = "11CharacterLevelUp";
				m_strTalkBox.text		= Localization.instance.Get("HowToStr_LevelUp");
				m_strButtonDesc.text	= Localization.instance.Get("Button_HowToStr_LevelUp");
				m_strLaterBtnDesc.text	= Localization.instance.Get("Button_HowToStr_later_LevelUp");
				break;
				
			case eTutorType.ePowerUp:
				m_strAnimSceneName = "11CharacterEnchant";
				m_strTalkBox.text		= Localization.instance.Get("HowToStr_PowerUp");
				m_strButtonDesc.text	= Localization.instance.Get("Button_PowerUp");
				m_strLaterBtnDesc.text	= Localization.instance.Get("Button_HowToStr_later_PowerUp");
				break;
				
			case eTutorType.ePromotion:
				// 승급으로 바로 보내준다.
				m_maingame.m_panelMain.GetPanelTeamList().setPanelState(TeamManageTab.Mix);

				// For promotion, the team list is already switched to Mix mode and party members
				// are set as the default, so the mix screen opens ready when reached.
				UIPanelTeamList._ViewType = UIPanelTeamList.EType.MixMode;
				
				// 승급 디폴트 값을 파티원으로 세팅해준다.
				UIPanelCharacterMix._MemberParty = true;
				
				m_strAnimSceneName = "11CharacterMix";
				m_strTalkBox.text		= Localization.instance.Get("HowToStr_Promotion");
				m_strButtonDesc.text	= Localization.instance.Get("Button_Promotion");
				m_strLaterBtnDesc.text	= Localization.instance.Get("Button_HowToStr_later_Promotion");
				break;
				
			case eTutorType.eSkillLevelUp:
				UIPanelCharacterSkill skillPanel = m_maingame.m_panelMain.GetPanelCharacterSkill();
				UIPanelTeamList teamPanel = m_maingame.m_panelMain.GetPanelTeamList();
				
				// Puts the team list into skill-up mode and initializes the skill panel before the
				// texts are set.
				teamPanel.setPanelState(TeamManageTab.SkillUP);
				UIPanelTeamList._ViewType = UIPanelTeamList.EType.SkillUpMode;
				skillPanel.Init();
				
				m_strAnimSceneName = "11CharacterSkill";
				m_strTalkBox.text		= Localization.instance.Get("HowToStr_SkillLevelUp");
				m_strButtonDesc.text	= Localization.instance.Get("Button_SkillLevelUp");
				m_strLaterBtnDesc.text	= Localization.instance.Get("Button_HowToStr_later_SkillLevelUp");
				break;
				
			case eTutorType.eShopGear:
				// The shop tab is stored statically for the shop panel, 2 here and 1 for the hire
				// case; both share the "20Shop" scene, so only this value tells them apart.
				UIPanelShop._TabValue = 2;
				m_strAnimSceneName = "20Shop";
				m_strTalkBox.text		= Localization.instance.Get("HowToStr_ShopGear");
				m_strButtonDesc.text	= Localization.instance.Get("Button_HowToStr_ShopGear");
				m_strLaterBtnDesc.text	= Localization.instance.Get("Button_HowToStr_later_ShopGear");
				break;
				
			case eTutorType.eEnchantGear:
				m_strAnimSceneName = "11InventoryMain";
				m_strTalkBox.text		= Localization.instance.Get("HowToStr_GearEnchant");
				m_strButtonDesc.text	= Localization.instance.Get("Button_HowToStr_GearEnchant");
				m_strLaterBtnDesc.text	= Localization.instance.Get("Button_HowToStr_later_GearEnchant");
				break;
				
			case eTutorType.eShopHire:
				//고용상점
				UIPanelShop._TabValue = 1;
				m_strAnimSceneName = "20Shop";
				m_strTalkBox.text		= Localization.instance.Get("HowToStr_ShopStaff");
				m_strButtonDesc.text	= Localization.instance.Get("Button_HowToStr_ShopStaff");
				m_strLaterBtnDesc.text	= Localization.instance.Get("Button_HowToStr_later_ShopStaff");
				break;
		}
	}
	
	private void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		// Closing goes through the button's own activity animation; the lobby returns in
		// DidEndedExitAnim.
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickCharHire(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickEnchant(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		
		// Switches the team list to the Enchant tab before the button's activity event is sent.
		m_maingame.m_panelMain.GetPanelTeamList().setPanelState(TeamManageTab.Enchant);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickEquip(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickLevelUp(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickMixUp(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickSkillUp(GameObject go) {
		UIPanelCharacterSkill skillPanel = m_maingame.m_panelMain.GetPanelCharacterSkill();
		UIPanelTeamList teamPanel = m_maingame.m_panelMain.GetPanelTeamList();
		
		// Prepares the same skill-up state as the eSkillLevelUp case in setType before triggering
		// the button's activity.
		teamPanel.setPanelState(TeamManageTab.SkillUP);
		UIPanelTeamList._ViewType = UIPanelTeamList.EType.SkillUpMode;
		skillPanel.Init();
		
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickGo(GameObject go) {
		// The scene picked in setType reaches the button by SendMessage before the activity event
		// is sent.
		go.SendMessage("setAnimPanelScene", m_strAnimSceneName);
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		
		go.SendMessage("onAnimActivityTriggerEvent");
		
		// Only power-up also switches the team list to the Enchant tab, and it does so after the
		// activity event.
		if (m_eType == eTutorType.ePowerUp)
			m_maingame.m_panelMain.GetPanelTeamList().setPanelState(TeamManageTab.Enchant);
	}
}
