/*
 * Shows the attendance calendar popup and stamps the days already reached. EnterPanel takes the
 * current day ID from GameTitle._AttendanceReward, or from the static fallback, and the end of the
 * appear animation starts the initialize coroutine, which builds one cell per reward entry.
 * Closing plays the outro and waits 0.25 seconds in Update, then returns to the lobby, runs
 * ExitPanel to destroy the cells and hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using MuhanDefine;
using SytaLin;
using BraveRix;
using GarmeLia.Common;
using GarmeLia.Client;

public class UIPanelDailyCheck : UIPopupPanel {
	public GameObject m_btnClose;
	
	private GameMain m_maingame;
	private int m_dailyID;
	private bool m_loadCompleted;
	
	public UIDailyAttendanceContent m_calanderContent;
	public GameObject[] m_calanderPosition;
	public static int _AttendanceRewardID = -1;
	private List<UIDailyAttendanceContent> m_listContents;
	private float m_timer_hide;
	void Awake() {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;		
	}
	
	void Start()
	{
		Define.Instance.AddClickEventListener(m_btnClose, onClickClose);
	}
	
	void OnEnable() {
		m_maingame.playAudioClip("IN_006.ogg");
		animation.Stop();
		animation.Play("PopUp_DefaultIntro");
	}
	
	void Update() {
		if(m_loadCompleted)
		{
			m_loadCompleted = false;
		}
		// onClickClose sets m_timer_hide; once it counts down to zero the exit steps run once,
		// because the timer is clamped back to 0.
		if(m_timer_hide > 0.0f)
		{
			m_timer_hide -= Time.deltaTime;
			if(m_timer_hide<=0.0f)
			{
				m_timer_hide = 0.0f;
				DidEndedExitAnim();
				ExitPanel();
				gameObject.SetActive(false);
			}					
		}
		if (GameMain.isEscapeKey()) {
			onClickClose(m_btnClose);
		}				
	}	
	
	public override void EnterPanel() {
		if(GameTitle._AttendanceReward.DailyID == -1)
		{
			GameTitle._AttendanceReward.DailyID = _AttendanceRewardID;
		}
		m_dailyID = GameTitle._AttendanceReward.DailyID;
		m_loadCompleted = false;
		// Clearing the shared value means a later entry that brings no new ID falls back to
		// _AttendanceRewardID.
		GameTitle._AttendanceReward.DailyID = -1;
		m_popuppanelEntered = true;
	}
	
	public override void ExitPanel() {		
		m_popuppanelEntered = false;
		// Cells are rebuilt on every entry. If initialize has not run, m_listContents is null
		// and there is nothing to destroy.
		if(m_listContents != null)
		{
			foreach(UIDailyAttendanceContent content in m_listContents)
				DestroyImmediate(content.gameObject);
		}
		m_listContents = null;	
			
	}
	
	public override void DidEndedAppearAnim() {
		StartNetworkLoading();
		StartCoroutine(initialize());
		// StartCoroutine returns at the coroutine's first yield, so the loading indicator stops
		// after the first cell while the remaining cells keep being added one per frame.
		StopNetworkLoading();
	}
	
	public override void DidEndedExitAnim() {
		m_maingame.ShowLobbyWindowProcess();
	}
	


	public IEnumerator initialize() {
		m_listContents = new List<UIDailyAttendanceContent>();		
		int iDay = 1; // 보상 달력의 index + 1 값이 day 를 의미 한다.
	
		foreach(iAttendanceRewardInfo info in StaticData.Instance.GetAttendanceRewardInfo)
		{			
			UIDailyAttendanceContent content = Instantiate(m_calanderContent) as UIDailyAttendanceContent;
			// With m_dailyID 3, days 1 to 3 get the stamp but only day 3 plays the stamp effect.
			content.Initialize( iDay, info.PaymentType, info.PaymentValue, iDay <= m_dailyID, iDay == m_dailyID);
			m_listContents.Add(content);
			
			// Day N goes under slot N-1, so there must be a calendar slot for every reward entry.
			content.transform.parent = m_calanderPosition[iDay-1].transform;
			content.transform.localScale = Vector3.one;
			content.transform.localPosition = Vector3.zero;
			content.gameObject.SetActive(true);			
			iDay++;		
			
			// iDay already holds the next day here, so with m_dailyID 5 the stamp sound plays
			// right after day 4 is built, one frame before the day 5 cell appears.
			if(iDay == m_dailyID)
				m_maingame.playAudioClip("UI_Stamp.ogg");
			yield return null;
		}
		
		
		// After the loop iDay is the entry count plus one, so this is true only with at least 27
		// entries.
		if(iDay >=28)
		{
			m_loadCompleted = true;
		}
	}
	
	void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg");
		animation.Play("PopUp_DefaultOutro");
		m_timer_hide = 0.25f;
	}	
}
