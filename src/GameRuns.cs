/*
 * Handles in-game social actions. UI sound clips are loaded on first use and cached. A Facebook
 * login is checked against the server for an existing account. Boasts posted to Facebook or
 * Twitter are reported to the server, and the gold gained is shown. Boast and Twitter callbacks
 * are attached in OnEnable and removed in OnDisable, while login callbacks are assigned just
 * before each call. The boast type, the posting GameObject and a pending Twitter message carry
 * state from the post request to the server reply in BoastToFriendCallback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SytaLin;
using MuhanDefine;
using GarmeLia.Common;

/// <summary>
/// ゲーム中表示UI
/// </summary>
public class GameRuns : UIPopupPanel
{
    //--------------------------------------------------------------------------
    // 外部通信用
    //--------------------------------------------------------------------------
    /// <summary>このUIを使用するためのカメラ</summary>
    public Camera m_uicamera;
    /// <summary>Objectが子供になっているための親になるレイヤ</summary>
    public GameObject m_parentAnchor;

    /// <summary>
    /// Fetched lazily in IsExistPlatformUserNotifyCallback the first time an existing account is
    /// found.
    /// </summary>
    private UIPanelLoginConfirm m_PanelLoginConfirm;

    //----------------------------------------------------------------
    private Dictionary<string, AudioClip> m_audioClip = new Dictionary<string, AudioClip>();
	
	// Use this for initialization
	void Start ()
	{
	}

    public void stopAudioClip(string strAudio)
    {
        // A name never loaded through playAudioClip is ignored.
        if (m_audioClip.ContainsKey(strAudio))
            AudioManager.Instance.StopAudioClip(m_audioClip[strAudio]);
    }

    public void playAudioClip(string strAudio = "UI_Button.ogg")
    {
        AudioClip audioClip;

        if (!m_audioClip.ContainsKey(strAudio))
        {
            // If the load fails nothing is cached, and the check below skips playback.
            if (InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(strAudio, INGAMEAUDIO_TYPE.OUTGAME, out audioClip))
            {
                m_audioClip.Add(strAudio, audioClip);
            }
        }
        if (m_audioClip.ContainsKey(strAudio))
            AudioManager.Instance.PlayAudioClip(m_audioClip[strAudio]);
    }
	
	//メッセージボックスの返答を受け取る
	public override void ReponseMessageBox (int clickType )
	{
		// Attribute 2000 reacts only to clickType 1, and 3001 only to other click types. The 3002
		// boxes raised by the login paths fall through both branches and do nothing.
		if ( clickType == 1 )
		{
			//タイトル戻るはいの場合
			if ( UIPanelMessageBox.m_attribute == 2000 )
			{
				// Resets game state before the Title scene loads.
				UIPanelOption.SetInitializeGame();
				Define.Instance.LoadSceneLevel ( "Title");
			}
		}
		else if (UIPanelMessageBox.m_attribute == 3001)
		{
			// Falls back to a guest login, passing true.
			GameMain.ResetLogin(EPLATFORM_TYPE.ePlatformType_Guest, true);
		}
	}

	public void LoginFacebook()
	{
		// When a session already exists, it is logged out first and m_bIsErrorLogout is set, so
		// onLogoutComplete chains into a fresh login.
		if (FB.IsLoggedIn)
		{
			FacebookManager.Instance.logoutComplete = onLogoutComplete;
			m_bIsErrorLogout = true;

			FacebookManager.Instance.CallFBLogout();
		}
		else
		{
			FacebookManager.Instance.loginComplete = onLoginComplete;
			FacebookManager.Instance.loginCancel = onLoginCancel;
			FacebookManager.Instance.loginError = onLoginError;

			FacebookManager.Instance.CallFBLogin();
		}
	}

	private void onLogoutComplete()
	{
		// Only a logout started by LoginFacebook chains into a login. The flag is cleared first,
		// so a second completion does nothing.
		if (m_bIsErrorLogout)
		{
			m_bIsErrorLogout = false;

			FacebookManager.Instance.loginComplete = onLoginComplete;
			FacebookManager.Instance.loginCancel = onLoginCancel;
			FacebookManager.Instance.loginError = onLoginError;

			FacebookManager.Instance.CallFBLogin();
		}
	}

	private void onLoginComplete()
	{
		// The local-user fetch must finish before the server can be asked about the user id.
		FacebookManager.Instance.localUserComplete = onLocalUserComplete;
		FacebookManager.Instance.localUserError = onLocalUserError;

		FacebookManager.Instance.CallFBlocaluser();
	}
	
	/// <summary>
	/// A cancelled login leaves everything as it was.
	/// </summary>
	private void onLoginCancel()
	{
	}
	
	private void onLoginError(string status, string message)
	{
		// Uses the box cached in Awake. The hooking object routes the click back to
		// ReponseMessageBox with attribute 3002.
		m_panel_msgbox.m_hookingObject = base.gameObject;
		m_panel_msgbox.gameObject.SetActive(true);
		m_panel_msgbox.MessageBox(message, UIPanelMessageBox.MsgType.MB_OK, 3002);
	}
	
	private void onLocalUserComplete()
	{
		// The callback is registered before the request so the reply arrives here.
		WebClient.Instance.EventDelegate.OnIsExistPlatformUser = IsExistPlatformUserNotifyCallback;

		CIsExistPlatformUserRequest message = new CIsExistPlatformUserRequest();
		message.ePlatformType = EPLATFORM_TYPE.ePlatformType_FaceBook;
		message.strUID = FacebookManager.Instance.userId;

		WebClient.Instance.Command.IsExistPlatformUser(message);
	}

	private void onLocalUserError(string status, string message)
	{
		// Fetched again in case the lookup in Awake returned null.
		if (m_panel_msgbox == null)
			m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;

		if (m_panel_msgbox != null)
		{
			m_panel_msgbox.m_hookingObject = base.gameObject;
			m_panel_msgbox.gameObject.SetActive(true);
			m_panel_msgbox.MessageBox(message, UIPanelMessageBox.MsgType.MB_OK, 3002);
		}
	}

	private void IsExistPlatformUserNotifyCallback( CIsExistPlatformUserNotify notify )
	{
		// On success, an existing account fills the confirm panel's static fields and shows the
		// panel. Otherwise the login is reset for Facebook with false.
		if ( notify.Result )
		{
			if ( notify.bIsExistUser )
			{
				UIPanelLoginConfirm.strNickName = notify.strNickName;
				UIPanelLoginConfirm.u8UserLvl = notify.u8PlayerLvl;
				UIPanelLoginConfirm.bIsIngame = true;

				if (m_PanelLoginConfirm == null)
					m_PanelLoginConfirm = InGameSystem.Instance.m_InGameUI.GetLoginConfirmBox;

				if ( m_PanelLoginConfirm != null )
				{
					m_PanelLoginConfirm.gameObject.SetActive(true);
				}
			}
			else
			{
				// 존재하는 플레이어 정보가 없음
				GameMain.ResetLogin(EPLATFORM_TYPE.ePlatformType_FaceBook, false);
			}
			return;
		}
		
		// On a server error, Facebook is logged out with logoutComplete set to null, so
		// onLogoutComplete cannot start another login.
		FacebookManager.Instance.logoutComplete = null;
		FacebookManager.Instance.CallFBLogout();
		
		if (m_panel_msgbox == null)
			m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;

		// 오류
		if (m_panel_msgbox != null)
		{
			m_panel_msgbox.m_hookingObject = base.gameObject;
			m_panel_msgbox.gameObject.SetActive(true);
			m_panel_msgbox.MessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 3002);
		}
	}

	/// <summary>
	/// FaceBook投稿
	/// </summary>
	public void onPostFbBoast(GameObject Obj, EBOAST_TYPE eBoastType,
														string strFeedLinkName, 
														string strFeedLinkCaption, string strFeedLinkDescription,
														string strFeedPicture)
	{
		// Loading stays up until one of the boast callbacks attached in OnEnable stops it.
		StartNetworkLoading();

		// Stored for BoastToFriendCallback. The Twitter object is cleared so only this object gets
		// the completion message.
		m_eBoastType = eBoastType;
		m_ObjTwPost = null;
		m_ObjFbPost = Obj;

		FacebookManager.Instance.PostFaceBook( strFeedLinkDescription, true );
	}

	/// <summary>
	/// Post TWitter DashBoard
	/// </summary>
	public void onPostTwBoast(GameObject Obj, EBOAST_TYPE eBoastType,
														string strPromotionMsg, string strFileName)
	{
		// If a Twitter login event arrives while this flag is set, onTwitterLoginSucceeded resends
		// the saved message.
		m_isFeedRequested = true;
		m_strFeedMsg = strPromotionMsg;

		StartNetworkLoading();

		m_eBoastType = eBoastType;
		m_ObjFbPost = null;
		m_ObjTwPost = Obj;

		TwitterUIManager.Instance.SendImageFeed(strFileName, strPromotionMsg);
	}

	/// <summary>
	/// 自慢が正常
	/// </summary>
	public void onPostBoastComplete()
	{
		// A successful platform post is then reported to the server.
		StopNetworkLoading();
		//버즈 되었는지 체크
		onSendBoastToFriend();
	}

	/// <summary>
	/// 自慢がキャンセルされました。
	/// </summary>
	public void onPostBoastCancel() { StopNetworkLoading(); }

	/// <summary>
	/// 自慢が誤差
	/// </summary>
	public void onPostBoastError(string status, string message)
	{
		StopNetworkLoading();
		
		m_panel_msgbox.gameObject.SetActive(true);
		m_panel_msgbox.MessageBox (KeyTextReader.Instance.Get("NetworkErrorMsg"), UIPanelMessageBox.MsgType.MB_OK, 0);
	}




	private void onTwitterLoginSucceeded(string username)
	{
		// Loading is stopped and started again around the resend. The resend uses an empty file
		// name and the saved text.
		StopNetworkLoading();
		
		if (m_isFeedRequested)
		{
			StartNetworkLoading();

			TwitterUIManager.Instance.SendImageFeed(string.Empty , m_strFeedMsg);
			m_strFeedMsg = string.Empty;
			// Cleared so later logins don't post again.
			m_isFeedRequested = false;
		}
	}

	private void onTwitterLoginFailed ( string error )
	{
		StopNetworkLoading();

		// A failed login drops the pending feed.
		m_isFeedRequested = false;
		m_strFeedMsg = string.Empty;
		
		m_panel_msgbox.gameObject.SetActive(true);
		m_panel_msgbox.MessageBox (Localization.instance.Get("TWLoginFail"), UIPanelMessageBox.MsgType.MB_OK, 0);
	}

	/// <summary>
	/// Ptwitter Post成功
	/// </summary>
	private void onTwitterSucceededEvent(object result)
	{
		StopNetworkLoading();
		// A null result only stops loading, and nothing is reported.
		if (result != null)
		{
			///버즈 되었는지 체크
			onSendBoastToFriend();
		}
		else
		{ 
		}
	}
	
	private void onTwitterFailEvent ( string error )
	{
		StopNetworkLoading();
		
		// Any error text containing "403" shows the boast-limit message. Everything else shows the
		// generic network error.
		if (error.Contains("403"))
		{
			m_panel_msgbox.gameObject.SetActive(true);
			m_panel_msgbox.MessageBox (Localization.instance.Get ("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK, 0);
		}
		else
		{
			m_panel_msgbox.gameObject.SetActive(true);
			m_panel_msgbox.MessageBox (KeyTextReader.Instance.Get("NetworkErrorMsg"), UIPanelMessageBox.MsgType.MB_OK, 0);
		}
	}
	

	/// <summary>
	/// 自慢に対するつぶやきを呼ばれる
	/// </summary>
	public void onSendBoastToFriend()
	{
		StartNetworkLoading();

		// The callback is set before the request so the reply is routed here.
		WebClient.Instance.EventDelegate.OnBoastToFriend = BoastToFriendCallback;

		CBoastToFriendRequest message = new CBoastToFriendRequest();
		message.eBoastType = m_eBoastType;
		WebClient.Instance.Command.BoastToFriend(message);
	}

	/// <summary>
	/// 自慢に対するつぶやきをの結果を呼ばれる
	/// </summary>
	private void BoastToFriendCallback( CBoastToFriendNotify notify )
	{
		//現在時刻をログイン時刻リトライ前に再設定
		if (Define._isEnableBoastTimer)
		{
			// When the timer is enabled it restarts at the current time, whatever the result.
			Define._isSocialBoast = false;
			iLogin.Inst.SocialBoastTimeStartup = DateTime.Now;
		}

		bool bIsResult = notify.Result;
		int iErrorCode = notify.ErrorCode;

		//成功の場合
		if (bIsResult)
		{
			// Must run before GameMoney is overwritten. For example, 1500 from the server and 1200
			// held locally gives 300 in the reward message.
			int iCMoneyGet = notify.i32RemainGold - iLogin.Inst.GameMoney;

			//受信したゲマネーを再設定
			iLogin.Inst.GameMoney = notify.i32RemainGold;
			iLogin.Inst.iDailyMissionCompleteCnt 	= notify.cBoastInfo.u8DailyMissionCompleteCnt;
			iLogin.Inst.iDailyPvPBattleWinCnt 	= notify.cBoastInfo.u8DailyPvPBattleWinCnt;
			iLogin.Inst.iDailyRankingArenaWinCnt 	= notify.cBoastInfo.u8DailyRankingArenaWinCnt;
			
			//TWのフィード投稿が成功を伝える
			if (null != m_ObjTwPost)
			{
				// Cleared after notifying so a later reply can't notify the same object twice.
				m_ObjTwPost.SendMessage("onPostTWBoastComplete");
				m_ObjTwPost = null;
			}
			
			//FBのフィード投稿が成功を伝える
			if (null != m_ObjFbPost)
			{
				m_ObjFbPost.SendMessage("onPostFBBoastComplete");
				m_ObjFbPost = null;
			}
			
			m_panel_msgbox.gameObject.SetActive(true);
			m_panel_msgbox.MessageBox(Localization.instance.Get("BoastRewardObtained",iCMoneyGet), UIPanelMessageBox.MsgType.MB_OK, 0);
			
			// Refreshes the top panel so the new gold amount is shown.
			GameMain.GetGameMain().update_panelMainTopPanel();
		}
		//失敗の場合
		else
		{
			// Codes 183, 184 and 185 all show the boast-limit text. Any other code is mapped
			// through GetErrorMsg.
			if(iErrorCode == 183 || iErrorCode == 184 || iErrorCode == 185)
			{
				m_panel_msgbox.gameObject.SetActive(true);
				m_panel_msgbox.MessageBox(Localization.instance.Get ("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK, 0);
			}
			else
			{
				m_panel_msgbox.gameObject.SetActive(true);
				m_panel_msgbox.MessageBox (UIPopupPanel.GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0);
			}
		}
		// Runs on both branches, closing the loading started in onSendBoastToFriend.
		StopNetworkLoading();
	}
	
	public static GameRuns GetGameRuns ()
	{
		// After OnDisable has cleared the instance, it is looked up by the "GameState" tag. If no
		// object has that tag, null is returned.
		if (_Instance == null)
		{
			GameObject gameObject = GameObject.FindWithTag ("GameState");
			if ((gameObject != null))
			{
				_Instance = gameObject.GetComponent<GameRuns>();
				return _Instance;
			}
		}
		return _Instance;
	}
	
	private static GameRuns _Instance = null;
	private bool m_bIsErrorLogout = false;
	private GameObject m_ObjFbPost;
	private GameObject m_ObjTwPost;
	private EBOAST_TYPE m_eBoastType;
	
	private bool m_isFeedRequested;
	private string m_strFeedMsg;

	/// <summary>
	/// Awake is called when the script instance is being loaded.
	/// </summary>
	void Awake ()
	{
		// OnEnable doesn't set this, so after a disable and re-enable only GetGameRuns restores
		// it.
		_Instance = this;
		
		// Most message-box paths rely on the panels cached here.
		m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
		
		UIProtocolTimeout.Instance.Initialize();
		
		///레뷰 횟수를 임의로 늘림
		GameMain._ReviewBattleCount++;
		
		//리뷰용 하나 더 무료권 발생시키기 위해 임시로 1 추가해줍니다.
		GameMain._StartPackBattleCount++;
	}

	void OnEnable()
	{
		// These are plain assignments, so the last component to assign receives Facebook boast
		// results. The Twitter events use +=, so each subscription must be undone in OnDisable or
		// callbacks would repeat.
		FacebookManager.Instance.sendBoastComplete = onPostBoastComplete;
		FacebookManager.Instance.sendBoastCancel = onPostBoastCancel;
		FacebookManager.Instance.sendBoastError = onPostBoastError;

		TwitterManager.loginSucceededEvent += onTwitterLoginSucceeded;
		TwitterManager.loginFailedEvent += onTwitterLoginFailed;
		
		TwitterManager.requestDidFinishEvent += onTwitterSucceededEvent;
		TwitterManager.requestDidFailEvent += onTwitterFailEvent;
	}
	
	void OnDisable()
	{
		TwitterManager.loginSucceededEvent -= onTwitterLoginSucceeded;
		TwitterManager.loginFailedEvent -= onTwitterLoginFailed;

		TwitterManager.requestDidFinishEvent -= onTwitterSucceededEvent;
		TwitterManager.requestDidFailEvent -= onTwitterFailEvent;

		// Cleared so Facebook boast results don't reach a disabled panel.
		FacebookManager.Instance.sendBoastComplete = null;
		FacebookManager.Instance.sendBoastCancel = null;
		FacebookManager.Instance.sendBoastError = null;
		
		_Instance = null;
	}
}
