/*
 * Popup that shows a visited player's profile and up to three party characters as 3D models that
 * can be spun by dragging, with buttons to send a social point, request or accept friendship, and
 * load the player's full character list. The caller sets the static _cinfo, and EnterPanel then
 * clears the shared static character data and asks the server for that player's party. The reply
 * is turned into character infos and passed to initialize, which fills the labels, buttons,
 * profile image and model slots. Each button sends its own request, and its callback updates the
 * login data and redraws parts of the panel. Every request first assigns its handler on
 * WebClient's EventDelegate, replacing any earlier handler.
 */
using System.Collections.Generic;
using UnityEngine;

using SytaLin;
using MuhanDefine;

public class UIPanelMainFriend : UIPopupPanel
{
	/// <summary>
	/// The player being shown; it must be set before EnterPanel, and its i64PID keys every request
	/// and list lookup in this panel.
	/// </summary>
	public static iFriend _cinfo;

	/// <summary>
	/// Static and shared by every instance: the characters from the latest server reply, rebuilt by
	/// each callback that receives characters.
	/// </summary>
	static public List<iCharacterInfo> m_characters = new List<iCharacterInfo>();
	/// <summary>
	/// Party slots 0 to 2; a CharID of 0 marks an empty slot, which is skipped when animating,
	/// dragging and showing models.
	/// </summary>
	static public iCharacterInfo[] m_joinChars = new iCharacterInfo[3];

	public GameObject m_BtnSendStaminaActive;
	public GameObject m_BtnSendStaminaCount;
	public UILabel m_strRemainTimeStaminaSend;
	public UILabel m_strRequestButtonText;
	public GameObject m_BtnClose;
	public GameObject m_BtnShowCharacters;
	public GameObject m_BtnSendStamina;
	public GameObject m_BtnSuggestFriend;
	public UITexture m_texProfile;
	public SysFontText m_strName;
	public UILabel m_strLastConnect;
	public UISprite m_Grade;

	public UISprite[] m_collider_maindrag;
	public UICharacterInfo[] m_mainCharInfo;

	private GameObject m_dragcharacter;
	private Vector3 m_mouseposition;
					
	private GameMain m_maingame;
	/// <summary>
	/// True once the full character list has arrived, so repeated clicks on the show-characters
	/// button send no further request; OnEnable resets it.
	/// </summary>
	private	bool m_receive_characters = false;

