/*
 * Displays one row of the arena history list and lets the player delete that record on the server.
 * initializeRankingArena fills the labels and icons from one record. The result icon comes from
 * the win and offense flags, and the rank arrow and difference come from the previous and current
 * rank. The remove button sends a delete request with the record's index; on success the cell
 * looks up the history panel, checks that the record is still in its list and asks the enclosing
 * scroll view to remove this cell.
 */
using UnityEngine;
using System.Collections.Generic;
using GarmeLia.Common;
using GarmeLia.Client;
using SytaLin;
using MuhanDefine;

public class UIPanelRankRecordContents : UICustomCell
{
    public GameObject m_BtnRemove;
    public UILabel m_strTeamPower;
    public UISysFontLabel m_strPlayerName;
    public UIPanelTeamCharacterListContent[] m_EnemyInfo;
    public GameObject m_defendSuccess;
    public GameObject m_defendFailed;
    public GameObject m_offenseSuccess;
    public GameObject m_offenseFailed;
    public GameObject[] m_rankingNote;
    public UILabel m_strRankingNoteUp;
    public UILabel m_strRankingNoteDown;
    public UILabel m_strAttackTime;

    /// <summary>
    /// The record currently shown; onClickRemove reads its i64HistoryIdx, so initializeRankingArena
    /// must run before the remove button is used.
    /// </summary>
    iRankingArenaHistoryInfo m_info;
    GameMain                 m_maingame;

    void Awake()
    {
        m_maingame = GameMain.GetGameMain();

		Define.Instance.AddClickEventListener(m_BtnRemove, onClickRemove);
    }

    /// <summary>
    /// Only the largest nonzero unit is shown. For example, 93784 seconds is 1 day 2 h 3 min 4 s
    /// and shows as one "Day". Anything under a minute, such as 45 seconds, shows as one minute.
    /// </summary>
    string GetAttackedTime(int lastTime)
    {
        // The leading space separates the unit text from the localized DefenseTime suffix.
        string strTime = " " + Localization.instance.Get("DefenseTime");
        System.TimeSpan time = System.TimeSpan.FromSeconds(lastTime);

        if (time.Days > 0)
            return Localization.instance.Get("Day", time.Days) + strTime;

        if (time.Hours > 0)
            return Localization.instance.Get("Hour", time.Hours) + strTime;

        if (time.Minutes > 0)
            return Localization.instance.Get("Minute", time.Minutes) + strTime;

        return Localization.instance.Get("Minute", 1) + strTime;
    }

    void ReponseMessageBox(int clickType)
    {
    }

    public void initializeRankingArena(iRankingArenaHistoryInfo info)
    {
        m_info = info;

        m_strPlayerName.Text = m_info.strNickName;
        m_strTeamPower.text  = m_info.i32TeamPower.ToString();

        // The two flags give four combinations, so exactly one of the four result icons is active.
        m_defendSuccess.SetActive(m_info.bIsWin == true && m_info.bIsOffense == false);
        m_defendFailed.SetActive(m_info.bIsWin == false && m_info.bIsOffense == false);
        m_offenseSuccess.SetActive(m_info.bIsWin == true && m_info.bIsOffense == true);
        m_offenseFailed.SetActive(m_info.bIsWin == false && m_info.bIsOffense == true);
        // Exactly one of the three arrow objects is active. For example, prev 12 and cur 8
        // activate index 0 and give a range of 4.
        m_rankingNote[0].SetActive(m_info.i32CurRank < m_info.i32PrevRank); // 상승
        m_rankingNote[1].SetActive(m_info.i32CurRank > m_info.i32PrevRank); // 하강
        m_rankingNote[2].SetActive(m_info.i32CurRank == m_info.i32PrevRank); // 동일
        int range = Mathf.Abs(m_info.i32PrevRank - m_info.i32CurRank);
        // Both labels get the same unsigned difference; the direction is shown only by which arrow
        // object is active.
        m_strRankingNoteUp.text  = range.ToString();
        m_strRankingNoteDown.text = range.ToString();

        m_strAttackTime.text = GetAttackedTime(m_info.i32ElpaseTime);

        // Fills the five enemy slots from arrTeamInfo, index by index. A slot whose CharID
        // StaticData cannot create is left untouched and keeps whatever it showed before.
        for (int i=0; i<5; ++i)
        {
            iCharacterInfo realChar;
            if (StaticData.Instance.CreateCharacter(m_info.arrTeamInfo[i].CharID, out realChar, 0) == true)
            {
                realChar.Lev              = info.arrTeamInfo[i].CharLv;
                realChar.ReinforceLvl     = info.arrTeamInfo[i].ReinforceLv;
                realChar.Grade            = info.arrTeamInfo[i].CurGrade;
                m_EnemyInfo[i].set_charinfo(realChar, 1);
            }
        }
    }

    void DeleteRankingArenaHistoryCallback(CDeleteRankingArenaHistoryNotify notify)
    {
        bool result = notify.Result;
        int errorCode = notify.ErrorCode;

        // Loading is stopped before the branch, so both success and failure end the indicator
        // started in onClickRemove.
        m_maingame.StopNetworkLoading();

        if (result)
        {
            UIPanelRankRecord recordPanel = FindObjectOfType<UIPanelRankRecord>();
            if (recordPanel != null)
            {
                UICustomScrollView scrollBox = NGUITools.FindInParents<UICustomScrollView>(gameObject);
                UICustomDragPanelContents cell = NGUITools.FindInParents<UICustomDragPanelContents>(gameObject);

                List<iRankingArenaHistoryInfo> listHistory = recordPanel.GetHistorys();
                // The search only confirms that the record is still in the panel's list. The
                // matching index is not used; removal goes through the scroll view by cell.
                for (int i=0; i<listHistory.Count; ++i)
                {
                    if (listHistory[i].i64HistoryIdx == m_info.i64HistoryIdx)
                    {
                        if (scrollBox != null && cell != null)
                        {
                            scrollBox.remove_contents(cell);
                        }
                        break;
                    }
                }
            }
        }
        else
        {
            m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK);
        }
    }

    #region Event
    private void onClickRemove(GameObject go)
    {
        // In test mode the click does nothing: no sound, no loading indicator and no request.
        if (Define.Instance.isTestMode) return;
        m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.StartNetworkLoading();

        // Assigned with "=" on a shared delegate, so when several rows are clicked only the last
        // clicked cell receives the reply.
        WebCommunityClient.Instance.EventDelegate.OnDeleteRankingArenaHistory = DeleteRankingArenaHistoryCallback;
        CDeleteRankingArenaHistoryRequest request = new CDeleteRankingArenaHistoryRequest();
        request.i64HistoryIdx = m_info.i64HistoryIdx;
        WebCommunityClient.Instance.Command.DeleteRankingArenaHistory(request);
    }
    #endregion
}
