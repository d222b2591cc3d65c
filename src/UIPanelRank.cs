/*
 * Runs the ranking arena lobby popup: it loads the player's arena standing, requests a list of
 * opponents, and shows both along with the defence team, battle count and cooldown. Entering the
 * panel sends a load request, whose success callback chains into a match request, and the match
 * callback fills the opponent list and sets m_isEntered so that Update refreshes the whole UI on
 * the next frame. The player's arena state is kept in the shared MuhanDefine.iLogin.Inst object,
 * and every server callback writes into it before the labels are redrawn. The two static flags let
 * the panel skip both requests and reuse cached data when it is re-entered after a sub-panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPanelRank : UIPopupPanel
{
    /// <summary>
    /// Set by the buttons that open sub-panels and read in EnterPanel to skip the server info
    /// reload on the next entry. EnterPanel clears it after use, and because it is static it keeps
    /// its value between entries.
    /// </summary>
    static public bool _NotUpdateLoad = false;
    /// <summary>
    /// Works like _NotUpdateLoad but for the opponent match request, and is cleared in
    /// onClickMatchOther. While it is set, the opponent list from the previous match is reused.
    /// </summary>
    static public bool _NotUpdateMatch = false;

    public GameObject m_BtnClose;
    public GameObject m_BtnShowPrize;
    public GameObject m_BtnTop50;
    public GameObject m_BtnChargeCount;
    public GameObject m_BtnRemoveCooltime;
    public GameObject m_BtnMatchOther;
    public GameObject m_BtnShowRecord;
    public GameObject m_BtnChangeDefenceTeam;
    public GameObject m_BtnArenaStore;

    public UILabel m_strPoint;
    public UILabel m_strPower;
    public UILabel m_strRanking;
    public UILabel m_strRemainBattleCount;
    public UILabel m_strRemainBattleCoolTime;

    public UIPanelTeamCharacterListContent[] m_defenceTeam;

    public GameObject m_strNoEnemy;
    public UICustomScrollView m_scrollView;

    private GameMain m_maingame = null;

	public GameObject m_objNoticEditTeam;
	public GameObject m_BtnTockEditTeam;

	public GameObject m_objNoticRecord;

	/// <summary>
	/// Opponents from the latest successful match response. Its count drives the scroll view's row
	/// count, and it is rebuilt on each successful match.
	/// </summary>
	List<MuhanDefine.iRankingArenaRankerInfo> m_arrEnemys = new List<MuhanDefine.iRankingArenaRankerInfo>();

    // Use this for initialization
    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnChargeCount, onClickChargeCount);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnShowPrize, onClickShowPrize);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTop50, onClickTop50);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnRemoveCooltime, onClickRemoveCooltime);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnMatchOther, onClickMatchOther);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnShowRecord, onClickShowRecord);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnChangeDefenceTeam, onClickChangeDefenceTeam);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnArenaStore, onClickArenaStore);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTockEditTeam, onClickNeedNoticTeamEdit);

        // The scroll view calls back through these delegates to fill each row by index; only
        // cellForRowAtIndexPath puts data into the rows.
        m_scrollView.getProfileImage += getProfileImageURL;
        m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
        m_scrollView.removeCellContents += remove_contents;

        m_scrollView.requestNextInformation += requestNextInformation;
        m_scrollView.requestPrevInformation += requestPrevInformation;
    }

	// Use this for initialization
	void Start () {
        MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Arena Lobby"));
        MuhanDefine.Define.Instance.SendGoogleAnalyticsScreen("Arena Lobby");
	}

    void OnEnable()
    {
        m_maingame.m_panelTop.EnableNickName(false);

        UIPanelCharacterInfo._EnterTeamMode = 1;
    }

    void OnDisable()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Callbacks and the skip paths set m_isEntered, so the refresh runs here once, on the next
        // frame after the data arrives.
        if (m_isEntered)
        {
            m_isEntered = false;
            SetEntered();
        }
    }

    /// <summary>
    /// Only OK clicks do anything, and UIPanelMessageBox.m_attribute tells which box was confirmed.
    /// Each request registers its own callback on the shared event delegate just before it is sent,
    /// so the latest registration is the one that receives the reply.
    /// </summary>
    public override void ReponseMessageBox(int clickType)
    {
        if ((int)UIPanelMessageBox.MsgType.MB_OK == clickType)
        {
            if (UIPanelMessageBox.m_attribute == (int)MuhanDefine.MessageBoxType.PvPPlayCntCharge)
            {
                StartNetworkLoading();

                WebCommunityClient.Instance.EventDelegate.OnResetRankingArenaPlayCnt = this.ResetRankingArenaPlayCntCallback;

                SytaLin.NoneRequest sendMSG = new SytaLin.NoneRequest();
                WebCommunityClient.Instance.Command.ResetRankingArenaPlayCnt(sendMSG);
            }
            else if (UIPanelMessageBox.m_attribute == (int)MuhanDefine.MessageBoxType.RankingArenaRemoveCooltime)
            {
                StartNetworkLoading();

                WebCommunityClient.Instance.EventDelegate.OnRemoveRankingArenaCoolTime = this.RemoveRankingArenaCoolTimeCallback;

                SytaLin.NoneRequest sendMSG = new SytaLin.NoneRequest();
                WebCommunityClient.Instance.Command.RemoveRankingArenaCoolTime(sendMSG);
            }
            else if (UIPanelMessageBox.m_attribute == (int)MuhanDefine.MessageBoxType.ConfirmSold)
            {
                onClickClose(m_BtnClose);
            }
        }
    }

    /// <summary>
    /// Returns true as soon as any of the first five defence slots has CharID 0. It assumes
    /// ArrArenaDefenceChars holds at least five entries.
    /// </summary>
    bool isDefcenseTeamNotExist()
    {
        bool bNotExist = false;
        for (int j = 0; j < 5; j++)
        {
            if (MuhanDefine.iLogin.Inst.ArrArenaDefenceChars[j].CharID == 0)
            {
                bNotExist = true;
                break;
            }
        }
        return bNotExist;
    }

    void SetEntered()
    {
        SetPlayCountLable();

        // Only occupied slots (CharID > 0) add to the total, so an incomplete team shows a partial
        // power figure.
        int iTotalPower = 0;
        for (int j = 0; j < 5; j++)
        {
            MuhanDefine.iCharacterInfo info = MuhanDefine.iLogin.Inst.ArrArenaDefenceChars[j];
            if (info.CharID > 0)
            {
                iTotalPower += info.GetPower();
            }
        }

        // The "#,##0" format adds thousands grouping, so a rank of 12345 shows as "12,345" and a
        // rank of 0 shows as "0".
        string strRank = MuhanDefine.iLogin.Inst.RankofRankingArena.ToString("#,##0");

        m_strPoint.text = MuhanDefine.iLogin.Inst.RankingArenaPoint.ToString();
        m_strPower.text = iTotalPower.ToString("#,##0");

        m_strRanking.text = strRank;

        // The prize button is usable only once the player holds a rank above zero.
        MuhanDefine.Define.Instance.SetButtonEnable(m_BtnShowPrize, MuhanDefine.iLogin.Inst.RankofRankingArena > 0);

        // Each slot widget is shown only when its defence slot is occupied, and set_charinfo runs
        // only for the visible ones.
        for (int i = 0; i < 5; i++)
        {
            m_defenceTeam[i].gameObject.SetActive(MuhanDefine.iLogin.Inst.ArrArenaDefenceChars[i].CharID > 0);

            if (m_defenceTeam[i].gameObject.activeSelf)
            {
                m_defenceTeam[i].set_charinfo(MuhanDefine.iLogin.Inst.ArrArenaDefenceChars[i], 0);
            }
        }

		m_objNoticEditTeam.SetActive( isDefcenseTeamNotExist() );

        // Rebuilds the rows from the current opponent list, and cellForRowAtIndexPath then fills
        // each row.
        m_scrollView.initialize(m_arrEnemys.Count, true);

        SetPlayCountLable();
    }

    #region implemented abstract members of UIPopupPanel

    /// <summary>
    /// Chooses between reusing cached data and reloading from the server. Either way, the UI
    /// refresh happens later through m_isEntered.
    /// </summary>
    public override void EnterPanel()
    {
        m_popuppanelEntered = true;

		// An incomplete defence team forces the skip path, so no info load is sent and matching
		// (or its cache) is used directly.
		if( isDefcenseTeamNotExist() )
			_NotUpdateLoad = true;

        if (_NotUpdateLoad)
        {
			onClickMatchOther( m_BtnMatchOther );
            m_isEntered = true;
            _NotUpdateLoad = false;
        }
        else
        {
            // The loading indicator stays on through the whole chain, since the load callback's
            // success path starts the match request and the match callback stops it.
            StartNetworkLoading();

            WebCommunityClient.Instance.EventDelegate.OnLoadRankingArenaInfo = this.LoadRankingArenaInfoCallback;

            SytaLin.NoneRequest sendMSG = new SytaLin.NoneRequest();
            WebCommunityClient.Instance.Command.LoadRankingArenaInfo(sendMSG);
        }
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public override void DidEndedAppearAnim()
    {
        m_maingame.ShowLobbyWindowProcess();
    }

    public override void DidEndedExitAnim()
    {

    }

    #endregion implemented abstract members of UIPopupPanel

    void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
    {
        if (content.m_cell == null)
        {
            return;
        }

        // Rows past the end of the list are left as they are, and a cell without m_cell was
        // already skipped above.
        if (indexPath < m_arrEnemys.Count)
        {
            UIPanelRankListContents rowContent = (UIPanelRankListContents)content.m_cell;

            rowContent.initialize(m_arrEnemys[indexPath]);
        }
    }

    string getProfileImageURL( UICustomScrollView scrollView, int indexPath )
    {
        return "";
    }

    public void remove_contents(UICustomScrollView scrollView, int indexPath)
    {

    }

    void requestNextInformation( UICustomScrollView scrollView )
    {

    }

    void requestPrevInformation(UICustomScrollView scrollView)
    {

    }

    /// <summary>
    /// Refreshes the battle count and cooldown labels and sets the charge and remove-cooldown
    /// buttons from the shared arena state.
    /// </summary>
    public void SetPlayCountLable()
    {
        MuhanDefine.iCharacterInfo[] defenceTeam = MuhanDefine.iLogin.Inst.ArrArenaDefenceChars;

        // If any of the five team positions is empty, the shared battle count is overwritten with
        // 5 before it is shown.
        if (defenceTeam[(int)UIPanelRankTeam.TEAM.TopRow].CharID == 0 ||
            defenceTeam[(int)UIPanelRankTeam.TEAM.MidMidRow].CharID == 0 ||
            defenceTeam[(int)UIPanelRankTeam.TEAM.MidLtRow].CharID == 0 ||
            defenceTeam[(int)UIPanelRankTeam.TEAM.MidRtRow].CharID == 0 ||
            defenceTeam[(int)UIPanelRankTeam.TEAM.BottomRow].CharID == 0 )
        {
            MuhanDefine.iLogin.Inst.RankingArenaBattleCnt = 5;
        }

        m_strRemainBattleCount.text = MuhanDefine.iLogin.Inst.RankingArenaBattleCnt.ToString();

        // Only the minutes and seconds parts are shown, so 125 seconds gives "02:05", while 3700
        // seconds gives "01:40" because the hour part is not printed.
        System.TimeSpan remainTimeOfCoolTime = System.TimeSpan.FromSeconds((double)MuhanDefine.iLogin.Inst.RemainCoolTimeForRankingArena);
        m_strRemainBattleCoolTime.text = remainTimeOfCoolTime.Minutes.ToString("D2") + ":" + remainTimeOfCoolTime.Seconds.ToString("D2");

        // Removing the cooldown only makes sense while time remains and battles are left.
        // Charging, by contrast, is enabled only when the count has reached 0.
        bool bEnableRemoveCoolTime = MuhanDefine.iLogin.Inst.RemainCoolTimeForRankingArena > 0 && MuhanDefine.iLogin.Inst.RankingArenaBattleCnt > 0;

        MuhanDefine.Define.Instance.SetButtonEnable(m_BtnChargeCount, MuhanDefine.iLogin.Inst.RankingArenaBattleCnt == 0);
        MuhanDefine.Define.Instance.SetButtonEnable(m_BtnRemoveCooltime, bEnableRemoveCoolTime);
    }

    /// <summary>
    /// On success, copies daily counts, rank, points and cooldown into the shared login state,
    /// posts the rank to the leaderboard, and moves straight on to matching. On failure, the error
    /// box carries ConfirmSold, so confirming it closes the panel through ReponseMessageBox.
    /// </summary>
    void LoadRankingArenaInfoCallback(SytaLin.CLoadRankingArenaInfoNotify notify)
    {
        bool bResult = (bool)notify.Result;
        int iErrorCode = (int)notify.ErrorCode;

        if (bResult)
        {
            MuhanDefine.iLogin.Inst.RankingArenaRemoveCooltimeCnt = notify.cRankingArenaInfo.cDailyCntInfo.u8DailyCoolTimeRemoveCnt;
            MuhanDefine.iLogin.Inst.RemainCoolTimeForRankingArena = notify.i32RemainAttackerCoolTime;
            MuhanDefine.iLogin.Inst.RankingArenaBattleCnt = notify.cRankingArenaInfo.cDailyCntInfo.u8DailyPlayCnt;
            MuhanDefine.iLogin.Inst.RankofRankingArena = notify.cRankingArenaInfo.i32Rank;
            MuhanDefine.iLogin.Inst.RankingArenaPoint = notify.cRankingArenaInfo.i32ArenaPoint;
            MuhanDefine.iLogin.Inst.RankingArenaResetCnt = notify.cRankingArenaInfo.cDailyCntInfo.u8DailyResetCnt;
			MuhanDefine.iLogin.Inst.MaxRankingArenaResetCount = notify.cRankingArenaInfo.cDailyCntInfo.u8MaxResetCnt;

			// The record notice marker doubles as the "has history" flag that onClickShowRecord
			// checks.
			m_objNoticRecord.SetActive( notify.cRankingArenaInfo.bHasHistory );

            GPGManager.Instance.SetLeaderboardScore(GPGDefine.BG_Rank.Arena_Rank, MuhanDefine.iLogin.Inst.RankofRankingArena);

			onClickMatchOther( m_BtnMatchOther );
        }
        else
        {
            StopNetworkLoading();
            OpenMessageBox(GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, (int)MuhanDefine.MessageBoxType.ConfirmSold, gameObject);
        }
    }

    /// <summary>
    /// Rebuilds m_arrEnemys from the response, converting each opponent and their defence team into
    /// local types. On failure, the old list is kept and a closing error box is shown.
    /// </summary>
    void MatchingRankingArenaCallback(SytaLin.CMatchingRankingArenaNotify notify)
    {
        bool bResult = (bool)notify.Result;
        int iErrorCode = (int)notify.ErrorCode;

        if (bResult)
        {
            m_arrEnemys.Clear();

            foreach (SytaLin.CRankingArenaRankerInfo info in notify.listMatchingInfo)
            {
                MuhanDefine.iRankingArenaRankerInfo enemy = new MuhanDefine.iRankingArenaRankerInfo();

                enemy.MainCharID = info.i32MainCharID;
                enemy.TeamPower = info.i32TeamPower;
                enemy.Rank = info.i32Rank;
                enemy.Pid = info.i64PID;
                enemy.NickName = info.strNickName;
                enemy.arrTeamInfo = new List<MuhanDefine.iTeamCharInfo>();

                foreach (SytaLin.CTeamCharInfo ary in info.listDefenceTeamInfo)
                {
                    MuhanDefine.iTeamCharInfo tmp = new MuhanDefine.iTeamCharInfo();

                    tmp.ReinforceLv = ary.u8ReinforceLvl;
                    tmp.bIsAwakening = ary.bIsAwakening;
                    tmp.CharLv = ary.u8CharLvl;
                    tmp.CharID = ary.i32CharID;
                    tmp.CurGrade = ary.u8CurGrade;

                    enemy.arrTeamInfo.Add(tmp);
                }

                // Inserting at the front reverses the server order, so a response of A, B, C is
                // stored as C, B, A.
                m_arrEnemys.Insert(0, enemy);
            }

            m_isEntered = true;
        }
        else
        {
            OpenMessageBox(GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, (int)MuhanDefine.MessageBoxType.ConfirmSold, gameObject);
        }

        // The "no enemy" marker is updated on both success and failure, based on whatever list
        // remains.
        m_strNoEnemy.SetActive(m_arrEnemys.Count == 0);

        StopNetworkLoading();
    }

    /// <summary>
    /// Stores the new battle count, reset count and diamond balance, then refreshes the top bar and
    /// the count labels before confirming to the player.
    /// </summary>
    void ResetRankingArenaPlayCntCallback(SytaLin.CResetRankingArenaPlayCntNotify notify)
    {
        bool bResult = (bool)notify.Result;
        int iErrorCode = (int)notify.ErrorCode;

        if (bResult)
        {
            MuhanDefine.iLogin.Inst.RankingArenaBattleCnt = notify.u8RemainPlayCnt;
            MuhanDefine.iLogin.Inst.RankingArenaResetCnt = notify.u8ResetCnt;
            MuhanDefine.iLogin.Inst.Diamond = notify.i32RemainDiamond;

            m_maingame.update_panelMainTopPanel();
            SetPlayCountLable();

            OpenMessageBox(KeyTextReader.Instance.Get("CompleteBuildingPlayCntCharge"));
        }
        else
        {
            OpenMessageBox(GetErrorMsg(iErrorCode));
        }

        StopNetworkLoading();
    }

    /// <summary>
    /// Sets the cooldown to zero locally instead of reading it from the reply. The remove button is
    /// then disabled explicitly after SetPlayCountLable runs.
    /// </summary>
    void RemoveRankingArenaCoolTimeCallback(SytaLin.CRemoveRankingArenaCoolTimeNotify notify)
    {
        bool bResult = (bool)notify.Result;
        int iErrorCode = (int)notify.ErrorCode;

        if (bResult)
        {
            MuhanDefine.iLogin.Inst.RankingArenaRemoveCooltimeCnt = notify.u8RemoveCoolTimeCnt;
            MuhanDefine.iLogin.Inst.RemainCoolTimeForRankingArena = 0;
            MuhanDefine.iLogin.Inst.Diamond = notify.i32RemainDiamond;

            m_maingame.update_panelMainTopPanel();
            SetPlayCountLable();
            MuhanDefine.Define.Instance.SetButtonEnable(m_BtnRemoveCooltime, false);
        }
        else
        {
            OpenMessageBox(GetErrorMsg(iErrorCode));
        }

        StopNetworkLoading();

    }

    IEnumerator ScrollDamp(float fDestValue)
    {
        float fVelocity = 0;

        if (fDestValue >= 1.0f)
        {
            fDestValue = 1.0f;
        }

        for (;;)
        {
            m_scrollView.m_scrollbar.scrollValue = Mathf.SmoothDamp(m_scrollView.m_scrollbar.scrollValue, fDestValue, ref fVelocity, 0.1f);

            yield return null;

            if (0.001f >= Mathf.Abs(m_scrollView.m_scrollbar.scrollValue - fDestValue))
            {
                m_scrollView.m_scrollbar.scrollValue = fDestValue;
                break;
            }
        }
    }

    /// <summary>
    /// Navigation is delegated to the button's onAnimActivityTriggerEvent receiver; the other
    /// navigation buttons below use the same pattern.
    /// </summary>
    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");

        go.SendMessage("onAnimActivityTriggerEvent");
    }

    /// <summary>
    /// Does nothing while the count is 5 or more, shows a limit message when no resets are left,
    /// and otherwise checks the diamond balance before asking for confirmation. The request itself
    /// is sent from ReponseMessageBox.
    /// </summary>
    void onClickChargeCount(GameObject go)
    {
        if (MuhanDefine.iLogin.Inst.RankingArenaBattleCnt >= 5)
        {
            return;
        }

        if (MuhanDefine.iLogin.Inst.RankingArenaResetCnt < 1)
        {
            OpenMessageBox(Localization.instance.Get("VIPLimit"));
            return;
        }
        m_maingame.playAudioClip("UI_Button.ogg");

		//보석사용
		int iCost = Mathf.Abs(-20);
        if( MuhanDefine.iLogin.Inst.Diamond < iCost )
        {
			OpenMessageBox(KeyTextReader.Instance.Get("NotEnoughBuildingPlayChargeCash", iCost));
			return;
        }

		OpenMessageBox(KeyTextReader.Instance.Get("ConfirmChargeNewPvPPlayCnt", iCost), UIPanelMessageBox.MsgType.MB_OKCancel, (int)MuhanDefine.MessageBoxType.PvPPlayCntCharge, this.gameObject);
    }

    void onClickShowPrize(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        _NotUpdateLoad = true;
		_NotUpdateMatch = true;

        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void onClickTop50(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        _NotUpdateLoad = true;
		_NotUpdateMatch = true;

        go.SendMessage("onAnimActivityTriggerEvent");
    }

    /// <summary>
    /// The cost comes from the game config, keyed by how many removals have already been used
    /// today. Confirming the box sends the request through ReponseMessageBox.
    /// </summary>
    void onClickRemoveCooltime(GameObject go)
    {
        if (MuhanDefine.iLogin.Inst.RemainCoolTimeForRankingArena == 0)
        {
            return;
        }

        m_maingame.playAudioClip("UI_Button.ogg");
            
        int iCost = System.Math.Abs(SytaLin.CGameConfig.GetRemoveRankingArenaCoolTimeCost((byte)MuhanDefine.iLogin.Inst.RankingArenaRemoveCooltimeCnt));
        if( MuhanDefine.iLogin.Inst.Diamond < iCost)
        {
			OpenMessageBox(KeyTextReader.Instance.Get("NotEnoughBuildingPlayChargeCash", iCost));
        }
        else
        {
			OpenMessageBox(KeyTextReader.Instance.Get("ConfirmRemoveCooltimeArena",iCost), UIPanelMessageBox.MsgType.MB_OKCancel, (int)MuhanDefine.MessageBoxType.RankingArenaRemoveCooltime, this.gameObject);
        }
    }

    /// <summary>
    /// Either reuses the cached opponents, consuming _NotUpdateMatch and refreshing through
    /// m_isEntered, or sends a new match request.
    /// </summary>
    void onClickMatchOther(GameObject go)
    {
		// An empty list with a rank above 1 always forces a fresh match, even when the cache flag
		// is set.
		if( m_arrEnemys.Count == 0 && MuhanDefine.iLogin.Inst.RankofRankingArena > 1 )
			_NotUpdateMatch = false;

		if( _NotUpdateMatch )
		{
			_NotUpdateMatch = false;
			m_isEntered = true;
			return;
		}

		StartNetworkLoading();

		WebCommunityClient.Instance.EventDelegate.OnMatchingRankingArena = this.MatchingRankingArenaCallback;

		SytaLin.NoneRequest sendMSG = new SytaLin.NoneRequest();
		WebCommunityClient.Instance.Command.MatchingRankingArena(sendMSG);
    }

    /// <summary>
    /// The list opens only when the last info load reported a history; otherwise a "NoRecord"
    /// message is shown.
    /// </summary>
    void onClickShowRecord(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

		if(m_objNoticRecord.activeSelf == false )
		{
			OpenMessageBox(KeyTextReader.Instance.Get("NoRecord"));
		}
		else
		{
			m_maingame.playAudioClip("UI_MenuOpen.ogg");

			_NotUpdateLoad = true;
			_NotUpdateMatch = true;

			go.SendMessage("onAnimActivityTriggerEvent");
		}
    }

    /// <summary>
    /// Before the team editor opens, it sets both skip flags and selects the defence edit mode.
    /// </summary>
    void onClickChangeDefenceTeam(GameObject go)
    {
		_NotUpdateLoad = true;

        m_maingame.playAudioClip("UI_Button.ogg");

		m_maingame.playAudioClip("UI_MenuOpen.ogg");

		_NotUpdateLoad = true;
		_NotUpdateMatch = true;

		UIPanelRankTeam.SetOriginDefenceTeamIndex( UIPanelRankTeam.EDITMODE.Defence );

		go.SendMessage("onAnimActivityTriggerEvent");
    }

    /// <summary>
    /// Selects the arena shop type before navigating, and sets both skip flags so that returning
    /// reuses cached data.
    /// </summary>
    void onClickArenaStore(GameObject go)
    {
		m_maingame.playAudioClip("UI_Button.ogg");

		m_maingame.playAudioClip("UI_MenuOpen.ogg");

        UIPanelPointShop._Type = UIPanelPointShop.TYPE.Arena;

		_NotUpdateLoad = true;
		_NotUpdateMatch = true;

		go.SendMessage("onAnimActivityTriggerEvent");
    }

	/// <summary>
	/// Only hides the edit-team notice; the team itself is not changed.
	/// </summary>
	void onClickNeedNoticTeamEdit(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");

		m_objNoticEditTeam.SetActive(false);
	}
}
