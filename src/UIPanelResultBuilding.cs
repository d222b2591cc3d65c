/*
 * Shows the result of a building-floor run and reports it to the server before returning to the
 * main scene. start_gameresult stores win or loss and sends the end-game request.
 * EndGameForDeathMatchCallback updates the cached login data and picks a reward layout. On a
 * failed reply with error code 0 it resends the request once. The first OK press queues one
 * mission-reward popup per completed mission. Update then opens them one per frame, and each
 * NextShowPopup call advances the queue until it empties and the Main scene loads.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SytaLin;
using MuhanDefine;

public class UIPanelResultBuilding : UIPopupPanel
{
    /// <summary>
    /// Filled once by CheckAppearPopup and consumed front-first by update_resultPopup.
    /// </summary>
    List<GamePopupType> m_arrPopup = new List<GamePopupType>();
    public static iDeathMatch _DeathMatch;
	public UIPanelMissionReward m_panelMissionReward = null;
    
    /// <summary>
    /// NextShowPopup sets this and update_resultPopup clears it, so the next popup opens from
    /// Update on a later frame rather than inside the caller's call stack.
    /// </summary>
    private bool m_nextPopup;
    
	void Awake()
	{
		m_maingame = GameRuns.GetGameRuns();
		m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
		m_panelMissionReward = InGameSystem.Instance.m_InGameUI.GetPanelMissionReward;

        Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
	}
	
	public GameObject m_BtnOK;
	
	void OnEnable()
	{
		m_BtnOK.SetActive(false);
		// The floor index is zero-based and shown one-based, so selected floor 0 reads "1".
		m_strFloor.text = (StartGameInfo.SelectedMuhanBuildingFloor + 1).ToString();
	}
	
	public GameObject m_objWin;
	public GameObject m_objLose;
	public UILabel m_strFloor;
	public GameObject[] m_objRewardType;
	public UILabel m_strReward1Gold;

    public GameObject[]	m_objResultText;

    public UILabel m_strReward2Gold;
	public UILabel m_strReward2Point;
	
	GameRuns	m_maingame;
	bool m_isCheckPopup;
	bool m_isWinGame;
    /// <summary>
    /// Caps the automatic resend in EndGameForDeathMatchCallback at one attempt.
    /// </summary>
    int m_resolveErrorCnt = 0;
	
	void Update()
	{
        if (m_nextPopup == true)
        {
            update_resultPopup();
        }
	}

    private void update_resultPopup()
    {       
        m_nextPopup = false;       

        // Safe only because m_nextPopup is set only while the queue is non-empty.
        GamePopupType type = m_arrPopup[0];
        m_arrPopup.RemoveAt(0);

        switch (type)
        {
            case GamePopupType.MisstionReward:
                {
                    if (GameMain._ArrMissionComplete.Count > 0)
                    {
                        // Each dequeued entry reads the last element of the completed-mission
                        // list.
                        int missionCode = GameMain._ArrMissionComplete[GameMain._ArrMissionComplete.Count - 1];
                        m_panelMissionReward.gameObject.SetActive(true);
                        m_panelMissionReward.initializ(missionCode);
                    }
                    else
                    {
                        NextShowPopup();
                    }
                }
                break;
        }
    }

    public void NextShowPopup()
    {
        if (m_arrPopup.Count > 0)
        {
            m_nextPopup = true;
        }
        else
        {
            // With the queue empty, onClickOK runs with m_isCheckPopup already true, so it goes
            // straight to loading the Main scene.
            onClickOK(m_BtnOK);
        }
    }

    bool CheckAppearPopup()
    {
        for (int i = 0; i < GameMain._ArrMissionComplete.Count; i++)
        {
            m_arrPopup.Add(GamePopupType.MisstionReward);
        }

        m_isCheckPopup = true;
        // Runs even when nothing was queued, so having no completed missions leads at once through
        // onClickOK into the scene load; onClickOK ignores the return value.
        NextShowPopup();
        return m_nextPopup;
    }

    void SendEndGameForPenetrateBuilding()
    {
        ESTAGE_CLEAR_TYPE eResult = m_isWinGame ? ESTAGE_CLEAR_TYPE.eStageClearType_Clear : ESTAGE_CLEAR_TYPE.eStageClearType_Failed;

        StartNetworkLoading();

        // The delegate is assigned before the request is sent so the reply is routed to this
        // panel's callback.
        WebClient.Instance.EventDelegate.OnEndGameForDeathMatch = EndGameForDeathMatchCallback;
        CEndGameForDeathMatchRequest msg = new CEndGameForDeathMatchRequest();
        msg.i32GameToken = StartGameInfo.GameToken;
        msg.eStageClearType = eResult;
        WebClient.Instance.Command.EndGameForDeathMatch(msg);
    }
	
	public void start_gameresult(int cleartime, bool isWin)
	{
		m_isWinGame = isWin;
        SendEndGameForPenetrateBuilding();
	}
	
	public void OnAnimationEvent()
	{
	}
	
	
	void EndGameForDeathMatchCallback(CEndGameForDeathMatchNotify notify)
	{
		bool  eResult = notify.Result;
		int errorcode = notify.ErrorCode;

        if (eResult)
        {
            Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Deathmatch End"));
            Define.Instance.SendGoogleAnalyticsScreen("Deathmatch End");
            // Only non-negative server values overwrite the cached login state; -1 keeps the
            // cached value.
            if (notify.i32RemainDeathMatchPoint > -1) iLogin.Inst.deathMatchInfo.i32DeathMatchPoint = notify.i32RemainDeathMatchPoint;
            if (notify.i32RemainGold > -1) iLogin.Inst.GameMoney = notify.i32RemainGold;
            if (notify.i32NextFloorID > -1) iLogin.Inst.deathMatchInfo.i32CurFloorID = notify.i32NextFloorID;
            
            int idx = 0;

            iDeathMatch RewardConfigInfo = StaticData.Instance.GetDeathMatch[StartGameInfo.SelectedMuhanBuildingFloor];
            // Gold-only floor config picks layout 0, anything else picks layout 1; e.g. RewardGold
            // 500 with RewardPoint 0 gives idx 0.
            if (RewardConfigInfo.RewardGold > 0 && RewardConfigInfo.RewardPoint == 0)
            {
                idx = 0;
                m_strReward1Gold.text = _DeathMatch.RewardGold.ToString();
            }
            else
            {
                idx = 1;
                m_strReward2Gold.text = _DeathMatch.RewardGold.ToString();
                m_strReward2Point.text = _DeathMatch.RewardPoint.ToString();
            }

            // Result text slot 0 is shown on a loss and slot 1 on a win.
            m_objResultText[0].SetActive(!m_isWinGame);
            m_objResultText[1].SetActive(m_isWinGame);

            for (int i = 0; i < 2; i++)
            {
                m_objRewardType[i].SetActive(idx == i);
            }

            // On a win the OK button waits for animation event 300 instead.
            if (!m_isWinGame) m_BtnOK.SetActive(true);
        }
        else if (errorcode == 0 && m_resolveErrorCnt == 0)
        {
            m_resolveErrorCnt++;
            SendEndGameForPenetrateBuilding();
        }
        else
		{
			OpenMessageBox(GetErrorMsg(errorcode));
		}

		StopNetworkLoading();
    }
	
	public IEnumerator onEventAnimation(int intValue)
	{
		// Defers the change to the end of the frame before toggling objects.
		yield return new WaitForEndOfFrame();
		// Event 100 stamps win or lose, and event 300 reveals the OK button.
		if(intValue == 100)
		{
			m_objWin.SetActive(m_isWinGame);
			m_objLose.SetActive(!m_objWin.activeSelf);
			m_maingame.playAudioClip("UI_Stamp.ogg");
		}
		else if(intValue == 300)
		{
			m_BtnOK.SetActive(true);
		}
	}
	
	void onClickOK(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		// The first press only queues popups; leaving happens on a later pass once m_isCheckPopup
		// is true.
		if(!m_isCheckPopup)
		{
			CheckAppearPopup();
			return;
		}
		
		GameMain._MainEnterState = 5;
		
		UIMainGameTimer.Instance.calc_finishbattle_time();
        
		GameMain.BeginLoadingScene("Main");
	}
	
}
