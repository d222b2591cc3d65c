/*
 * Pause popup for building modes. Resume restores the time scale and hides the panel, while exit
 * either hands an infinity PvE battle to the in-game UI's result step or ends a death match
 * through the web server. On a successful death match reply the callback restores the time scale,
 * sends analytics and loads Main; on failure it only shows the error.
 */
using UnityEngine;
using GarmeLia.Common;
using GarmeLia.Client;

using SytaLin;
using MuhanDefine;

public class UIPanelPauseBuilding : UIPopupPanel 
{
	public GameObject	m_butExitGame;
	public GameObject	m_butResume;

	private AudioClip m_sndButton;

	void Awake()
	{
		Define.Instance.LoadAudioClipFromAssetBundle("UI_Button.ogg", "OutgameSound.ab", out m_sndButton);
		m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
		m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
	}

	// Use this for initialization
	void Start () 
	{
		// Listeners are added in Start, not Awake, so clicks are wired only once the object has
		// been enabled.
		Define.Instance.AddClickEventListener(m_butExitGame, onClickExitGame);
		Define.Instance.AddClickEventListener(m_butResume, onClickResumeGame);
	}
	

	void Update()
	{
		// Kept at zero every frame while this panel is active.
		UIEventListener._OnClickEnabledTime = 0;
	}


	private void EndGameForDeathMatchCallback(CEndGameForDeathMatchNotify notify)
	{
		StopNetworkLoading();
		
		bool Result = notify.Result;
		int Error_code = notify.ErrorCode;

		if(Result == true)
		{
			Time.timeScale = 1;
			Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Deathmatch End"));
            Define.Instance.SendGoogleAnalyticsScreen("Deathmatch End");
			GameMain._MainEnterState = 0;
			UIMainGameTimer.Instance.calc_finishbattle_time();
			GameMain.BeginLoadingScene("Main");
		}
		else
		{
			OpenMessageBox(UIPopupPanel.GetErrorMsg(Error_code), UIPanelMessageBox.MsgType.MB_OK);
		}
	}

	void	onClickExitGame(GameObject go)
	{
		AudioManager.Instance.PlayAudioClip(m_sndButton);
		// Infinity PvE exits locally with no server request; every other type goes through the
		// death match end request.
		if (MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle)
		{
			Time.timeScale = 1;
			AudioManager.Instance.PlayAudioClip(m_sndButton);
			InGameSystem.Instance.m_InGameUI.PauseResultInfinityPvEBattle();
			gameObject.SetActive(false);
		}
		else
		{
			StartNetworkLoading();

			iDeathMatch deathmatch = StaticData.Instance.GetDeathMatch[MuhanDefine.StartGameInfo.SelectedMuhanBuildingFloor];

			ESTAGE_CLEAR_TYPE clearType = ESTAGE_CLEAR_TYPE.eStageClearType_Clear;
			
			WebClient.Instance.EventDelegate.OnEndGameForDeathMatch = this.EndGameForDeathMatchCallback;

				CEndGameForDeathMatchRequest Request = new CEndGameForDeathMatchRequest();
				// The request always reports a clear, whatever happened in play.
				Request.eStageClearType = clearType;
				Request.i32GameToken = MuhanDefine.StartGameInfo.GameToken;

			WebClient.Instance.Command.EndGameForDeathMatch(Request);
		}
	}
	
	void	onClickResumeGame(GameObject go)
	{
		AudioManager.Instance.PlayAudioClip(m_sndButton);
		// 게임 벗어나기 추가되어서, 계속하기 넣음.
		if(Define.Instance.InGameSpeed)
			Time.timeScale = 1.5f;
		else
			Time.timeScale = 1;
		InGameSystem.Instance.SetPause = false;
		gameObject.SetActive(false);
	}
}
