/*
 * Pause popup for a stress game mode: Exit reports the game's end to the server, and Resume
 * restarts game time and hides the panel. On Exit, a loading indicator starts, a callback is
 * registered on the web client's event delegate, and a request is sent. Which request is sent
 * depends on the current game type. When the reply comes, the callback stops the loading
 * indicator. On success it restores normal time, copies the returned gold (and revenge counters)
 * into the login state, and loads the "Main" scene. On failure it only shows an error message box.
 * Hiding the panel by any means calls a half resume on the in-game system.
 */
using UnityEngine;

using GarmeLia.Common;
using SytaLin;

public class UIPanelPauseStress : UIPopupPanel {

	public GameObject[] m_rewards;
	public GameObject m_butExitGame, m_butResume;

	AudioClip m_sndButton;

	void Awake() {
		MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle( "UI_Button.ogg", "OutgameSound.ab", out m_sndButton );

		// Fills the inherited loading panel and message box fields from the in-game UI once, when
		// the object wakes.
		m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
	}

	// Use this for initialization
	void Start () {
		MuhanDefine.Define.Instance.AddClickEventListener( m_butExitGame, onClickExitGame );
		MuhanDefine.Define.Instance.AddClickEventListener( m_butResume, onClickResumeGame );
	}
    void OnEnable(){
		// Zeroed on every enable and again in every Update, so the value stays 0 while this panel
		// is active.
		UIEventListener._OnClickEnabledTime = 0.0f;
    } 
	// Update is called once per frame
	void Update () {
		UIEventListener._OnClickEnabledTime = 0.0f;
    }
    
	void OnDisable() {
		InGameSystem.Instance.Half_Resume();
	}

	void EndGameForBreakDownStressCallback( CEndGameForBreakDownStressNotify notify ) {
		StopNetworkLoading();

		// On failure, time scale and scene are left unchanged; the player stays on the pause panel
		// with an error box.
		if( notify.Result ) {
			Time.timeScale = 1;
			MuhanDefine.iLogin.Inst.GameMoney = notify.i32RemainGold;

			GameMain.RefreshMissionInfoList( ref notify.listUpdateMissionInfo );

			// 게임의 상태를 바꾸는 부분
			GameMain._MainEnterState = 0;

			UIMainGameTimer.Instance.calc_finishbattle_time();
            GameMain.BeginLoadingScene("Main");
		}
		else OpenMessageBox( GetErrorMsg( notify.ErrorCode ), UIPanelMessageBox.MsgType.MB_OK );
	}

	void EndGameForBattleforRevengeCallback( CEndGameForBattleforRevengeNotify notify ) {
		StopNetworkLoading();

		if( notify.Result ) {
			Time.timeScale = 1;
			MuhanDefine.iLogin.Inst.GameMoney = notify.i32RemainGold;
			MuhanDefine.iLogin.Inst.u8BattleforRevengeCnt = notify.u8BattleforRevengeCnt;
			MuhanDefine.iLogin.Inst.u8BattleforRevengeCntForCash = notify.u8BattleforRevengeCntForCash;
			MuhanDefine.iLogin.Inst.u8BattleforRevengeWinCnt = notify.u8BattleforRevengeWinCnt;
			
			UIMainGameTimer.Instance.calc_finishbattle_time();
			GameMain._MainEnterState = 0;
			UIMainGameTimer.Instance.calc_finishbattle_time();
            GameMain.BeginLoadingScene("Main");
		}
		else OpenMessageBox( GetErrorMsg( notify.ErrorCode ), UIPanelMessageBox.MsgType.MB_OK );
	}

	void onClickExitGame( GameObject go ) {
		AudioManager.Instance.PlayAudioClip( m_sndButton );

		StartNetworkLoading();

		// The NPC break-down type ends through the revenge request, and every other type through
		// the break-down-stress request. Each branch registers its callback before sending, so the
		// reply is routed to the matching handler.
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC) {
			WebClient.Instance.EventDelegate.OnEndGameForBattleforRevenge = EndGameForBattleforRevengeCallback;
			
			CEndGameForBattleforRevengeRequest request = new CEndGameForBattleforRevengeRequest();
			// Ending from pause reports zero reward gold.
			request.i16RewardGold = 0;
			
			request.i32GameToken = MuhanDefine.StartGameInfo.GameToken;
			
			WebClient.Instance.Command.EndGameForBattleforRevenge( request );
						
		} else {
			WebClient.Instance.EventDelegate.OnEndGameForBreakDownStress = EndGameForBreakDownStressCallback;
			
			CEndGameForBreakDownStressRequest request = new CEndGameForBreakDownStressRequest();
			
			request.i16ClearNPCCnt = 0;
			request.i16ClearObjectCnt = 0;
			request.i16RewardGold = 0;
			
			request.i32GameToken = MuhanDefine.StartGameInfo.GameToken;
			// Only the break-down-stress request carries the sticker selected on the stress panel.
			request.i32StickerID = UIPanelStress._SelectStickerID;
			
			WebClient.Instance.Command.EndGameForBreakDownStress( request );
		}
	}

	void onClickResumeGame( GameObject go ) {
		AudioManager.Instance.PlayAudioClip( m_sndButton );

		// For example, with InGameSpeed on, resuming sets the time scale to 1.5 instead of 1.
		if( MuhanDefine.Define.Instance.InGameSpeed ) {
			Time.timeScale = 1.5f;
		}
		else Time.timeScale = 1;

		gameObject.SetActive( false );
	}
}

/// <summary>
/// Pairs a round number with a time value; the constructor sets both fields.
/// </summary>
public struct RoundInfo {
	public int iRound;
	public int iTime;
	public RoundInfo(int iround, int itime)
	{
		iRound = iround;
		iTime = itime;
	}
}
