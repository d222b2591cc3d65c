/*
 * Drives the death match tower lobby: floor details, a scrolling floor list, and the start and
 * reset actions. OnEnable finds the player's current floor in the static DeathMatch table, and
 * EnterPanel only raises m_isEntered so that the next Update runs SetEntered to fill the selected
 * floor, the buttons and the list. The list is reversed so that row 0 is the last table entry, and
 * cellForRowAtIndexPath and onClickFloor both convert with Count minus index minus one. Start and
 * reset each go through WebClient with a callback assigned just before the request.
 */
using UnityEngine;
using System; 
using System.Net;
using System.Collections;
using System.Collections.Generic;

using MuhanDefine;
using SytaLin;
using BraveRix;
using GarmeLia.Common;
using GarmeLia.Client;

public class UIPanelTower : UIPopupPanel {
	public GameObject m_BtnClose;
	public GameObject m_BtnStart;
	public GameObject m_BtnShop;
	public GameObject m_BtnResetDeathMatch;
	
	public UILabel m_strSelectFloor;
	public GameObject[] m_appearObj;
	public UITexture[] m_appearMobs;
	public UISprite[] m_stance;
	public UISprite[] m_stanceFrame;
	public UILabel m_strRemainResetCount;		
	public GameObject m_ClearStamp;
	public GameObject m_objRewardGold;
	public UILabel m_strRewardGoldNum;
	public GameObject m_objRewardDeathMatchPoint;
	public UILabel m_strRewardDeathMatchPointNum;
	
	public UICustomScrollView m_scrollView;
	public UIGrid m_Grid;
	public GameObject m_gridContents;
	public UIScrollBar m_scrollBar;
		
	private GameMain m_maingame;
	private int m_selectFloor;
	private int m_clearFloorIndex;
	
	void Awake() {
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
				
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnStart, onClickStartBattle);
		Define.Instance.AddClickEventListener(m_BtnResetDeathMatch, onClickResetDeathMatch);
		Define.Instance.AddClickEventListener(m_BtnShop, onClickShop);
			
