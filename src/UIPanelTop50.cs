/*
 * Shows a popup listing the top arena rankers. EnterPanel shows network loading, registers a reply
 * callback and sends the ranking request. On success the callback copies each ranker and their
 * defence team into m_arrRankers and sets m_isEntered. Otherwise it shows an error box. The next
 * Update sees the flag and sizes the scroll view to the list, and the scroll view then calls
 * cellForRowAtIndexPath to fill each visible row. The close button and the Escape key both go
 * through onClickClose.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using MuhanDefine;
using System.Resources;

public class UIPanelTop50 : UIPopupPanel
{
	GameMain m_maingame;
	
	public GameObject m_BtnClose;
	
	public UICustomScrollView m_scrollView;
	
	/// <summary>
	/// Filled only by the ranking callback, which clears it first, so entering the panel again
	/// replaces the rows instead of appending to them. List indexes are scroll view row indexes.
	/// </summary>
	List<iRankingArenaRankerInfo> m_arrRankers = new List<iRankingArenaRankerInfo>();
	
	void Awake ()
	{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnClose,onClickClose);
		
		// The scroll view pulls its data through these delegates. In this panel only
		// cellForRowAtIndexPath does any work; the others return an empty string or do nothing.
		m_scrollView.getProfileImage += getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollView.removeCellContents += remove_contents;
		m_scrollView.requestNextInformation += requestNextInformation;
		m_scrollView.requestPrevInformation += requestPrevInformation;
		m_scrollView.onDragFinished += OnDragFinished;
		
		m_scrollView.SetShowMargin(150);
	}
	
	void OnEnable ()
	{
	}
	
	
	public override void EnterPanel ()
	{
		m_popuppanelEntered = true;
		
		StartNetworkLoading();
		// The delegate is assigned before the command is sent, so the reply reaches this panel's
		// callback.
		WebCommunityClient.Instance.EventDelegate.OnViewRankingArenaTopRankInfo = ViewRankingArenaTopRankInfoCallback;
		SytaLin.NoneRequest req = new SytaLin.NoneRequest();
		WebCommunityClient.Instance.Command.ViewRankingArenaTopRankInfo(req);
	}
	
	public override void ExitPanel ()
	{
		m_popuppanelEntered = false;
	}
	
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void SetEnter()
	{
		m_scrollView.initialize(m_arrRankers.Count);
	}
	
	void Update() 
	{
		// The flag is set by the ranking callback and cleared here first, so the scroll view is
		// rebuilt once per reply and not on every frame.
		if( m_isEntered )
		{
			m_isEntered = false;
			SetEnter();
		}
		
		if( m_maingame != null && m_maingame.isKeyUpEscapeKey() )
			onClickClose(m_BtnClose);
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
		
		// Skips rows past the received list, e.g. row 49 when only 48 rankers arrived.
		if (indexPath < m_arrRankers.Count)
		{
			UIPanelTop50Contents f = (UIPanelTop50Contents)content.m_cell;

			f.initializ(m_arrRankers[indexPath]);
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
	
	void ViewRankingArenaTopRankInfoCallback(SytaLin.CViewRankingArenaTopRankInfoNotify notify)
	{
		bool Result = notify.Result;
		int ErrorCode = notify.ErrorCode;
		
		if(Result)
		{
			m_arrRankers.Clear();
			
			foreach(SytaLin.CRankingArenaRankerInfo ri in notify.listTopRankInfo)
			{
				iRankingArenaRankerInfo r = new iRankingArenaRankerInfo();
				
				r.MainCharID	= ri.i32MainCharID;
				r.TeamPower		= ri.i32TeamPower;
				r.Rank			= ri.i32Rank;
				r.Pid			= ri.i64PID;
				r.NickName		= ri.strNickName;
				r.arrTeamInfo	= new List<iTeamCharInfo>();
				r.arrTeamInfo.Clear();
				foreach(SytaLin.CTeamCharInfo ti in ri.listDefenceTeamInfo)
				{
					iTeamCharInfo i = new iTeamCharInfo();
					i.ReinforceLv = ti.u8ReinforceLvl;
					i.bIsAwakening = ti.bIsAwakening;
					i.CharLv = ti.u8CharLvl;
					i.CharID = ti.i32CharID;
					i.CurGrade = ti.u8CurGrade;
					r.arrTeamInfo.Add(i);
				}
				m_arrRankers.Add(r);
			}
			m_isEntered = true;
		}
		else
		{
			OpenMessageBox(GetErrorMsg(ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, gameObject);
		}
		// Loading is stopped on both the success path and the error path.
		StopNetworkLoading();
	}
}
