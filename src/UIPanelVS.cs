/*
 * Runs the 3vs3 lobby popup. EnterPanel either builds the panel from data already in iLogin.Inst
 * or asks the server for PvP battle info. That callback stores the match count, the charge timer
 * and the sorted defence records before setEnterPanel fills the labels and the record list. Each
 * frame, Update ticks a once-per-second charge countdown and a five-frame delay before the 3D team
 * loads. It also drives matching: the start button opens the search panel and sends a match
 * request, and the reply either shows the enemy or, once the search panel closes, fires the start
 * button's animation event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MuhanDefine;

public class UIPanelVS : UIPopupPanel
{
	GameMain m_maingame;
	
	UIPanelVSSearch m_panelSearch;
	
	public GameObject m_BtnClose;
	public GameObject m_BtnTeam;
	public GameObject m_BtnVSStart;
	
	public UICustomScrollView m_scrollView;
	
	public GameObject[] m_playerNo;
	
	public UICharacterInfo[] m_players;
	
	public UILabel m_strTeamPower;
	public UILabel m_strRemainVSMatchCount;
	public UILabel m_strVSMatchCountChargeTime;
	public UILabel m_strVSMatchPrice;
    public SysFontText m_strMyName;
	
	public UILabel m_strNoneEnemyList;
	
	/// <summary>
	/// m_startSearching is set when a match request is sent, and m_receiveMatch when its reply
	/// succeeds. EnterPanel clears both.
	/// </summary>
	private bool	m_receiveMatch;
	private bool	m_startSearching;
	
	/// <summary>
	/// Frame countdown set to 5 by setEnterPanel. Update decrements it and starts setCharacter3D
	/// when it reaches 0.
	/// </summary>
	private int m_3dcharacterCount;
	
	private float m_timer_update;

	/// <summary>
	/// Static, so it outlasts panel instances. When set, the next EnterPanel clears it and skips
	/// the server reload.
	/// </summary>
	public static bool _NotUpdate = false;
	
	/// <summary>
	/// Lets OnDisable skip touching GameMain objects while the application is quitting.
	/// </summary>
	private bool	m_appQuit;
	private int 	m_isMsgReserve;
	
	public GameObject m_BtnTockEditTeam;
	
	void OnApplicationQuit()
	{
		m_appQuit = true;
	}
	
	void Awake ()
	{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnClose,onClickClose);
		Define.Instance.AddClickEventListener(m_BtnTeam,onClickTeam);
		Define.Instance.AddClickEventListener(m_BtnVSStart,onClickMatchingVSStart);
		Define.Instance.AddClickEventListener(m_BtnTockEditTeam,onClickNeedNoticTeamEdit);
		
		m_scrollView.getProfileImage += getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollView.removeCellContents += remove_contents;
		m_scrollView.requestNextInformation += requestNextInformation;
		m_scrollView.requestPrevInformation += requestPrevInformation;
		m_scrollView.onDragFinished += OnDragFinished;
        
        m_scrollView.SetShowMargin(150);
	}
	
	void Start ()
	{
		Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "3vs3 Lobby"));
		Define.Instance.SendGoogleAnalyticsScreen("3vs3 Lobby");
	}
	
	void OnEnable ()
	{
		UIPanelCharacterInfo._EnterTeamMode = 0;
		
		m_maingame.m_panelTop.EnableNickName(false);
		
		// Hides all three VS character parents and heal objects. setCharacter3D turns parents back
		// on only for occupied slots.
		for(int i = 0; i < 3; i++)
		{
			m_maingame.m_charParentVS[i].SetActive(false);
			m_maingame.m_healObjectVS[i].SetActive(false);
		}
		
		m_isMsgReserve = 0;
	}
	
	void OnDisable()
	{
		if(m_appQuit)
			return;

		for(int i = 0; i < 3; i++)
		{
			m_maingame.m_healObjectVS[i].SetActive(false);
		}
	}
	
	void setEnterPanel()
	{
		// In test mode the display is left as it is, but loading is still stopped.
		if (!Define.Instance.isTestMode) {
			setVSDisplay();
			
			m_3dcharacterCount = 5;
			
			// The record list shows only when records exist; otherwise the empty-list label shows
			// in its place.
			m_scrollView.gameObject.SetActive(iLogin.Inst.ArrPvPBattleRecordInfo.Count > 0);
			
			if(m_scrollView.gameObject.activeSelf)
			{
				m_scrollView.initialize(iLogin.Inst.ArrPvPBattleRecordInfo.Count);
			}
			
			m_strNoneEnemyList.gameObject.SetActive(iLogin.Inst.ArrPvPBattleRecordInfo.Count == 0);
		}
		StopNetworkLoading();
	}
	
	void updateMatchChargeTime(int remainTime = 0)
	{
		// Hours are dropped: 754 seconds shows "12:34", but 3700 seconds shows "01:40".
		TimeSpan elapsed = TimeSpan.FromSeconds(remainTime);
		m_strVSMatchCountChargeTime.text = elapsed.Minutes.ToString("D2") + ":" + elapsed.Seconds.ToString("D2");
	}
	
	IEnumerator setCharacter3D()
	{
		iCharacterInfo[] arrChar = iLogin.Inst.ArrPvPChars;
		
		// Handles exactly three slots, one per frame because of the yield. A slot with CharID 0 or
		// below hides its card and its 3D parent.
		for (int i = 0 ; i < 3 ; i++) {
			m_players[i].gameObject.SetActive(arrChar[i].CharID > 0);
			m_maingame.m_charParentVS[i].SetActive(m_players[i].gameObject.activeSelf);
			if( m_players[i].gameObject.activeSelf ) {
				m_players[i].set_charinfo(arrChar[i]);
				m_maingame.load_character(arrChar[i], m_maingame.m_charParentVS[i].transform, LayerMask.NameToLayer("GUI3DBack"), true, false);
			}
			Animator anim = m_maingame.m_charParentVS[i].GetComponentInChildren<Animator>();
			m_maingame.apply_characterAnim(anim, false);
			yield return null;
		}
		
	}
	
	void setVSDisplay()
	{
		int sumChar = 0;
		for( int i=0; i<3; i++ )
			sumChar += iLogin.Inst.ArrPvPChars[i].GetPower();
	 		
		m_strTeamPower.text = sumChar.ToString();
		m_strRemainVSMatchCount.text = iLogin.Inst.PvPBattleCnt.ToString();
		m_strVSMatchPrice.text = Mathf.Abs(-50).ToString();
		
		GPGManager.Instance.SetLeaderboardScore(1, sumChar);
		
		// The start button is enabled only while at least one match remains.
		Define.Instance.SetButtonEnable(m_BtnVSStart, iLogin.Inst.PvPBattleCnt >= 1);
		m_strMyName.Text = iLogin.Inst.nickname;
	}
	
	void setTimer()
	{
		// Frame time accumulates, so the body below runs at most once per second.
		m_timer_update += Time.deltaTime;
		if(m_timer_update >= 1.0f)
		{
			m_timer_update = 0;
			
			// The countdown runs only while charge time remains and the count is below maximum;
			// otherwise the label shows "00:00".
			if(iLogin.Inst.RemainChargePvPBattleCntSec > 0 && iLogin.Inst.PvPBattleCnt < iLogin.Inst.MaxPVPBattleCount)
			{
				System.DateTime currentChargeTime = System.DateTime.Now;
				// Elapsed time is measured from RemainChargePvPBattleCntSecStartup. A value
				// outside 0 to 14400 seconds skips the update for this tick.
				TimeSpan t = currentChargeTime.Subtract(iLogin.Inst.RemainChargePvPBattleCntSecStartup);
				double ts = t.TotalSeconds;
				if(ts > 0 && ts < 14400)//4*60*60
				{
					// Example: 600 seconds were stored and 610 have elapsed, giving -10. One match
					// is added, remainTime becomes 1790, and that value is stored with the current
					// time so later ticks count from now.
					int remainTime = iLogin.Inst.RemainChargePvPBattleCntSec - (int)ts;
					if(remainTime <= 0)
					{
						remainTime += 1800;
						iLogin.Inst.PvPBattleCnt++;
						// Reaching the maximum clamps the count and zeroes the remaining time,
						// which stops the countdown through the check above.
						if(iLogin.Inst.PvPBattleCnt >= iLogin.Inst.MaxPVPBattleCount)
						{
							iLogin.Inst.PvPBattleCnt = iLogin.Inst.MaxPVPBattleCount;
							iLogin.Inst.RemainChargePvPBattleCntSec = 0;
							ts = 0;
						}
						else
						{
							iLogin.Inst.RemainChargePvPBattleCntSec = remainTime;
							iLogin.Inst.RemainChargePvPBattleCntSecStartup = currentChargeTime;
							// Resetting ts lets the call below show the newly stored remaining
							// seconds unchanged.
							ts = 0;
						}
						m_strRemainVSMatchCount.text = iLogin.Inst.PvPBattleCnt.ToString();
						Define.Instance.SetButtonEnable(m_BtnVSStart, iLogin.Inst.PvPBattleCnt >= 1);
					}
					
					updateMatchChargeTime(iLogin.Inst.RemainChargePvPBattleCntSec - (int)ts);
				}
			}
			else
			{
				m_strVSMatchCountChargeTime.text = "00:00";
			}
		}
		if(m_timer_update >= 1.0f)
		{
			m_timer_update = 0.0f;
		}
	}
	
	void Update() 
	{
		setTimer();
		
		if( m_startSearching ) {
			if( !m_panelSearch.gameObject.activeSelf && m_receiveMatch ) {
				m_startSearching = false;
				m_receiveMatch = false;
				m_BtnVSStart.SendMessage("onAnimActivityTriggerEvent");
			} else if( m_panelSearch.gameObject.activeSelf && m_receiveMatch ) {
				// Shows the opponent's nickname and first team member, and starts the search
				// panel's animation if it is off.
				m_panelSearch.SetEnemyInfo(iPvPBattleTeamInfo.NickName,iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0]);

				if( !m_panelSearch.animation.enabled )
					m_panelSearch.animation.enabled = true;
			}
		}

		if( m_3dcharacterCount > 0 ) {
			if( --m_3dcharacterCount == 0 ) {
				StartCoroutine(setCharacter3D());
			}
		}

		if( m_isMsgReserve > 0 )
		{
			m_isMsgReserve = 0;
		}
	}

	/// <summary>
	/// With clickType 1, attribute 78 is the load-error box and closes the panel. Attribute 30 is
	/// the missing-leader warning and fires the team button's animation event, without the click
	/// sound or _NotUpdate that onClickTeam adds.
	/// </summary>
	public override void ReponseMessageBox(int clickType)
	{
		switch(clickType)
		{
		case 1:
			if(UIPanelMessageBox.m_attribute == 78)
			{
				onClickClose(m_BtnClose);
			}
			else if(UIPanelMessageBox.m_attribute == 30)
			{
				m_BtnTeam.SendMessage("onAnimActivityTriggerEvent");
			}
			break;
		}
	}
	
	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
		
		m_isEntered = true;
		
		m_startSearching = false;
		m_receiveMatch = false;
		
		iCharacterInfo[] arrChar = iLogin.Inst.ArrPvPChars;
		// With no PvP characters at all, the count is set to maximum and the panel is built
		// without a server request.
		if(arrChar[0].CharID == 0 && arrChar[1].CharID == 0 && arrChar[2].CharID == 0)
		{
			iLogin.Inst.PvPBattleCnt = iLogin.Inst.MaxPVPBattleCount;
			_NotUpdate = true;
		}
		
		if(_NotUpdate)
		{
			_NotUpdate = false;
			setEnterPanel();
		}
		else
		{
			StartNetworkLoading();
			WebCommunityClient.Instance.EventDelegate.OnLoadPvPBattleInfo = LoadPvPBattleInfoCallback;
			SytaLin.NoneRequest req = new SytaLin.NoneRequest();
			WebCommunityClient.Instance.Command.LoadPvPBattleInfo(req);
		}
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	
	public override void DidEndedAppearAnim ()
	{
		m_maingame.ShowLobbyWindowProcess();
	}
	
	public override void DidEndedExitAnim()
	{
	}
	
	string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		return string.Empty;
	}
	
	void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if (content.m_cell == null) {
			return;
		}
		
		if (indexPath < iLogin.Inst.ArrPvPBattleRecordInfo.Count) {
			UIPanelVSRecordContents f = (UIPanelVSRecordContents)content.m_cell;	
			f.initialize(iLogin.Inst.ArrPvPBattleRecordInfo[indexPath]);
		}
	}
	
	void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
	}
	
	void requestNextInformation(UICustomScrollView scrollView)
	{
	}
	
	void requestPrevInformation(UICustomScrollView scrollView)
	{
	}
	
	void OnDragFinished()
	{
	}

	void LoadPvPBattleInfoCallback(SytaLin.CLoadPvPBattleInfoNotify notify)
	{
		StopNetworkLoading();
		
		bool Result = notify.Result;
		int ErrorCode = notify.ErrorCode;
		
		if(Result)
		{
			iLogin.Inst.PvPBattleCnt = notify.u8PvPBattleCnt;
			iLogin.Inst.RemainChargePvPBattleCntSec = notify.i16RemainChargeTime;
			// Stores the local time the remaining seconds were received; setTimer measures elapsed
			// time from it.
			iLogin.Inst.RemainChargePvPBattleCntSecStartup = System.DateTime.Now;
			iLogin.Inst.PvPBattleDefenceRecordCnt = notify.i16DefenceRecordCnt;
			
			iLogin.Inst.ArrPvPBattleRecordInfo.Clear();
			foreach(SytaLin.CPvPBattleDefenceRecordInfo ri in notify.listPvPBattleDefenceRecordInfo)
			{
				iPvPBattleRecordInfo r = new iPvPBattleRecordInfo();
				r.bIsRevenge = ri.bIsRevenge;
				r.bIsReward = ri.bIsReward;
				r.i32ElapsePvPBattleTime = ri.i32ElapsePvPBattleTime;
				r.i32RewardGold = ri.i32RewardGold;
				r.I64OpponentPID = ri.I64OpponentPID;
				r.i64RecordIdx = ri.i64RecordIdx;
				r.bDefenceSuccess = ri.bDefenceSuccess;
				r.strNickName = ri.strNickName;
				r.i32TeamPower = ri.i32TeamPower;
				r.arrTeamInfo = new List<iTeamCharInfo>();
				foreach(SytaLin.CTeamCharInfo ti in ri.listTeamCharInfo)
				{
					iTeamCharInfo i = new iTeamCharInfo();
					i.ReinforceLv = ti.u8ReinforceLvl;
					i.bIsAwakening = ti.bIsAwakening;
					i.CharLv = ti.u8CharLvl;
					i.CharID = ti.i32CharID;
					i.CurGrade = ti.u8CurGrade;
					r.arrTeamInfo.Add(i);
				}
				iLogin.Inst.ArrPvPBattleRecordInfo.Add(r);
			}
			
			// Orders records by ascending elapsed battle time. Equal times compare as 0, and
			// List.Sort does not keep their order.
			iLogin.Inst.ArrPvPBattleRecordInfo.Sort((x,y) =>
			{
				if (x.i32ElapsePvPBattleTime < y.i32ElapsePvPBattleTime) {
					return -1;
				} if (x.i32ElapsePvPBattleTime > y.i32ElapsePvPBattleTime) {
					return 1;
				}
				return 0;
			});
			
			setEnterPanel();
		}
		else
		{
			OpenMessageBox(GetErrorMsg(ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 78, gameObject);
		}
	}
	
	public void MatchingPvPBattleCallback(SytaLin.CMatchingPvPBattleNotify notify)
	{
		// GameMain processes the reply. On success Update picks up m_receiveMatch; on failure the
		// search panel closes and searching stops.
		bool Result = m_maingame.MatchingPvPBattleCallback(ref notify);
		if(Result)
		{
			m_panelSearch.SendMessage("ReceivedPacket");
			m_receiveMatch = true;
		}
		else
		{
			m_panelSearch.gameObject.SetActive(false);
			m_startSearching = false;
		}
	}
	
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		// Unlike a plain close, this also resets GameMain's view type.
		m_maingame.setDefaultViewType();
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickNeedNoticTeamEdit(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	public void onClickTeam(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// Makes the next EnterPanel reuse cached data instead of reloading from the server.
		_NotUpdate = true;
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickMatchingVSStart(GameObject go)
	{
		//vs start button click
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// Only the first slot is checked. Without it, the attribute-30 warning opens and no
		// request is sent.
		if(iLogin.Inst.ArrPvPChars[0].CharID == 0)
		{
			OpenMessageBox(Localization.instance.Get("WarningNeedReader"), UIPanelMessageBox.MsgType.MB_OK, 30, gameObject);
			return;
		}
			
		// Marks this as a fresh match, not a rechallenge or revenge.
		StartGameInfo.isRechallengeBattle = false;
		StartGameInfo.RevengeRecordIdx = 0L;
		
		// m_panelSearch is first obtained here. Update reads it only while m_startSearching is
		// true, and that flag is set after this point.
		m_maingame.m_panelMain.CreatePanelVSSearch();
		m_panelSearch = m_maingame.m_panelMain.GetPanelVSSearch();
		
		m_panelSearch.gameObject.SetActive(true);
		m_panelSearch.SetUserInfo(iLogin.Inst.nickname, iLogin.Inst.ArrPvPChars[0], iLogin.Inst.UserLevel);

		m_startSearching = true;

		// The callback is registered before the request so the reply reaches
		// MatchingPvPBattleCallback.
		WebCommunityClient.Instance.EventDelegate.OnMatchingPvPBattle = MatchingPvPBattleCallback;
		SytaLin.CMatchingPvPBattleRequest req = new SytaLin.CMatchingPvPBattleRequest();
		req.bIsRevenge = false;
		req.i64RecordIdx = 0;
		WebCommunityClient.Instance.Command.MatchingPvPBattle(req);
		
		m_maingame.adjustment_character3d(0);
	}
}