	private	void	Awake()
	{		
		OnAwake();

		m_maingame = GameMain.GetGameMain();
		// Hands the main game's message box and loading panels to the fields the base class uses
		// for OpenMessageBox and the network loading calls.
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;	

		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);		
		Define.Instance.AddClickEventListener(m_BtnShowCharacters, onClickShowCharacters);
		Define.Instance.AddClickEventListener(m_BtnSendStamina, onClickSendSocialPoint);
		Define.Instance.AddClickEventListener(m_BtnSuggestFriend, onClickSuggestFriend);
	}

	void OnEnable()
	{
		m_texProfile.mainTexture = null;
		m_receive_characters = false;

		// Replays the character animation for every slot still filled from the last initialize,
		// since the models may have been loaded while the panel was hidden.
		for ( int i = 0; i < 3; i++ )
		{
			if ( 0 < m_joinChars[i].CharID )
			{			
				Animator	anim = m_maingame.m_charParentMain3D[i].GetComponentInChildren<Animator>();
				if ( anim != null )
				{
					m_maingame.apply_characterAnim(anim, false);
				}				
			}
		}
	}

	// Use this for initialization
	private	void	Start() 
	{	
		
	}

	/// <summary>
	/// Looks up the type-1 refresh entry for uid; with no entry or 0 seconds left the active send
	/// button is shown, otherwise the countdown. For 3725 seconds, 3725/3600 gives 1 hour and
	/// (3725-3600)/60 gives 2 minutes, shown as "01:02" with the seconds dropped.
	/// </summary>
	private void setSocialPointObject(long uid)
	{
		int		remainRefreshFriendTimeSec = 0;
		foreach ( iRefreshFriendTimeInfo item in iLogin.Inst.ArrRefreshFriendTimeInfo )
		{
			if ( item.UID == uid &&
			     item.RefreshFriendType == 1 )
			{
				remainRefreshFriendTimeSec = item.RemainRefreshSec;
				break;
			}
		}

		m_BtnSendStaminaActive.SetActive(remainRefreshFriendTimeSec == 0);
		m_BtnSendStaminaCount.SetActive(remainRefreshFriendTimeSec != 0);
		if(	remainRefreshFriendTimeSec > 0 )
		{
			int  tmpHour = remainRefreshFriendTimeSec / 3600;//총 시간에서 시간을 빼서 분으로 바꾼뒤
			int  tmpMinute = (remainRefreshFriendTimeSec - tmpHour * 3600) / 60; 
			m_strRemainTimeStaminaSend.text = tmpHour.ToString("D2") + ":" + tmpMinute.ToString("D2");
		}

		iFriend iinfo = new iFriend();
		// The send button is enabled only when uid is in the friend data that get_friend searches.
		bool bFind = iLogin.Inst.get_friend(uid, ref iinfo);
		Define.Instance.SetButtonEnable(m_BtnSendStamina, bFind);
	}

	private void Update()
	{
		update_spin_character();
	}

	/// <summary>
	/// On a new press, a ray from the 2D UI camera is tested against each occupied slot's drag
	/// collider, and the first hit picks that slot's Animator object. While the press is held, the
	/// horizontal movement since the last frame turns the model about its local Y axis at one
	/// degree per pixel. Releasing the press clears the selection.
	/// </summary>
	private void update_spin_character()
	{
		if ( InputHelper.IsPress  )
		{
			if ( m_dragcharacter == null )
			{
				m_mouseposition = InputHelper.TouchPos;
							
				RaycastHit hit;
				Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
				for ( int i = 0; i < 3; i++ )
				{
					if ( 0 < m_joinChars[i].CharID && m_maingame.m_charParentMain3D[i] != null && m_collider_maindrag[i].collider.Raycast(ray, out hit, 100000f) )
					{
						m_dragcharacter = m_maingame.m_charParentMain3D[i].GetComponentInChildren<Animator>().gameObject;
						break;
					}
				}
			}
			else
			{
				// The delta is previous position minus current, so moving right by 5 pixels turns
				// the model by -5 degrees.
				Vector3 deltaveiocity = m_mouseposition - InputHelper.TouchPos;
				if ( deltaveiocity.x != 0f )
				{
					m_dragcharacter.transform.localRotation = Quaternion.Euler(0f, deltaveiocity.x * 1f ,0f) * m_dragcharacter.transform.localRotation;
				}
				// The stored position is updated every frame, so each rotation uses only this
				// frame's movement and not the total movement since the press.
				m_mouseposition = InputHelper.TouchPos;
			}
		}
		else
		{
			m_dragcharacter = null;
		}
	}

	void	OnGUI()
	{
	}

	/// <summary>
	/// Clears the shared list and slots before asking for the new player's party, so models from a
	/// previous visit cannot show. In test mode, or when the PID is not positive, no request is
	/// sent and initialize is not called from here.
	/// </summary>
	public override void EnterPanel()
	{	
		m_collider_maindrag[0].enabled = false;
		m_collider_maindrag[1].enabled = false;
		m_collider_maindrag[2].enabled = false;

		m_characters.Clear();
		for ( int i = 0; i < 3; i++ )
			m_joinChars[i].CharID = 0;

		iLogin.Inst.update_allRefreshFriendtimeInfo();

		if ( Define.Instance.isTestMode == false )
		{
			if ( _cinfo.i64PID > 0 )
			{
				StartNetworkLoading();

				WebClient.Instance.EventDelegate.OnVisitFriend = VisitFriendCallback;
		
				CVisitFriendRequest vfRequest = new CVisitFriendRequest();
				vfRequest.i64FriendPID = _cinfo.i64PID;
				WebClient.Instance.Command.VisitFriend(vfRequest);
			}
		}

		m_popuppanelEntered = true;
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

	/// <summary>
	/// Builds the panel from _cinfo and m_characters. The player counts as a friend if the PID is
	/// in either the Kakao or the game friend list, and the suggest button is then disabled. Its
	/// label reads AcceptFriend when this player is waiting for our acceptance and FriendRequest
	/// otherwise.
	/// </summary>
	private	void	initialize()
	{
		bool isFriend = false;
		foreach (var item in iLogin.Inst.ArrKakaoFriends) {
			if (item.i64PID == _cinfo.i64PID) {
				isFriend = true;
				break;
			}
		}

		foreach (var item in iLogin.Inst.ArrGameFriends)
		{
			if ( item.i64PID == _cinfo.i64PID )
			{
				isFriend = true;
				break;
			}
		}

		if ( iLogin.Inst.ArrGameAcceptWaitFriends.FindAll(x => x.i64PID == _cinfo.i64PID).Count > 0 )
		{
			m_strRequestButtonText.text = Localization.instance.Get("AcceptFriend");
		}
		else
		{
			m_strRequestButtonText.text = Localization.instance.Get("FriendRequest");
		}
		Define.Instance.SetButtonEnable(m_BtnSuggestFriend, !isFriend);

		setSocialPointObject(_cinfo.i64PID);
		
		// PartyIdx 1 to 3 maps to slots 0 to 2, and other values are ignored; a later character
		// with the same PartyIdx overwrites an earlier one.
		foreach ( iCharacterInfo item in m_characters )
		{
			if ( 0 < item.PartyIdx && item.PartyIdx <= 3 )
			{
				m_joinChars[item.PartyIdx-1] = item;
			}
		}


		// Each slot's 3D parent and info widget are shown only when the slot is filled, and a
		// filled slot's model is loaded on the GUI3DBack layer and then animated.
		for ( int i = 0; i < 3; i++ )
		{	
			bool b_valid = (0 < m_joinChars[i].CharID);

			m_maingame.m_charParentMain3D[i].SetActive(b_valid);			
			m_mainCharInfo[i].gameObject.SetActive(b_valid);

			if ( b_valid )
			{		
				m_mainCharInfo[i].set_charinfo(m_joinChars[i]);
				m_mainCharInfo[i].SetPartyType(0);

				m_maingame.load_character(m_joinChars[i], m_maingame.m_charParentMain3D[i].transform, LayerMask.NameToLayer("GUI3DBack"), false, false);

				Animator anim = m_maingame.m_charParentMain3D[i].GetComponentInChildren<Animator>();
				m_maingame.apply_characterAnim(anim, false);
			}
		}

		m_strName.Text = _cinfo.NickName;
		m_strLastConnect.text = UIPanelFriend.find_lastconnecttime(_cinfo.ElapseLastLoginSec);
		// The grade sprite name uses a two-digit level, so level 7 gives "UserGradeSmall07".
		m_Grade.spriteName = "UserGradeSmall"+_cinfo.UserLevel.ToString("D2");
		m_Grade.MakePixelPerfect();

		// A null image, one shorter than 5 characters, or one containing "default" falls back to
		// the portrait of the character in slot 0. Otherwise the locally saved image is tried
		// first, and only on a miss is an address containing "http" downloaded, with "/picture"
		// appended for Facebook.
		if (_cinfo.profileImage == null || _cinfo.profileImage.Length < 5 || _cinfo.profileImage.Contains("default") )
		{
			m_texProfile.mainTexture = m_joinChars[0].GetPortrait();
		}
		else
		{
			if (Define.Instance.GetUserProfileImage(_cinfo.profileImage, ref m_texProfile) == false)
			{
				if (_cinfo.profileImage != null && _cinfo.profileImage.Contains("http") == true) {
					if (Define.Instance.m_eSocialType == Define.SocialType.eFacebook) {
						WWWImageManager.Instance.LoadWWWAsync(_cinfo.profileImage + "/picture", OnProfileLoadComplete);
					} else {
						WWWImageManager.Instance.LoadWWWAsync(_cinfo.profileImage, OnProfileLoadComplete);
					}
				}
			}
		}
	}

	/// <summary>
	/// Loading stops before the result is checked, and on failure the panel is left empty after the
	/// error box. Party entries that CreateCharacter rejects are skipped.
	/// </summary>
	private void VisitFriendCallback(CVisitFriendNotify notify)
	{
		bool		bIsSucceeded = notify.Result;
		int 		iErrorCode = notify.ErrorCode;
		
		StopNetworkLoading();
		
		if (bIsSucceeded == false)
		{
			OpenMessageBox(GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);			
			return;
		}
		
		if ( notify.listPartyCharInfo != null)
		{
			for(int i=0;i<notify.listPartyCharInfo.Count;i++)
			{
				iCharacterInfo iCharInfo;
				int iTempCharID = notify.listPartyCharInfo[i].i32CharID;
				if(StaticData.Instance.CreateCharacter(iTempCharID, out iCharInfo, notify.listPartyCharInfo[i].u8CurGrade))
				{
					iCharInfo.CharID = iTempCharID;
					iCharInfo.PartyIdx = notify.listPartyCharInfo[i].u8PartyIdx;
					iCharInfo.Lev = notify.listPartyCharInfo[i].u8CharLvl;
					iCharInfo.ReinforceLvl = notify.listPartyCharInfo[i].u8ReinforceLvl;				
					iCharInfo.bIsAwakening = notify.listPartyCharInfo[i].bIsAwakening;
					
					// Equipment is applied before the stats are computed, because the equipment
					// totals read next are fed into the final health, attack and defence formulas.
					GameMain.UpdateCharacterEquipmentInfo(ref notify.listPartyCharInfo[i].DicAttachEquipInfo, ref iCharInfo);

					short sTempHP = (short)iCharInfo.GetHealthPointOfEquip();
					short sTempAP = (short)iCharInfo.GetAttPointOfEquip();
					short sTempDP = (short)iCharInfo.GetDefencePointOfEquip();
					short sTempCriP = (short)iCharInfo.GetCriticalPointOfEquip();
					iCharInfo.HealthPoint = CContentsFormular.GetFinalCharHealthPoint((EATTACK_TYPE)iCharInfo.AtkType, (EMOTION_TYPE)iCharInfo.MotionType, (byte)iCharInfo.BaseGrade, (byte)iCharInfo.Grade, (byte)iCharInfo.Lev, (byte)iCharInfo.ReinforceLvl, iCharInfo.bIsAwakening, sTempHP);
					iCharInfo.AttackPower = CContentsFormular.GetFinalCharAttackPower((EATTACK_TYPE)iCharInfo.AtkType, (EMOTION_TYPE)iCharInfo.MotionType, (byte)iCharInfo.BaseGrade, (byte)iCharInfo.Grade, (byte)iCharInfo.Lev, (byte)iCharInfo.ReinforceLvl, iCharInfo.bIsAwakening, sTempAP);
					iCharInfo.DefencePower = CContentsFormular.GetFinalCharDefencePower((EATTACK_TYPE)iCharInfo.AtkType, (EMOTION_TYPE)iCharInfo.MotionType, (byte)iCharInfo.BaseGrade, (byte)iCharInfo.Grade, (byte)iCharInfo.Lev, (byte)iCharInfo.ReinforceLvl, iCharInfo.bIsAwakening, sTempDP);
					m_characters.Add(iCharInfo);
				}
			}
		}

		// The server's level replaces the cached one before initialize uses it for the grade
		// sprite.
		_cinfo.UserLevel = notify.u8FriendPlayerLvl;
		initialize();
	}	

	private void SendSocialPointToFriendCallback(CSendSocialPointToFriendNotify notify)
	{
		StopNetworkLoading();
		
		bool		bIsSucceeded = notify.Result;
		int 		iErrorCode = notify.ErrorCode;
				
		if(bIsSucceeded)
		{	
			long targetUID = notify.i64FriendPID;
			int	refreshFriendType = (int)notify.eRefreshFriendType;
			int	remainRefreshFriendTimeSec = notify.i32RemainRefreshTime;
			//메일박스 수 -1이 아니면 갱신시켜줌
			if(notify.i16MailCnt > -1)
			{
				iLogin.Inst.MailCnt = notify.i16MailCnt;
			}

			// The cooldown from the reply is stored first, so setSocialPointObject then shows the
			// countdown in place of the active button.
			iLogin.Inst.update_refreshFriendTimeInfo(targetUID, refreshFriendType, remainRefreshFriendTimeSec);
			setSocialPointObject(targetUID);

			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);

			m_maingame.ShowLobbyWindowProcess();

			m_maingame.update_panelMainTopPanel();				
		}
		else
		{
			OpenMessageBox(GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}

    /// <summary>
    /// Ignores failed downloads; on success it shows the texture and saves it locally under the
    /// same image key, which GetUserProfileImage checks on later visits.
    /// </summary>
    private void OnProfileLoadComplete(WWWImageManager.WWWObject wwwObject)
    {
        if (WWWImageManager.IsSuccessWWWObject(wwwObject) == false)
            return;

        m_texProfile.mainTexture = wwwObject.Texture;
        Define.Instance.saveProfileImageToLocal(_cinfo.profileImage, wwwObject.Texture);
    }

	private void RequestGameFriendCallback(CRequestGameFriendNotify notify)
	{
		bool		bIsSucceeded = notify.Result;
		int 		iErrorCode = notify.ErrorCode;		
		
		StopNetworkLoading();
		
		if (bIsSucceeded)
		{
			OpenMessageBox(Localization.instance.Get("RequestFriendSuccess", _cinfo.NickName), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
		else
		{
			OpenMessageBox(GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}
	
	/// <summary>
	/// On success the new friend is added to the game friend list and removed from the accept-wait
	/// list, so initialize would no longer offer AcceptFriend for this player, and the suggest
	/// button is disabled.
	/// </summary>
	private void AcceptFriendRequestCallBack(CAcceptGameFriendNotify notify)
	{
		bool bIsSucceeded = notify.Result;
		int iErrorCode = notify.ErrorCode;
		
		m_maingame.StopNetworkLoading();
		
		if (bIsSucceeded)
		{
			iFriend iFriendInfo = Define.Instance.CreateFriendInfo(notify.cFriendInfo);
			iLogin.Inst.ArrGameFriends.Add(iFriendInfo);
			
			int iGameAcceptWaitIdx = iLogin.Inst.ArrGameAcceptWaitFriends.FindIndex(x => x.i64PID == _cinfo.i64PID);
			if (iGameAcceptWaitIdx >= 0)
			{
				iLogin.Inst.ArrGameAcceptWaitFriends.RemoveAt(iGameAcceptWaitIdx);
			}
			
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
			
			Define.Instance.SetButtonEnable(m_BtnSuggestFriend, false);
			m_maingame.ShowLobbyWindowProcess();
		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}

	/// <summary>
	/// Replaces m_characters with the player's full character list, which also carries each
	/// character's slot. It then sets m_receive_characters and re-runs initialize so the party
	/// slots are filled from the new list. The button's animation event fires only after the list
	/// has arrived.
	/// </summary>
	void ViewCharListForVisitFriendCallback(CViewCharListForVisitFriendNotify notify)
	{
		bool		bIsSucceeded = notify.Result;
		int			iErrorCode = notify.ErrorCode;
		
		if(bIsSucceeded)
		{	
			m_characters.Clear();
			if(notify.listCharInfo!=null)
			{
				for(int i=0;i<notify.listCharInfo.Count;i++)
				{
					int iTempCharID = notify.listCharInfo[i].i32CharID;
					iCharacterInfo iCharInfo;
					if(StaticData.Instance.CreateCharacter(iTempCharID, out iCharInfo, notify.listCharInfo[i].u8CurGrade))
					{
						iCharInfo.CharID = iTempCharID;
						iCharInfo.Slot = notify.listCharInfo[i].i16Slot;
						iCharInfo.Lev = notify.listCharInfo[i].u8CharLvl;
						iCharInfo.PartyIdx = notify.listCharInfo[i].u8PartyIdx;
						iCharInfo.ReinforceLvl = notify.listCharInfo[i].u8ReinforceLvl;
						iCharInfo.bIsAwakening = notify.listCharInfo[i].bIsAwakening;
						GameMain.UpdateCharacterEquipmentInfo(ref notify.listCharInfo[i].DicAttachEquipInfo, ref iCharInfo);

						short sTempHP = (short)iCharInfo.GetHealthPointOfEquip();
						short sTempAP = (short)iCharInfo.GetAttPointOfEquip();
						short sTempDP = (short)iCharInfo.GetDefencePointOfEquip();
						short sTempCriP = (short)iCharInfo.GetCriticalPointOfEquip();
						iCharInfo.HealthPoint = CContentsFormular.GetFinalCharHealthPoint((EATTACK_TYPE)iCharInfo.AtkType, (EMOTION_TYPE)iCharInfo.MotionType, (byte)iCharInfo.BaseGrade, (byte)iCharInfo.Grade, (byte)iCharInfo.Lev, (byte)iCharInfo.ReinforceLvl, iCharInfo.bIsAwakening, sTempHP);
						iCharInfo.AttackPower = CContentsFormular.GetFinalCharAttackPower((EATTACK_TYPE)iCharInfo.AtkType, (EMOTION_TYPE)iCharInfo.MotionType, (byte)iCharInfo.BaseGrade, (byte)iCharInfo.Grade, (byte)iCharInfo.Lev, (byte)iCharInfo.ReinforceLvl, iCharInfo.bIsAwakening, sTempAP);
						iCharInfo.DefencePower = CContentsFormular.GetFinalCharDefencePower((EATTACK_TYPE)iCharInfo.AtkType, (EMOTION_TYPE)iCharInfo.MotionType, (byte)iCharInfo.BaseGrade, (byte)iCharInfo.Grade, (byte)iCharInfo.Lev, (byte)iCharInfo.ReinforceLvl, iCharInfo.bIsAwakening, sTempDP);
						iCharInfo.CriticalRate = iCharInfo.CriticalRate;
						
						m_characters.Add(iCharInfo);
					}
				}
			}

			m_receive_characters = true;		
			initialize();

			m_BtnShowCharacters.SendMessage("onAnimActivityTriggerEvent");
		}
		else
		{
			OpenMessageBox(GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			return;
		}
	}

	/// <summary>
	/// Only plays the cancel sound and fires the button's animation event; this method itself does
	/// not close the panel.
	/// </summary>
	private void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");

		go.SendMessage("onAnimActivityTriggerEvent");
	}

	private void onClickShowCharacters(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");

		if ( Define.Instance.isTestMode == false && m_receive_characters == false )
		{
			StartNetworkLoading();
			
			WebClient.Instance.EventDelegate.OnViewCharListForVisitFriend = ViewCharListForVisitFriendCallback;
			
			CViewCharListForVisitFriendRequest request = new CViewCharListForVisitFriendRequest();
			request.i64FriendPID = _cinfo.i64PID;
			WebClient.Instance.Command.ViewCharListForVisitFriend(request);	
		}
	}

	private void onClickSendSocialPoint(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		
		// A request is sent only while the active send button is visible, that is while no
		// cooldown countdown is shown.
		if(Define.Instance.isTestMode == false && m_BtnSendStaminaActive.activeSelf == true)
		{
			StartNetworkLoading();
			WebClient.Instance.EventDelegate.OnSendSocialPointToFriend = SendSocialPointToFriendCallback;
			
			CSendSocialPointToFriendRequest request = new CSendSocialPointToFriendRequest();
			request.i64FriendPID = _cinfo.i64PID;
			WebClient.Instance.Command.SendSocialPointToFriend(request);
		}
	}

	/// <summary>
	/// Accepts the request when this player is waiting for our acceptance, and sends a new friend
	/// request otherwise. Loading starts here whether or not test mode is on.
	/// </summary>
	private void onClickSuggestFriend(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");

		StartNetworkLoading();

		bool isAccepted = false;
		isAccepted = iLogin.Inst.ArrGameAcceptWaitFriends.FindAll(x => x.i64PID == _cinfo.i64PID).Count > 0;
		if ( isAccepted )
		{
			WebClient.Instance.EventDelegate.OnAcceptGameFriend = AcceptFriendRequestCallBack;
			
			CAcceptGameFriendRequest request = new CAcceptGameFriendRequest();
			request.i64FriendPID = _cinfo.i64PID;
			WebClient.Instance.Command.AcceptGameFriend(request);
		}
		else
		{
			WebClient.Instance.EventDelegate.OnRequestGameFriend = RequestGameFriendCallback;
			
			CRequestGameFriendRequest request = new CRequestGameFriendRequest();
			request.i64FriendPID = _cinfo.i64PID;
			WebClient.Instance.Command.RequestGameFriend(request);
		}
	}
}
