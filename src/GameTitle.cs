/*
 * Drives the title screen from launch to the first game scene as a linear state machine: each
 * TitleState step either finishes at once and recurses into the next, or waits for a button,
 * timer, animation event or server reply to call move_nextstate again. Along the way it shows the
 * terms panel and web notices, checks the client version, downloads resource patches while showing
 * progress, picks a Facebook or guest identity, loads static data and logs in. The login chain
 * runs CheckUserType, then Registration for new users, Login, a community-server login, the
 * friends list and recommended friends, with each reply registering the handler for the next.
 * Results are written into the shared iLogin, StaticData, GameMain and Define state. A final outro
 * animation event sends the player to the tutorial or the Main scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MuhanDefine;
using SytaLin;

/// <summary>
/// Inherits UIPopupPanel for OpenMessageBox and for the ReponseMessageBox override, which routes
/// popup OK clicks back into the flow.
/// </summary>
public class GameTitle : UIPopupPanel
{
	/// <summary>
	/// The member order is the order of the title flow: move_nextstate advances by incrementing
	/// m_state, so inserting or reordering a member changes which step runs next.
	/// </summary>
	private enum TitleState
	{
		/// <summary>
		/// Starting value, so the first move_nextstate call from Start lands on Agreement (-1 + 1 =
		/// 0).
		/// </summary>
		None = -1,

		Agreement,
		WebNotic,
		TitleIntro,
		GoogleAnalytics_Begine,
		VersionCheck,
		CheckFacebook,
		DataLoading,
		TouchToStart,
		GameLogin,
	}
	
	/// <summary>
	/// Queue of web notices read from the version-check reply; LaunchWebView always shows element
	/// 0, and CloseWebView removes it before showing the next.
	/// </summary>
	private List<sWebData> m_listNoticeURL = new List<sWebData>();
	private TitleState m_state = TitleState.None;
	/// <summary>
	/// Shard chosen on server reselect. It is copied into the CheckUserType, Login and Registration
	/// requests only while _bIsReselectServer is set, and LoginCallback resets it to 0 after a
	/// successful reselect login.
	/// </summary>
	public static int _i32ServerID;
	/// <summary>
	/// Sent as the registration UID instead of iLogin.Inst.uid when _bIsReselectServer is set.
	/// </summary>
	public static string _strUID;
	public GameObject m_BtnDisclaimer;
	public GameObject m_panel_agreement;
	public GameObject m_panel_title;
	public GameObject m_panel_webnotic;
	public UICheckbox m_check_agreement1;
	public UICheckbox m_check_agreement2;
	public GameObject m_BtnNext_agreement;
	public GameObject m_BtnOK_webnotic;
	public SysFontText m_label_patchstate;   // 패치중 인지, 온라인 대기중인지 상태 표시 ( 창크기문제로 함수에 표시하지 말고 선안에 텍스트를 업데이트 한다.)
	public SysFontText m_label_patchstate2;
	public SysFontText m_label_persentFile;  // 파일 패치 진행 %
	public SysFontText m_label_persentFile2;
	public UISlider m_sliderPersentTotal;    // 리소스 패치 진행율
	public UISlider m_sliderPersentFile;     // 개별 파일 다운율
	public GameObject m_patchstate; //< 패치중, 연결대기중 표시하는 게임오브젝트
	public SysFontText m_strNetworkComment;     // 게임초기 패킷 주고받을 때 표시할 메시지
	public SysFontText m_strDownloadComment;
	public SysFontText m_strDownloading_Comma;
	/// <summary>
	/// Passed to SubmitScreenRatio in Awake.
	/// </summary>
	public Camera[] m_cameras;
	public UISysFontLabel m_strVersion;
	public AudioClip[] m_clipTitle;
	public GameObject m_anchor;
	/// <summary>
	/// Patch names, each being the URL's file part without .zip, filled by start_download_resource;
	/// a non-empty list makes StartBeginPatch ask before downloading.
	/// </summary>
	private List<string> m_patchfiles = new List<string>();
	/// <summary>
	/// Files finished so far, recomputed each frame as total minus remaining patch files.
	/// </summary>
	private int m_curPatchFile;
	/// <summary>
	/// Set by begin_patch and cleared by update_state once ResourceManager stops patching; while it
	/// is true, update_state refreshes the progress widgets.
	/// </summary>
	private bool m_beginpatch;
	/// <summary>
	/// Countdown in seconds; when Update takes it from above zero to zero or below, it calls
	/// move_nextstate once.
	/// </summary>
	private float m_timer_next;
	/// <summary>
	/// Pause after the intro animation; when it expires, Update schedules m_timer_next for 0.1 s.
	/// </summary>
	private float m_timer_waitIntro;
	/// <summary>
	/// Last remaining-file count seen, so that the download tip rotates only when a file completes.
	/// </summary>
	private int m_downloadRemainCount;
	/// <summary>
	/// Number appended to the LoadingWaiting_ text key, cycling from 1 to 92.
	/// </summary>
	private int m_downloadCommentCount = 1;
	/// <summary>
	/// Set in OnApplicationQuit so that OnDisable leaves the sleep timeout alone while the app
	/// shuts down.
	/// </summary>
	private bool m_isQuitGame;
	private bool m_bIsTouchToStart;
	/// <summary>
	/// True while the startup check or the touch-to-start path runs. It decides whether a Facebook
	/// local-user error falls back to guest, and whether a logout shows a failure message.
	/// </summary>
	private bool m_bCheckLocalUser;

	/// <summary>
	/// Seconds during which the current file's progress has not changed at thousandth precision;
	/// compared with ResourceManager._ResourceTimeoutLimit.
	/// </summary>
	private float m_timer_resourceHold = 0.0f;
	/// <summary>
	/// Progress value that the hold timer is measured against.
	/// </summary>
	private float m_lastResourceProgress = 0.0f;

	/// <summary>
	/// Delay before the BGM starts after the intro; set to 2.5 s in the TitleIntro step.
	/// </summary>
	private float m_timer_bgm;
	public UILabel m_strTermofService;
	public UILabel m_strPrivacyStatement;

	/// <summary>
	/// Full resource URLs from the version check; begin_patch maps each name in m_patchfiles back
	/// to one of these.
	/// </summary>
	private List<string> m_arrResourceFileURL = new List<string>();
	public WebViewObject m_WebViewPrefab;
	public GameObject m_panelDisclaimer;
	public GameObject m_BtnFaceBookSignIn;
	public GameObject m_BtnTouchToStart;
	public AudioClip m_audioBGM;
	
	/// <summary>
	/// Returns the cached instance, or finds GameTitle on the object tagged GameState; returns null
	/// when no such object exists. Unity's null comparison also treats a destroyed component as
	/// null, so the lookup runs again after the scene reloads.
	/// </summary>
	public static GameTitle GetGameTitle()
	{
		if (null == _Instance)
		{
			GameObject gameState = GameObject.FindWithTag("GameState");
			if (gameState != null)
			{
				_Instance = gameState.GetComponent<GameTitle>();
			}
		}
		return _Instance;
	}

	static GameTitle _Instance = null;
	/// <summary>
	/// Static, so in-app products are registered once per process, even when the Title scene is
	/// loaded again.
	/// </summary>
	static bool _InAppLoaded = false;
	/// <summary>
	/// DailyID is -1 when there is no attendance reward to show; Awake sets -1, and LoginCallback
	/// fills the reward from the reply.
	/// </summary>
	public static iAttendanceRewardInfo _AttendanceReward;
	/// <summary>
	/// Sent as bIsReplace in CheckUserType and cleared after a successful reply.
	/// </summary>
	public static bool _bIsReplaceLogin = false;
	/// <summary>
	/// Platform player ID sent in CheckUserType; it is 0 for guests and for Facebook users the
	/// server does not know yet.
	/// </summary>
	public static long _i64PID = 0;
	/// <summary>
	/// Platform used for registration. onLocalUserComplete asks the server about the Facebook user
	/// only while this is still Guest.
	/// </summary>
	public static EPLATFORM_TYPE _ePlatformType = EPLATFORM_TYPE.ePlatformType_Guest;
	/// <summary>
	/// Marks a return to the title to change server. It skips the Facebook check and adds the shard
	/// to requests, and LoginCommunityServerCallback clears it.
	/// </summary>
	public static bool _bIsReselectServer = false;
	
	void OnApplicationQuit()
	{
		m_isQuitGame = true;
	}
	
	void Awake()
	{
		// Awake runs before Start, so every listener and singleton is ready before Start's
		// move_nextstate begins the flow.
		WebClient.ReassignInstance();
		_AttendanceReward.DailyID = -1;
		MuhanDefine.Define.Instance.initialize();
		
		// Unity's SleepTimeout.NeverSleep value; it keeps the screen on through patching and
		// loading, and OnDisable changes it again.
		Screen.sleepTimeout = -1;
		
		UIMainGameTimer.Instance.BeginButtonClickTouchTimer();
		OnAwake();
		MuhanDefine.Define.Instance.SubmitScreenRatio(m_cameras);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnNext_agreement, onClickAgreementOK);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnOK_webnotic, onClickWebNoticOK);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnDisclaimer, onClickDisclaimer);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnFaceBookSignIn, onClickFaceBookSignIn);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTouchToStart, onClickTouchToStart);
		// Facebook results route back into the flow: the local-user callbacks finish the
		// CheckFacebook step, and the login callbacks serve the sign-in button.
		FacebookManager.Instance.authorized = onAuthorized;
		FacebookManager.Instance.loginComplete = onLoginComplete;
		FacebookManager.Instance.loginCancel = onLoginCancel;
		FacebookManager.Instance.loginError = onLoginError;
		FacebookManager.Instance.localUserComplete = onLocalUserComplete;
		FacebookManager.Instance.localUserError = onLocalUserError;
		FacebookManager.Instance.logoutComplete = onLogoutComplete;
		
		TwitterUIManager.Instance.Init();
		GPGManager.Instance.Init();
		UnityAdsManager.Instance.Init();
		
		
		// First tip text uses LoadingWaiting_1; update_state moves to the next number as patch
		// files complete.
		m_strDownloadComment.Text = KeyTextReader.Instance.Get("LoadingWaiting_" + m_downloadCommentCount);

		UIProtocolTimeout.Instance.Initialize();
		// The shop lists are emptied here; the GameLogin step refills the cash shop with
		// read_CashShop before load_InAppRegister reads it.
		StaticData.Instance.GetCashShop.Clear();
		StaticData.Instance.GetRecommendShop.Clear();
		StaticData.Instance.GetSpecialShop.Clear();
		
		StaticData.Instance.GetRecommendShopBack.Clear();

		iLogin.Inst.ArrPeriodProductInfo.Clear();

		MuhanDefine.Define._isSocialBoast = true;
		iLogin.Inst.SocialBoastTimeStartup = System.DateTime.Now;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Resets the flag stored under isShowedStressBresk on every title start.
		PlayerPrefs.SetInt("isShowedStressBresk", 0);
		TnkAd.Plugin.Instance.applicationStarted();
		m_strVersion.Text = "v1.39";
		m_strDownloading_Comma.Text = KeyTextReader.Instance.Get("WiFiisTheBest");
		// Starts the chain: m_state goes from None to Agreement.
		move_nextstate();
	}

	void OnEnable()
	{
		// The disclaimer button is shown only when the system language is English.
		m_BtnDisclaimer.SetActive(MuhanDefine.Define.Instance.GetSystemLanguage() == SystemLanguage.English);
	}

	void OnDisable()
	{
		// When the app is not quitting, -1 (NeverSleep) is kept if Define._isStayOnScreen is
		// positive; otherwise -2 (SystemSetting) hands control back to the device setting.
		if(m_isQuitGame == false)
		{
			Screen.sleepTimeout = (MuhanDefine.Define._isStayOnScreen > 0) ? -1 : -2;
		}
		// Stops and forgets the BGM, then forces a garbage collection and unloads assets nothing
		// references any more once the title is gone.
		if(m_audioBGM != null)
		{
			AudioManager.Instance.StopAudioClip(m_audioBGM);
			m_audioBGM = null;
		}

		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Restores saved new-item notification marks. Each slot ID stored through PlayerPrefsX under
	/// the three keys is kept only if a character, equipment or rune with that Slot still exists,
	/// so IDs of items no longer owned are dropped. LoginCallback calls this after rebuilding the
	/// inventories.
	/// </summary>
	void SetNoticInfos()
	{
		int[] _EnableNotifyCharacterID = PlayerPrefsX.GetIntArray("_EnableNotifyCharacter");
		int[] _EnableNotifyEquipID = PlayerPrefsX.GetIntArray("_EnableNotifyEquip");
		int[] _EnableNotifyGemID = PlayerPrefsX.GetIntArray("_EnableNotifyGem");
		for (int i=0; i<_EnableNotifyCharacterID.Length; ++i )
		{
			for (int j=0; j<iLogin.Inst.ArrChars.Count; ++j )
			{
				if( iLogin.Inst.ArrChars[j].Slot == _EnableNotifyCharacterID[i] )
				{
					GameMain._EnableNotifyCharacter.Add( _EnableNotifyCharacterID[i] );
					break;
				}
			}
		}
		
		for (int i=0; i<_EnableNotifyEquipID.Length; ++i )
		{
			for (int j=0; j<iLogin.Inst.ArrEquip.Count; ++j )
			{
				if( iLogin.Inst.ArrEquip[j].Slot == _EnableNotifyEquipID[i] )
				{
					GameMain.addNewGetEquip( _EnableNotifyEquipID[i] );
					break;
				}
			}
		}
		
		for (int i=0; i<_EnableNotifyGemID.Length; ++i )
		{
			for (int j=0; j<iLogin.Inst.ArrRune.Count; ++j )
			{
				if( iLogin.Inst.ArrRune[j].Slot == _EnableNotifyGemID[i] )
				{
					GameMain.addNewGetGem( _EnableNotifyGemID[i] );
					break;
				}
			}
		}
	}
	
		
	// Update is called once per frame
	void Update ()
	{
		// Ticks the CSApi request timeout first, then the patch display, then the timers.
		CSApi.Instance.UpdateTimeout();
		
		update_state();

		// Serves the GoogleAnalytics_Begine pause and the post-intro wait; it is reset to exactly
		// 0 so that it fires once.
		if (m_timer_next > 0)
		{
			m_timer_next -= Time.deltaTime;

			if (m_timer_next <= 0)
			{
				m_timer_next = 0.0f;
				move_nextstate();
			}
		}
		if(m_timer_bgm > 0.0f)
		{
			// Uses smoothDeltaTime. Because m_timer_bgm stays below zero after firing, the BGM
			// clip is started only once.
			m_timer_bgm -= Time.smoothDeltaTime;
			if (m_timer_bgm <= 0.0f)
			{
				AudioManager.Instance.PlayAudioClip(m_audioBGM, true, false);
			}
		}
		// Intro wait chain: onEventAnimation(10) sets 2.0 s here, its expiry sets m_timer_next to
		// 0.1 s, and that expiry advances from TitleIntro to GoogleAnalytics_Begine.
		if(m_timer_waitIntro > 0.0f)
		{
			m_timer_waitIntro -= Time.deltaTime;
			if(m_timer_waitIntro <= 0.0f)
			{
				m_timer_waitIntro = 0.0f;
				m_timer_next = 0.1f;
			}
		}
		// DataLoading ends by polling. The first frame on which read_allData reports completion
		// moves to TouchToStart, and the changed state stops further calls.
		if (m_state == TitleState.DataLoading)
		{
			if (StaticData.Instance.isDataLoaded())
			{
				move_nextstate();
			}
		}
	}

	void OnGUI()
	{
	}

	/// <summary>
	/// Registers in-app product IDs from the cash, special, hot-deal and monthly shops with
	/// InAppManager. The cash shop must already be filled, which the GameLogin step does just
	/// before the call.
	/// </summary>
	void load_InAppRegister()
	{
		if(false == _InAppLoaded)
		{
			List<string> arrIAP = new List<string>();
			for (int i = 0; i < StaticData.Instance.GetCashShop.Count; ++i)
			{
				// Only product IDs containing "com." are registered; all others are left out of
				// the store list.
				if(StaticData.Instance.GetCashShop[i].ProductID.Contains("com."))
					arrIAP.Add(StaticData.Instance.GetCashShop[i].ProductID);
			}
			
			for (int i = 0; i < StaticData.Instance.GetSpecialShop.Count; ++i)
			{
				if(StaticData.Instance.GetSpecialShop[i].ProductID.Contains("com."))
					arrIAP.Add(StaticData.Instance.GetSpecialShop[i].ProductID);
			}
			
			for (int i = 0; i < StaticData.Instance.GetHotDeal.Count; ++i)
			{
				if(StaticData.Instance.GetHotDeal[i].ProductID.Contains("com."))
					arrIAP.Add(StaticData.Instance.GetHotDeal[i].ProductID);
			}
			
			for (int i = 0; i < StaticData.Instance.GetMonthlyShop.Count; ++i)
			{
				if(StaticData.Instance.GetMonthlyShop[i].ProductID.Contains("com."))
					arrIAP.Add(StaticData.Instance.GetMonthlyShop[i].ProductID);
			}
			
			InAppManager.Instance.Init(arrIAP.ToArray());
			_InAppLoaded = true;
		}
	}

	/// <summary>
	/// Returns true only when the agreement panel is shown and the flow must wait for
	/// onClickAgreementOK. That happens for Korean system language while PlayerPrefs isAgreement is
	/// not positive. onAuthorized and a successful login set isAgreement to 1.
	/// </summary>
	bool SetPanelAgreement()
	{
		int isAgreement = PlayerPrefs.GetInt("isAgreement", 0);
		if(isAgreement > 0)
		{
			return false;
		}
		
		if(MuhanDefine.Define.Instance.GetSystemLanguage() == SystemLanguage.Korean)
		{
			TextAsset asset = Resources.Load("Text/TermsOfService") as TextAsset;
			m_strTermofService.text = asset.text;
			asset  = Resources.Load("Text/PrivacyStatement") as TextAsset;
			m_strPrivacyStatement.text = asset.text;
			m_panel_agreement.SetActive(true);
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Advances m_state by one and runs that step. Steps that need nothing call move_nextstate
	/// again right away, so one call can pass several states. Steps that wait return and are
	/// resumed by a click, a timer in Update, a coroutine or a network callback. Past GameLogin, no
	/// case matches and nothing runs.
	/// </summary>
	void move_nextstate()
	{
		GameTitle instance = this;
		// The pre-increment stores the new state before the switch, so recursive calls continue
		// from it.
		TitleState currentState = ++instance.m_state;

		switch (currentState)
		{
			case TitleState.Agreement:
			{
				// Already agreed, or not Korean: pass straight through.
				if(SetPanelAgreement() == false)
				{
					move_nextstate();
				}
				break;
			}
			case TitleState.WebNotic:
			{
				// Reached after the agreement button or directly; hides the panel and continues
				// without waiting.
				m_panel_agreement.SetActive(false);
				move_nextstate();
			}
			break;
			case TitleState.TitleIntro:
			{
				// m_clipTitle must hold at least three clips: index 2 plays here, and index 0 is
				// the button sound.
				AudioManager.Instance.PlayAudioClip(m_clipTitle[2]);
				m_panel_webnotic.SetActive(false);
				// The intro animation calls onEventAnimation(10) when it finishes, which resumes
				// the flow through the Update timers.
				m_panel_title.animation.Play("Title_Intro");
				m_timer_bgm = 2.5f;

			}
			break;
			case TitleState.GoogleAnalytics_Begine:
			{
				// Only a 0.5 s pause; Update then moves on to VersionCheck.
				m_timer_next = 0.5f;
				break;
			}
			case TitleState.VersionCheck:
			{
				m_strNetworkComment.gameObject.SetActive(true);
				m_strNetworkComment.Text = KeyTextReader.Instance.Get("VersionCheck");
				
				// If OutgameSound.ab is absent from Define.dataPath, resource version 0 is
				// reported instead of Define.resource_version.
				int resourceVersion = Define.resource_version;
				if( false == File.Exists(Define.dataPath + "/OutgameSound.ab") )
				{
					resourceVersion = 0;
				}
				
				StartNetworkLoading();
				CSApi.Instance.m_isGalnevexDecrypt = 1;
				// VersionCheckCallback continues the flow; m_isGalnevexDecrypt is set to 1 just
				// before the request.
				CSApi.Instance.VersionCheck(Define.client_version, 13, resourceVersion, iLogin.Inst.uid, new CSApi.ResponseCallback(VersionCheckCallback));
			}
			break;
			case TitleState.CheckFacebook:
			{
				// On server reselect, the Facebook check is skipped and DataLoading starts at
				// once.
				if(_bIsReselectServer)
				{
					move_nextstate();
					return;
				}

				m_strNetworkComment.gameObject.SetActive(false); 
				// Either advances synchronously as guest or waits for the Facebook local-user
				// callbacks.
				CheckFacebookLogin();
			}
			break;
			case TitleState.DataLoading:
			{
				StartNetworkLoading();
				m_patchstate.SetActive(false);
				Localization.instance.currentLanguage = Define.LocalizationLanguage;
				
				m_strNetworkComment.gameObject.SetActive(true); 
				m_strNetworkComment.Text = KeyTextReader.Instance.Get("ResourceCheck");
				// read_allData runs as a coroutine; Update polls isDataLoaded to leave this state.
				StartCoroutine(StaticData.Instance.read_allData());
			}
			break;
			case TitleState.TouchToStart:
			{
				StopNetworkLoading(); 
				m_strNetworkComment.gameObject.SetActive(false); 
				
				m_bIsTouchToStart = false;	//게임내 설정을 통한 계정불일치로 인한 초기계정생성이 아니면
				
				// The buttons are offered when there is no uid at all, or when the uid is not a
				// guest one and Facebook is not logged in. Otherwise, for example with a stored
				// guest uid or an active Facebook session, the flow goes straight to GameLogin.
				if(iLogin.Inst.uid.Equals(string.Empty))
				{
					m_bIsTouchToStart = true;
				}
				else if(iLogin.Inst.uid.Contains("Guest") == false && FB.IsLoggedIn == false)
				{
					m_bIsTouchToStart = true;
				}
				
				if(m_bIsTouchToStart == true)
				{
					m_BtnTouchToStart.SetActive(true);
					m_BtnFaceBookSignIn.SetActive(true);
				}
				else
				{
					move_nextstate();
				}
			}
			break;
			case TitleState.GameLogin:
			{
				m_BtnTouchToStart.SetActive(false);
				m_BtnFaceBookSignIn.SetActive(false);
				
				StartNetworkLoading();
				// Refills the cash shop before load_InAppRegister collects product IDs from it.
				StaticData.Instance.read_CashShop();

				

				load_InAppRegister();
				
				UIPanelMainAct._SelectMode = EGAME_TYPE.eGameType_StoryMode;
				
				// 게임 접속
				WebClient.Instance.EventDelegate.OnCheckUserType = CheckUserTypeCallback;
				// CheckUserTypeCallback decides between login and registration; the shard is added
				// only on server reselect.
				CCheckUserTypeRequest request = new CCheckUserTypeRequest();

				request.bIsReplace = _bIsReplaceLogin;
				request.ePlatformType = (EPLATFORM_TYPE)iLogin.Inst.ePlatformType;
				request.i64PID = _i64PID;
				request.strUID = iLogin.Inst.uid;

				if(_bIsReselectServer)
				{
					request.i32ShardID = _i32ServerID;
				}
				
				WebClient.Instance.Command.CheckUserType(request);			
			}			
			break;
		}
	}

	/// <summary>
	/// Runs after update_state sees patching stop. It waits 2 s with the Complete labels visible
	/// and clears the pending download record. It saves Define.resource_version under the resource
	/// prefs tag if that value changed, then leaves VersionCheck for CheckFacebook.
	/// </summary>
	IEnumerator DidEndPatch()
	{
		yield return new WaitForSeconds(2.0f);

		remove_download_resource_register();

		int iResVersion = PlayerPrefs.GetInt(Define.Instance.GetPlayerPrefsResourceTag(), 0);
		if(Define.resource_version != iResVersion)
		{
			PlayerPrefs.SetInt(Define.Instance.GetPlayerPrefsResourceTag(), Define.resource_version);
		}

		move_nextstate();
	}

	/// <summary>
	/// Runs every frame but works only in VersionCheck after begin_patch has set m_beginpatch. When
	/// ResourceManager stops patching, it fills both sliders, shows Complete and starts
	/// DidEndPatch. Otherwise it shows files done over total, plus the current file's percentage;
	/// for example, 15 done of 20 gives "15/20" and a total slider of 0.75.
	/// </summary>
	void update_state()
	{
		if ((m_state == TitleState.VersionCheck) && m_beginpatch)
		{
			// 패치중
			if (false == ResourceManager.Instance.IsPatching)
			{
				// 패치 끝냄
				m_label_patchstate.Text = m_label_patchstate2.Text = "Complete";
				m_label_persentFile.Text = m_label_persentFile2.Text = "Complete";

				m_beginpatch = false;
				// slider값도 갱신한다.
				m_sliderPersentTotal.sliderValue = 1.0f;
				m_sliderPersentFile.sliderValue = 1.0f;

				StartCoroutine(DidEndPatch());
			}
			else
			{
				// 상태 갱신
				m_curPatchFile = ResourceManager.Instance.GetTotalPatchFileCount() - ResourceManager.Instance.GetRemainPatchFileCount();
				// Guard so the counters are not rewritten once the label reads Complete.
				if (false == (m_label_patchstate.Text == "Complete"))
				{
					float persent = (float)m_curPatchFile / (float)ResourceManager.Instance.GetTotalPatchFileCount();
					m_label_patchstate.Text = m_label_patchstate2.Text = m_curPatchFile + "/" + ResourceManager.Instance.GetTotalPatchFileCount();

					// slider값을 갱신한다.
					m_sliderPersentTotal.sliderValue = persent;

					if(m_downloadRemainCount != ResourceManager.Instance.GetRemainPatchFileCount())
					{
						m_downloadRemainCount = ResourceManager.Instance.GetRemainPatchFileCount();
						// Tips advance one key per completed file and wrap from 92 back to 1.
						if(++m_downloadCommentCount > 92)
							m_downloadCommentCount = 1;
						m_strDownloadComment.Text = KeyTextReader.Instance.Get("LoadingWaiting_" + m_downloadCommentCount);
					}


					// While a file is being saved, or no WWW download is active, the file bar is
					// shown full with "Processing".
					if (ResourceManager.Instance.isSaveCurrentPatchFile() || WWWImageManager.Instance.GetCurrentWWWObject() == null)
					{
						m_label_persentFile.Text = m_label_persentFile2.Text = "Processing";

						m_sliderPersentFile.sliderValue = 1.0f;
					}
					else
					{
						float currenPersent = WWWImageManager.Instance.GetCurrentProgress();
						// The percentage is truncated, so a progress of 0.457 shows "45%".
						m_label_persentFile.Text = m_label_persentFile2.Text = ((int)(currenPersent * 100.0f)).ToString() + "%";

						m_sliderPersentFile.sliderValue = currenPersent;

						// Stall detection, switched on by the version-check reply. Progress is
						// compared in thousandths: 0.4567 and 0.4569 both give 456 and count as no
						// change, so the hold timer keeps growing. Once it reaches
						// _ResourceTimeoutLimit seconds, the current download is handed back to
						// ResourceManager and both values reset.
						if(ResourceManager._ResourceTimeOutCheck)
						{
							if((int)(m_lastResourceProgress*1000) != (int)(currenPersent*1000))
							{
								m_timer_resourceHold = 0.0f;
								m_lastResourceProgress = currenPersent;
							}
							else
							{
								m_timer_resourceHold += Time.deltaTime;
							}
							
							if(m_timer_resourceHold >= ResourceManager._ResourceTimeoutLimit)
							{
								m_timer_resourceHold = 0.0f;
								m_lastResourceProgress = 0.0f;
								ResourceManager.Instance.MovedBackCurrentWWWObject();
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Records DownloadResourceVersion as the current resource version and deletes any stored
	/// DownloadResourceURL list, so begin_patch then passes no received-URL list to ProcessPatch.
	/// </summary>
	void remove_download_resource_register()
	{
		PlayerPrefs.SetInt("DownloadResourceVersion", Define.resource_version );
		if( PlayerPrefs.HasKey("DownloadResourceURL") )
		{
			PlayerPrefs.DeleteKey("DownloadResourceURL");
		}
	}
	
	/// <summary>
	/// Runs after a successful version check. It keeps the URL list, reconciles the
	/// DownloadResourceVersion record and turns each URL into a patch name. It then shows any web
	/// notices; the patch question comes after the last notice closes, or at once when there are
	/// none.
	/// </summary>
	void start_download_resource(List<string> arrResourceFileURL)
	{
		m_strNetworkComment.gameObject.SetActive(false);
		m_label_patchstate.gameObject.SetActive(true);
		
		m_arrResourceFileURL = arrResourceFileURL;

		int iReceivedResVersion = PlayerPrefs.GetInt("DownloadResourceVersion", 0);

		// If a URL list exists and a record is stored, the record is zeroed only when its version
		// differs, and DownloadResourceURL is left as is. Otherwise
		// remove_download_resource_register rewrites the record and deletes the URL list.
		if(arrResourceFileURL != null && 0 < iReceivedResVersion)
		{
			if(iReceivedResVersion != Define.resource_version)
			{
				PlayerPrefs.SetInt("DownloadResourceVersion", 0);
			}
		}
		else
		{
			remove_download_resource_register();
		}


		// arrResourceFileURL 비어있으면 m_patchfile에도 내용넣지 않고 패치를 pass한다. 
		if(arrResourceFileURL != null && arrResourceFileURL.Count > 0)
		{
			foreach(string fileURL in arrResourceFileURL)
			{
				// Names keep only the part before ".zip", so a URL ending in "pack1.zip" gives
				// "pack1"; other file names are used whole.
				string filename = Path.GetFileName(fileURL);
				if(filename.Contains(".zip")) 
					filename = filename.Substring(0, filename.IndexOf(".zip"));
				m_patchfiles.Add(filename);
			}
		}
		
		// LaunchWebView returns false when no notice is queued, so patching is offered right away.
		if(false == LaunchWebView())
		{
			StartBeginPatch();
		}
	}
	
	/// <summary>
	/// With files to patch, opens a Wi-Fi prompt of type DATELOADING whose OK starts begin_patch
	/// through ReponseMessageBox. With none, it leaves VersionCheck immediately.
	/// </summary>
	void StartBeginPatch()
	{
		if (m_patchfiles.Count > 0)
		{
			OpenMessageBox( KeyTextReader.Instance.Get("WiFiPopUp"), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.DATELOADING, gameObject);
		}
		else
		{
			move_nextstate();
		}
	}
	
	/// <summary>
	/// Maps each patch name back to a URL in m_patchfiles order. It hands that list, the target
	/// resource version and any stored received-URL list to ResourceManager.ProcessPatch. Progress
	/// is then reported by update_state, which is why m_beginpatch is set first.
	/// </summary>
	IEnumerator begin_patch()
	{
		m_patchstate.SetActive(true);
		m_beginpatch = true; //< 패치중임을 표시... update() 함수에서 리소스 패치 상태를 btn의 텍스트 갱신을 위해..
		
		List<string> files = new List<string>();

		for( int i=0; i<m_patchfiles.Count; ++i)
		{
			foreach(string it in m_arrResourceFileURL)
			{
				// Substring match: the first URL in m_arrResourceFileURL that contains the name is
				// taken.
				if(it.Contains(m_patchfiles[i]))
				{
					files.Add(it);
					break;
				}
			}
		}

		string[] strReceivedURL = null;
		if(PlayerPrefs.HasKey("DownloadResourceURL"))
		{
			strReceivedURL = PlayerPrefsX.GetStringArray("DownloadResourceURL");
		}
		ResourceManager.Instance.ProcessPatch(Define.resource_version, files, strReceivedURL);
		// Seeds the remaining count so the first tip change happens only after a file completes.
		m_downloadRemainCount = ResourceManager.Instance.GetRemainPatchFileCount();

		yield return null;
	}
	
	/// <summary>
	/// Handles only OK clicks, chosen by the popup type stored in UIPanelMessageBox.m_attribute.
	/// CLIENTVERSION_INCHANGE resets the game and reloads the Title scene, VERSION_UPDATE opens the
	/// app market, and DATELOADING starts the patch.
	/// </summary>
	public override void ReponseMessageBox(int clickType)
	{
		if (clickType == (int)UIPopupPanel.ClickType.OK)
		{
			if (UIPanelMessageBox.m_attribute == (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE)
			{
				UIPanelOption.SetInitializeGame();
				MuhanDefine.Define.Instance.LoadSceneLevel("Title");
			}
			else if (UIPanelMessageBox.m_attribute == (int)UIPopupPanel.PopupType.VERSION_UPDATE)
			{
				MuhanDefine.Define.Instance.LoadAppMarket();
			}
			else if (UIPanelMessageBox.m_attribute == (int)UIPopupPanel.PopupType.DATELOADING)
			{
				StartCoroutine(begin_patch());
			}
		}
	}

	/// <summary>
	/// Asks FacebookManager for the local Facebook user. When that call returns false, the guest
	/// identity from NewGuestUID is used and the flow moves on at once. Otherwise
	/// onLocalUserComplete or onLocalUserError continues it, and m_bCheckLocalUser tells the error
	/// handler to fall back to guest.
	/// </summary>
	private void CheckFacebookLogin()
	{
		StartNetworkLoading();
		m_bCheckLocalUser = true;
		if(FacebookManager.Instance.CallFBlocaluser() == false)
		{
			m_bCheckLocalUser = false;
			
			SetGuestLogin();
			StopNetworkLoading();
			move_nextstate();	
		}
	}
	
	// onClick
	void onClickAgreementOK(GameObject go)
	{
		// Both boxes must be checked; otherwise a CheckAgreement message is shown and the state
		// stays at Agreement.
		if(m_check_agreement1.isChecked == true && m_check_agreement2.isChecked == true)
		{
			AudioManager.Instance.PlayAudioClip(m_clipTitle[0]);
			move_nextstate();
		}
		else
		{
			OpenMessageBox(KeyTextReader.Instance.Get("CheckAgreement"));
		}
	}
	
	void onClickWebNoticOK(GameObject go)
	{
		AudioManager.Instance.PlayAudioClip(m_clipTitle[0]);
		move_nextstate();
	}
	
	/// <summary>
	/// Explicit sign-in from the TouchToStart buttons. It clears m_bCheckLocalUser so that a
	/// failure is reported by onLogoutComplete instead of falling back to guest, and marks the
	/// platform as Facebook before CallFBLogin. Success continues through onLoginComplete.
	/// </summary>
	void onClickFaceBookSignIn(GameObject go)
	{
		StartNetworkLoading();

		m_bCheckLocalUser = false;
		iLogin.Inst.ePlatformType = EPLATFORM_TYPE.ePlatformType_FaceBook;
		FacebookManager.Instance.CallFBLogin();
	}
	
	/// <summary>
	/// Starts as a new guest: the saved guest uid and the current uid are cleared, and Facebook is
	/// logged out with m_bCheckLocalUser set so that onLogoutComplete stays silent. The flow then
	/// goes to GameLogin, which sends an empty uid to CheckUserType.
	/// </summary>
	void onClickTouchToStart(GameObject go)
	{
		m_BtnTouchToStart.SetActive(false);
		m_BtnFaceBookSignIn.SetActive(false);
		
		PlayerPrefs.SetString("NewGuestUID", string.Empty);
		iLogin.Inst.uid = string.Empty;
		iLogin.Inst.ePlatformType = EPLATFORM_TYPE.ePlatformType_Guest;
		m_bCheckLocalUser = true;
		FacebookManager.Instance.CallFBLogout();
		move_nextstate();
	}

	void onClickDisclaimer(GameObject go)
	{
		m_panelDisclaimer.SetActive(true);
	}
	
	/// <summary>
	/// Reply to StartTutorialIngame. On success, GameMain receives the notify, the rechallenge and
	/// revenge markers are reset and the Ingame scene loads. On failure, the error is shown.
	/// </summary>
	private void StartGameForStoryModeCallback(CStartGameForStoryModeNotify notify)
	{
		if (notify.Result)
		{
			GameMain.StartGameForStoryModeCallback(notify.Result, ref notify);
			// 인게임 씬으로 이동
			MuhanDefine.StartGameInfo.isRechallengeBattle = false;
			MuhanDefine.StartGameInfo.RevengeRecordIdx = 0;
			GameMain.BeginLoadingScene("Ingame");
		}
		else
			OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.ClickType.NONE);

		StopNetworkLoading();
	}
	
	/// <summary>
	/// Starts story act 9000, stage 1, directly from the title after resetting the shop scroll and
	/// tab values, then waits for StartGameForStoryModeCallback.
	/// </summary>
	void StartTutorialIngame ()
	{
		StartNetworkLoading();
		// 인게임에서 시작하기 싸움.
		GameMain.m_selectAct = 9000;
		GameMain.m_selectstage = 1;
		MuhanDefine.StartGameInfo.GameType = EGAME_TYPE.eGameType_StoryMode;
		
		// 뽑기를 초기화 시킨다.
		UIPanelShop._ScrollValue = 0;
		UIPanelShop._TabValue = 0;
		// 인게임의 시작 패킷을 날린다.
		// 리턴 값을 확인 후 이상이 없을시 인게임으로 이동
		WebClient.Instance.EventDelegate.OnStartGameForStoryMode = StartGameForStoryModeCallback; //< 호출되는 함수 등록
		CStartGameForStoryModeRequest request = new CStartGameForStoryModeRequest(); //< 전송 패킷
		request.i32ActID = GameMain.m_selectAct;
		request.i32StageID = GameMain.m_selectstage;
		//Set Request Value
		WebClient.Instance.Command.StartGameForStoryMode(request);
	}
	
	/// <summary>
	/// Picks the tutorial page from the furthest cleared stage, checking from act 1020 stage 9
	/// downward so the first match wins; with none cleared, the current page is kept. Any page
	/// below 14 is then forced to 3. Example: clearing act 1010 stage 3 but not stage 4 gives page
	/// 81, which onEventAnimation sends to Main.
	/// </summary>
	void CheckTutorialPosition()
	{
		if(iLogin.Inst.isClearStage(1020, 9) > 0)
		{
			int iTutorialStep = PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("is10672Reward"), 0);
			// isClearStage must return exactly 1 here, with a stored is10672Reward step of 1 or 2,
			// to give page 103; any other value above 0 gives 1000.
			if(iLogin.Inst.isClearStage(1020, 9) == 1 && iTutorialStep >= 1 && iTutorialStep < 3)
			{
				UIPanelTutorial.SetCurrentPage(103); // 캐릭강화_무명으로강화
			}
			else
			{
				UIPanelTutorial.SetCurrentPage(1000);	// 1-10클리어는 했지만, 캐릭강화_무명으로강화를 screen터치로 진행안하고 강제종료시
			}
		}
		else if(iLogin.Inst.isClearStage(1020, 2) > 0)
		{
			UIPanelTutorial.SetCurrentPage(185); // 챕터로그, 전투보상, 조우연출 튜토리얼 제거
		}
		else if(iLogin.Inst.isClearStage(1010, 8) > 0)
		{
			UIPanelTutorial.SetCurrentPage(179); // 마름쇠/단검 튜토리얼 제거
		}
		else if(iLogin.Inst.isClearStage(1010, 4) > 0)
		{
			UIPanelTutorial.SetCurrentPage(96);
		}
		else if(iLogin.Inst.isClearStage(1010, 3) > 0)
		{
			UIPanelTutorial.SetCurrentPage(81);
		}
		else if(iLogin.Inst.isClearStage(1010, 2) > 0)
		{
			UIPanelTutorial.SetCurrentPage(63);
		}
		else if(iLogin.Inst.isClearStage(1010, 1) > 0)
		{
			UIPanelTutorial.SetCurrentPage(41);
		}
		
		// Stores 1 or 0 depending on whether act 1020 stage 10 is cleared.
		PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isSupportedGM"), (iLogin.Inst.isClearStage(1020, 10) > 0) ? 1 : 0);
		
		if(UIPanelTutorial.GetCurrentPage() < 14)
		{
			UIPanelTutorial.SetCurrentPage(3);
		}
		
	}
	
	/// <summary>
	/// Called with an animation event value and runs after the frame ends. Value 10 ends the intro
	/// and starts the 2 s wait that resumes the flow. Value 20, from the outro, calls
	/// GCMManager.Setup with uid and GMT, fixes the tutorial page, then starts the in-game tutorial
	/// when the page is below 14 or loads Main otherwise. Other values do nothing.
	/// </summary>
	public IEnumerator onEventAnimation(int intValue)
	{
		yield return new WaitForEndOfFrame();
		if(intValue == 10) //타이틀 인트로 연출 종료
		{
			m_timer_waitIntro = 2.0f;		//타이틀 인트로 연출후 2초 대기한 후 게임로직 진행
		}
		else if(intValue == 20) // 턴 전진하기 연출시작 시점
		{
			GCMManager.Setup(iLogin.Inst.uid, iLogin.Inst.GMT);
			
			// 튜토리얼 씬에 대한 처리.
			CheckTutorialPosition();
			
			int currentPage = UIPanelTutorial.GetCurrentPage();
			if(currentPage < 14)
			{
				StartTutorialIngame();
			}
			else
			{
				GameMain.OnFirstMain();
				GameMain.BeginLoadingScene("Main");
			}
		}
	}
	
	/// <summary>
	/// Parses the JSON reply before looking at isSuccess, so server URLs, the resource version and
	/// notices are taken even from a failed reply. On success it converts the resource URL list to
	/// strings and starts the download step. On failure it picks a popup by error code, and that
	/// popup's OK in ReponseMessageBox decides between the app market and a Title reload.
	/// </summary>
	private void VersionCheckCallback(bool isSuccess, int errorCode, string responseData)
	{
		StopNetworkLoading();
		
		var jsonData = (Dictionary<string, object>)MiniJSON.Json.Deserialize(responseData);
		List<object> arrResourceFileURL = null;
		
		if(jsonData.ContainsKey("loginserverurl"))
		{
			// The game client and the in-app manager both point at the returned server;
			// LoginCallback sets the same game URL again later.
			MuhanDefine.Define.GameServerURL = Convert.ToString(jsonData["loginserverurl"]);
			WebClient.Instance.SetUrl(MuhanDefine.Define.GameServerURL + "/HandlingMsg.aspx");
			InAppManager.Instance.SetURL(MuhanDefine.Define.GameServerURL);
		}
		
		if(jsonData.ContainsKey("arrresourcefileurl"))
		{
			ResourceManager._ResourceTimeOutCheck = System.Convert.ToBoolean(jsonData["ResourceTimeOutCheck"]);
			ResourceManager._ResourceTimeoutLimit = System.Convert.ToInt32(jsonData["ResourceTimeOut"]);
		}
		
		if(jsonData.ContainsKey("arrresourcefileurl"))
		{
			arrResourceFileURL = (List<object>)jsonData["arrresourcefileurl"];
		}
		
		// The server's resource version replaces Define.resource_version, so later patch and
		// record steps use the server value.
		if(jsonData.ContainsKey("resourceversion"))
		{
			int wasResourceVersion = System.Convert.ToInt32(jsonData["resourceversion"]);
			if(wasResourceVersion != Define.resource_version)
			{
				Define.resource_version = wasResourceVersion;
			}
		}
		if (jsonData.ContainsKey("arrnoticeurl"))
		{
			List<object> arrWebData = (List<object>)jsonData["arrnoticeurl"];
			for (int i = 0; i < arrWebData.Count; ++i)
			{
				Dictionary<string, object> webData = (Dictionary<string, object>)arrWebData[i];
				if(webData.ContainsKey("noticeurl"))
				{
					string strURL = Convert.ToString(webData["noticeurl"]);
					
					// A notice is queued only when both noticeurl and isrequirednotice are
					// present; DailyType defaults to 1.
					if(webData.ContainsKey("isrequirednotice"))
					{
						bool isForce = false;
						int  dailyType = 1;
						if(webData.ContainsKey("isrequirednotice"))
						{
							isForce = System.Convert.ToBoolean(webData["isrequirednotice"]);
						}
						if(webData.ContainsKey("DailyType"))
						{
							dailyType = System.Convert.ToInt32(webData["DailyType"]);
						}
						sWebData tagWebData = new sWebData();
						tagWebData.strURL = strURL;
						tagWebData.isForce = isForce;
						tagWebData.dailyType = dailyType;
						m_listNoticeURL.Add(tagWebData);
					}
				}
			}
		}
		
		
		if(isSuccess == true)
		{
			List<string> arrResourceFileURLtoList = null;
			// A missing URL list is passed on as null, which start_download_resource treats as
			// nothing to patch.
			if(arrResourceFileURL != null)
			{
				arrResourceFileURLtoList = new List<string>();
				foreach(string it in arrResourceFileURL)
				{
					arrResourceFileURLtoList.Add(it);
				}
			}
			start_download_resource(arrResourceFileURLtoList);
		}
		else
		{
			// Code 3 shows LowClientVersion as VERSION_UPDATE, whose OK opens the app market. Code
			// 4 shows the server's closedservertext, empty if absent, as CLIENTVERSION_INCHANGE,
			// whose OK reloads Title. Any other code shows the generic error with the same reload.
			if(errorCode == 3)
			{
				OpenMessageBox( KeyTextReader.Instance.Get("LowClientVersion"), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.VERSION_UPDATE);
			}
			else if(errorCode == 4)
			{
				string strClosedServerText = string.Empty;
				if(jsonData.ContainsKey("closedservertext"))
				{
					string strClosedServerText_notencoded = Convert.ToString(jsonData["closedservertext"]);
					strClosedServerText +=  strClosedServerText_notencoded;
				}
				OpenMessageBox( strClosedServerText, UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE);
			}
			else
			{
				OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE, gameObject);
			}
		}
	}
	
	/// <summary>
	/// On success, stores the player ID and clears the replace flag. It then logs in an existing
	/// user with LoginCallback as the reply, or registers a new one through RequestRegistration;
	/// other UserType values send nothing further. Failure shows the error in a popup that reloads
	/// Title on OK.
	/// </summary>
	private void CheckUserTypeCallback(CCheckUserTypeNotify notify)
	{
		bool Result = notify.Result;
		int ErrorCode = notify.ErrorCode;
		
		StopNetworkLoading();
		
		if (Result)
		{
			_bIsReplaceLogin = false;
			iLogin.Inst.i64PID = notify.i64PID;
			_i64PID = iLogin.Inst.i64PID;
			
			if (notify.UserType == eUserType.eUserType_Existing)
			{
				StartNetworkLoading();
				// Saving uid under NewGuestUID lets SetGuestLogin reuse it on the next launch.
				PlayerPrefs.SetString("NewGuestUID", iLogin.Inst.uid);
				
				WebClient.Instance.EventDelegate.OnLogin = LoginCallback;
				CLoginRequest CReq = new CLoginRequest();
				CReq.StoreType = Define.StoreType;
				CReq.strLanguageCode = BraveRix.GalnevexServerLanguageCode.ConvertToLanguageCode((int)Application.systemLanguage);
				CReq.strName = iLogin.Inst.name;
				CReq.strProfileURL = iLogin.Inst.profileURL;
				CReq.i64PID = iLogin.Inst.i64PID;
				// Device ID written by RequestRegistration; "Unknow" is sent when this device
				// never registered.
				CReq.strDeviceID = PlayerPrefs.GetString("RegDeviceID", "Unknow");
				
				string bundleName = Define.Instance.ExternValue.Get("CrossPromotionBundleName");
				// Reported only when the configured bundle name contains "com" and that app is
				// installed.
				if(bundleName.Contains("com") && Define.Instance.isInstalledApp(bundleName))
				{
					CReq.strInstallAppName = bundleName;
				}
				
				// 서버선택으로 들어온 경우
				if( _bIsReselectServer == true )
				{
					CReq.i32ShardID = _i32ServerID;
				}
				
				WebClient.Instance.Command.Login(CReq);
				
			}
			else if (notify.UserType == eUserType.eUserType_New)
			{
				m_panelDisclaimer.SetActive(false);
				RequestRegistration();
			}
		}
		else
		{
			OpenMessageBox(UIPopupPanel.GetErrorMsg(ErrorCode), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE, gameObject);
		}
		
	}

	/// <summary>
	/// Requests the friends list, then shows the LoadingFriend text; used when Facebook is not
	/// logged in.
	/// </summary>
	private void LoadFriendPacket()
	{
		onFriendsComplete();
		m_strNetworkComment.gameObject.SetActive(true);
		m_strNetworkComment.Text = KeyTextReader.Instance.Get("LoadingFriend");
		
	}
	
	/// <summary>
	/// Reply to the community login sent at the end of LoginCallback. Failure stops the flow with a
	/// reload popup. Success continues to onFriendsComplete on either branch; the Facebook branch
	/// also starts the loading indicator first. On server reselect, the chat socket is reset and
	/// the reselect flag is cleared here, after every request that reads it.
	/// </summary>
	private void LoginCommunityServerCallback(NoneNotify notify)
	{
		bool Result = notify.Result;

		if (false == Result)
		{
			OpenMessageBox("Login Community: " + notify.ErrorMessage, UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE, gameObject);
			return;
		}
		
		if(FB.IsLoggedIn == false) {
			LoadFriendPacket();
		}
		else
		{
			StartNetworkLoading();
			m_strNetworkComment.gameObject.SetActive(true);
			m_strNetworkComment.Text = KeyTextReader.Instance.Get("LoadingFriend");
			
			onFriendsComplete();
		}
		
		if(_bIsReselectServer)
		{
			UIMainChatSystem.Instance.ResetChatSocketByServerSelect();
			_bIsReselectServer = false;
		}
	}
	
	/// <summary>
	/// Sets isAgreement so that SetPanelAgreement skips the panel from now on. Also clears the act
	/// and stage selection, main-entry state and completed missions, and sets every difficulty
	/// selection to -1.
	/// </summary>
	private void initializeAccountPlayer()
	{
		PlayerPrefs.SetInt("isAgreement", 1);
		GameMain.m_selectAct = 0;
		GameMain.m_selectstage = 0;
		GameMain._MainEnterState = 0;
		GameMain._MainEnterPopup = MuhanDefine.GamePopupType.None;
		GameMain._ArrMissionComplete.Clear();
		
		for (int i = 0; i < GameMain.m_selectDifficulty.Length; ++i )
		{
			GameMain.m_selectDifficulty[i] = -1;
		}
	}
	
	/// <summary>
	/// Only Monthly products set the per-player EPRODUCT_Monthly prefs flag; other types are only
	/// listed.
	/// </summary>
	void SetPeriodProductEvent(CPeriodProductInfo info)
	{
		if(info.eProductType == EPRODUCT_TYPE.Monthly)
		{
			PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("EPRODUCT_Monthly"), 1);
		}
	}

	/// <summary>
	/// Rebuilds the client-side account from the login reply: stats, daily counters, shop timers,
	/// gacha, characters and team slots, equipment with runes, runes, stage clears, buffs, events,
	/// attendance, missions, skill stones, VIP and server URLs. Most lists are cleared before being
	/// refilled, while collection entries are merged. It ends by sending the community login; a
	/// failed reply shows a reload popup.
	/// </summary>
	private void LoginCallback(CLoginNotify notify)
	{
		bool Result = notify.Result;
		int ErrorCode = notify.ErrorCode;


  		if (Result == true)
		{
			initializeAccountPlayer();
			
			// 회원 아님, 회원
			
			// 플레이어 인포를 갱신
			if( _bIsReselectServer )
			{
				_i32ServerID = 0;
				for(int i=0; i<3; ++i)
				{
					iLogin.Inst.clearJoinCharacter(i);
				}
				for(int i=0; i<iLogin.Inst.ArrArenaDefenceChars.Length; ++i)
				{
					iLogin.Inst.clearArenaDefenceCharacter(i);
				}
				for(int i=0; i<iLogin.Inst.ArrArenaOffenseChars.Length; ++i)
				{
					iLogin.Inst.clearArenaOffenseCharacter(i);
				}
				for(int i=0; i<iLogin.Inst.ArrInfinityPvEChars.Length; ++i)
				{
					iLogin.Inst.clearInfinityPvECharacter(i);
				}
				for(int i=0; i<iLogin.Inst.ArrPvPChars.Length; ++i)
				{
					iLogin.Inst.clearPvPCharacter(i);
				}			
			}
			
			iLogin.Inst.ArrChars.Clear();
			iLogin.Inst.ArrAwakenMaterials.Clear();
			iLogin.Inst.nickname = notify.cPlayerInfo.strNickName;
			iLogin.Inst.UserExp = notify.cPlayerInfo.u8ExpRatio;
			iLogin.Inst.Diamond = notify.cPlayerInfo.i32Diamond;
			iLogin.Inst.GameMoney = notify.cPlayerInfo.i32Gold;
			iLogin.Inst.SocialPoint = notify.cPlayerInfo.i32SocialPoint;
			iLogin.Inst.EquipMaterialCnt = notify.cPlayerInfo.i32EquipMaterialCnt;
			iLogin.Inst.MaxCharInvCnt = notify.cPlayerInfo.u8MaxCharInvCnt;
			iLogin.Inst.MaxEquipInvCnt = notify.cPlayerInfo.u8MaxEquipInvCnt;
			iLogin.Inst.MaxRuneInvCnt = notify.cPlayerInfo.u8MaxRuneInvCnt;
			iLogin.Inst.StressPoint = notify.cPlayerInfo.i16StressPoint;
			iLogin.Inst.MaxStamina = notify.cPlayerInfo.i16MaxStamina;
			iLogin.Inst.Stamina = notify.cPlayerInfo.i16Stamina;
			iLogin.Inst.setRemainChargeStaminaTime(notify.cPlayerInfo.i16RemainChargeStaminaTime);
			iLogin.Inst.GMT = notify.i32GMTTime;
  			iLogin.Inst.IsLikeForFacebook = notify.cPlayerInfo.bIsFaceBookReview;

			iLogin.Inst.IsPurchased = notify.cPlayerInfo.bIsPurchased;
			iLogin.Inst.CalledCnt = notify.cPlayerInfo.i16CalledCnt;
			iLogin.Inst.MaxSkillStoneInventortCnt = notify.cPlayerInfo.u8MaxSkillStoneInvCnt;
			iLogin.Inst.CurrentServerNo = notify.i32ShardID;

			//6월 컨텐츠 서버이관
			//무료 보급소
			iLogin.Inst.MaxSpecialStagePlayableCount = notify.cPlayerInfo.cDailyCntInfo.i16MaxSpecialStageCnt;
			iLogin.Inst.MaxStaminaRechargeableCount = notify.cPlayerInfo.cDailyCntInfo.u8MaxStaminaChargeCnt;
			iLogin.Inst.DailySpecialStagePlayCount = notify.cPlayerInfo.cDailyCntInfo.i16DailySpecialStageCnt;
			iLogin.Inst.DailyStaminaChargeCount = notify.cPlayerInfo.cDailyCntInfo.u8DailyStaminaChargeCnt;
			iLogin.Inst.DailyContentResetTime = notify.cPlayerInfo.cDailyCntInfo.dtRefreshDailyCntTime;

			iLogin.Inst.i32CPICnt = notify.i32CPICnt;

			iLogin.Inst.i32MonthlyShopCnt = notify.i16LimitCnt;

  			iLogin.Inst.bIsFaceBookReview = notify.cPlayerInfo.bIsFaceBookReview;
  			iLogin.Inst.bIsGoogleReview = notify.cPlayerInfo.bIsGoogleReview;
			
			iLogin.Inst.i16NickNameChangeCnt = notify.cPlayerInfo.i16NickNameChangeCnt;
			//복수전을 위한 프로토콜 처리
			iLogin.Inst.u8BattleforRevengeCnt = notify.u8BattleforRevengeCnt;
			iLogin.Inst.u8BattleforRevengeCntForCash = notify.u8BattleforRevengeCntForCash;
			iLogin.Inst.u8BattleforRevengeWinCnt = notify.u8BattleforRevengeWinCnt;
			iLogin.Inst.RemainBattleforRevengeStartup = System.DateTime.Now;
			
			// Each monthly item is copied out and given its remaining open seconds from the reply,
			// keyed by its ID, with now as the start time. It is then stored back at the same
			// index, so the change reaches the list even for value-type elements.
			iMonthlyShopItem bsi = new iMonthlyShopItem();
			int rmCnt = StaticData.Instance.GetMonthlyShop.Count;
			for (int i = 0; i < rmCnt; ++i)
			{
				bsi = StaticData.Instance.GetMonthlyShop[i];
				bsi.RemainOpenSec = notify.DicMonthlyLimitedCashShopOpenSec[bsi.ID];
				bsi.RemainOpenSecStartup = System.DateTime.Now;
				StaticData.Instance.GetMonthlyShop[i] = bsi;
			}
			
			// Feature flags come from Define's external values, not from the login reply.
			iLogin.Inst.IsHeadhuntingEnable = Define.Instance.ExternValue.GetBoolean("IsHeadhuntingEnable");
			iLogin.Inst.IsMakeLegendChar = Define.Instance.ExternValue.GetBoolean("IsMakeLegendChar_Android");
			iLogin.Inst.IsMakeEquipItem = Define.Instance.ExternValue.GetBoolean("IsMakeEquipItem_Android");
			iLogin.Inst.IsOntimeOffer2Act = Define.Instance.ExternValue.GetBoolean("IsOntimeOffer2Act");
			iLogin.Inst.IsOntimeOffer3Act = Define.Instance.ExternValue.GetBoolean("IsOntimeOffer3Act");
			iLogin.Inst.IsWebEventNotice = Define.Instance.ExternValue.GetBoolean("IsWebEventNotice");
			
			MuhanDefine.Define._isEnableBoastTimer = Define.Instance.ExternValue.GetBoolean("EnableBoastTimer");
			
			if(notify.listWebEventURL != null)
			{
				iLogin.Inst.ArrWebEventURL = notify.listWebEventURL;
			}
			
			if(notify.cProviderCheck != null)
			{
				UIPanelCrossPromotion._PromotionURL = notify.cProviderCheck.strBannerMarketLinkURL;
				UIPanelCrossPromotion._BannerImageURL = notify.cProviderCheck.strBannerImgURL;
			}
			
			GameMain.add_arrRewardAwakeMaterialInfo(ref notify.listAwakenMaterialInfo, true);
			
			// 기간상품 정보 설정
			iLogin.Inst.ArrPeriodProductInfo.Clear();
			if(notify.listPeriodProductInfo != null)
			{
				foreach(CPeriodProductInfo info in notify.listPeriodProductInfo)
				{
					iLogin.Inst.ArrPeriodProductInfo.Add(info);
					SetPeriodProductEvent(info);
				}
			}

			// 무료+가챠 정보 설정
			iLogin.Inst.ArrFreeGachaInfo.Clear();
			if(notify.listFreeGachaInfo != null)
			{
				foreach(CFreeGachaInfo freeGacha in notify.listFreeGachaInfo)
				{
					// The refresh time is taken as the moment this reply is handled.
					freeGacha.dtRefreshTime = DateTime.Now;
					iLogin.Inst.ArrFreeGachaInfo.Add(freeGacha);
				}
			}
			
			// Only when Facebook is logged in, the profile and message settings are inverted into
			// the Define flags (true becomes 0) and saved.
			if(FB.IsLoggedIn)
			{
				Define._isMyPhotoShow = notify.bIsOpenProfile ? 0 : 1;
				Define._isReceiveKakao = notify.bIsBlockMessage ? 0 : 1;
				PlayerPrefs.SetInt("_isReceiveKakao", Define._isReceiveKakao);
  				PlayerPrefs.SetInt("_isMyPhotoShow", Define._isMyPhotoShow);
			}

			TnkAd.Plugin.Instance.actionCompleted();
			
			GameMain.add_arrRemainSpecialActOpenSec(ref notify.DicRemainSpecialActOpenSec);
			if(notify.DicRemainFixedGachaOpenSec != null)
			{
				foreach(KeyValuePair<int, int> it in notify.DicRemainFixedGachaOpenSec)
				{
					int gachaId = it.Key;
					int remainOpenSec = it.Value;
					// Non-positive remaining times are skipped; a positive time is written into
					// the coupon with the matching ID.
					if(remainOpenSec <= 0)
						continue;

					for (int i = 0; i < StaticData.Instance.GetFixedGachaCoupon.Count; ++i)
					{
						iFixedGachaCoupon gachaData = StaticData.Instance.GetFixedGachaCoupon[i];
						if (gachaData.ID == gachaId)
						{
							gachaData.RemainOpenSec = remainOpenSec;
							gachaData.RemainOpenSecStartup = System.DateTime.Now;
							StaticData.Instance.GetFixedGachaCoupon[i] = gachaData;
							break;
						}
					}
				}
			}
			
			// OpenDate must be in yyyy-MM-dd HH:mm:ss form, since ParseExact throws otherwise;
			// coupons whose open year is after 2000 and that have no remaining time are removed.
			for (int i = 0; i < StaticData.Instance.GetFixedGachaCoupon.Count; ++i)
			{
				iFixedGachaCoupon gachaData = StaticData.Instance.GetFixedGachaCoupon[i];
				DateTime openDate = DateTime.ParseExact(gachaData.OpenDate, "yyyy-MM-dd HH:mm:ss", null);
				if(openDate.Year > 2000 && gachaData.RemainOpenSec == 0) 
				{
					StaticData.Instance.GetFixedGachaCoupon.RemoveAt(i--);
					if(0 > i)
						break;
				}
			}
			
			// 캐릭터정보 설정
			if(notify.listCharInvInfo != null)
			{
				foreach (CCharInfo cc in notify.listCharInvInfo)
				{
					if (null != cc)
					{
						// nullcheck 반드시 필요함
						int charid = cc.i32CharID;
						iCharacterInfo nc;

						// Characters the static data cannot create are skipped.
						if (StaticData.Instance.CreateCharacter(charid, out nc, cc.u8CurGrade))
						{
							nc.Slot = cc.i16Slot;
							nc.Lev = cc.u8CharLvl;
							nc.Exp = cc.i32CharExp;
							nc.ReinforceLvl = cc.u8ReinforceLvl;
							nc.ReinforcePoint = cc.u8ReinforcePoint;
							nc.PartyIdx = cc.u8PartyIdx;
							nc.PvPBattleTeamIdx = cc.u8PvPBattleTeamIdx;
							nc.ArenaOffenseTeamIdx = cc.u8ArenaOffenseTeamIdx;
							nc.ArenaDefenceTeamIdx = cc.u8ArenaDefenceTeamIdx;
							nc.InfinityPvEBattleTeamIdx = cc.u8InfinityPvEBattleTeamIdx;
							nc.bIsAwakening = cc.bIsAwakening;
							nc.Skill = new Dictionary<int, CSkillInfo>();
							foreach (KeyValuePair<byte, CSkillInfo> entry in cc.DicSkillInfo)
							{
								nc.Skill.Add(entry.Key, entry.Value);
							}

							GameMain.UpdateCharacterEquipmentInfo(ref cc.DicAttachEquipInfo, ref nc);
							
							iLogin.Inst.ArrChars.Add(nc);
							
							// Team indices are 1-based, with 0 meaning no team: PartyIdx 2 goes
							// into ArrJoinChars[1].
							if (nc.PartyIdx > 0)	{
								iLogin.Inst.ArrJoinChars[nc.PartyIdx-1] = nc;
							}
							if (nc.PvPBattleTeamIdx > 0)	{
								iLogin.Inst.ArrPvPChars[nc.PvPBattleTeamIdx-1] = nc;
							}
							if (nc.ArenaDefenceTeamIdx > 0)	{
								iLogin.Inst.ArrArenaDefenceChars[nc.ArenaDefenceTeamIdx-1] = nc;
							}
							if (nc.ArenaOffenseTeamIdx > 0)	{
								iLogin.Inst.ArrArenaOffenseChars[nc.ArenaOffenseTeamIdx-1] = nc;
							}
							if (nc.InfinityPvEBattleTeamIdx > 0)	{
								iLogin.Inst.ArrInfinityPvEChars[nc.InfinityPvEBattleTeamIdx-1] = nc;
							}
						}
					}
				}
				// Saved after every character is placed, so the stored arena offense team matches
				// the reply.
				Define.Instance.SaveArenaOffenseRegister(iLogin.Inst.ArrArenaOffenseChars);
			}

			// 장비정보 설정
			iLogin.Inst.ArrEquip.Clear();
			if(notify.DicEquipItemInvInfo != null)
			{
				foreach (var entry in notify.DicEquipItemInvInfo)
				{
					if (null != entry.Value)
					{
						// nullcheck 반드시 필요함
						int equipid = entry.Value.i32BaseEquipID;
						iEquip e = new iEquip();

						if (StaticData.Instance.CreateEquipment(equipid, out e))
						{
							e.Slot = entry.Key;
							e.ItemDBID = entry.Value.i64ItemDBID;
							e.ReinforceLvl = entry.Value.u8ReinforceLvl;


							// Each rune goes to arrRuneInfo at its u8RuneIdx as fresh rune data
							// carrying the server's RuneData.
							foreach (var rentry in entry.Value.DicRuneInfo)
							{
								int runeid = rentry.Value.i32RuneID;
								int rslot = rentry.Value.u8RuneIdx;

								e.arrRuneInfo[rslot] = StaticData.Instance.CreateRuneData(runeid);
								e.arrRuneInfo[rslot].RuneData = rentry.Value.i32RuneData;
							}

							iLogin.Inst.ArrEquip.Add(e);
						}
					}
				}
			}

			// 룬정보 설정
			iLogin.Inst.ArrRune.Clear();
			if(notify.DicRuneItemInvInfo != null)
			{

  				foreach (var entry in notify.DicRuneItemInvInfo)
				{
					int runeid = entry.Value;
					iRuneInfo r = StaticData.Instance.CreateRuneData(runeid);
					r.Slot = entry.Key;
					iLogin.Inst.ArrRune.Add(r); 
				}
			}

			// 최대치 설정
			Define.Instance.MaxEquipmentCount = iLogin.Inst.MaxEquipInvCnt;
			Define.Instance.MaxCharacterCount = iLogin.Inst.MaxCharInvCnt;
			Define.Instance.MaxRuneInvCount = iLogin.Inst.MaxRuneInvCnt;

			// 클리어 스테이지 정보
			iLogin.Inst.ArrClearStageInfo.Clear();
			if(notify.listStageInfo != null)	// 스테이지의 클리어 정보는 저장하지 않음. 
			{								// 필히, 팀원(60007, 40007, 20007)정보, 클리어타임(5000), 클리어카운트(1)이 있어야 함
				int cnt = notify.listStageInfo.Count;
				if(notify.listStageInfo.Count > 0)
				{
					// The three member slots are reused across stages, and positions past
					// listClearCharID's count are zeroed, so two IDs give [a, b, 0].
					int[] iJoinMembers = new int[3];
					for (int j = 0; j < cnt; ++j)
					{
						if (null != notify.listStageInfo[j])
						{
							int actid = notify.listStageInfo[j].i32ActID;
							int stageid = notify.listStageInfo[j].i32StageID;
							int cleartime = notify.listStageInfo[j].i16ClearTime;
							int clearcnt = notify.listStageInfo[j].i32ClearCnt;
							int membercnt = notify.listStageInfo[j].listClearCharID.Count;
							for (int m = 0; m < membercnt; ++m)
							{
								iJoinMembers[m] = notify.listStageInfo[j].listClearCharID[m];
							}
							for (int m = membercnt; m < 3; ++m)
							{
								iJoinMembers[m] = 0;
							}
							//이로직은 스테이지 클리어 정보를 셋팅하는 로직입니다.
							iLogin.Inst.add_clearstageinfo(actid, stageid, cleartime, clearcnt, iJoinMembers[0], iJoinMembers[1], iJoinMembers[2]);
							//스테이지 클리어 정보의 설정 로직 끝.
						}
					}
				}
			}

			// Selection moves to the stage after the last cleared one in its act: a last clear of
			// 7 selects 8, while a last clear of 10 keeps 10.
			GameMain.m_selectAct = GameMain.FindLastClearAct();
			GameMain.m_selectstage = GameMain.FindLastClearStage(GameMain.m_selectAct);
			if(GameMain.m_selectstage < 10)
			{
				++GameMain.m_selectstage;
			}
			
			// 버프 정보
			iLogin.Inst.ArriBuffInfo.Clear();
			GameMain.add_arrBuffInfo(ref notify.listBuffInfo, false);

			// 컬렉션 조우 캐릭터 정보
			if(notify.listCollectionCharInfo != null)
			{
				foreach(var it in notify.listCollectionCharInfo)
				{
					// Collection entries are merged, so IDs already present are not added again.
					if(!iLogin.Inst.ArrCollectCharListInfo.ContainsKey(it))
					{
						iLogin.Inst.ArrCollectCharListInfo.Add(it, it);
					}
				}
			}
			
			iLogin.Inst.ArrEventInfo.Clear();
			//EventInfo 넣는 방식에 대하여..
			if(notify.listEventInfo != null) {
				foreach(CEventInfo it in notify.listEventInfo) {
					iEventInfo ei = new iEventInfo();
					if(it != null) {
						ei.GameMode = (int)it.eGameMode;
						ei.ConditionValue = it.i32ConditionValue;
						ei.nEventType = (int)it.eEventType;
						ei.Value = it.i16Value;
						ei.RemainEventSec = it.i32RemainEventTime;
						ei.RemainEventSecStartup = System.DateTime.Now;
						iLogin.Inst.ArrEventInfo.Add (ei);
					}
				}
			}
			
			//출석보상 정보 설정
			if(notify.cAttendanceInfo != null)
			{
				UIPanelDailyCheck._AttendanceRewardID = notify.cAttendanceInfo.u8AttendanceCnt;

				_AttendanceReward.DailyID = notify.cAttendanceInfo.u8AttendanceCnt;
				_AttendanceReward.PaymentType = (int)notify.cAttendanceInfo.ePaymentType;
				_AttendanceReward.PaymentValue = notify.cAttendanceInfo.i32Value;

				// A payment type of None means there is no reward, marked by DailyID -1.
				if(notify.cAttendanceInfo.ePaymentType == EPAYMENT_TYPE.ePaymentType_None)
				{
					_AttendanceReward.DailyID = -1;
				}
			}

			//PvP정보 설정
			iLogin.Inst.ArrPvPBattleRecordInfo.Clear();

			GameMain.add_arrMissionInfo(notify.listMissionInfo, true);
			
			iLogin.Inst.ArrMailBox.Clear();
			// A mail count of -1 or below leaves MailCnt unchanged.
			if(notify.i16MailCnt > -1)
			{
				iLogin.Inst.MailCnt = notify.i16MailCnt;
			}
			
			iLogin.Inst.deathMatchInfo = notify.cDeathMatchInfo;
			iLogin.Inst.ArrSkillStoneInfo.Clear();
			if(notify.DicSkillStoneItemInvInfo != null)
			{
				foreach(var it in notify.DicSkillStoneItemInvInfo)
				{
					iSkillStoneItem data;
					// Stone IDs missing from static data are skipped.
					if(StaticData.Instance.GetSkillStoneItem.TryGetValue(it.Value, out data))
					{
						SkillStoneInfo skillInfo = new SkillStoneInfo();
						skillInfo.m_Slot = it.Key;
						skillInfo.m_item = data;
						iLogin.Inst.add_skillStone(skillInfo);
					}
				}
			}
			
			Define.CommunityServerURL = notify.strCommunityServerURL;
			Define.ChattingServerURL = notify.strChattingServerURL;
			Define.isReviewServer = notify.bIsReviewServer;
			iLogin.Inst.IsCPM_Full = Define.Instance.ExternValue.GetBoolean("IsCPM_Full");
			iLogin.Inst.IsCPM_StageEnd = Define.Instance.ExternValue.GetBoolean("IsCPM_StageEnd");
			iLogin.Inst.IsCPM_Mission = Define.Instance.ExternValue.GetBoolean("IsCPM_Mission");
			// Purchasers and review servers get all three CPM flags switched off, whatever the
			// external values are.
			if(notify.cPlayerInfo.bIsPurchased || Define.isReviewServer)
			{
				iLogin.Inst.IsCPM_Full = iLogin.Inst.IsCPM_StageEnd = iLogin.Inst.IsCPM_Mission = false;
			}
			
			if(notify.cVIPInfo != null)
			{
				iLogin.Inst.vipInfo = notify.cVIPInfo;
				iVIPRewardInfo vipData;
				// MaxPVPBattleCount follows the VIP level's reward row when one exists.
				if(StaticData.Instance.GetVIPRewardInfo.TryGetValue(notify.cVIPInfo.u8VIPLvl, out vipData))
				{
					iLogin.Inst.MaxPVPBattleCount = vipData.MaxPVPCommitCnt;
				}
			}
			
			if(notify.listPlayerInfo != null)
			{
				iLogin.Inst.ArrPlayerServerInfo = notify.listPlayerInfo;
			}
			
			iLogin.Inst.UserLevel = notify.cPlayerInfo.u8Lvl;
			
			// The game and community clients point at this reply's URLs before the community login
			// is sent.
			WebClient.Instance.SetUrl(Define.GameServerURL + "/HandlingMsg.aspx");
			WebCommunityClient.Instance.SetUrl(Define.CommunityServerURL + "/HandlingMsg.aspx");

			SetNoticInfos();
			// ^^ login data process
			
			if(iLogin.Inst.ArrGameFriends.Count > 0)
			{
				iLogin.Inst.ArrKakaoFriends.Clear();
				iLogin.Inst.ArrGameFriends.Clear();
				iLogin.Inst.ArrGameRecommendFriends.Clear();
				iLogin.Inst.ArrGameAcceptWaitFriends.Clear();
			}
			
			// A VIP point total of 0 marks the player as not VIP and zeroes nBattleCount.
			if(iLogin.Inst.vipInfo.i32VIPPoint == 0)
			{
				iLogin.Inst.IsNotVIP = true;
				iLogin.Inst.nBattleCount = 0;
			}
			else
			{
				iLogin.Inst.IsNotVIP = false;
			}
						
			AdManager.Instance.ADMOB.CreateBanner("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX",
				false, Admob.BannerType.iPhoneiPad_320x50, Admob.BannerPosition.BottomRight);
			
			StartNetworkLoading();
			m_strNetworkComment.Text = "Connect Login";
			WebCommunityClient.Instance.EventDelegate.OnLogin = LoginCommunityServerCallback; //< 호출되는 함수 등록
			
			CLoginForCommunityRequest CReq = new CLoginForCommunityRequest();
			CReq.i64PID = iLogin.Inst.i64PID;
			
			StaticData.Instance.SetPeriodProductInfos();
			
			WebCommunityClient.Instance.Command.Login(CReq);
		}
		else
		{
			OpenMessageBox(UIPopupPanel.GetErrorMsg(ErrorCode), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE, gameObject);
		}
		
	}
	
	
	/// <summary>
	/// Reply to RequestRegistration. On success it adopts the server's player ID, platform, uid,
	/// GMT and profile fields, and saves the uid as NewGuestUID. It sets the starting tutorial page
	/// (1000 when GameLogo._SkipTutorial is set, else 3) and sends Login, handled by LoginCallback
	/// like an existing user's login.
	/// </summary>
	void RegistrationUserCallBack(CRegistrationNotify notify)
	{
		bool Result = notify.Result;
		int ErrorCode = notify.ErrorCode;
		
		StopNetworkLoading();
		
		if (Result == true)
		{	
			iLogin.Inst.i64PID = notify.i64PID;
			_i64PID = iLogin.Inst.i64PID;

			iLogin.Inst.ePlatformType = notify.ePlatformType;
			iLogin.Inst.uid = notify.strUID;
			iLogin.Inst.GMT = notify.i32GMTTime;
			PlayerPrefs.SetString("NewGuestUID", iLogin.Inst.uid);
			iLogin.Inst.IsOpenProfile = notify.bIsOpenProfile;
			iLogin.Inst.nickname = notify.strNickName;
			iLogin.Inst.name = notify.strName;
			
			StartNetworkLoading();
			WebClient.Instance.EventDelegate.OnLogin = LoginCallback;
			CLoginRequest CReq = new CLoginRequest();
			CReq.StoreType = Define.StoreType; //< 전송 패킷
			CReq.strLanguageCode = BraveRix.GalnevexServerLanguageCode.ConvertToLanguageCode((int)Application.systemLanguage);
			CReq.strName = iLogin.Inst.name;
			CReq.strProfileURL = iLogin.Inst.profileURL;
			CReq.i64PID = iLogin.Inst.i64PID;

			if( _bIsReselectServer == true )
			{
				CReq.i32ShardID = _i32ServerID;
			}
			
			UIPanelTutorial.SetCurrentPage( (GameLogo._SkipTutorial) ? 1000 : 3);
			//Set Request Value
			WebClient.Instance.Command.Login(CReq);
		}
		else
		{
			OpenMessageBox(UIPopupPanel.GetErrorMsg(ErrorCode), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE, gameObject);
		}
	}
	
	/// <summary>
	/// Rebuilds the friend lists from the reply. A friend whose ID was in the previous
	/// ArrKakaoFriends stays there, any other goes to ArrGameFriends, and the player's own ID is
	/// skipped; so when ArrKakaoFriends starts empty, every friend becomes a game friend. It then
	/// fills the accept-waiting friends and requests recommended friends, whose reply plays the
	/// outro.
	/// </summary>
	private void LoadFriendsInfoCallback(CLoadFriendsInfoNotify notify)
	{
		bool Result = notify.Result;
		int ErrorCode = notify.ErrorCode;
		
		if (Result == true)
		{
			iLogin.Inst.ArrInviteFriendUID.Clear();
			int inviteCnt = notify.listInviteFriends.Count;
			iLogin.Inst.InviteCnt = inviteCnt;
			for (int i = 0; i < inviteCnt; ++i)
			{
				// Invite entries must be decimal strings, since Int64.Parse throws on anything
				// else.
				iLogin.Inst.ArrInviteFriendUID.Add( Int64.Parse(notify.listInviteFriends[i]));
			}
			
			Dictionary<long, iFriend> oldKakaoFriends = new Dictionary<long, iFriend>();
			for (int i = 0; i < iLogin.Inst.ArrKakaoFriends.Count; ++i )
			{
				// Dictionary.Add throws if the previous list holds the same ID twice.
				oldKakaoFriends.Add(iLogin.Inst.ArrKakaoFriends[i].i64PID, iLogin.Inst.ArrKakaoFriends[i]);
			}
			iLogin.Inst.ArrKakaoFriends.Clear();
			
			Dictionary<long, iFriend> oldGameFriends = new Dictionary<long, iFriend>();
			for (int i = 0; i < iLogin.Inst.ArrGameFriends.Count; ++i )
			{
				oldGameFriends.Add(iLogin.Inst.ArrGameFriends[i].i64PID, iLogin.Inst.ArrGameFriends[i]);
			}
			iLogin.Inst.ArrGameFriends.Clear();
			
			if(notify.listFriendInfo != null)
			{
				int frCnt = notify.listFriendInfo.Count;
				for (int i = 0; i < frCnt; ++i)
				{
					Int64 pid = notify.listFriendInfo[i].i64PID;
					if(pid == iLogin.Inst.i64PID)
						continue;
					
					iFriend friend = Define.Instance.CreateFriendInfo(notify.listFriendInfo[i]);
					friend.i64PID = pid;
					// Images that are missing or do not contain "http" fall back to
					// defaultUser.png.
					if(friend.profileImage == null || false == friend.profileImage.Contains("http"))
					{
						friend.profileImage = "defaultUser.png";
					}
					
					
					if(oldKakaoFriends.ContainsKey(pid))
					{
						// 이전에 가졌던 친구가 다시 받은 목록중 하나면
						if(friend.profileImage == null || false == friend.profileImage.Contains("http"))
						{
							friend.profileImage = "defaultUser.png";
						}
						iLogin.Inst.ArrKakaoFriends.Add(friend);
						
						//최초가입 순서를 시간순서로 변경함
						iLogin.Inst.ArrKakaoFriends.Sort(delegate(iFriend x, iFriend y) {
							if (x.ElapseLastLoginSec > y.ElapseLastLoginSec) return 1;
							else if (x.ElapseLastLoginSec < y.ElapseLastLoginSec) return -1;
							else return 0;
						});
					}
					else
					{
						iLogin.Inst.ArrGameFriends.Add(friend);
					}
				}
			}
			
			oldKakaoFriends = null;
			oldGameFriends = null;
			
			//--클라이언트가 애는 보내지 않아도 되는 것과 가져가야 하는 두가지 종류의 친구 재정비 로직입니다.
			
			//갱신하는 로직
			GameMain.add_arrRefreshFriendtimeInfo(ref notify.listRefreshFriendTimeInfo);
			
			if(notify.listAcceptWaitingFriendInfo != null)
			{
				int frCnt = notify.listAcceptWaitingFriendInfo.Count;
				for (int i = 0; i < frCnt; ++i)
				{
					iFriend friend = new iFriend();
					
					if( notify.listAcceptWaitingFriendInfo[i] != null )
					{
						friend.i64PID = notify.listAcceptWaitingFriendInfo[i].i64PID;
						friend.NickName = notify.listAcceptWaitingFriendInfo[i].strNickName;
						friend.CharID = notify.listAcceptWaitingFriendInfo[i].i32CharID;
						friend.profileImage = StaticData.Instance.GetCharacterStrCharID(friend.CharID);
						friend.CharGrade = notify.listAcceptWaitingFriendInfo[i].u8CurGrade;
						friend.ReinforceLvl = notify.listAcceptWaitingFriendInfo[i].u8ReinforceLvl;
						friend.bIsAwakening = notify.listAcceptWaitingFriendInfo[i].bIsAwakening;
						iLogin.Inst.ArrGameAcceptWaitFriends.Add(friend);
					}
				}
			}
			
			// Any pending request turns on the friend notification.
			if(iLogin.Inst.ArrGameAcceptWaitFriends.Count > 0)
			{
				GameMain._EnableNotifyFriend = true;
			}


			// 친구 추천 기능때문에 친구 정보 설정후 추천 친구 리스트를 요청해 옵니다.
			// 다음 절차는 추천친구 요청 RecommendFriendListRequest 호출입니다.
			//콜백에서 m_panel_title.animation.Play("Title_Outro"); 코드로 스테이지를 진행합니다.
			StartNetworkLoading();
			WebClient.Instance.EventDelegate.OnRecommendFriendList = RecommendFriendListCallback; 
			CRecommendFriendListRequest CReq = new CRecommendFriendListRequest();
			WebClient.Instance.Command.RecommendFriendList(CReq);
		}
		else
		{	
			StopNetworkLoading();
			OpenMessageBox(UIPopupPanel.GetErrorMsg(ErrorCode), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE, gameObject);
		}

	}
	
	/// <summary>
	/// Last reply of the login chain. Recommendations whose nickname already appears in any friend
	/// list are dropped, then Title_Outro plays, and its event 20 leaves the title. Error 47 also
	/// plays the outro, with no recommendations; other errors show a reload popup.
	/// </summary>
	private void RecommendFriendListCallback(CRecommendFriendListNotify notify)
	{
		bool Result = notify.Result;
		int ErrorCode = notify.ErrorCode;
		
		if (Result == true)
		{
			// 아래가 친구추천 리스트입니다.
			if(notify.listRecommendFriendInfo != null)
			{
				int frCnt =  notify.listRecommendFriendInfo.Count;
				for (int i=0; i<frCnt; ++i)
				{
					string friendNickName = notify.listRecommendFriendInfo[i].strNickName;
					
					//친구이면 표시를 하지 않는다.
					if( !findFromGameFriends(friendNickName) )
					{
						iFriend friend = new iFriend();
						friend.i64PID = notify.listRecommendFriendInfo[i].i64PID;
						friend.NickName = notify.listRecommendFriendInfo[i].strNickName;
						friend.CharGrade = notify.listRecommendFriendInfo[i].u8CurGrade;
						friend.ReinforceLvl = notify.listRecommendFriendInfo[i].u8ReinforceLvl;
						friend.bIsAwakening = notify.listRecommendFriendInfo[i].bIsAwakening;
						friend.CharID = notify.listRecommendFriendInfo[i].i32MainCharID;
						friend.profileImage = StaticData.Instance.GetCharacterStrCharID(friend.CharID);
						iLogin.Inst.ArrGameRecommendFriends.Add(friend);
					}
				}
			}

			m_panel_title.animation.Play("Title_Outro");
		}
		else
		{
			StopNetworkLoading();
			if(ErrorCode == 47)
			{
				//받을 게 없으면 튕김
				m_panel_title.animation.Play("Title_Outro");
			}
			else
			{
				OpenMessageBox(UIPopupPanel.GetErrorMsg(ErrorCode), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE, gameObject);
			}
		}
		
	}
	
	/// <summary>
	/// Matches by nickname, not ID, across ArrGameFriends, ArrKakaoFriends and
	/// ArrGameAcceptWaitFriends.
	/// </summary>
	bool findFromGameFriends(string nickname)
	{
		foreach(iFriend f in iLogin.Inst.ArrGameFriends)
		{
			if(f.NickName == nickname)
			{
				return true;
			}
		}
		foreach(iFriend f in iLogin.Inst.ArrKakaoFriends)
		{
			if(f.NickName == nickname)
			{
				return true;
			}
		}
		foreach(iFriend f in iLogin.Inst.ArrGameAcceptWaitFriends)
		{
			if(f.NickName == nickname)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Exit callback of each notice view: drops the notice just shown and opens the next; when none
	/// remain, the patch step begins.
	/// </summary>
	void CloseWebView()
	{
		if(0 < m_listNoticeURL.Count)
		{
			m_listNoticeURL.RemoveAt(0);
			if(false == LaunchWebView())
			{
				StartBeginPatch();
			}
		}
		else
		{
			StartBeginPatch();
		}
	}
	
	/// <summary>
	/// Opens a web view for the first queued notice, with its force flag and daily type, and sets
	/// CloseWebView as the exit callback. It shows the native progress dialog when CanWebView is
	/// true. On an empty queue it returns false and does nothing.
	/// </summary>
	bool LaunchWebView()
	{
		if(m_listNoticeURL.Count > 0)
		{
			sWebData webdata = m_listNoticeURL[0];
			
			WebViewObject webViewObj = (WebViewObject)Instantiate(m_WebViewPrefab);
			webViewObj.StartActivity(webdata.strURL, webdata.isForce, webdata.dailyType);
			webViewObj.SetMargins(0, 0, 0, webViewObj.topBarHeight);
			webViewObj.SetVisibility(true);
			webViewObj.SetCallbackExit(CloseWebView);
			
			if(webViewObj.CanWebView())
			{
				NativeBinding.ShowProgressDialog(true);
			}
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Facebook authorization counts as agreement, so the Korean terms panel is skipped from then
	/// on.
	/// </summary>
	void onAuthorized(bool isAuthorized)
	{
		PlayerPrefs.SetInt("isAgreement", 1);
	}
	
	/// <summary>
	/// Reply for a guest who logged into Facebook: adopts the Facebook name (with double quotes
	/// removed), ID and image as the identity. When the server has no such user, _i64PID is zeroed
	/// and _ePlatformType becomes Facebook, so a later registration uses that platform. It then
	/// advances the flow.
	/// </summary>
	void IsExistPlatformUserNotifyCallback(CIsExistPlatformUserNotify notify)
	{
		StopNetworkLoading();
		
		if(notify.Result == true)
		{
			string name = string.Empty;
			string uid = string.Empty;
			string profileURL = string.Empty;
			bool isMessageBlocked = false;
			
			name = FacebookManager.Instance.nickName;
			uid = FacebookManager.Instance.userId;
			profileURL = FacebookManager.Instance.profileImageUrl;
			
			iLogin.Inst.ePlatformType = EPLATFORM_TYPE.ePlatformType_FaceBook;
			iLogin.Inst.uid = uid;
			iLogin.Inst.name = name;
			iLogin.Inst.name = iLogin.Inst.name.Replace("\"", string.Empty);
			iLogin.Inst.isMessageBlocked = isMessageBlocked;
			iLogin.Inst.profileURL = profileURL;
			
			if(notify.bIsExistUser == false)
			{
				_i64PID = 0;
				_ePlatformType = EPLATFORM_TYPE.ePlatformType_FaceBook;
			}
			
			move_nextstate();
		}
		else
		{
			OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.PopupType.CLIENTVERSION_INCHANGE, gameObject);
		}
	}
	
	/// <summary>
	/// After a Facebook login, fetching the local user leads on to onLocalUserComplete.
	/// </summary>
	void onLoginComplete() 
	{
		StartNetworkLoading();
		FacebookManager.Instance.CallFBlocaluser();
	}
	
	void onLoginCancel() 
	{
		StopNetworkLoading();
	}
	
	void onLoginError(string status, string message) 
	{
		StopNetworkLoading();
		
		OpenMessageBox(Localization.instance.Get("FBLoginFail "), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.ClickType.NONE);
	}
	
	/// <summary>
	/// While _ePlatformType is still Guest, asks the server whether this Facebook user exists and
	/// continues in IsExistPlatformUserNotifyCallback. Otherwise it adopts the Facebook identity
	/// directly and advances.
	/// </summary>
	void onLocalUserComplete() 
	{
		if(_ePlatformType == EPLATFORM_TYPE.ePlatformType_Guest)
		{
			StartNetworkLoading();
			WebClient.Instance.EventDelegate.OnIsExistPlatformUser = IsExistPlatformUserNotifyCallback;
			CIsExistPlatformUserRequest req = new CIsExistPlatformUserRequest();
			req.ePlatformType = EPLATFORM_TYPE.ePlatformType_FaceBook;
			req.strUID = FacebookManager.Instance.userId;
			WebClient.Instance.Command.IsExistPlatformUser(req);
		}
		else
		{
			StopNetworkLoading();
			// 페이스북 로그인 체크
			string name = string.Empty;
			string uid = string.Empty;
			string profileURL = string.Empty;
			bool isMessageBlocked = false;
			
			name = FacebookManager.Instance.nickName;
			uid = FacebookManager.Instance.userId;
			profileURL = FacebookManager.Instance.profileImageUrl;
			
			iLogin.Inst.ePlatformType = EPLATFORM_TYPE.ePlatformType_FaceBook;
			iLogin.Inst.uid = uid;
			iLogin.Inst.name = name;
			iLogin.Inst.name = iLogin.Inst.name.Replace("\"", string.Empty);
			iLogin.Inst.isMessageBlocked = isMessageBlocked;
			iLogin.Inst.profileURL = profileURL;
			
			move_nextstate();
		}
	}
	
	/// <summary>
	/// Logs Facebook out. Only on the startup check or the touch-to-start path does it fall back to
	/// the guest identity and advance; during an explicit sign-in the flow stays on TouchToStart.
	/// </summary>
	void onLocalUserError(string status, string message) 
	{
		StopNetworkLoading();
		
		FacebookManager.Instance.CallFBLogout();
		if (m_bCheckLocalUser)
		{
			SetGuestLogin();
			move_nextstate();
		}
	}
	
	/// <summary>
	/// Shows the Facebook failure message only during an explicit sign-in, when m_bCheckLocalUser
	/// is false.
	/// </summary>
	void onLogoutComplete() 
	{
		StopNetworkLoading();

		if(m_bCheckLocalUser == false)
		{
			OpenMessageBox(Localization.instance.Get("FBLoginFail "), UIPanelMessageBox.MsgType.MB_OK, (int)UIPopupPanel.ClickType.NONE);
		}
	}
	
	/// <summary>
	/// The guest uid comes from NewGuestUID, which is saved after each successful check or
	/// registration; an empty value makes TouchToStart show its buttons.
	/// </summary>
	void SetGuestLogin()
	{
		iLogin.Inst.ePlatformType = EPLATFORM_TYPE.ePlatformType_Guest;
		_i64PID = 0;
		iLogin.Inst.uid = PlayerPrefs.GetString("NewGuestUID", string.Empty);
	}
	
	/// <summary>
	/// Sends the friends-list request with LoadFriendsInfoCallback as the reply handler.
	/// </summary>
	void onFriendsComplete()
	{
		List<string> listFriends = new List<string>();
		foreach(iFriend it in iLogin.Inst.ArrKakaoFriends)
		{
			listFriends.Add(it.i64PID.ToString());
		}
		
		StartNetworkLoading();
		WebClient.Instance.EventDelegate.OnLoadFriendsInfo = LoadFriendsInfoCallback;
		NoneRequest request = new NoneRequest();
		WebClient.Instance.Command.LoadFriendsInfo(request);
		
		listFriends = null;
	} 
	
	void onFriendsError(string status, string message)
	{
		if(Define.Instance.m_eSocialType == Define.SocialType.eFacebook)
		{
			OpenMessageBox(message);
		}
	}
	
	/// <summary>
	/// Registers a new account. It creates a GUID with its dashes removed (32 hex characters) as
	/// the device ID and keeps it in Define and in RegDeviceID for later logins. It sends platform,
	/// store, language, profile, uid and local time; on server reselect, the shard is added and
	/// _strUID replaces the uid. RegistrationUserCallBack continues the flow.
	/// </summary>
	private void RequestRegistration()
	{
		string regDeviceID = System.Guid.NewGuid().ToString();
		if(regDeviceID.Contains("-"))
		{
			regDeviceID = regDeviceID.Replace("-", string.Empty);
		}
		Define._RegDeviceGUID = regDeviceID;
		PlayerPrefs.SetString("RegDeviceID", regDeviceID);
		
		System.DateTime localTime    = System.DateTime.Now;
		// GetNationTime's value is what is sent as dtLocalTime.
		localTime = UIPanelMain.GetNationTime();
		WebClient.Instance.EventDelegate.OnRegistration = RegistrationUserCallBack;
		CRegistrationRequest CReq = new CRegistrationRequest();
		CReq.ePlatformType = _ePlatformType;
		CReq.storeType = Define.StoreType;
		CReq.strLanguageCode = BraveRix.GalnevexServerLanguageCode.ConvertToLanguageCode((int)Application.systemLanguage);
		CReq.strName = iLogin.Inst.name;
		CReq.strProfileURL = iLogin.Inst.profileURL;
		CReq.strUID = iLogin.Inst.uid;
		CReq.dtLocalTime = localTime;
		CReq.strDeviceID = regDeviceID;

		if( _bIsReselectServer == true )
		{
			CReq.i32ShardID = _i32ServerID;
			CReq.strUID = _strUID;
		}		
		
		WebClient.Instance.Command.Registration(CReq);
	}
}
