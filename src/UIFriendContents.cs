/*
 * A friend-list row cell shows one friend's portrait, name, grade, last-login state and
 * social-point cooldown. It turns button clicks into server requests, and it reacts to
 * confirmation dialogs and their server replies. initialize fills the row from an iFriend. Awake
 * wires the buttons, and Pressed routes a press on the whole cell to the button under the finger,
 * using the position Update records. Each request stores its reply handler in a single
 * WebClient.Instance.EventDelegate slot before it sends. Successful replies update iLogin.Inst and
 * may remove this row from the parent scroll view.
 */
using System;
using SytaLin;
using MuhanDefine;

public class UIFriendContents : UICustomCell
{
	public UnityEngine.GameObject		m_BtnSendStaminaActive;					// 스태미너 보내기 가능 버튼
	public UnityEngine.GameObject		m_BtnSendStaminaCount;					// 스태미너 보내기 카운트 다운 버튼
	public UnityEngine.GameObject		m_BtnSendStaminaSleepFriendActive;		// 휴먼 상태일 때, 스태미너 보내기 가능 버튼
	public UnityEngine.GameObject		m_BtnSendStaminaSleepFriendRemainTimeCount;		// 휴먼 상태일 때, 스태미너 보내기 카운트다운 버튼

	public UILabel						m_strRemainTimeStaminaSend;				// 스태미너 보내기 남은 시간
	public UILabel						m_strReaminTimeStaminaSendSleepFriend;	// 휴먼 상태일 때, 스태미너 보내기 남은 시간
		
	public UnityEngine.GameObject 		m_BtnSendStamina;						// 보내기 버튼 (스태미너 보내기)
	public UnityEngine.GameObject 		m_BtnSendStaminaSleepFriend;			// 휴먼 친구일 때, 보내기 버튼 (스태미너 보내기)
	public UnityEngine.GameObject 		m_BtnVisit;
	public UnityEngine.GameObject 		m_BtnFriendAccept;
	public UnityEngine.GameObject 		m_BtnFriendInvite;
	public UnityEngine.GameObject 		m_BtnFriendRequest;
	public UnityEngine.GameObject 		m_BtnDelete;
	public UnityEngine.GameObject 		m_BtnDeleteAcceptFriend;
	public UISysFontLabel 				m_strUserNameNew;
	public UnityEngine.GameObject		m_BtnSelect;
	public UnityEngine.GameObject		m_checkSelect;
	
	public UISprite 					m_spriteDisable;
	public UISprite 					m_spriteInvitable;
	public UISprite 					m_spriteGrade;
	
#region Sleep Friend
	public UnityEngine.GameObject	m_objSleepFriend;			// 휴먼 상태일 경우 정체 표시 (활동하지 않은지 일정 시간 지났을 경우)
	public UILabel					m_strLastConnectTime;		// 마지막 로그인 접속 시간
	public UILabel					m_strLastConnectTime_Txt;		// 마지막 로그인 접속 시간
#endregion
	
	/// <summary>
	/// Screen position of the latest press, updated by Update on every frame while input is held.
	/// Pressed casts its ray from here.
	/// </summary>
	private UnityEngine.Vector3				m_touchpos = UnityEngine.Vector3.zero;
	
	/// <summary>
	/// Found in OnEnable from the parent hierarchy. Every row removal and the delayed grid
	/// reposition go through these two references.
	/// </summary>
	private UICustomScrollView 				m_scrollView = null;
	private UICustomDragPanelContents		m_parentContents = null;

	private MuhanDefine.iFriend				m_data;
	private GameMain						m_maingame = null;
	
	/// <summary>
	/// Set by ReponseMessageBox at certain invite counts so that the next Update opens the
	/// invite-gift message box.
	/// </summary>
	private bool							m_isInviteGift = false;
	/// <summary>
	/// Countdown in seconds, started at 0.1 after a friend deletion. When it reaches zero, Update
	/// asks the grid to reposition its rows.
	/// </summary>
	private float							m_timer_deleteRepositionNow = 0;

