/*
 * Pause popup for story and special stages that either resumes play or ends the stage through a
 * server request and returns to the main scene. start_pausepanel must run first to store the
 * cleared-NPC count and play time that onClickExitGame sends. The exit path registers the matching
 * callback and sends the request. On success the callback restores the time scale and loads Main;
 * on failure it only opens an error box and the panel stays.
 */
using UnityEngine;
using GarmeLia.Common;

using SytaLin;
using MuhanDefine;

public class UIPanelPause : UIPopupPanel
{
	public GameObject[] m_rewards;

	public GameObject	m_butExitGame;
	public GameObject	m_butResume;

	private int 	m_clearNPCIndex;
	
	GameRuns m_maingame;
	int		m_playtime;
	
	// Use this for initialization
	void Awake ()
	{
		m_maingame = GameRuns.GetGameRuns();
		
		m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
		m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		Define.Instance.AddClickEventListener(m_butExitGame, onClickExitGame);
		Define.Instance.AddClickEventListener(m_butResume, onClickResumeGame);
		// The exit button is disabled while the default tutorial guide runs.
		Define.Instance.SetButtonEnable(m_butExitGame, !InGameTutorialSystem.Instance.IsDefaultTutorialGuide);
	}
	
	void Start()
	{
	}

	void OnEnable()
	{
		// Reset on enable and again every frame while this panel is active, so the value stays
		// zero as long as the pause is shown.
		UIEventListener._OnClickEnabledTime = 0;
	}
	
	void OnDisable()
	{
	}
	void Update()
	{
		UIEventListener._OnClickEnabledTime = 0;
	}
	
	
	public void start_pausepanel(int clearNPCIndex, int playtime)
	{
		m_clearNPCIndex = clearNPCIndex;
		m_playtime = playtime;
	
		foreach(GameObject obj in m_rewards)
		    obj.SetActive(false);
	}
	
	
	private void EndGameForStoryModeCallback (CEndGameForStoryModeNotify notify)
	{
		int err = notify.ErrorCode;
		StopNetworkLoading();
		
		// GameMain decides success; the local error code is only used to pick the message.
		bool bResult = GameMain.EndGameForStoryModeCallback(notify);
		
		if(bResult)
		{
			// Time scale goes back to 1 before the scene load so the Main scene starts at normal
			// speed.
			Time.timeScale = 1;
			GameMain._MainEnterState = 0;
			UIMainGameTimer.Instance.calc_finishbattle_time();
			GameMain.BeginLoadingScene("Main");
		}
		else
		{
			OpenMessageBox(UIPopupPanel.GetErrorMsg(err), UIPanelMessageBox.MsgType.MB_OK);
		}
	}
	
	private void EndGameForSpecialModeCallback(CEndGameForSpecialModeNotify notify)
	{
		int err = notify.ErrorCode;
		StopNetworkLoading();
		
		bool bResult = GameMain.EndGameForSpecialModeCallback(notify);
		
		if(bResult)
		{
			Time.timeScale = 1;
			GameMain._MainEnterState = 0;
			UIMainGameTimer.Instance.calc_finishbattle_time();			
			GameMain.BeginLoadingScene("Main");
		}
		else
		{
			OpenMessageBox(UIPopupPanel.GetErrorMsg(err), UIPanelMessageBox.MsgType.MB_OK);
		}
	}
	
	void onClickExitGame(GameObject go)
	{
		//Sound control
		m_maingame.playAudioClip("UI_Cancel.ogg");

		// Only game types ordered at or below eGameType_SpecialMode end the game here; for other
		// types, and for an enter mode other than story or special, the click only plays the
		// sound.
		if (MuhanDefine.StartGameInfo.GameType <= EGAME_TYPE.eGameType_SpecialMode)
		{
            if (m_clearNPCIndex < 0)
				m_clearNPCIndex = 0;
			
			StartNetworkLoading();
			
            if (UIPanelMainStage._EnterMode == EGAME_TYPE.eGameType_StoryMode)
            {
				WebClient.Instance.EventDelegate.OnEndGameForStoryMode =
				    this.EndGameForStoryModeCallback;
				
					CEndGameForStoryModeRequest Request = new CEndGameForStoryModeRequest();
					Request.i32GameToken = MuhanDefine.StartGameInfo.GameToken;
					Request.i32ActID = GameMain.m_selectAct;
					Request.i32StageID = GameMain.m_selectstage;
					Request.eStageClearType = ESTAGE_CLEAR_TYPE.eStageClearType_Clear;
					// The casts are unchecked by default, so values keep only their low bits: 300
					// cleared NPCs would be sent as 44.
					Request.i16ClearTime = (short)m_playtime;
					Request.u8ClearNPCCnt = (byte)m_clearNPCIndex;
					Request.u8ClearBossCnt = 0;
					
				WebClient.Instance.Command.EndGameForStoryMode(Request);
            }
            else if (UIPanelMainStage._EnterMode == EGAME_TYPE.eGameType_SpecialMode)
            {
				WebClient.Instance.EventDelegate.OnEndGameForSpecialMode =
				    this.EndGameForSpecialModeCallback;
				
					CEndGameForSpecialModeRequest Request = new CEndGameForSpecialModeRequest();
					Request.i32GameToken = MuhanDefine.StartGameInfo.GameToken;
					Request.i32ActID = GameMain.m_selectAct;
					Request.i32StageID = GameMain.m_selectstage;
					Request.eStageClearType = ESTAGE_CLEAR_TYPE.eStageClearType_Clear;
					Request.i16ClearTime = (short)m_playtime;
					Request.u8ClearNPCCnt = (byte)m_clearNPCIndex;
					Request.u8ClearBossCnt = 0;
					
				WebClient.Instance.Command.EndGameForSpecialMode(Request);
            }
		}
	}
	
	void onClickResumeGame(GameObject go)
	{
		//Sound control
		m_maingame.playAudioClip("UI_Button.ogg");
		
		// 게임 벗어나기 추가되어서, 계속하기 넣음.
		if(Define.Instance.InGameSpeed)
			Time.timeScale = 1.5f;
		else
			Time.timeScale = 1;
		// Time scale is restored first (1.5 with the in-game speed option, otherwise 1), then the
		// pause flag is cleared and the panel is hidden.
		InGameSystem.Instance.SetPause = false;
		gameObject.SetActive(false);
	}
}