		m_scrollView.getProfileImage += getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollView.removeCellContents += remove_contents;
		m_scrollView.requestNextInformation += requestNextInformation;
		m_scrollView.requestPrevInformation += requestPrevInformation;
	}
	
	/// <summary>
	/// Tower cells read this to decide which row shows the player's portrait.
	/// </summary>
	public int GetClearFloor() { return m_clearFloorIndex; }
		
	void OnEnable() {
		m_maingame.m_panelTop.EnableNickName( false );	
		
		// The table index whose FloorID equals the player's current floor becomes both the clear
		// index and the selection. If that floor's reward was taken, the selection moves one up
		// (index 4 selects 5) unless it is the last entry. With no match, both fields keep their
		// previous values.
		for(var i=0; i<StaticData.Instance.GetDeathMatch.Count; i++)
		{
			if(StaticData.Instance.GetDeathMatch[i].FloorID == iLogin.Inst.deathMatchInfo.i32CurFloorID)
			{
				m_clearFloorIndex = i;
				m_selectFloor = i;
				if(iLogin.Inst.deathMatchInfo.bIsReward && i+1 < StaticData.Instance.GetDeathMatch.Count)
					m_selectFloor = i+1;
				break;
			}
		}
	}
	
	void Start() {
		Define.Instance.SendGoogleAnalyticsEvent( new GAEvent( "GAME_ACTION", "Deathmatch Lobby" ) );
		Define.Instance.SendGoogleAnalyticsScreen( "Deathmatch Lobby" );
	}
	
	void Update() {
		// EnterPanel only sets the flag, so the panel is filled on the following frame, and
		// SetEntered clears the flag so this runs once.
		if (m_isEntered)
			SetEntered();
	}
	public void SetPlayCountLable()
	{
		m_strRemainResetCount.text = iLogin.Inst.deathMatchInfo.u8ResetCnt.ToString();
	}
	
	void SetEntered() {
		SelectedFloor();
		
		SetPlayCountLable();
		
		Define.Instance.SetButtonEnable( m_BtnStart, true );
		Define.Instance.SetButtonEnable( m_BtnResetDeathMatch, iLogin.Inst.deathMatchInfo.u8ResetCnt > 0 );
		LoadBuildingFloor();
		m_isEntered = false;
	}
	
	void LoadBuildingFloor() {
		int iFloorCount = StaticData.Instance.GetDeathMatch.Count;
		m_scrollView.initialize(iFloorCount, true);
		float value = 1.0f;
		// Row 0 is the highest floor, so a scroll value of 1 shows the low floors at the end of
		// the list. Between the clamped ends the value is linear: 41 floors and clear index 20
		// give 1 - 20/40 = 0.5.
		if(m_clearFloorIndex <= 3)
			value = 1.0f;
		else if(m_clearFloorIndex >= iFloorCount - 4)
			value = 0.002f;
		else 
			value = 1.0f - (float)m_clearFloorIndex / (float)(iFloorCount - 1);
		
		StartCoroutine(ScrollTower(value));
		
		List<UICustomDragPanelContents> contentList = m_scrollView.GetScrollCustomCellList();
		// Listeners go on the cell objects that the scroll view returns after initialize, so
		// onClickFloor can read each cell's m_index.
		foreach (UICustomDragPanelContents content in contentList)
			Define.Instance.AddClickEventListener(content.gameObject, onClickFloor);
	}
	
	IEnumerator ScrollTower(float fDestValue) {
		float fVelocity = 0.0f;
		// The bar starts away from the target (0.9 when heading to 1, otherwise 1.0), so the
		// scroll always moves visibly.
		m_scrollBar.scrollValue = fDestValue >= 1.0f  ? 0.9f : 1.0f;
		while (true) {
			m_scrollBar.scrollValue = Mathf.SmoothDamp(m_scrollBar.scrollValue, fDestValue, ref fVelocity, 0.1f);
			yield return null;

			// The check comes after the yield, so the bar moves for at least one frame; once it is
			// within 0.001 of the target it snaps there and the coroutine ends.
			if (0.001f >= Mathf.Abs(m_scrollBar.scrollValue - fDestValue)) {
				m_scrollBar.scrollValue = fDestValue;
				break;
			}
		}	
	}
	
	void SelectedFloor()
	{
		iDeathMatch info = StaticData.Instance.GetDeathMatch[m_selectFloor];
					
		int floorIndex = info.FloorID - 3000;
		m_strSelectFloor.text = floorIndex.ToString();

		// Exactly 11 enemy slots are read, so NormalNPC, NormalNPCGrade and the four slot arrays
		// need at least 11 entries; a slot whose ID is 0 or less is hidden.
		for (int i = 0; (int)i < 11; i++) {
			m_appearObj[i].gameObject.SetActive(info.NormalNPC[i] > 0);
			if (info.NormalNPC[i] > 0)
			{
				StaticData.iMuhan_BT_Char charInfo;
				if (StaticData.Instance.GetMuhanCharacters.TryGetValue(info.NormalNPC[i], out charInfo))
				{
					string[] strElementType = {string.Empty, "IconStanceFireSmall", "IconStanceWaterSmall",
						"IconStanceTreeSmall", "IconStanceLightSmall", "IconStanceDarkSmall"};
					m_appearMobs[i].mainTexture = Define.Instance.GetCharPortrait( info.NormalNPCGrade[i], charInfo.strID, true );
					m_stanceFrame[i].color = Define.Instance.GetColorCharacterElementType(charInfo.ElementalType);
					// ElementalType indexes the name array directly, and type 0 maps to an empty
					// sprite name.
					m_stance[i].spriteName = strElementType[charInfo.ElementalType];
					m_stance[i].MakePixelPerfect();
				}
			}
		}	
		
		// A floor counts as cleared when it is below the current one, or when it is the current
		// one and its reward was already taken.
		bool bIsCleared = m_selectFloor < m_clearFloorIndex;
		if(m_selectFloor == m_clearFloorIndex && iLogin.Inst.deathMatchInfo.bIsReward)
			bIsCleared = true;
		m_ClearStamp.SetActive(bIsCleared);	
		
		// Both reward objects are hidden first so that a floor without gold or points does not
		// keep the previous floor's reward visible.
		m_objRewardGold.SetActive(false);
		m_objRewardDeathMatchPoint.SetActive(false);
		if(info.RewardGold>0)
		{
			m_objRewardGold.SetActive(true);
			m_strRewardGoldNum.text = info.RewardGold.ToString();
		}
		if(info.RewardPoint>0)
		{
			m_objRewardDeathMatchPoint.SetActive(true);
			m_strRewardDeathMatchPointNum.text = info.RewardPoint.ToString();
		}	
	}

	public override void EnterPanel() {		
		m_popuppanelEntered = true;
		m_isEntered = true;
	}
	
	public override void ExitPanel() {
		m_popuppanelEntered = false;
	}
	
	public override void ReponseMessageBox(int clickType) {
		// Only OK presses act, and UIPanelMessageBox.m_attribute tells which request to send. The
		// reset confirmation is opened with CHANGE_GUILD_NAME, so that attribute leads to
		// ResetDeathMatchInfo.
		if( clickType != (int)UIPanelMessageBox.MsgType.MB_OK )
			return;
		if( UIPanelMessageBox.m_attribute == (int)GAME_COMMON_DEFINE.MSG_ATTRIBUTE.GUILD_STORE_LACK_RESOURCE ) {	
			BeginBuildingBattle();
		} else if( UIPanelMessageBox.m_attribute == (int)GAME_COMMON_DEFINE.MSG_ATTRIBUTE.CHANGE_GUILD_NAME ) {
			StartNetworkLoading();
			WebClient.Instance.EventDelegate.OnResetDeathMatchInfo = ResetDeathMatchInfoCallback;
			
			NoneRequest request = new NoneRequest();
			WebClient.Instance.Command.ResetDeathMatchInfo(request);		
		}
	}
	
	public override void DidEndedAppearAnim() {
	}
	
	public override void DidEndedExitAnim() {
	}
	
	void BeginBuildingBattle() {
		// The floor and game type are stored before the request so they are in place when the
		// callback loads the in-game scene.
		StartGameInfo.SelectedMuhanBuildingFloor = m_selectFloor;
		StartGameInfo.GameType = EGAME_TYPE.eGameType_PenetrateBuilding;
			
		StartNetworkLoading();
		WebClient.Instance.EventDelegate.OnStartGameForDeathMatch = StartGameForDeathMatchCallback;
		NoneRequest request = new NoneRequest();
		WebClient.Instance.Command.StartGameForDeathMatch(request);		
	}
	
	void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath) {
		if(content.m_cell==null)
			return;
		int iFloorCount = StaticData.Instance.GetDeathMatch.Count;
		if( indexPath < iFloorCount )
		{
			UIPanelTowerContents towerCell = (UIPanelTowerContents) content.m_cell;
			// Rows are reversed: with 30 floors, row 0 shows table entry 29 and row 29 shows entry
			// 0, and rows past the table are left unchanged.
			towerCell.initialize(StaticData.Instance.GetDeathMatch[iFloorCount-indexPath-1]);
		}
	}
	
	string getProfileImageURL(UICustomScrollView scrollView, int indexPath) {
		return string.Empty;
	}
	
	public void remove_contents(UICustomScrollView scrollView, int indexPath) {
	}
	
	void requestNextInformation(UICustomScrollView scrollView) {
	}
	
	void requestPrevInformation(UICustomScrollView scrollView) {
	}

	void StartGameForDeathMatchCallback(CStartGameForDeathMatchNotify notify) {
		StopNetworkLoading();
		bool result = notify.Result;
		int errorCode = notify.ErrorCode;
		
		if (result == true) {
			// On success the clear act and stage are reset, and the token, party and mission
			// updates from the reply are stored. The result panel is then told which floor entry
			// was played before the scene loads.
			GameMain._ClearLastActNo = 0;
			GameMain._ClearLastStageNo =0;	
						
			MuhanDefine.StartGameInfo.GameToken = notify.i32GameToken;
			
			GameMain.UpdateJoinCharacterInfo( ref notify.listPartyCharInfo );
			GameMain.update_missionInfo( notify.listUpdateMissionInfo );
			UIPanelResultBuilding._DeathMatch = StaticData.Instance.GetDeathMatch[m_selectFloor];
			m_maingame.LoadIngameScene( false );
		} else {
			OpenMessageBox(GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}
	
	void ResetDeathMatchInfoCallback(CResetDeathMatchInfoNotify notify) {
		bool result = notify.Result;
		int errorCode = notify.ErrorCode;
		if (result == true) {
			iLogin.Inst.deathMatchInfo.u8ResetCnt = notify.u8ResetCnt;
			iLogin.Inst.deathMatchInfo.i32CurFloorID = notify.i32FloorID;
			// Re-running OnEnable recomputes the clear and selected indices from the new floor ID,
			// and m_isEntered makes the next Update rebuild the panel.
			m_isEntered = true;
			OnEnable();			
					
			OpenMessageBox(KeyTextReader.Instance.Get("CompleteBuildingPlayCntCharge"), UIPanelMessageBox.MsgType.MB_OK, 0, null);

		} else {
			OpenMessageBox(GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
		StopNetworkLoading();
	}
	
	void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickResetDeathMatch(GameObject go) {
		if(iLogin.Inst.deathMatchInfo.u8ResetCnt < 1)
		{
			OpenMessageBox(Localization.instance.Get("VIPLimit"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			return;
		}
		OpenMessageBox(KeyTextReader.Instance.Get("ConfirmDeathmatchReset"), UIPanelMessageBox.MsgType.MB_OKCancel, (int)GAME_COMMON_DEFINE.MSG_ATTRIBUTE.CHANGE_GUILD_NAME, gameObject);
	}
	
	void onClickStartBattle(GameObject go) {
		// Floors below the clear index do not start a battle; the current floor and those above it
		// go on.
		if(m_selectFloor < m_clearFloorIndex)
			return;
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");		
		BeginBuildingBattle();
	}
	
	void onClickFloor(GameObject go) {
		m_maingame.playAudioClip("UI_Select.ogg");
		
		UICustomDragPanelContents content = go.GetComponent<UICustomDragPanelContents>();
		m_selectFloor = StaticData.Instance.GetDeathMatch.Count - content.m_index - 1;
		SelectedFloor();

		bool bEnterButtonEnable = m_selectFloor <= m_clearFloorIndex;
		// The floor above the current one is also enterable once the current floor's reward was
		// taken, so clear index 4 with the reward taken enables Start for indices 0 to 5.
		if(iLogin.Inst.deathMatchInfo.bIsReward && m_selectFloor == m_clearFloorIndex+1)
			bEnterButtonEnable = true;
		Define.Instance.SetButtonEnable( m_BtnStart, bEnterButtonEnable );
	}
	
	void onClickShop(GameObject go) {
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		GameMain.GetGameMain().playAudioClip("UI_MenuOpen.ogg");
		// The shop type is set in a static before the button's trigger event, so UIPanelPointShop
		// reads DeathMatch as its type.
		UIPanelPointShop._Type = UIPanelPointShop.TYPE.DeathMatch;
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