	private UIPanelShopConfirm		m_parent = null;

	/// <summary>
	/// Font size of the name label as set up on the prefab, captured in Awake. initialize restores
	/// it from here.
	/// </summary>
	private int	m_FontSize;
	
	/// <summary>
	/// Awake must run before initialize, because initialize reads m_FontSize and the button
	/// handlers use m_maingame.
	/// </summary>
	private void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		
		// Both send buttons share one handler, so the normal row and the sleeping-friend row
		// behave the same.
		Define.Instance.AddClickEventListener(m_BtnSendStamina, onClickSendSocialPoint);
		Define.Instance.AddClickEventListener(m_BtnSendStaminaSleepFriend, onClickSendSocialPoint);
		Define.Instance.AddClickEventListener(m_BtnFriendAccept, onClickFriendAccept);
		Define.Instance.AddClickEventListener(m_BtnFriendInvite, onClickFriendInvite);
		Define.Instance.AddClickEventListener(m_BtnFriendRequest, onClickFriendRequest);
		Define.Instance.AddClickEventListener(m_BtnVisit, onClickVisit);
		Define.Instance.AddClickEventListener(m_BtnDelete, onClickDelete);
		Define.Instance.AddClickEventListener(m_BtnDeleteAcceptFriend, onClickDeleteAcceptFriend);
		Define.Instance.AddClickEventListener(m_BtnSelect, onClickSelect);
		    
        if (m_objSleepFriend != null)
        {
        	m_objSleepFriend.gameObject.SetActive(false);
        }
        
