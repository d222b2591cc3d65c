/*
 * Profile popup showing portrait, grade, experience, player ID and nickname, with buttons for
 * Facebook login and logout, options, next grade, support, copying the ID, switching server,
 * community, terms, daily check and nickname edit. Awake registers every handler and records the
 * nickname font size as designed. OnEnable refreshes all content from iLogin.Inst each time the
 * panel is shown. Several handlers only play a sound and send "onAnimActivityTriggerEvent" to
 * their own button, so what happens next depends on that button's components. The nickname edit
 * confirms through a message box whose OK comes back to ReponseMessageBox.
 */
using UnityEngine;
using System;
using MuhanDefine;
using SytaLin;
using Facebook;

public class UIPanelUserProfile : UIPopupPanel {
	private GameMain m_maingame;

	public GameObject m_BtnClose;
	public GameObject m_BtnFacebook;
	public GameObject m_BtnFacebookLogout;
	public UILabel    m_strFacebook;
	public GameObject m_BtnOption;
	public GameObject m_BtnNextGrade;
	public GameObject m_BtnConsumerCenter;
	public GameObject m_BtnCopyUID;
	public GameObject m_BtnSwitchServer;
	public GameObject m_BtnCommunity;
	public GameObject m_BtnProvision;
	public GameObject m_BtnShowDailyCheck;
	public UITexture m_UserPortrait;
	public UISlider m_UserExp;
	public UISprite m_userGrade;
	public UILabel m_strExpRatio;
	public UILabel m_strPID;
	public SysFontText m_strNickName;
	public GameObject m_LoginRewardObject = null;
	public GameObject m_BtnNicknameEdit;
	
	GameObject m_ObjCheckLogin = null;
	
	/// <summary>
	/// The nickname font size as authored, captured once in Awake so that OnEnable can shrink from
	/// it and restore it.
	/// </summary>
	int m_FontSize;
	
	void Awake() {
		OnAwake();
		m_maingame	= GameMain.GetGameMain();
		// Uses GameMain's shared message box and loading panels instead of separate ones.
		m_panel_msgbox	= m_maingame.m_panel_msgbox;
		m_panel_loading	= m_maingame.m_panel_loading;
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnFacebook, onClickFacebook);
		Define.Instance.AddClickEventListener(m_BtnFacebookLogout, onClickFacebookLogout);
		Define.Instance.AddClickEventListener(m_BtnOption, onClickEnvironment);
		Define.Instance.AddClickEventListener(m_BtnNextGrade, onClickNextGrade);
		Define.Instance.AddClickEventListener(m_BtnConsumerCenter, onClickConsumerCenter);
		Define.Instance.AddClickEventListener(m_BtnCopyUID, onClickCopyUID);
		Define.Instance.AddClickEventListener(m_BtnSwitchServer, onClickSwitchServer);
		Define.Instance.AddClickEventListener(m_BtnCommunity, onClickCommunity);
		Define.Instance.AddClickEventListener(m_BtnProvision, onClickProvision);
		Define.Instance.AddClickEventListener(m_BtnShowDailyCheck, onClickShowDailyCheck);
		Define.Instance.AddClickEventListener(m_BtnNicknameEdit, onClickNicknameEdit);
		
