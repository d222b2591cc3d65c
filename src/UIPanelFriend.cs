/*
 * Runs a three-tab friend popup: an invite tab for Facebook invitations, a game-friend list, and a
 * waiting tab that also shows recommended friends and a nickname search result. A tab click runs
 * asyncClickFriendTabs, which toggles the tab objects and fills the matching UICustomScrollView
 * instances. Their cellForRowAtIndexPath and remove_contents callbacks read and edit the friend
 * lists held by iLogin.Inst. A nickname search goes from keyboard polling in Update to a
 * FindGameFriend request, then onFindGameFriendEventHandler fills m_friendInfo for scroll view 4.
 * Invites pass through FacebookManager callbacks and then an InviteFriend request, whose reply
 * updates counts, balances and missions, while the shared GameMain._waitFriendCountChanged flag
 * tells Update when to redraw the waiting badge.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SytaLin;
using MuhanDefine;

using GarmeLia.Common;
using GarmeLia.Client;

using UnityEngine;

public class UIPanelFriend : UIPopupPanel
{
	const int KAKAO_FRIEND_ADD_COUNT = 14;
	/// <summary>
	/// Whatever its name says, find_lastconnecttime uses this value as the number of hours in a
	/// day.
	/// </summary>
	const int INVITE_ADD_COUNT = 24;
	
	public GameObject	m_BtnClose;
	public GameObject[]	m_tabObjects;
	public UICheckbox[]	m_BtnTabs;
	public UITexture		m_texInvitePrice;
	
	public GameObject	m_GameFriendInfo;
	public GameObject	m_RecommendedGameFriendInfo;
	public GameObject	m_WaitingGameFriendInfo;
	
	public GameObject	m_BtnFbLogin;
	public GameObject	m_BtnFbInvite;
	public GameObject	m_ObjFbLogin;
	public GameObject	m_ObjFbInvite;
	public UILabel		m_strSocialPoint;
	public GameObject	m_BtnSocialPoint;
	public GameObject	m_socialPointTip;
	
	/// <summary>
	/// Holds the single nickname search result drawn by scroll view 4; fields that the server reply
	/// leaves empty keep their previous values.
	/// </summary>
	private iFriend		m_friendInfo = new iFriend();
	private GameMain		m_maingame;
	/// <summary>
	/// Indexed by role: 1 game friends, 2 waiting, 3 recommended, 4 search result;
	/// cellForRowAtIndexPath and remove_contents dispatch on which of these is passed in.
	/// </summary>
	public UICustomScrollView[]	m_scrollView;
	public UILabel		m_strGameFriendCount;

	public UILabel	m_strGameWaitFriendCount;	
	public UILabel	m_strInviteFriendCount;
	public UISysFontLabel	m_strInputText;
	public UILabel	m_strWaitingFriendCnt;
	public GameObject	m_objWaitingNotify;
	public GameObject   m_objInputBox;
	public GameObject   m_objInviteIOS;
	public GameObject   m_objInviteAndroid;
	/// <summary>
	/// Non-null while a nickname entry keyboard is open; Update polls it every frame.
	/// </summary>
	private TouchScreenKeyboard m_keyboard = null;
	/// <summary>
	/// Captured from the input label in Awake so the placeholder text can be restored whenever the
	/// waiting tab opens.
	/// </summary>
	string strDefaultMsg;
	
	/// <summary>
	/// Number of Facebook-invited ids already present in ArrInviteFriendUID, set in
	/// friendInviteSuccess and shown in the success message of InviteFriendCallback.
	/// </summary>
	private int m_nOverlapUser = 0;
	
	/// <summary>
	/// -1 means no tab is open, so the first onClickFriendTabs after EnterPanel is not treated as a
	/// repeat click.
	/// </summary>
	private int m_currentTab = -1;
	/// <summary>
	/// One flag per tab; all are cleared on each tab switch, and OnCompleteAsyncInitialize sets the
	/// one for m_currentTab.
	/// </summary>
	private bool[] m_isCompleteAsyncInitialize = new bool[3];
	
	public override void ReponseMessageBox(int clickType){}
	
	/// <summary>
	/// Tab opened once the appear animation ends; asyncClickFriendTabs resets it to 0, so a forced
	/// tab applies only to the next opening.
	/// </summary>
	public	static int				_ForceTab = 0;

	void Awake()
	{
		base.OnAwake ();
		
		m_maingame = GameMain.GetGameMain ();
		m_panel_msgbox = m_maingame.m_panel_msgbox;

		m_panel_loading = m_maingame.m_panel_loading;
		
		m_objWaitingNotify.gameObject.SetActive(false);

		Define.Instance.AddClickEventListener(m_BtnClose,		new UIEventListener.VoidDelegate(onClickClose));
		Define.Instance.AddClickEventListener(m_objInputBox,		new UIEventListener.VoidDelegate(onClickInputBox));

		Define.Instance.AddClickEventListener(m_BtnFbLogin,		new UIEventListener.VoidDelegate(onClickFacebook));
		Define.Instance.AddClickEventListener(m_BtnFbInvite,	new UIEventListener.VoidDelegate(onClickFacebookInvite));
		
		strDefaultMsg = m_strInputText.Text;
		
		// All three tab buttons share one handler, which works out the tab by comparing the
		// clicked object against each button.
		for(int i=0;i<3;i++)
		{
			Define.Instance.AddClickEventListener(m_BtnTabs[i].gameObject,	new UIEventListener.VoidDelegate(onClickFriendTabs) );
		}
		
		// Every scroll view gets the same callbacks; the handlers tell the views apart by
		// reference.
		foreach(UICustomScrollView scrollView in m_scrollView)
		{
			scrollView.getProfileImage += getProfileImageURL;
			scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
			scrollView.removeCellContents += remove_contents;
			scrollView.requestNextInformation += requestNextInformation;
			scrollView.requestPrevInformation += requestPrevInformation;
			scrollView.onDragFinished += OnDragFinished;
			scrollView.onCompleteAsyncInitialize += OnCompleteAsyncInitialize;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// 게임 유입경로를 알기위한 GA 리포트 전송.
		Define.Instance.SendGoogleAnalyticsEvent( new GAEvent("GAME_ACTION", "Friend") );
		Define.Instance.SendGoogleAnalyticsScreen("Friend");
		
		m_texInvitePrice.mainTexture = Define.Instance.LoadTextureFromAssetBundle("InviteReward.png", "commonData.ab");
		
		// The iOS invite object is always hidden and the Android one always shown, whatever the
		// platform.
		m_objInviteIOS.SetActive(false);
		m_objInviteAndroid.SetActive(true);
	}
	
	 void OnGUI()
	 {
	 }

	 void OnEnable()
	 {
		// Capped for display: 12345 points becomes 9999 and shows as "9,999".
		int socialPoint = Mathf.Min(iLogin.Inst.SocialPoint, 9999);
		m_strSocialPoint.text = socialPoint.ToString("#,##0");
	 }
	
	 void OnDisable()
	 {
		// PlayerProfileLoad Unload
		if ( UICustomScrollView.m_textures.Count > 0 )
		{
			// Profile textures sit in a static cache shared by all UICustomScrollView instances;
			// each one is destroyed and the cache emptied, and the garbage collection and asset
			// unload run only if something was cached.
			foreach(KeyValuePair<string, Texture2D> item in UICustomScrollView.m_textures)
			{
				GameObject.DestroyImmediate(item.Value);
			}
			
			UICustomScrollView.m_textures.Clear();

			System.GC.Collect();
			Resources.UnloadUnusedAssets();
		}
	 }
	
	public override void EnterPanel()
	{
		GameMain._EnableNotifyFriend = false;
		// Makes Update redraw the waiting badge on its next frame.
		GameMain._waitFriendCountChanged = true;
		m_currentTab = -1;
		m_popuppanelEntered = true;
	}

	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	
	// 패널 On/Off 애니매이션이 모두 끝났을 때 처리하는 곳
	public override void DidEndedAppearAnim()
	{
		// Opens the tab named by _ForceTab; because EnterPanel set m_currentTab to -1, this call
		// is not dropped as a repeat click.
		onClickFriendTabs( m_BtnTabs[_ForceTab].gameObject );
	}
	
	private void requestNextInformation(UICustomScrollView scrollView)
	{
	}
	
	private void requestPrevInformation(UICustomScrollView scrollView)
	{
	}
	
	private void OnDragFinished()
	{
	}
	
	private void OnCompleteAsyncInitialize()
	{
		// Marks the tab that asyncClickFriendTabs most recently made current.
		m_isCompleteAsyncInitialize[m_currentTab] = true;
	}
	
	/// <summary>
	/// Formats seconds since the last connection using only the largest unit (days, else hours,
	/// else minutes), with a floor of one minute; zero returns empty. For 90061 s: nDay = 1, nHour
	/// = (90061 - 86400) / 3600 = 1, nMin = (90061 - 86400 - 3600) / 60 = 1, so LastConnectTime1
	/// with 1 is returned. For 30 s all three are 0, so LastConnectTime3 with 1 is used.
	/// </summary>
	public static string find_lastconnecttime( int lasttime )
	{
		if ( lasttime == 0 )
			return string.Empty;
		
		int	totalSec = lasttime;
		int   nDay = totalSec / (60*60*24);
		int   nHour = (totalSec - nDay*(INVITE_ADD_COUNT*60*60)) / (60*60);
		int   nMin = (totalSec - (nDay*(INVITE_ADD_COUNT*60*60) + nHour*(60*60)) ) / ( 60 ) ;
		
		string strConnectTime = string.Empty;
		if ( nDay > 0 )
		{
			strConnectTime = Localization.instance.Get("LastConnectTime1", nDay);
		}
		else if ( nHour > 0 )
		{
			strConnectTime = Localization.instance.Get("LastConnectTime2", nHour);
		}
		else if ( nMin > 0 )
		{
			strConnectTime = Localization.instance.Get("LastConnectTime3", nMin);
		}
		else
		{
			strConnectTime = Localization.instance.Get("LastConnectTime3", 1 );
		}
		
		 return strConnectTime;
	}

	
	/// <summary>
	/// Fills a reused cell for one row. Rows in views 1 to 3 come from the matching iLogin.Inst
	/// list and are left untouched when indexPath is past its end; view 4 always shows
	/// m_friendInfo, and view 0 fills nothing.
	/// </summary>
	private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if ( content.m_cell == null )
			return;
			
		if ( scrollView == m_scrollView[0] )	// Mail
		{
		}
		else if ( scrollView == m_scrollView[1] )
		{
			if ( indexPath < iLogin.Inst.ArrGameFriends.Count )
			{
				UIFriendContents cell	= (UIFriendContents)content.m_cell;
				cell.initialize(iLogin.Inst.ArrGameFriends[indexPath], null);
			}
		}
		else if ( scrollView == m_scrollView[2] )
		{
			if ( indexPath < iLogin.Inst.ArrGameAcceptWaitFriends.Count )
			{
				UIFriendContents cell	= (UIFriendContents)content.m_cell;
				cell.initialize(iLogin.Inst.ArrGameAcceptWaitFriends[indexPath], null);
			}
		}
		else if ( scrollView == m_scrollView[3] )
		{
			if ( indexPath < iLogin.Inst.ArrGameRecommendFriends.Count )
			{
				UIFriendContents cell	= (UIFriendContents)content.m_cell;
				cell.initialize(iLogin.Inst.ArrGameRecommendFriends[indexPath], null);
			}
		}
		else if ( scrollView == m_scrollView[4] )
		{
			UIFriendContents cell	= (UIFriendContents)content.m_cell;
			cell.initialize(m_friendInfo, null);
		}
	}
	// 캐릭터 초상화 파일 이름 구하기
	string GetFriendPortraitName(iFriend friend)
	{
		// Character ids of five or more digits drop their last digit, and the result is
		// zero-padded to four digits: 12345 becomes "1234", 512 becomes "0512".
		int nCharID = friend.CharID;
		if ( nCharID >= 10000 )
			nCharID /= 10;
		
		return Define.Instance.GetCharPortraitName(friend.CharGrade, nCharID.ToString("D4") );
	}
	
	private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		return string.Empty;
	}
	
	/// <summary>
	/// Deletes the row's backing entry so later redraws match the list, then refreshes the related
	/// count label.
	/// </summary>
	public void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
		if ( scrollView == m_scrollView[1] )
		{
			iLogin.Inst.ArrGameFriends.RemoveAt(indexPath);
			
			m_strGameFriendCount.text = Localization.instance.Get("FriendCount", iLogin.Inst.ArrGameFriends.Count);
		}
		else if ( scrollView == m_scrollView[2] )
		{
			if ( indexPath < iLogin.Inst.ArrGameAcceptWaitFriends.Count )
			{
				iLogin.Inst.ArrGameAcceptWaitFriends.RemoveAt(indexPath);
				m_strGameWaitFriendCount.text = Localization.instance.Get("WaitFriendCount", iLogin.Inst.ArrGameAcceptWaitFriends.Count);
				
				// Lets Update refresh the waiting badge after the removal.
				GameMain._waitFriendCountChanged = true;
			}
		}
		else if ( scrollView == m_scrollView[3] )
		{
			if ( indexPath < iLogin.Inst.ArrGameRecommendFriends.Count )
			{
				iLogin.Inst.ArrGameRecommendFriends.RemoveAt(indexPath);
			}
		}
		else if ( scrollView == m_scrollView[4] )
		{
			// Clears only the search result's id; its other fields are kept.
			m_friendInfo.i64PID = 0;
		}
	}
	
	public void setDisplayInfo()	
	{
		m_strInviteFriendCount.text = iLogin.Inst.InviteCnt.ToString();
		
		m_strGameFriendCount.text = Localization.instance.Get("FriendCount", iLogin.Inst.ArrGameFriends.Count);
		m_strGameWaitFriendCount.text = Localization.instance.Get("WaitFriendCount", iLogin.Inst.ArrGameAcceptWaitFriends.Count);

		m_GameFriendInfo.SetActive(true);
		m_RecommendedGameFriendInfo.SetActive(true);
		m_WaitingGameFriendInfo.SetActive(true);
	}
	
	void LateUpdate()
	{
		// The tooltip shows only while the button has been held for more than 0.3 seconds, and
		// SetActive is called only when that state changes.
		float collideTouchTime = Define.Instance.GetCollideTouchTime( m_BtnSocialPoint.collider, m_maingame.m_cameras[0] );
		bool touchToolTip = (collideTouchTime > 0.3f);
		if ( touchToolTip != m_socialPointTip.activeSelf )
		{
			m_socialPointTip.SetActive( touchToolTip );
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if(m_keyboard!=null) UpdateKeyboardState ();
		
		if(GameMain._waitFriendCountChanged == true)
		{
			UpdateWaitingFriend();
		}
	}
	
	void UpdateKeyboardState()
	{
		// Caps input at 12 characters: text up to that length is mirrored to the label, and longer
		// text is reset to the label's last accepted text.
		if(m_keyboard.text.Length <= 12) m_strInputText.Text = m_keyboard.text;
		else m_keyboard.text = m_strInputText.Text;
		
		if(m_keyboard.done)
		{
			if( m_strInputText.Text.Length > 0 )
			{
				// A name already among the game friends is rejected here with a message instead of
				// being sent to the server.
				if(m_maingame.findFromGameFriends (m_strInputText.Text) == true)
				{
					OpenMessageBox(Localization.instance.Get("eErrorCode_Failed_CanNotFindRecommendFriend"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
				}
				else
				{
				CFindGameFriendRequest req = new CFindGameFriendRequest();
				req.strNickName = m_strInputText.Text;
				
				// The reply handler is registered before the command is sent, so the notify is
				// routed to onFindGameFriendEventHandler.
				WebClient.Instance.EventDelegate.OnFindGameFriend = new MuhanServer_NotifyHandler.EventHandler_FindGameFriend(onFindGameFriendEventHandler);
				WebClient.Instance.Command.FindGameFriend(req);
				
				StartNetworkLoading();
				}
				// Both the label and the keyboard buffer are cleared, so the next frame's done
				// check sees empty text and sends nothing more.
				m_strInputText.Text = string.Empty;
				m_keyboard.text = string.Empty;
			}
		}
		else if(!m_keyboard.active)
		{
			// Dropping the keyboard once it closes stops the per-frame polling in Update.
			m_keyboard = null;
		}
	}
	
	private void onFindGameFriendEventHandler(CFindGameFriendNotify notify)
	{
		StopNetworkLoading();
	
		// Hides any previous result before a new one is shown.
		m_scrollView[4].gameObject.SetActive( false );
		if ( notify.Result )
		{
			// Only a positive id, a non-empty name and a positive character id overwrite
			// m_friendInfo; the level is always copied.
			if ( notify.i64FriendPID > 0 )
				m_friendInfo.i64PID = notify.i64FriendPID;
				
			if ( notify.strFriendNickName.Length > 0 )
				m_friendInfo.NickName = notify.strFriendNickName;
				
			if ( notify.i32CharID > 0 )
			{
				m_friendInfo.CharID = notify.i32CharID;
				m_friendInfo.CharGrade = notify.u8CurGrade;
			}
			
			m_friendInfo.CharLvl = notify.u8CharLvl;
				
			StartCoroutine( InitSearchedList() );
		}
		else
		{
			OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}
	
	void UpdateWaitingFriend()
	{
		// The badge shows only when someone is waiting; clearing the flag means this runs once per
		// change.
		m_objWaitingNotify.SetActive(iLogin.Inst.ArrGameAcceptWaitFriends.Count > 0);
		m_strWaitingFriendCnt.text = Convert.ToString(iLogin.Inst.ArrGameAcceptWaitFriends.Count);
		GameMain._waitFriendCountChanged = false;
	}
	private void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		// Closing works by sending a message to the clicked close button object itself.
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	public void onClickFriendTabs(GameObject go)
	{
		if( Define.Instance.isTestMode )
		{
			return;
		}
		
		m_maingame.playAudioClip("UI_Select.ogg", false);
		
		int nTab = -1;
		for(int i=0;i<3;i++)
		{
			if( go == m_BtnTabs[i].gameObject )
			{
				nTab = i;
				break;
			}
		}
		
		// Clicking the tab that is already open does nothing.
		if( m_currentTab == nTab )
		{
			return;
		}
		
		// Runs as a coroutine because filling the lists yields across frames.
		StartCoroutine(asyncClickFriendTabs(go));
	}
	
	private void onClickInputBox(GameObject go)
	{
		if( Define.Instance.isTestMode )
		{
			return;
		}
		
		// Update picks this keyboard up on the following frames.
		m_keyboard = TouchScreenKeyboard.Open ("", TouchScreenKeyboardType.Default);
	}

	private System.Collections.IEnumerator asyncClickFriendTabs(GameObject go)
	{
		iLogin.Inst.update_allRefreshFriendtimeInfo();
		
		StartNetworkLoading();
		
		// Any search result is hidden on every tab change.
		m_scrollView[4].gameObject.SetActive( false );
		for(int i=0;i<3;i++)
		{
			m_isCompleteAsyncInitialize[i] = false;
			
			// The first pass sets the checkbox, tab object and scroll views 1 and 2 for every tab,
			// and records the visible tab along with its count label; scroll view 0 is not toggled
			// here.
			m_BtnTabs[i].isChecked = (go == m_BtnTabs[i].gameObject);
			m_tabObjects[i].SetActive( go == m_BtnTabs[i].gameObject );
			
			// ScrollView
			if ( i != 0 )
				m_scrollView[i].gameObject.SetActive( go == m_BtnTabs[i].gameObject );
			
			if ( m_tabObjects[i].activeSelf )
			{
				// Set before the yields below, so OnCompleteAsyncInitialize flags the right tab.
				m_currentTab = i;
				
				if ( i == 0 ) // Invite
				{
					m_strInviteFriendCount.text = iLogin.Inst.InviteCnt.ToString();
				}
				else if ( 1 == i ) // Friend
				{
					m_strGameFriendCount.text = Localization.instance.Get("FriendCount", iLogin.Inst.ArrGameFriends.Count);
				}
				else if ( 2 == i ) // Wait
				{
					m_strGameWaitFriendCount.text = Localization.instance.Get("WaitFriendCount", iLogin.Inst.ArrGameAcceptWaitFriends.Count);
				}
				else if ( 3 == i ) // Recommend
				{
				}
			}
		}

		// The second pass fills only the visible tab, while the loading indicator is still shown.
		for(int i=0;i<3;i++)
		{
			if ( m_tabObjects[i].activeSelf )
			{
				if ( i == 0 )
				{
					// The invite tab shows either the Facebook login controls or the invite
					// controls, depending on login state.
					if (FB.IsLoggedIn)
					{
						m_ObjFbLogin.SetActive(false);
						m_ObjFbInvite.SetActive(true);
					}
					else
					{
						m_ObjFbLogin.SetActive(true);
						m_ObjFbInvite.SetActive(false);
					}
				}
				else if ( i == 1 )
				{
					yield return StartCoroutine( m_scrollView[i].initializeAsync(iLogin.Inst.ArrGameFriends.Count) );
				}
				else if ( i == 2 )
				{
					m_strInputText.Text = strDefaultMsg;
					// The waiting tab also shows the recommended list in scroll view 3; the two
					// lists are initialized one after the other.
					m_scrollView[i+1].gameObject.SetActive( true );
					
					yield return StartCoroutine( m_scrollView[i].initializeAsync(iLogin.Inst.ArrGameAcceptWaitFriends.Count) );
					yield return StartCoroutine( m_scrollView[i+1].initializeAsync(iLogin.Inst.ArrGameRecommendFriends.Count) );
				}
			}
		}
		
		_ForceTab = 0;
		
		StopNetworkLoading();
	}
	
	private IEnumerator InitSearchedList()
	{
		// Cycles the waiting tab's active state, then shows a one-row result view whose row
		// cellForRowAtIndexPath fills from m_friendInfo.
		m_tabObjects[2].SetActive( false );
		m_tabObjects[2].SetActive( true );
		
		m_scrollView[4].init();
		m_scrollView[4].gameObject.SetActive( true );
		
		yield return StartCoroutine( m_scrollView[4].initializeAsync(1) );
	}
	
	void onClickFacebook(GameObject go)
	{
		GameMain.GetGameMain ().playAudioClip ("UI_Button.ogg", false);
		GameMain.GetGameMain ().LoginFacebook();
	}
	
	void onClickFacebookInvite(GameObject go)
	{
		GameMain.GetGameMain ().playAudioClip ("UI_Button.ogg", false);
		
		// Only Facebook accounts get the invite dialog; the three callbacks set here are cleared
		// again by whichever one runs.
		if( Define.Instance.m_eSocialType == Define.SocialType.eFacebook )
		{
			FacebookManager.Instance.sendInviteComplete = friendInviteSuccess;
			FacebookManager.Instance.sendInviteCancel = friendInviteCancel;
			FacebookManager.Instance.sendInviteError = friendInviteFailed;
			string strMsg = Localization.instance.Get("FaceBookInviteButton");
			// Passes the list of already-invited uids by reference.
			FacebookManager.Instance.CallFBInviteFriend( ref iLogin.Inst.ArrInviteFriendUID, strMsg, strMsg);
		}
	}
	private void friendInviteSuccess()
	{
		if( Define.Instance.m_eSocialType == Define.SocialType.eFacebook )
		{
			FacebookManager.Instance.sendInviteComplete = null;
			FacebookManager.Instance.sendInviteCancel = null;
			FacebookManager.Instance.sendInviteError = null;
		}
		
		WebClient.Instance.EventDelegate.OnInviteFriend = new MuhanServer_NotifyHandler.EventHandler_InviteFriend(InviteFriendCallback);
			
		CInviteFriendRequest req = new CInviteFriendRequest();
		
		// Counts pairs where a newly invited Facebook id matches an earlier invite as text:
		// invited "11" and "22" against an earlier [11] gives 1. All invited ids are still sent.
		int nFBFriendCnt = FacebookManager.Instance.ListInvitedFBfriends.Count;
		int nArrInviteFriendCnt = iLogin.Inst.ArrInviteFriendUID.Count;		
		m_nOverlapUser = 0;
		
		for (int nCntFBFriend=0; nCntFBFriend<nFBFriendCnt; nCntFBFriend++)
		{			
			for (int nCntArrFriend=0; nCntArrFriend<nArrInviteFriendCnt; nCntArrFriend++)
			{				
				if (FacebookManager.Instance.ListInvitedFBfriends[nCntFBFriend] == iLogin.Inst.ArrInviteFriendUID[nCntArrFriend].ToString())
				{
					m_nOverlapUser += 1;
				}
			}
		}
		
	    req.listFriendUID = new List<string>();
		req.listFriendUID.Clear();
		
		for(int nIndex = 0; nIndex <nFBFriendCnt;nIndex ++)
		{
			req.listFriendUID.Add(FacebookManager.Instance.ListInvitedFBfriends[nIndex]);
		}
		
		WebClient.Instance.Command.InviteFriend(req);
	}
	
	private void friendInviteCancel()
	{
		m_maingame.StopNetworkLoading();
		FacebookManager.Instance.sendInviteComplete = null;
		FacebookManager.Instance.sendInviteCancel = null;
		FacebookManager.Instance.sendInviteError = null;
	}
	
	private void friendInviteFailed(string status, string message)
	{
		m_maingame.StopNetworkLoading();
		if( Define.Instance.m_eSocialType == Define.SocialType.eFacebook )
		{
			FacebookManager.Instance.sendInviteComplete = null;
			FacebookManager.Instance.sendInviteCancel = null;
			FacebookManager.Instance.sendInviteError = null;
			
			m_maingame.OpenMessageBox(message, UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}
	
	// 월드 친구 초대 결과 수신
	void InviteFriendCallback(CInviteFriendNotify notify)
	{
		bool bResult =  notify.Result;
		int  nResult = notify.ErrorCode;
		
		m_maingame.StopNetworkLoading();
		
		// This error is checked before Result and gets its own message.
		if ( notify.ErrorCode == (int)eErrorCode.eErrorCode_Failed_InviteFriend_NotExistInviteFriend)
		{
			OpenMessageBox(Localization.instance.Get("InviteOnlyEx"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
		else
		if ( bResult == true )
		{
			// 초대친 userfbid를 따로 넣어준다.
			for (int i32Index = notify.listInviteFriends.Count, nIndex = 0; nIndex < i32Index; nIndex++)
			{
				// Each returned id must be a decimal number string, or Int64.Parse throws.
				iLogin.Inst.ArrInviteFriendUID.Add(Int64.Parse(notify.listInviteFriends[nIndex]));
			}
			
			if ( notify.i16MailCnt > -1 )	//  메일은 프로토콜에서 동봉할때만 갱신해 주어라.
				iLogin.Inst.MailCnt = notify.i16MailCnt;
			
			iLogin.Inst.InviteCnt = notify.i32TotalInviteCnt;
			
			m_strInviteFriendCount.text = iLogin.Inst.InviteCnt.ToString();
			
			//잔액 갱신
			if( notify.listRewardInfo != null )
			{
				// Reward counts replace the stored social point and gold values rather than being
				// added to them.
				foreach( CRewardInfo cReward in notify.listRewardInfo )
				{
					if( cReward.ePaymentType == EPAYMENT_TYPE.ePaymentType_SocialPoint )
						iLogin.Inst.SocialPoint = cReward.i32ItemCnt;
					else if( cReward.ePaymentType == EPAYMENT_TYPE.ePaymentType_Gold )
						iLogin.Inst.GameMoney = cReward.i32ItemCnt;
				}
			}
			
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
			
			m_maingame.update_panelMainTopPanel();
			
			// The message includes m_nOverlapUser, counted before the request was sent.
			m_maingame.OpenMessageBox(Localization.instance.Get("InviteSuccessEx", m_nOverlapUser), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg(nResult), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
		
	}
}
