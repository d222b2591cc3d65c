/*
 * Shows the final score, gold earned and any active buff after a stress stage. It loads the Main
 * scene with enter state 0 when the get-gold button is pressed. The first press queues one
 * mission-reward popup per completed mission. Update opens those popups one per frame, and
 * NextShowPopup advances the queue. Once the queue is empty, NextShowPopup calls the button
 * handler again, which then finishes.
 */
using SytaLin;
using MuhanDefine;
using System.Collections.Generic;
using UnityEngine;

public class UIPanelResultStress : UIPopupPanel
{
    public GameObject m_BtnGetGold;
    public UILabel m_strFinalScore;

    public UILabel m_strTakeGold;

    public UIPanelMissionReward m_panelMissionReward = null;

    public GameObject m_objBuff;
    public UISprite m_buffIcon;
    public UILabel m_strBuffName;
    public UILabel m_strBuffComment;

    int m_takeGold;

    GameRuns m_maingame;

    private bool m_nextPopup;
    private bool m_isCheckPopup;
    /// <summary>
    /// Filled once by CheckAppearPopup and drained front-first by update_resultPopup.
    /// </summary>
    List<GamePopupType> m_arrPopup = new List<GamePopupType>();

    void Awake()
    {
        OnAwake();
        m_maingame = GameRuns.GetGameRuns();
        m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
        m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
        m_panelMissionReward = InGameSystem.Instance.m_InGameUI.GetPanelMissionReward;
        Define.Instance.AddClickEventListener(m_BtnGetGold, onClickGameResultGetGold);
    }

    void OnDisable()
    {
    }

    void Start()
    {
        m_maingame.playAudioClip("IN_017.ogg");
    }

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

        // Reached only after NextShowPopup found the queue non-empty.
        GamePopupType type = m_arrPopup[0];
        m_arrPopup.RemoveAt(0);

        switch (type)
        {
            case GamePopupType.MisstionReward:
                {
                    if (GameMain._ArrMissionComplete.Count > 0)
                    {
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
            // The handler sees m_isCheckPopup already true here, so it loads the Main scene.
            onClickGameResultGetGold(m_BtnGetGold);
        }
    }

    bool CheckAppearPopup()
    {
        for (int i = 0; i < GameMain._ArrMissionComplete.Count; i++)
        {
            m_arrPopup.Add(GamePopupType.MisstionReward);
        }

        m_isCheckPopup = true;
        // Skipping NextShowPopup on an empty queue keeps it from calling back into the click
        // handler, which is still running.
        if (m_arrPopup.Count > 0)
            NextShowPopup(); //강제기동
        // True means a popup is pending, which tells the click handler to wait.
        return m_nextPopup;
    }
	
    public void start_gameresult(int finalScore, int takeGold)
    {        
        m_takeGold = takeGold;

        // "#,##0" adds thousands separators, e.g. 12345 becomes "12,345".
        m_strFinalScore.text = finalScore.ToString("#,##0");

        m_strTakeGold.text = m_takeGold.ToString("#,##0");

        CBuffInfo tempBuffInfo = UIPanelIngameStressClear._BuffInfo;
        // The buff block shows only when UIPanelIngameStressClear left buff info.
        m_objBuff.SetActive(tempBuffInfo != null);
        if (m_objBuff.activeSelf)
        {
            int iconIDX = (int)tempBuffInfo.eBuffType;
            // The sprite and the name text key are both built from the numeric buff type.
            m_buffIcon.spriteName = "MainBuff_" + iconIDX;
            m_strBuffName.text = KeyTextReader.Instance.Get("BuffSkillName" + iconIDX);
            // i32Value is in hundredths of a percent, e.g. 1500 shows as "15%".
            m_strBuffComment.text = ((float)tempBuffInfo.i32Value / 100) + "%";
        }
    }
    
    public override void ReponseMessageBox(int clickType)
    {
        
    }

    void onClickGameResultGetGold(GameObject go)
    {        
        m_maingame.playAudioClip("UI_Button.ogg");

        // The first press returns early only when popups were queued; with no completed missions
        // it falls through and leaves at once.
        if ( m_isCheckPopup == false  && CheckAppearPopup() )
            return; 

        GameMain._MainEnterState = 0;
        UIMainGameTimer.Instance.calc_finishbattle_time();
        GameMain.BeginLoadingScene("Main");
    }
}