		m_FontSize = m_strNickName.FontSize;
	}
	
	void OnEnable() {
		// The terms button is visible only when the system language is Korean.
		m_BtnProvision.SetActive((Define.Instance.GetSystemLanguage() == SystemLanguage.Korean));
		
		// A guest sees the login button with the "FacebookLogin" label, and the logout button is
		// hidden.
		if (iLogin.Inst.ePlatformType == EPLATFORM_TYPE.ePlatformType_Guest) {
			m_strFacebook.text = Localization.instance.Get("FacebookLogin");
			iCharacterInfo info = iLogin.Inst.ArrJoinChars[0];
			m_UserPortrait.mainTexture = info.GetPortrait();
			m_UserPortrait.MakePixelPerfect();
			m_BtnFacebookLogout.SetActive(false);
			m_BtnFacebook.SetActive(true);
		} else if (iLogin.Inst.ePlatformType == EPLATFORM_TYPE.ePlatformType_FaceBook) {
			m_strFacebook.text = Localization.instance.Get("FacebookLogout");
			string profileURL = iLogin.Inst.profileURL;
			// The URL is used only if it is non-null, longer than four characters and contains
			// "http"; otherwise the first joined character's portrait is used.
			if ((profileURL != null) && (profileURL.Length > 4) && profileURL.Contains("http")) {
				m_UserPortrait.mainTexture = Define.Instance.GetProfileImageFromLocal(profileURL, OnProfileLoadComplete);
			} else {
				iCharacterInfo info = iLogin.Inst.ArrJoinChars[0];
				m_UserPortrait.mainTexture = info.GetPortrait();
			}

			// Under the Facebook platform, which button shows depends on the live FB.IsLoggedIn
			// state, not on the stored platform type.
			m_BtnFacebookLogout.SetActive(FB.IsLoggedIn);
			m_BtnFacebook.SetActive(!FB.IsLoggedIn);
		}
		m_UserExp.sliderValue = iLogin.Inst.UserExp / 100f;
		m_userGrade.spriteName = "UserGrade" + iLogin.Inst.UserLevel.ToString("D2");
		m_userGrade.MakePixelPerfect();
		m_strExpRatio.text = iLogin.Inst.UserExp + "%";
		m_strPID.text = iLogin.Inst.i64PID.ToString();
		m_strNickName.Text = iLogin.Inst.nickname;
		
		// 닉네임이 길면 폰트 사이즈 작게 조정
		if(iLogin.Inst.nickname != null && iLogin.Inst.nickname.Length >= 9) {
			m_strNickName.FontSize = (int)(m_FontSize * 0.7);
		} else {
			// Nicknames of 9 or more characters shrink to 70 percent, so a size of 30 becomes 21.
			// Shorter names get the original size back, so an earlier shrink does not carry over.
			m_strNickName.FontSize = m_FontSize;
		}
	}
	
   void Update() {
        // The m_isEntered flag set by EnterPanel is cleared again on the next frame through
        // SetEnter.
        if (m_isEntered)
    		SetEnter();
    }
    
	void SetEnter()
	{
		m_isEntered = false;
	}
	
	public override void EnterPanel()
	{
		m_isEntered = true;
		m_popuppanelEntered = true;
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;                                        
	}
	
	private void OnProfileLoadComplete(WWWImageManager.WWWObject wwwObject) {
		if (false == WWWImageManager.IsSuccessWWWObject(wwwObject))
			return;
		
		m_UserPortrait.mainTexture = wwwObject.Texture;
		
		Define.Instance.saveProfileImageToLocal(FacebookManager.Instance.profileImageUrl, wwwObject.Texture);
	}
    
	public override void ReponseMessageBox(int clickType) {
		if(clickType == (int)UIPanelMessageBox.MsgType.MB_OK) {
			// An OK on the nickname confirmation sends the activity event to the nickname edit
			// button, which moves that flow forward.
			if (UIPanelMessageBox.m_attribute == UIPanelMessageBox.CHANGING_NICKNAME) {
				m_BtnNicknameEdit.SendMessage("onAnimActivityTriggerEvent");
			}
		}
	}
    
	private void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickFacebook(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_maingame.LoginFacebook();
	}
	
	private void onClickFacebookLogout(GameObject go) {
		m_maingame.LogoutFacebook();
	}
	
	private void onClickEnvironment(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickNextGrade(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickConsumerCenter(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// A return of 0 from LoadSupport is treated as failure, and the connection error message
		// is shown.
		if( Define.Instance.LoadSupport() == 0 ) {
			OpenMessageBox(Localization.instance.Get("Errorconnectmail"));
		}
	}
	
	private void onClickCopyUID(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		// Copies the numeric player ID i64PID, the same value shown in m_strPID, not the uid
		// string.
		NativeBinding.CopyUID(iLogin.Inst.i64PID.ToString());
	}
	
	private void onClickSwitchServer(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		// The server select popup is created before this panel starts its own closing activity.
		m_maingame.m_panelMain.CreateServerSelectPopup();
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickCommunity(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		Define.Instance.LoadCommunity();
	}
	
	private void onClickProvision(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		Application.OpenURL("http://community.example/notice/9");
	}
	
	private void onClickShowDailyCheck(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickNicknameEdit(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// A change count of zero means the first change and shows the free message with 1 as its
		// argument. Later changes show the NickNameChangeCost value from external config. Both
		// boxes carry CHANGING_NICKNAME and this gameObject, so OK comes back to
		// ReponseMessageBox.
		bool isSetNicknameFirst = (iLogin.Inst.i16NickNameChangeCnt == 0);
		
		if (isSetNicknameFirst) {
			int value = 1;
			OpenMessageBox(Localization.instance.Get("MakeNicName_Free", value), 
				UIPanelMessageBox.MsgType.MB_OKCancel, 
				UIPanelMessageBox.CHANGING_NICKNAME, gameObject);
		} else {
			int value = Define.Instance.ExternValue.GetInt32("NickNameChangeCost");
			OpenMessageBox(Localization.instance.Get("MakeNicName_NotFree", value), 
				UIPanelMessageBox.MsgType.MB_OKCancel, 
				UIPanelMessageBox.CHANGING_NICKNAME, gameObject);
		}
	}

}
