/*
 * Shows the player's ranking-arena battle history in a popup scroll list. On entering, it starts a
 * loading indicator, points the shared history callback at this panel and sends a history request.
 * On success the callback turns each server record and its team members into client-side info
 * objects, fills m_arrHistory and rebuilds the scroll view; on failure it stops loading and shows
 * an error box. The scroll view fetches rows through the delegates hooked up in Awake, which read
 * m_arrHistory by index. Row cells reach the same list through GetHistorys when a record is
 * deleted.
 */
using UnityEngine;
using System.Collections.Generic;
using MuhanDefine;
using GarmeLia.Common;
using GarmeLia.Client;
using SytaLin;

public class UIPanelRankRecord : UIPopupPanel
{
    public GameObject m_BtnClose;
    public UICustomScrollView m_scrollView;

    private GameMain m_maingame;
    /// <summary>
    /// Data source for the scroll view callbacks, indexed by row position; GetHistorys hands out
    /// this same list object.
    /// </summary>
    private List<iRankingArenaHistoryInfo> m_arrHistory = new List<iRankingArenaHistoryInfo>();

    void Awake()
    {
        OnAwake();
        m_maingame                       = GameMain.GetGameMain();
        m_panel_msgbox                   = m_maingame.m_panel_msgbox;
        m_panel_loading                  = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);

        // The scroll view calls back into these handlers, but only the row-fill and remove
        // handlers do any work. The profile image handler returns an empty string and the paging
        // handlers are empty, so the whole history comes from the single request in EnterPanel.
        m_scrollView.getProfileImage        += getProfileImageURL;
        m_scrollView.cellForRowAtIndexPath  += cellForRowAtIndexPath;
        m_scrollView.removeCellContents     += remove_contents;
        m_scrollView.requestNextInformation += requestNextInformation;
        m_scrollView.requestPrevInformation += requestPrevInformation;
    }

    void OnEnable()
    {
        // Each enable stores a moment one day after now under this key, in DateTime.ToBinary form,
        // which DateTime.FromBinary can read back.
        System.DateTime ieCoomingDate = System.DateTime.Now.AddDays(1);
        PlayerPrefs.SetString("PvPBattleRecordInfoTimeBinary", ieCoomingDate.ToBinary().ToString());
    }

    void ReflashContents()
    {
        // The row count is taken from m_arrHistory, so this must run after the list has been
        // filled.
        m_scrollView.initialize(m_arrHistory.Count, false);
        m_scrollView.SetShowMargin(150);
        // Ends the loading indicator started in EnterPanel on the success path.
        StopNetworkLoading();
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller that changes it changes what this panel's
    /// callbacks read.
    /// </summary>
    public List<iRankingArenaHistoryInfo> GetHistorys()
    {
        return m_arrHistory;
    }

    public override void ReponseMessageBox(int clickType)
    {
    }

    private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
    {
        if (content.m_cell == null)
        {
            return; // nItem false일때 cell = null이므로 체크가 필요!!
        }

        // Row indices past the end of the list are ignored, for example if the view asks for a row
        // after removals have shrunk the list.
        if (indexPath < m_arrHistory.Count)
        {
            UIPanelRankRecordContents Contents = (UIPanelRankRecordContents)content.m_cell;
            Contents.initializeRankingArena(m_arrHistory[indexPath]);
        }
    }

    private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
    {
        return string.Empty;
    }
  
    /// <summary>
    /// Keeps m_arrHistory in step with the displayed rows so later indices still map to the right
    /// record; indices out of range are ignored.
    /// </summary>
    public void remove_contents(UICustomScrollView scrollView, int indexPath)
    {
        if (indexPath < m_arrHistory.Count)
        {
            m_arrHistory.RemoveAt(indexPath);
        }
    }

    void requestNextInformation(UICustomScrollView scrollView)
    {
    }

    void requestPrevInformation(UICustomScrollView scrollView)
    {
    }

    override public void EnterPanel()
    {
        m_popuppanelEntered = true;

        StartNetworkLoading();
        // The handler is assigned with "=", replacing any earlier one, before the request is sent
        // so it is in place when the reply is dispatched.
        WebCommunityClient.Instance.EventDelegate.OnViewRankingArenaHistoryInfo = ViewRankingArenaHistoryInfoCallback;
        NoneRequest noneRequest = new NoneRequest();
        WebCommunityClient.Instance.Command.ViewRankingArenaHistoryInfo(noneRequest);
    }

    override public void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    override public void DidEndedExitAnim()
    {
        // Once the exit animation has finished, control goes back to the lobby window.
        m_maingame.ShowLobbyWindowProcess();
    }

    void ViewRankingArenaHistoryInfoCallback(CViewRankingArenaHistoryInfoNotify notify)
    {
        bool result = notify.Result;
        int errorCode = notify.ErrorCode;

        if (result)
        {
            // Clearing first makes a repeated entry replace the list rather than append to it.
            m_arrHistory.Clear();
            foreach (CRankingArenaHistoryInfo history in notify.listHistoryInfo)
            {
                iRankingArenaHistoryInfo info = new iRankingArenaHistoryInfo();
                info.i32PrevRank     = history.i32PrevRank;
                info.bIsWin          = history.bIsWin;
                info.i32CurRank      = history.i32CurRank;
                info.i32ElpaseTime   = history.i32ElpaseTime;
                info.dtHistoryDate   = history.dtHistoryDate;
                info.bIsOffense      = history.bIsOffense;
                info.i64HistoryIdx   = history.i64HistoryIdx;
                info.i64PID          = history.i64PID;
                info.i64OpponentPID  = history.i64OpponentPID;
                info.strNickName     = history.strNickName;
                info.i32TeamPower    = history.i32TeamPower;
                info.arrTeamInfo     = new List<iTeamCharInfo>();
                foreach (CTeamCharInfo teamChar in history.listTeamInfo)
                {
                    iTeamCharInfo newTeamChar = new iTeamCharInfo();
                    newTeamChar.ReinforceLv   = teamChar.u8ReinforceLvl;
                    newTeamChar.bIsAwakening  = teamChar.bIsAwakening;
                    newTeamChar.CharLv        = teamChar.u8CharLvl;
                    newTeamChar.CharID        = teamChar.i32CharID;
                    newTeamChar.CurGrade      = teamChar.u8CurGrade;
                    info.arrTeamInfo.Add(newTeamChar);
                }
                // Inserting every record at index 0 reverses the server order: records A, B, C
                // arrive in that order and the list ends up as C, B, A.
                m_arrHistory.Insert(0, info);
            }
            ReflashContents();
        }
        else
        {
            // This path has to stop loading itself, because ReflashContents, which stops it on
            // success, is never reached here.
            StopNetworkLoading();
            OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK);
        }
    }

    #region Event
    private void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        // Plays a cancel sound, then sends onAnimActivityTriggerEvent to the button object, which
        // runs whatever handler that object defines.
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    #endregion
}
