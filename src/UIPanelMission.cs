/*
 * Shows the player's missions in a tabbed popup. Daily, weekly, long-term and event missions from
 * the login data are split into four lists, ordered by progress state, and fed to a custom scroll
 * view one cell at a time. A tab click goes through onClickTabs, which re-splits the data and
 * points m_missionList at the chosen tab's list. It then refreshes the completed-count badges and
 * re-initializes the scroll view with the new count. The scroll view then calls
 * cellForRowAtIndexPath for each visible row. DidEndedAppearAnim opens on the first tab, and
 * ExitPanel hides the banner that loading may show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class UIPanelMission : UIPopupPanel
{
	public GameObject[]  m_BtnTabs;
	public UIPanelMissionReward m_panel_missionReward;
	public GameObject m_BtnClose;
	public UIGrid m_contentsGrid;
	public UIMissionContents m_contents;

	public GameMain m_maingame;


	public int m_selectedTab;
	/// <summary>
	/// Cell objects per tab, filled by CreateMissionObjectSync or CreateMissionObject and reordered
	/// by SortAndRefreshMissionList; the scroll view reads the mission lists below.
	/// </summary>
	private List<UIMissionContents> m_dailyMissionObjects				= new List<UIMissionContents>();
	private List<UIMissionContents> m_weeklyMissionObjects				= new List<UIMissionContents>();
	private List<UIMissionContents> m_longTermMisisonObjects			= new List<UIMissionContents>();
	private List<UIMissionContents> m_eventMisisonObjects				= new List<UIMissionContents>();

	/// <summary>
	/// Missions of the selected tab as the scroll view sees them. After onClickTabs it is the same
	/// list object as one of the four below, so sortAllMissionList refilling that list also changes
	/// what is shown.
	/// </summary>
	private List<MuhanDefine.iMission> m_missionList					= new List<MuhanDefine.iMission>();

	/// <summary>
	/// Missions split by MissionType: 1 daily, 2 weekly, 3 long-term, 5 event; any other type, such
	/// as 4, goes into none of them.
	/// </summary>
	private List<MuhanDefine.iMission>	m_dailyMission					= new List<MuhanDefine.iMission>();
	private List<MuhanDefine.iMission>	m_weeklyMission					= new List<MuhanDefine.iMission>();
	private List<MuhanDefine.iMission>	m_longtermMission				= new List<MuhanDefine.iMission>();
	private List<MuhanDefine.iMission>	m_eventMission					= new List<MuhanDefine.iMission>();

	/// <summary>
	/// Count of missions with ProgressType 2 for each tab, shown on the tab badges. The index is
	/// MissionType minus 1, and 3 for the event type 5.
	/// </summary>
	public int[]		m_arrMissionCompltedCount						= new int[4];

	public UIDraggablePanel				m_dragpanel;
	public GameObject[]					m_objCompleteNoti;
	public UILabel[]					m_labelCompleteNoti;
	public GameObject[]					m_objNonChecked;
	public GameObject[]					m_objChecekd;

	public GameObject					m_particleReward;

	public UICustomScrollView	m_scrollView;
	public UIScrollBar					m_scrollBar;

	/// <summary>
	/// Wires the tab, close and scroll view callbacks and hides m_contents, the template that
	/// mission cells are cloned from. Sorting here fills the tab lists, but m_missionList stays
	/// empty until onClickTabs assigns it.
	/// </summary>
	void Awake()
	{
		m_maingame			= GameMain.GetGameMain();
		m_panel_msgbox		= m_maingame.m_panel_msgbox;
		m_panel_loading		= m_maingame.m_panel_loading;

		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTabs[0],	onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTabs[1],	onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTabs[2],	onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTabs[3],	onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose,	onClickClose);

		m_contents.gameObject.SetActive(false);

		m_scrollView.getProfileImage		+= this.getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath	+= this.cellForRowAtIndexPath;
		m_scrollView.removeCellContents		+= remove_contents;
		m_scrollView.requestNextInformation += this.requestNextInformation;
		m_scrollView.requestPrevInformation += this.requestPrevInformation;

		m_missionList.Clear();
		sortAllMissionList();
	}

	/// <summary>
	/// Binds a recycled cell in reverse order, so index 0 shows the last entry. sortMissionList
	/// orders rewarded (3), in progress (1), then completed (2). A list [A:3, B:1, C:2] therefore
	/// displays C, B, A, with completed missions on top. An index past the list size leaves the
	/// cell untouched.
	/// </summary>
	private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if (content.m_cell == null)
		{
			return;
		}
			
		int nSize = m_missionList.Count;
		if (indexPath < nSize)
		{
			UIMissionContents obj = (UIMissionContents)content.m_cell;
			obj.initialize(m_missionList[nSize - indexPath - 1]);
		}
	}

	private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		return string.Empty;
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

	/// <summary>
	/// Hides every badge until counts are computed; the single yield ends the coroutine after one
	/// frame.
	/// </summary>
	IEnumerator Start()
	{
		MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Mission"));
		MuhanDefine.Define.Instance.SendGoogleAnalyticsScreen("Mission");

		for (int i = 0; i < m_objCompleteNoti.Length; i++)
		{
			m_objCompleteNoti[i].SetActive(false);
		}
		yield return null;
	}

	public override void EnterPanel()
	{
	}

	public override void ExitPanel()
	{
		m_popuppanelEntered = false;

		AdManager.Instance.ADMOB.HideBanner();

	}

	private void SetEntered()
	{
		LoadMissionObject();
		m_isEntered = false;
	}
	

	/// <summary>
	/// Rebuilds the view without changing the tab. It relies on m_missionList already being one of
	/// the tab lists, so the refill done by sortAllMissionList is what gets counted and shown.
	/// </summary>
	public void InitMissionList()
	{
		m_scrollView.RemoveAllObject();

		sortAllMissionList();
		LoadMissionObject();
		
		for (int i = 0; i < m_objCompleteNoti.Length; i++)
		{
			if (m_arrMissionCompltedCount[i] > 0)
			{
				if (false == m_objCompleteNoti[i].activeSelf)
				{
					m_objCompleteNoti[i].SetActive(true);
				}
				m_labelCompleteNoti[i].text = m_arrMissionCompltedCount[i].ToString();
			}
			else
			{
				m_objCompleteNoti[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// The scroll view only receives a row count here; row content arrives later through
	/// cellForRowAtIndexPath. The banner is shown only when the login data enables it for missions.
	/// </summary>
	private void LoadMissionObject()
	{
		if (MuhanDefine.iLogin.Inst.IsCPM_Mission)
		{
			AdManager.Instance.ADMOB.ChangeBannerAttrib(Admob.BannerType.iPhoneiPad_320x50, Admob.BannerPosition.BottomRight);
			AdManager.Instance.ADMOB.ShowBanner();
		}

		int nSize = m_missionList.Count;
		m_scrollView.initialize(nSize,false);
	}

	/// <summary>
	/// Puts the template back under the panel and always opens on tab 0. InitTabSelect runs here
	/// because onClickTabs skips it when tab 0 is already the selected index.
	/// </summary>
	public override void DidEndedAppearAnim()
	{
		m_contents.gameObject.SetActive(false);
		m_contents.transform.parent = this.gameObject.transform;
		
		for (int j = 0; j < m_arrMissionCompltedCount.Length; j++)
		{
			m_arrMissionCompltedCount[j] = 0;
		}

		InitTabSelect();
		onClickTabs(m_BtnTabs[0]);
	}

	public override void DidEndedExitAnim()
	{
		m_maingame.ShowLobbyWindowProcess();
	}

	/// <summary>
	/// Re-splits the login data into the four tab lists, recounts completed missions per badge
	/// slot, then orders each list. Example: a weekly mission with ProgressType 2 goes into
	/// m_weeklyMission and raises m_arrMissionCompltedCount[1].
	/// </summary>
	public void sortAllMissionList()
	{
		m_dailyMission.Clear();
		m_weeklyMission.Clear();
		m_longtermMission.Clear();
		m_eventMission.Clear();

		for (int i = 0; i < m_arrMissionCompltedCount.Length; i++)
		{
			m_arrMissionCompltedCount[i] = 0;
		}

		for (int i = 0; i < MuhanDefine.iLogin.Inst.ArrMissionInfo.Count; i++)
		{
			MuhanDefine.iMission missionData = new MuhanDefine.iMission();
			if (MuhanDefine.iLogin.Inst.ArrMissionInfo[i].MissionType == 1)
			{
				missionData = MuhanDefine.iLogin.Inst.ArrMissionInfo[i];
				m_dailyMission.Add(missionData);
			}
			else if (MuhanDefine.iLogin.Inst.ArrMissionInfo[i].MissionType == 2)
			{
				missionData = MuhanDefine.iLogin.Inst.ArrMissionInfo[i];
				m_weeklyMission.Add(missionData);
			}
			else if (MuhanDefine.iLogin.Inst.ArrMissionInfo[i].MissionType == 3)
			{
				missionData = MuhanDefine.iLogin.Inst.ArrMissionInfo[i];
				m_longtermMission.Add(missionData);
			}
			else if (MuhanDefine.iLogin.Inst.ArrMissionInfo[i].MissionType == 5)
			{
				missionData = MuhanDefine.iLogin.Inst.ArrMissionInfo[i];
				m_eventMission.Add(missionData);
			}

			if (MuhanDefine.iLogin.Inst.ArrMissionInfo[i].ProgressType == 2)
			{
				// 도전과제 빼고
				if (MuhanDefine.iLogin.Inst.ArrMissionInfo[i].MissionType != 4)
				{
					// Type 4 is skipped because it has no badge slot. Type 5 uses the event tab
					// slot. A type of 0 or below, or above 5, would fall outside the array.
					int nType = MuhanDefine.iLogin.Inst.ArrMissionInfo[i].MissionType;
					m_arrMissionCompltedCount[nType == 5 ? 3 : nType - 1]++;
				}
			}
		}

		sortMissionList(m_dailyMission);
		sortMissionList(m_weeklyMission);
		sortMissionList(m_longtermMission);
		sortMissionList(m_eventMission);

	}
	
	/// <summary>
	/// Reorders the list in place in three passes: ProgressType 3, then 1, then 2, dropping entries
	/// with any other value. A null argument falls back to the selected tab's list. Every
	/// ProgressType 3 mission is reported to GPGManager as a completed achievement on each sort.
	/// </summary>
	private void sortMissionList(List<MuhanDefine.iMission> missionList)
	{
		// sort mission list. 
		if(missionList == null)
		{
			switch (m_selectedTab)
			{
			case 0:
				missionList		= m_dailyMission;
				break;
			case 1:
				missionList		= m_weeklyMission;
				break;
			case 2:
				missionList		= m_longtermMission;
				break;
			case 3:
				missionList		= m_eventMission;
				break;
			}
		}
		
		List<MuhanDefine.iMission> sortedList = new List<MuhanDefine.iMission>();

		for (int i = 0; i < missionList.Count; i++)
		{
			if (missionList[i].ProgressType == 3)
			{
				sortedList.Add(missionList[i]);

				GPGManager.Instance.SetAchievementComplete(missionList[i].MissionID);
			}
		}

		for (int i = 0; i < missionList.Count; i++)
		{
			if (missionList[i].ProgressType == 1)
			{
				sortedList.Add(missionList[i]);
			}
		}


		// complete된 경우 2 
		for (int i = 0; i < missionList.Count; i++)
		{
			if (missionList[i].ProgressType == 2)
			{
				sortedList.Add(missionList[i]);
			}
		}

		// Refilling the same list object keeps m_missionList, which may refer to it, in step with
		// the new order.
		missionList.Clear();
		for (int i = 0; i < sortedList.Count; i++)
		{
			missionList.Add(sortedList[i]);
		}

	}

	void Update()
	{
		
	}

	/// <summary>
	/// Hides the collected cell and makes the grid lay out the remaining cells again.
	/// </summary>
	public void get_rewardcontents(UIMissionContents go)
	{
		go.gameObject.SetActive(false);
		m_maingame.playAudioClip("UI_CompleteGet.ogg", false);
		m_contentsGrid.repositionNow = true;
	}


	public override void ReponseMessageBox(int clickType)
	{
	}

	/// <summary>
	/// Recounts the badge numbers straight from the login data without rebuilding the tab lists,
	/// then shows or hides each badge.
	/// </summary>
	public void InitTabNotify()
	{
		for (int j = 0; j < m_arrMissionCompltedCount.Length; j++)
		{
			m_arrMissionCompltedCount[j] = 0;
		}

		// 초기 알림 설정
		for (int kk = 0; kk < MuhanDefine.iLogin.Inst.ArrMissionInfo.Count; kk++)
		{
			if (MuhanDefine.iLogin.Inst.ArrMissionInfo[kk].ProgressType == 2
				&& MuhanDefine.iLogin.Inst.ArrMissionInfo[kk].MissionType != 4)
			{
				// As in sortAllMissionList, type 4 is skipped and type 5 uses the event tab slot.
				int nType = MuhanDefine.iLogin.Inst.ArrMissionInfo[kk].MissionType;
				m_arrMissionCompltedCount[nType == 5 ? 3 : nType - 1]++;
			}
		}


		// 완료된 미션 알림
		for (int kk = 0; kk < m_objCompleteNoti.Length; kk++)
		{
			if (m_arrMissionCompltedCount[kk] > 0)
			{
				if (false == m_objCompleteNoti[kk].activeSelf)
				{
					m_objCompleteNoti[kk].SetActive(true);
				}
				m_labelCompleteNoti[kk].text = m_arrMissionCompltedCount[kk].ToString();
			}
			else
			{
				m_objCompleteNoti[kk].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Orders cell objects as completed (2), in progress (1), then rewarded (3), dropping other
	/// ProgressType values. A null argument picks the selected tab's object list.
	/// </summary>
	public void SortAndRefreshMissionList(List<UIMissionContents> missionList = null)
	{
		if (missionList == null)
		{
			switch (m_selectedTab)
			{
			case 0:
				missionList = m_dailyMissionObjects;
				break;
			case 1:
				missionList = m_weeklyMissionObjects;
				break;
			case 2:
				missionList = m_longTermMisisonObjects;
				break;
			case 3:
				missionList = m_eventMisisonObjects;
				break;
			}
		}

		List<UIMissionContents> sortedList = new List<UIMissionContents>();

		for (int i = 0; i < missionList.Count; i++)
		{
			if (missionList[i].m_mission.ProgressType == 2)
			{
				sortedList.Add(missionList[i]);
			}
		}


		for (int i = 0; i < missionList.Count; i++)
		{
			if (missionList[i].m_mission.ProgressType == 1)
			{
				sortedList.Add(missionList[i]);
			}
		}
		for (int i = 0; i < missionList.Count; i++)
		{
			if (missionList[i].m_mission.ProgressType == 3)
			{
				sortedList.Add(missionList[i]);
			}
		}
		missionList.Clear();
		for (int i = 0; i < sortedList.Count; i++)
		{
			missionList.Add(sortedList[i]);
		}
	}
	
	/// <summary>
	/// Finds the clicked tab by object identity. A click on an object not in m_BtnTabs keeps the
	/// current tab but still reloads it. The chosen list is assigned by reference, not copied into
	/// m_missionList.
	/// </summary>
	private void onClickTabs(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg", false);
		for (int i = 0; i < m_BtnTabs.Length; i++)
		{
			if (m_BtnTabs[i].gameObject == go)
			{
				if (m_selectedTab != i)
				{
					m_selectedTab = i;
					InitTabSelect();                    
				}
				break;
			}
		}

		// convert contentslist
		sortAllMissionList();
		m_scrollView.RemoveAllObject();

		switch(m_selectedTab)
		{
		case 0:
			m_missionList = m_dailyMission;
			break;
		case 1:
			m_missionList = m_weeklyMission;
			break;
		case 2:
			m_missionList = m_longtermMission;
			break;
		case 3:
			m_missionList = m_eventMission;
			break;
		default:
			break;
		}
		
		for (int i = 0; i < m_objCompleteNoti.Length; i++)
		{
			if (m_arrMissionCompltedCount[i] > 0)
			{
				if (false == m_objCompleteNoti[i].activeSelf)
				{
					m_objCompleteNoti[i].SetActive(true);
				}
				m_labelCompleteNoti[i].text = m_arrMissionCompltedCount[i].ToString();
			}
			else
			{
				m_objCompleteNoti[i].SetActive(false);
			}
		}

		LoadMissionObject();	
	}

	/// <summary>
	/// m_objChecekd and m_objNonChecked must be at least as long as m_BtnTabs.
	/// </summary>
	private void InitTabSelect()
	{
		for (int i = 0; i < m_BtnTabs.Length; i++)
		{
			m_objChecekd[i].SetActive(i == m_selectedTab);
			m_objNonChecked[i].SetActive(!(i == m_selectedTab));
		}
	}

	private void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Clears the target list and clones the template once per entry of the given MissionType,
	/// inactive and at unit scale under the panel. Names use the index in the source list, so the
	/// entry at index 7 becomes Contents07 and the numbers can have gaps.
	/// </summary>
	private void CreateMissionObjectSync(int iMissionType,List<UIMissionContents> missionList, List<MuhanDefine.iMission> missionInfo)
	{
		if (missionList.Count > 0)
		{
			missionList.Clear();
		}

		for (int i = 0; i < missionInfo.Count; i++)
		{
			// create ObjectList 
			if (missionInfo[i].MissionType == iMissionType)
			{
				UIMissionContents obj = UnityEngine.Object.Instantiate(m_contents) as UIMissionContents;
				obj.gameObject.SetActive(false);
				obj.initialize(missionInfo[i]);
				obj.transform.parent = this.gameObject.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				obj.name = "Contents" + i.ToString("D2");
				missionList.Add(obj);
			}
		}
	}

	/// <summary>
	/// Spreads the same cloning over frames, waiting after every source entry, matching or not. It
	/// does not clear missionList first, so a second run adds duplicate cells.
	/// </summary>
	IEnumerator CreateMissionObject(int iMissionType,List<UIMissionContents> missionList, List<MuhanDefine.iMission> missionInfo)
	{
		for (int i = 0; i < missionInfo.Count; i++)
		{
			// create ObjectList 
			if (missionInfo[i].MissionType == iMissionType)
			{
				UIMissionContents obj = UnityEngine.Object.Instantiate(m_contents) as UIMissionContents;
				obj.gameObject.SetActive(false);
				obj.initialize(missionInfo[i]);
				obj.transform.parent = this.gameObject.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				obj.name = "Contents" + i.ToString("D2");
				missionList.Add(obj);
			}

			yield return new WaitForEndOfFrame();
		}
	}

	public void PlayRewardParticle(GameObject go)
	{
		if (go != null)
		{
			m_particleReward.transform.localPosition = go.transform.localPosition;
			m_particleReward.SetActive(true);
		}
	}

	/// <summary>
	/// Marks the first mission with this ID as rewarded (3) and writes the changed value back into
	/// that slot; the scroll view is not reinitialized here.
	/// </summary>
	public void RefreshMissionInfoAfterRewardComplete(int missionID)
	{
		for (int i = 0; i < m_missionList.Count; i++)
		{
			if (m_missionList[i].MissionID == missionID)
			{
				MuhanDefine.iMission mission = new MuhanDefine.iMission();
				mission = m_missionList[i];
				mission.ProgressType = 3;
			
				m_missionList[i] = mission;

				break;
			}
		}
	}
}
