/*
 * Shows a stress-character result. It applies a win-streak bonus to the gold, capped per streak
 * level, and shows the chosen character's portrait. It then reports the gold to the server, whose
 * reply updates cached money and battle counts. The get-gold button follows the same mission-popup
 * queue as the other result panels: the first press queues popups, Update opens one per frame, and
 * an empty queue loads the Main scene. The scene load on the button does not wait for the server
 * reply.
 */
using SytaLin;
using MuhanDefine;
using System.Collections.Generic;
using UnityEngine;

public class UIPanelResultStressCharacter : UIPopupPanel
{
    public GameObject m_BtnGetGold;

    public UILabel m_strTakeGold;
    public UILabel m_strBonusPer;

    public GameObject[] m_objCharacter;
    public UITexture[] m_texCharacter;

    GameRuns m_maingame;

    private bool m_nextPopup;
    private bool m_isCheckPopup;
    UIPanelMissionReward m_panelMissionReward = null;
    List<GamePopupType> m_arrPopup = new List<GamePopupType>();

    /// <summary>
    /// The bonus and gold values are stored in sAntiHackInt and read or written only through the
    /// Int property wrappers below.
    /// </summary>
    sAntiHackInt _bonusPer = new sAntiHackInt();
    private int m_bonusPer
    {
        get
        {
            return _bonusPer.Int;
        }
        set
        {
            _bonusPer.Int = value;
        }
    }

    sAntiHackInt _takeGold = new sAntiHackInt();
    private int m_takeGold
    {
        get
        {
            return _takeGold.Int;
        }
        set
        {
            _takeGold.Int = value;
        }
    }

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

        // Entered only after NextShowPopup found the queue non-empty.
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
            // m_isCheckPopup is already true here, so the handler loads the Main scene.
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
        // Guarding on a non-empty queue keeps NextShowPopup from re-entering the click handler.
        if (m_arrPopup.Count > 0)
            NextShowPopup(); //강제기동
        return m_nextPopup;
    }

    public void start_gameresult(int takeGold, int downcount)
    {
        //구제 보너스 퍼센테이지.
        int[] unboundBounus = new int[] { 0, 10, 20, 30, 50, 100, 200, 300, 0, 0, 0 };
        // Both tables have 11 entries, so u8BattleforRevengeWinCnt must be between 0 and 10;
        // counts 8 to 10 give no bonus.
        m_bonusPer = unboundBounus[iLogin.Inst.u8BattleforRevengeWinCnt];
        m_strBonusPer.text = Localization.instance.Get("StressGoldBonus", m_bonusPer);
        
        //최종 획득 골드.
        m_takeGold = takeGold;

        if (m_bonusPer > 0)
        {
            int[] limitGoldForMax = new int[] { 6000, 6600, 7200, 7800, 9000, 12000, 18000, 24000, 24000, 24000, 24000 };
            // The bonus is rounded to the nearest gold, e.g. 5000 gold at 30% becomes 6500.
            m_takeGold += (int)Mathf.RoundToInt(m_takeGold * (m_bonusPer * 0.01f));

            // The cap is per win count, e.g. 7000 gold at count 2 (20%) would be 8400 but is cut
            // to 7200. The cap applies only when a bonus was added.
            if (m_takeGold > limitGoldForMax[iLogin.Inst.u8BattleforRevengeWinCnt])
                m_takeGold = limitGoldForMax[iLogin.Inst.u8BattleforRevengeWinCnt];
        }

        // The label shows the final value after bonus and cap.
        m_strTakeGold.text = m_takeGold.ToString("#,##0");

        //초상화 표시.
        for (int i = 0; i < 5; ++i )
        {
            // Only the slot at _SelectIndex is shown, and only that slot gets a portrait when the
            // character data lookup succeeds.
            m_objCharacter[i].SetActive(UIPanelStressCharacter._SelectIndex == i);
            StaticData.iMuhan_BT_Char Data;
            if(m_objCharacter[i].activeSelf && StaticData.Instance.GetMuhan_BT_Char(UIPanelStressCharacter._SelectCharacterID, out Data))
            {
                m_texCharacter[i].mainTexture = Define.Instance.GetCharPortrait(Data.BaseGrade, Data.strID, false);
            }
        }
        
        StartNetworkLoading();
        // The callback is registered before the request so the reply reaches this panel.
        WebClient.Instance.EventDelegate.OnEndGameForBattleforRevenge = EndGameForBattleforRevengeCallback;
        CEndGameForBattleforRevengeRequest msg = new CEndGameForBattleforRevengeRequest();
        // The gold is sent as a 16-bit value; with a bonus the cap keeps it at 24000 at most.
        msg.i16RewardGold = (short)m_takeGold;
        msg.i32GameToken = StartGameInfo.GameToken;
        WebClient.Instance.Command.EndGameForBattleforRevenge(msg);
    }

    public override void ReponseMessageBox(int clickType)
    {

    }

    void EndGameForBattleforRevengeCallback(CEndGameForBattleforRevengeNotify notify)
    {
        // The loading indicator is stopped before either branch runs.
        StopNetworkLoading();
        bool bResult = notify.Result;
        int errorcode = notify.ErrorCode;
        if (bResult)
        {
            //맞으면 체인지.
            iLogin.Inst.GameMoney = notify.i32RemainGold;
            iLogin.Inst.u8BattleforRevengeCnt = notify.u8BattleforRevengeCnt;
            iLogin.Inst.u8BattleforRevengeCntForCash = notify.u8BattleforRevengeCntForCash;
            iLogin.Inst.u8BattleforRevengeWinCnt = notify.u8BattleforRevengeWinCnt;
            UIMainGameTimer.Instance.calc_finishbattle_time();
            GameMain._MainEnterState = 0;
        }
        else
        {
            // On failure the cached values stay as they were and an error message opens.
            OpenMessageBox(GetErrorMsg(errorcode));
        }
    }

    void onClickGameResultGetGold(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        //	보너스 팝업 딜레이.

        if (m_isCheckPopup == false && CheckAppearPopup())
            return;

        // This path does not wait for EndGameForBattleforRevengeCallback; both it and the callback
        // set enter state 0.
        GameMain._MainEnterState = 0;
        UIMainGameTimer.Instance.calc_finishbattle_time();
        GameMain.BeginLoadingScene("Main");
    }
}