        m_FontSize = m_strUserNameNew.FontSize;

	}
	
	void OnEnable()
	{
		// These lookups run on each enable, so a cell that has been reparented picks up its
		// current list.
		m_scrollView = NGUITools.FindInParents< UICustomScrollView >(gameObject);
		m_parentContents = NGUITools.FindInParents< UICustomDragPanelContents >(gameObject);
		
		// Clears the portrait and name so the cell shows nothing stale until initialize runs.
		m_profile.mainTexture = null;
		m_strUserNameNew.Text = "";
	}
	
	void OnDisable()
	{
		m_profile.mainTexture = null;
		m_strUserNameNew.Text = "";
	}
	
	
	// Update is called once per frame
	private void Update()
	{
		// The gift message box uses attribute 63, so its OK button later reaches
		// ShowLobbyWindowProcess through ReponseMessageBox. The key is built from the count, for
		// example "FriendInviteGift20".
		if (m_isInviteGift)
		{
			m_isInviteGift = false;
			
			m_maingame.OpenMessageBox(Localization.instance.Get("FriendInviteGift" + iLogin.Inst.InviteCnt),
											UIPanelMessageBox.MsgType.MB_OK, 63,
											this.gameObject);
		}
		
		if (InputHelper.IsPressed) 
			m_touchpos = InputHelper.TouchPos;
		
		// The row removal has already happened in DeleteGameFriendCallback. Repositioning 0.1 s
		// later re-lays out the remaining rows.
		if 	(
				m_timer_deleteRepositionNow > 0
			)
		{
			m_timer_deleteRepositionNow -= UnityEngine.Time.deltaTime;
			if (m_timer_deleteRepositionNow <= 0)
			{
				m_timer_deleteRepositionNow = 0;
				m_scrollView.m_scrollGrid.repositionNow = true;
			}	
		}
	}
	public	MuhanDefine.iFriend	GetFriendData()
	{
		return m_data;
	}
	
	/// <summary>
	/// Finds the first refresh entry with this UID and RefreshFriendType 1. If none exists, the
	/// remaining time stays 0 and sending is allowed.
	/// </summary>
	private void setSocialPointObject(long uid)
	{
		if (this.m_BtnSendStaminaActive == null)
			return;
		
		int			remainingTime = 0; 
		
		foreach (iRefreshFriendTimeInfo	trTimeInfo in iLogin.Inst.ArrRefreshFriendTimeInfo)
		{
			if (trTimeInfo.UID == uid
				&& trTimeInfo.RefreshFriendType == 1)
			{
				remainingTime = trTimeInfo.RemainRefreshSec;
				break;
			}
		}
		
		// Exactly one of the active button and the countdown button is shown for each state.
		this.m_BtnSendStaminaActive.SetActive(remainingTime == 0);
		this.m_BtnSendStaminaCount.SetActive(!(remainingTime == 0));	// 카운트 다운
		
		
		if (m_BtnSendStaminaSleepFriendActive != null && m_BtnSendStaminaSleepFriendRemainTimeCount != null)
		{
			m_BtnSendStaminaSleepFriendActive.SetActive(remainingTime == 0);
			m_BtnSendStaminaSleepFriendRemainTimeCount.SetActive(!(remainingTime == 0));	// 카운트 다운
		}
		
		bool						isEnableSendStamina = (remainingTime == 0);
		iFriend 					ifriend = new iFriend ();
		bool						isKakaoFriend = iLogin.Inst.get_friend(uid, ref ifriend);
		
		// The button is enabled only for a positive PID with no cooldown left.
		Define.Instance.SetButtonEnable(this.m_BtnSendStamina, m_data.i64PID > 0 && isEnableSendStamina);
		
		if (remainingTime > 0)
		{
			// Example: 3725 s gives 1 hour, then (3725 - 3600) / 60 = 2 minutes, shown as "01:02".
			// Leftover seconds are dropped.
			int		rt_hour = remainingTime / 3600;
			int		rt_min = (remainingTime - rt_hour * 3600) / 60;
			
			m_strRemainTimeStaminaSend.text = rt_hour.ToString ("D2") + ":" + rt_min.ToString ("D2");
			if (m_strReaminTimeStaminaSendSleepFriend != null)
			{
				m_strReaminTimeStaminaSendSleepFriend.text = rt_hour.ToString ("D2") + ":" + rt_min.ToString ("D2");
			}
		}
	}
	

	
	
	/// <summary>
	/// Buttons are tested in this fixed order and only the first hit is handled. Overlapping
	/// colliders therefore resolve toward the buttons listed earlier.
	/// </summary>
	public override	void Pressed()
	{
		UnityEngine.Ray		ray = UICamera.currentCamera.ScreenPointToRay(m_touchpos);
		UnityEngine.RaycastHit		hit = new UnityEngine.RaycastHit();

		if (m_BtnSendStamina != null && m_BtnSendStamina.collider.Raycast(ray, out hit, 100000.0f))
			onClickSendSocialPoint(m_BtnSendStamina);
		else if (m_BtnSendStaminaSleepFriend != null && m_BtnSendStaminaSleepFriend.collider.Raycast(ray, out hit, 100000.0f))
			onClickSendSocialPoint(m_BtnSendStaminaSleepFriend);
		else if (m_BtnFriendAccept != null && m_BtnFriendAccept.collider.Raycast(ray, out hit, 100000.0f))
			onClickFriendAccept(m_BtnFriendAccept);
		else if (m_BtnFriendInvite != null && m_BtnFriendInvite.collider.Raycast(ray, out hit, 100000.0f))
			onClickFriendInvite(m_BtnFriendInvite);
		else if (m_BtnFriendRequest != null && m_BtnFriendRequest.collider.Raycast(ray, out hit, 100000.0f))
			onClickFriendRequest(m_BtnFriendRequest);
		else if (m_BtnVisit != null && m_BtnVisit.collider.Raycast(ray, out hit, 100000.0f))
			onClickVisit(m_BtnVisit);
		else if (m_BtnDelete != null && m_BtnDelete.collider.Raycast(ray, out hit, 100000.0f))
			onClickDelete(m_BtnDelete);
		else if (m_BtnDeleteAcceptFriend != null && m_BtnDeleteAcceptFriend.collider.Raycast(ray, out hit, 100000.0f))
			onClickDeleteAcceptFriend(m_BtnDeleteAcceptFriend);
	}

	// responseMessageBox
	public	void	ReponseMessageBox(int clickType)
	{
		// Only the OK click (1) is handled. The static UIPanelMessageBox.m_attribute tells which
		// dialog closed. 61 comes from onClickDelete, 51 from onClickFriendRequest, 50 from
		// RequestGameFriendCallback and 63 from Update.
		if (clickType == 1)
		{
			if (UIPanelMessageBox.m_attribute == 50) // request friend
			{
				if (this.m_scrollView != null && this.m_parentContents != null)
				{
					// After a successful friend request, the row is removed only when this PID is
					// in the recommended list.
					int 		findIndex = iLogin.Inst.ArrGameRecommendFriends.FindIndex
													(
														delegate(iFriend x)
                                                		{
                                                    		return x.i64PID == m_data.i64PID;
                                                		}
													);
					if (findIndex >= 0)
					{
						m_scrollView.remove_contents(this.m_parentContents);
					}
				}
			}
			else if (UIPanelMessageBox.m_attribute == 60)	// gift
			{
				// At an invite count of 10, 20, 30 or 40, the gift dialog is deferred to the next
				// Update. Any other count goes straight to the lobby window.
				if (iLogin.Inst.InviteCnt == 10 || iLogin.Inst.InviteCnt == 20 
					|| iLogin.Inst.InviteCnt == 30 || iLogin.Inst.InviteCnt == 40)
				{
					m_isInviteGift = true;
				}
				else
				{
					m_maingame.ShowLobbyWindowProcess();
				}
			}
			else if (UIPanelMessageBox.m_attribute == 61)	// 친구 삭제
			{
				m_maingame.StartNetworkLoading();
				
				// The handler slot is overwritten before each send, so the latest cell to send
				// receives the reply.
				WebClient.Instance.EventDelegate.OnDeleteGameFriend = new SytaLin.MuhanServer_NotifyHandler.EventHandler_DeleteGameFriend(DeleteGameFriendCallback);
				
				CDeleteGameFriendRequest request = new CDeleteGameFriendRequest();
				request.i64FriendPID = m_data.i64PID;
                WebClient.Instance.Command.DeleteGameFriend(request);
			}
			else if (UIPanelMessageBox.m_attribute == 63) // friend gift
			{
				m_maingame.ShowLobbyWindowProcess();
			}
			else if (UIPanelMessageBox.m_attribute == 51) // friend request
			{
				m_maingame.StartNetworkLoading();
				
				WebClient.Instance.EventDelegate.OnRequestGameFriend = new SytaLin.MuhanServer_NotifyHandler.EventHandler_RequestGameFriend(RequestGameFriendCallback);
				
				CRequestGameFriendRequest request = new CRequestGameFriendRequest();
				request.i64FriendPID = m_data.i64PID;
                WebClient.Instance.Command.RequestGameFriend(request);
			}
		}
	}

		
	/// <summary>
	/// Must be called after Awake. Every optional widget is null-checked, so one prefab can serve
	/// several list types. A PID of zero or less disables visit, delete and sending, and hides the
	/// last-login labels.
	/// </summary>
	public	void	initialize(MuhanDefine.iFriend ib, UIPanelShopConfirm parent = null)
	{
		m_data = ib;
		m_parent = parent;
		
		// profile
		if (this.m_profile != null)
		{
			// IDs of 10000 or more are divided by ten before being padded to four digits. For
			// example, 12345 gives "1234" and 801 gives "0801".
			int			iCharID = ib.CharID;
			if (iCharID >= 10000)
				iCharID = iCharID / 10;
			
			m_profile.mainTexture = Define.Instance.GetCharPortrait(ib.CharGrade, iCharID.ToString("D4"), false);
		}
			
		m_strUserNameNew.Text = ib.NickName.ToString();
		
		iCharacterInfo iloadcinfo;
		if (StaticData.Instance.CreateCharacter(ib.CharID, out iloadcinfo, ib.CharGrade) && this.m_spriteGrade != null)
		{
			m_spriteGrade.spriteName = "IconGrade" + iloadcinfo.GetGradeString(false);
			m_spriteGrade.MakePixelPerfect();
		}

		// Integer division truncates to whole days. 604800 s gives 7 days, which marks the friend
		// as sleeping, while 604799 s gives 6.
		int					elapsedDay = ib.ElapseLastLoginSec / 60 / 60 / 24;
		if (this.m_strLastConnectTime != null)
		{
			m_strLastConnectTime.gameObject.SetActive(m_data.i64PID > 0);
			m_strLastConnectTime.text = UIPanelFriend.find_lastconnecttime(ib.ElapseLastLoginSec);
		}
		
		if (this.m_objSleepFriend != null)
		{			
			// When a friend is sleeping, the marker replaces the last-login label.
			m_objSleepFriend.gameObject.SetActive((elapsedDay >= 7) );            
			m_strLastConnectTime.gameObject.SetActive(!m_objSleepFriend.activeSelf);
			
		}
		
		if (this.m_BtnSendStaminaSleepFriend != null)
		{
			// The sleeping send button and the normal send button are never both shown.
			m_BtnSendStaminaSleepFriend.gameObject.SetActive((elapsedDay >= 7) );
			
			m_BtnSendStamina.gameObject.SetActive(elapsedDay < 7 && m_data.i64PID > 0);
		}
		
		if (this.m_BtnVisit != null)
		{
			Define.Instance.SetButtonEnable(this.m_BtnVisit, m_data.i64PID > 0);
		}
		
		if (this.m_BtnDelete != null)
		{
			Define.Instance.SetButtonEnable(this.m_BtnDelete, m_data.i64PID > 0);
		}
		
		if (this.m_strLastConnectTime_Txt != null)
		{
			this.m_strLastConnectTime_Txt.gameObject.SetActive(m_data.i64PID > 0);
		}
		
		
		// Runs after the visibility choices above and sets each send button's active state and
		// enable state from the cooldown.
		setSocialPointObject(ib.i64PID);
		
		if (this.m_BtnFriendInvite != null)
		{
			bool			isEnableInvite = true;
		
			// Unlike setSocialPointObject, this check ignores RefreshFriendType. Any entry for
			// this PID with time remaining disables inviting.
			foreach (iRefreshFriendTimeInfo	itime in iLogin.Inst.ArrRefreshFriendTimeInfo)
			{
				if (itime.UID == ib.i64PID && itime.RemainRefreshSec != 0)
				{
					isEnableInvite = false;
					break;
				}
			}
			
			Define.Instance.SetButtonEnable(this.m_BtnFriendInvite, isEnableInvite);
			
			if (this.m_spriteDisable != null)
				this.m_spriteDisable.gameObject.SetActive(!isEnableInvite);
			if (this.m_spriteInvitable != null)
				this.m_spriteInvitable.gameObject.SetActive(isEnableInvite);
		}
		

		if (this.name.Length >= 9)	// 카카오톡처럼 9 넘; 길게 표시되는 문자열 어카지임
		{
			this.m_strUserNameNew.FontSize = (int)(this.m_FontSize * 0.74);
		}
		else
		{
			this.m_strUserNameNew.FontSize = this.m_FontSize;
		}
	}	// end of initialize
	

	
	#region Button (onClick)
	/// <summary>
	/// For a friend found by the social-friend lookup, sending goes through FacebookManager first,
	/// and only its success path calls the server. Other friends go straight to the server. Test
	/// mode skips both paths.
	/// </summary>
	private void 	onClickSendSocialPoint( UnityEngine.GameObject go)
	{
		this.m_maingame.playAudioClip("UI_Button.ogg", false);
		
		if (Define.Instance.isTestMode == false)
		{
			iFriend			ifriend = new iFriend();
			bool			isKakaoFriend = iLogin.Inst.isKakaoFriend(m_data.i64PID, ref ifriend);

			if (isKakaoFriend)
			{
				if (Define.Instance.m_eSocialType == MuhanDefine.Define.SocialType.eFacebook)
				{
					// Three callbacks are registered so that each outcome, success, cancel or
					// error, clears them again.
					FacebookManager.Instance.sendSocialPointComplete = this.socialPointSendSuccess;
					FacebookManager.Instance.sendSocialPointCancel = this.socialPointSendCancel;
					FacebookManager.Instance.sendSocialPointError = this.socialPointSendFailed;
					
					String				sendTitle = Localization.instance.Get("RequestFBSendStamina");
					String				sendContent = Localization.instance.Get("RequestFBFriendSendStamina", m_data.NickName);
				
		    		FacebookManager.Instance.CallFBSocialPoint(m_data.i64PID.ToString(),
																sendTitle, sendContent);
				}
			}
			else
			{
					m_maingame.StartNetworkLoading();
				
					WebClient.Instance.EventDelegate.OnSendSocialPointToFriend = new SytaLin.MuhanServer_NotifyHandler.EventHandler_SendSocialPointToFriend(SendSocialPointToFriendCallback);
					
					CSendSocialPointToFriendRequest request = new CSendSocialPointToFriendRequest();
					request.i64FriendPID = m_data.i64PID;
                	WebClient.Instance.Command.SendSocialPointToFriend(request);
			}
		}
	}
	
	private void 	onClickVisit(UnityEngine.GameObject go)
	{
		this.m_maingame.playAudioClip("UI_Button.ogg", false);
		this.m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		
		// The selected friend is passed through a static field before the visit animation event
		// fires.
		UIPanelMainFriend._cinfo = m_data;
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void 	onClickDelete(UnityEngine.GameObject go)
	{
		this.m_maingame.playAudioClip("UI_Button.ogg", false);
					
		if (Define.Instance.isTestMode == false)
		{
			String		strMsg = Localization.instance.Get("DeleteGameFriend", m_data.NickName);
			// Attribute 61 brings the OK response back to ReponseMessageBox, which sends the
			// deletion request.
			m_maingame.OpenMessageBox(strMsg, UIPanelMessageBox.MsgType.MB_OKCancel, 61, this.gameObject);					
		}
	}
	
	private void 	onClickDeleteAcceptFriend(UnityEngine.GameObject go)
	{
		this.m_maingame.playAudioClip("UI_Button.ogg", false);
		
		if (Define.Instance.isTestMode == false)
		{
			m_maingame.StartNetworkLoading();
				
			WebClient.Instance.EventDelegate.OnDeleteAcceptWaitingGameFriend = new SytaLin.MuhanServer_NotifyHandler.EventHandler_DeleteAcceptWaitingGameFriend(DeleteAcceptWaitingGameFriendCallback);
			
			CDeleteAcceptWaitingGameFriendRequest request = new CDeleteAcceptWaitingGameFriendRequest();
			request.i64FriendPID = m_data.i64PID;
			WebClient.Instance.Command.DeleteAcceptWaitingGameFriend(request);
		}
	}
	
	private void		onClickSelect(UnityEngine.GameObject go)
	{
	}
	
	private void 	onClickFriendAccept(UnityEngine.GameObject go)
	{
		this.m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// The loading indicator started here is stopped in AcceptGameFriendCallback.
		m_maingame.StartNetworkLoading();

		WebClient.Instance.EventDelegate.OnAcceptGameFriend = new SytaLin.MuhanServer_NotifyHandler.EventHandler_AcceptGameFriend(AcceptGameFriendCallback);

		CAcceptGameFriendRequest request = new CAcceptGameFriendRequest();
		request.i64FriendPID = m_data.i64PID;
		WebClient.Instance.Command.AcceptGameFriend(request);
	}
	
	private void 	onClickFriendInvite(UnityEngine.GameObject go)
	{
		this.m_maingame.playAudioClip("UI_Button.ogg", false);
	}
	
	private void 	onClickFriendRequest(UnityEngine.GameObject go)
	{
		this.m_maingame.playAudioClip("UI_Button.ogg", false);
											
		String		strMsg = Localization.instance.Get("RequestFriendSend", m_data.NickName);
		// Attribute 51 makes the OK response send the friend request.
		m_maingame.OpenMessageBox(strMsg, UIPanelMessageBox.MsgType.MB_OKCancel, 51, this.gameObject);					
	}	
	
	/// <summary>
	/// Clears the callbacks first, then sends the same server request that non-social friends send
	/// directly.
	/// </summary>
	private void	socialPointSendSuccess()
	{
		if (Define.Instance.m_eSocialType == MuhanDefine.Define.SocialType.eFacebook)
		{
			FacebookManager.Instance.sendSocialPointComplete = null;
			FacebookManager.Instance.sendSocialPointCancel = null;
			FacebookManager.Instance.sendSocialPointError = null;
		}
	
		if (Define.Instance.isTestMode == false)
		{
			this.m_maingame.playAudioClip("UI_Button.ogg", false);
			
			m_maingame.StartNetworkLoading();
			
			WebClient.Instance.EventDelegate.OnSendSocialPointToFriend = new SytaLin.MuhanServer_NotifyHandler.EventHandler_SendSocialPointToFriend(SendSocialPointToFriendCallback);
			
			CSendSocialPointToFriendRequest request = new CSendSocialPointToFriendRequest();
			request.i64FriendPID = m_data.i64PID;
            WebClient.Instance.Command.SendSocialPointToFriend(request);
		}
	}	
	
	private void	socialPointSendCancel()
	{
		m_maingame.StopNetworkLoading();
	
		FacebookManager.Instance.sendSocialPointComplete = null;
		FacebookManager.Instance.sendSocialPointCancel = null;
		FacebookManager.Instance.sendSocialPointError = null;
	}	
	
	private void	socialPointSendFailed(string status, string message)
	{
		m_maingame.StopNetworkLoading();
		
		if (Define.Instance.m_eSocialType == MuhanDefine.Define.SocialType.eFacebook)
		{
			FacebookManager.Instance.sendSocialPointComplete = null;
			FacebookManager.Instance.sendSocialPointCancel = null;
			FacebookManager.Instance.sendSocialPointError = null;
			
			// The platform's error message is shown as-is, with attribute 0.
			m_maingame.OpenMessageBox(message, UIPanelMessageBox.MsgType.MB_OK, 0);
		}
	}

	#endregion
	
	/// <summary>
	/// On success, the server's cooldown and remaining social points are stored in iLogin.Inst. The
	/// top panel and any open UIPanelFriend are refreshed, and the send buttons are rebuilt from
	/// the new cooldown.
	/// </summary>
	private void SendSocialPointToFriendCallback(SytaLin.CSendSocialPointToFriendNotify notify)
	{
		bool result = notify.Result;
		int errorCode = notify.ErrorCode;
		
		m_maingame.StopNetworkLoading();
		
		if (result)
		{
			long					friendPID = notify.i64FriendPID;
			int						refreshType = (int)(notify.eRefreshFriendType);
			int						remainTime = notify.i32RemainRefreshTime;
			
			iLogin.Inst.update_refreshFriendTimeInfo(friendPID,
													  refreshType,
													  remainTime);
			
			iLogin.Inst.SocialPoint = notify.i32RemainSocialPoint;
			
			m_maingame.update_panelMainTopPanel();
			UIPanelFriend				friendPanel = UnityEngine.Object.FindObjectOfType< UIPanelFriend >();
			if (friendPanel != null)
			{
				// Example: 12345 points are shown as "12,345".
				friendPanel.m_strSocialPoint.text = iLogin.Inst.SocialPoint.ToString("#,##0");
			}
			
			// A mail count below zero means "unchanged", so the stored count is kept.
			if (notify.i16MailCnt > -1)
				iLogin.Inst.MailCnt = notify.i16MailCnt;
			
			// The PID from the server reply is used here, not m_data, to look up the new cooldown.
			setSocialPointObject(friendPID);
			
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
			
			Define.Instance.SetButtonEnable(this.m_BtnSendStamina, false);
			
			m_maingame.ShowLobbyWindowProcess();
			
			m_maingame.update_panelMainTopPanel();
		}
		else
		{
			m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0);
		}
	}
	
	private void RequestGameFriendCallback(SytaLin.CRequestGameFriendNotify notify)
	{
		m_maingame.StopNetworkLoading();
		
		bool result = notify.Result;
		int errorCode = notify.ErrorCode;
		if (result)
		{
			// The OK on this dialog returns with attribute 50, which removes the row if it came
			// from the recommended list.
			m_maingame.OpenMessageBox(Localization.instance.Get("RequestFriendSuccess", m_data.NickName), UIPanelMessageBox.MsgType.MB_OK, 50,
							this.gameObject);
		}
		else
		{
			m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0);
		}
	}
	                                    
	private void AcceptGameFriendCallback(SytaLin.CAcceptGameFriendNotify notify)
	{
		bool 							result = notify.Result;
		int 							errorCode = notify.ErrorCode;
			m_maingame.StopNetworkLoading();
			if (result)
			{
				// The accepted friend joins ArrGameFriends before this row leaves the waiting list
				// view.
				iFriend 							newInfo = Define.Instance.CreateFriendInfo(notify.cFriendInfo);
				iLogin.Inst.ArrGameFriends.Add(newInfo);

				if (this.m_scrollView != null && this.m_parentContents != null)
				{
					this.m_scrollView.remove_contents(this.m_parentContents);
				}
				
				GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
				
				m_maingame.ShowLobbyWindowProcess();
			}
			else
			{
				if (errorCode == 6)	// 이미 삭제된 아이템.
				{
					m_scrollView.remove_contents(m_parentContents);
				}

				m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0);
			}
	}
	
	private void DeleteAcceptWaitingGameFriendCallback(SytaLin.CDeleteAcceptWaitingGameFriendNotify notify)
	{
		bool result = notify.Result;
		int errorCode = notify.ErrorCode;
		
		m_maingame.StopNetworkLoading();
		if (result)
		{
			long findPID = notify.i64FriendPID;
			
			// The row is removed only if the replied PID is still in the accept-wait list.
			// Otherwise the row stays.
			for (int i = 0; i < iLogin.Inst.ArrGameAcceptWaitFriends.Count; ++i)
			{
				if (iLogin.Inst.ArrGameAcceptWaitFriends[i].i64PID == findPID)
				{
					if (this.m_scrollView != null && this.m_parentContents != null)
					{
						this.m_scrollView.remove_contents(this.m_parentContents);
					}
					
					break;
				}
			}
		}
		else
		{
			m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0);
		}
	}
	                                    
	
	private void DeleteGameFriendCallback(SytaLin.CDeleteGameFriendNotify notify)
	{
		m_maingame.StopNetworkLoading();
		
		bool result = notify.Result;
		int errorCode = notify.ErrorCode;
		
		if (result)
		{
			// 친구 삭제 횟수를 하나 늘린다.
			iLogin.Inst.DailyDelFriendCnt = iLogin.Inst.DailyDelFriendCnt + 1;
			
			long findPID = notify.i64FriendPID;
			
			// As with waiting friends, the row is removed only when the replied PID is found in
			// ArrGameFriends.
			for (int i = 0; i < iLogin.Inst.ArrGameFriends.Count; ++i)
			{
				if (iLogin.Inst.ArrGameFriends[i].i64PID == findPID)
				{
					if (this.m_scrollView != null && this.m_parentContents != null)
					{
						this.m_scrollView.remove_contents(this.m_parentContents);
					}
					
					break;
				}
			}
			
			// Starts the countdown that Update uses to reposition the grid after the removal.
			m_timer_deleteRepositionNow = 0.1f;
		}
		else
		{
			m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0);
		}
	}
}
