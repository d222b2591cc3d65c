/*
 * Shows one friend as a helper candidate in a list cell: nickname, character, game-friend mark,
 * and either selection buttons or a wait countdown. The countdown comes from the remaining refresh
 * time for that friend's PID. The static _SelectedHelper is shared by every cell and decides which
 * cell shows m_BtnSelect. initialize must run first, because Update does nothing until it sets
 * m_panelMainTeam. After that, Update rechecks the refresh time every 20 seconds until the team
 * panel reports the game has begun.
 */
using System;
using UnityEngine;
using MuhanDefine;

public class UIPanelSupportContents : UICustomCell
{
    public UISysFontLabel m_strPlayerName;
    public GameObject m_BtnSelect;
    public GameObject m_BtnUnSelect;
    public GameObject m_objWaiting;
    public UILabel m_strWaitTime;
    public GameObject m_kakaoFriend;
    public UICharacterInfo m_charInfo;

    private iFriend m_data;
    /// <summary>
    /// Static, so every cell reads and writes the same selection; onClickSelect clears it by
    /// zeroing i64PID and CharID.
    /// </summary>
    public static iFriend _SelectedHelper = new iFriend(); // 2014.08.04 선택창에서 선택한 인포를 기록해야 한다.
    private UIPanelMainTeam m_panelMainTeam;
    private GameMain m_maingame = null;
    private bool m_isCanHelp = false;
    private float m_timerupdate = 0f;

    private void Awake()
    {
        m_maingame = GameMain.GetGameMain();
        Define.Instance.AddClickEventListener(m_BtnSelect, onClickSelect);
        Define.Instance.AddClickEventListener(m_BtnUnSelect, onClickUnSelect);
    }

    public long getPID()
    {
        return m_data.i64PID;
    }

    public bool isCanHelp()
    {
        return m_isCanHelp;
    }

    public void initialize(iFriend fb)
    {
        m_panelMainTeam = m_maingame.m_panelMain.GetPanelMainTeam();

        m_data = fb;

        m_strPlayerName.Text = fb.NickName;

        MuhanDefine.iCharacterInfo stChar;
        // If CreateCharacter fails, m_charInfo is left as it was.
        if (StaticData.Instance.CreateCharacter(fb.CharID, out stChar, m_data.CharGrade))
        {
            stChar.Lev = fb.CharLvl;
            stChar.bIsAwakening = m_data.bIsAwakening;
            m_charInfo.set_charinfo(stChar);
        }


        int waitremaintime = MuhanDefine.iLogin.Inst.FindRemainRefreshTime(fb.i64PID);
        m_isCanHelp = waitremaintime == 0;

        // Each state reads the one before it. With a wait of 0 and no selection, only
        // m_BtnUnSelect shows. With a wait above 0 and no selection, only the waiting object
        // shows. A selected friend with a wait above 0 shows both m_BtnSelect and the waiting
        // object.
        m_BtnSelect.SetActive(m_data.i64PID == _SelectedHelper.i64PID);
        m_BtnUnSelect.SetActive(waitremaintime == 0 && !m_BtnSelect.activeSelf);
        m_objWaiting.SetActive(!m_BtnUnSelect.activeSelf && waitremaintime > 0);
        m_kakaoFriend.SetActive(fb.isGameFriend);

        if (m_objWaiting.activeSelf)
        {
            TimeSpan WaitTime = TimeSpan.FromSeconds(waitremaintime);
            // Hours come from TotalHours, so they are not wrapped at 24. For example, 5400 seconds
            // gives 1.5 hours and 30 minutes, shown as "01:30".
            m_strWaitTime.text = ((int)WaitTime.TotalHours).ToString("D2") + ":" + WaitTime.Minutes.ToString("D2");
        }
    }

    private void onClickSelect(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");

        _SelectedHelper.i64PID = 0; // 임시 검증용 초기화가 아니다.
        _SelectedHelper.CharID = 0; // 임시 검증용 초기화가 아니다.
        // The team panel is told to drop its helper after the shared selection is zeroed.
        m_panelMainTeam.SetUnSelectTakeFriend();
    }

    public void onClickUnSelect(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");
        // Returns early, keeping the current selection, if a refresh entry of type 0 exists for
        // this friend's PID.
        foreach(var refreshinfo in iLogin.Inst.ArrRefreshFriendTimeInfo)
        {
            if(refreshinfo.UID == m_data.i64PID && refreshinfo.RefreshFriendType == 0)
            {
                return;
            }
        }
        // Stores this cell's data as the shared selection, so other cells compare their PID
        // against it.
        _SelectedHelper = m_data;
        m_panelMainTeam.SetSelectTakeFriend(m_data.i64PID);
    }

    private void Update()
    {
        if (m_panelMainTeam == null)
            return;

        m_timerupdate += Time.deltaTime;
        // The timer resets only when the check runs, so while isBeginGame is true it keeps
        // growing, and the check runs on the first frame after that becomes false.
        if (m_timerupdate >= 20f && m_panelMainTeam.isBeginGame() == false)
        {
            m_timerupdate = 0f;
            int waitremaintime = MuhanDefine.iLogin.Inst.FindRemainRefreshTime(m_data.i64PID);
            m_isCanHelp = waitremaintime == 0;

            // Like initialize, this respects the current selection, so a selected friend keeps
            // only its selected button.
            m_BtnUnSelect.SetActive(waitremaintime == 0 && !m_BtnSelect.activeSelf);
            m_objWaiting.SetActive(!m_BtnUnSelect.activeSelf && waitremaintime > 0);

            if (m_objWaiting.activeSelf)
            {
                TimeSpan WaitTime = TimeSpan.FromSeconds(waitremaintime);
                m_strWaitTime.text = ((int)WaitTime.TotalHours).ToString("D2") + ":" + WaitTime.Minutes.ToString("D2");
            }
        }
    }
}
