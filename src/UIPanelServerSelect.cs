/*
 * Popup that shows the player's portrait, grade, experience and nickname beside a scrolling list
 * of the servers they have played on, and asks for confirmation before switching server. Awake
 * wires the buttons and the scroll view's delegates. When the appear animation ends,
 * DidEndedAppearAnim fills the header from iLogin.Inst and sizes the list to ArrPlayerServerInfo,
 * and the scroll view then calls back into cellForRowAtIndexPath for each row. m_selectedID starts
 * at the current server. An OK on the confirmation box passes the chosen server and the login
 * identity to GameTitle's static fields and loads the Title scene.
 */
using UnityEngine;
using System;
using MuhanDefine;
using SytaLin;
using Facebook;

public class UIPanelServerSelect : UIPopupPanel {
	public UISprite		m_UserGrade;
	public UISlider 	m_UserExp;
	public UITexture 	m_UserPortrait;
	public GameObject 	m_BtnClose;
	public GameObject 	m_BtnSwitchServer;
	public UILabel 		m_StrCurrentServerNo;
	public UILabel 		m_StrUserExpRatio;
	public UICustomScrollView m_scrollView;
	/// <summary>
	/// Shard ID of the highlighted server, seeded with CurrentServerNo on appear and read by
	/// onClickSelectServer, DeselectAll and ReponseMessageBox.
	/// </summary>
	public int			m_selectedID;
	public SysFontText	m_strNickName;
	
	private GameMain	m_maingame;
	
	void Awake() {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnSwitchServer, onClickSelectServer);
		// The scroll view pulls its rows through these delegates; of the five, only
		// cellForRowAtIndexPath fills anything, and the others return an empty string or do
		// nothing.
		m_scrollView.getProfileImage  += new UICustomScrollView.getProfileImageURLDelegate(getProfileImageURL);
		m_scrollView.cellForRowAtIndexPath += new UICustomScrollView.cellForRowAtIndexPathDelegate(cellForRowAtIndexPath);
		m_scrollView.removeCellContents += new UICustomScrollView.removeCellContentsDelegate(remove_contents);
		m_scrollView.requestNextInformation += new UICustomScrollView.requestNextInformationDelegate(requestNextInformation);
		m_scrollView.requestPrevInformation += new UICustomScrollView.requestPrevInformationDelegate(requestPrevInformation);
	}
	
	void OnEnable() {
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
	}
	
	void OnDisable() {
	}
	
	public override void DidEndedAppearAnim() {
		// The portrait source depends on the login platform; a guest gets the first joined
		// character's portrait, and any other platform type leaves the texture as it was.
		if (iLogin.Inst.ePlatformType == EPLATFORM_TYPE.ePlatformType_Guest) {
			iCharacterInfo info = iLogin.Inst.ArrJoinChars[0];
			m_UserPortrait.mainTexture = info.GetPortrait();
		}
		else if (iLogin.Inst.ePlatformType == EPLATFORM_TYPE.ePlatformType_FaceBook) {
			string purl = iLogin.Inst.profileURL;
			// A Facebook profile URL is used only when it is non-null, longer than four characters
			// and contains "http"; otherwise the first character's portrait is shown.
			if ((purl != null) && (purl.Length > 4) && purl.Contains("http")) {
				// OnProfileLoadComplete is handed over as the callback that swaps in the
				// downloaded texture when the load finishes.
				m_UserPortrait.mainTexture = Define.Instance.GetProfileImageFromLocal(purl, OnProfileLoadComplete);
			}
			else {
				iCharacterInfo info = iLogin.Inst.ArrChars[0];
				m_UserPortrait.mainTexture = info.GetPortrait();
			}
		}
		
		m_UserPortrait.MakePixelPerfect();
	
		// UserExp is treated as a percentage, so 45 gives a slider value of 0.45 and the label
		// "45%".
		m_UserExp.sliderValue 		= iLogin.Inst.UserExp / 100f;
		m_StrUserExpRatio.text 		= iLogin.Inst.UserExp + "%";
		// The level is padded to two digits to build the sprite name: level 7 gives "UserGrade07"
		// and level 12 gives "UserGrade12".
		m_UserGrade.spriteName 		= "UserGrade" + iLogin.Inst.UserLevel.ToString("D2");
		m_UserGrade.MakePixelPerfect();
		m_StrCurrentServerNo.text 	= iLogin.Inst.CurrentServerNo.ToString();
		m_selectedID = iLogin.Inst.CurrentServerNo;
		
		// One row per server entry; the rows are filled lazily through cellForRowAtIndexPath.
		m_scrollView.initialize(iLogin.Inst.ArrPlayerServerInfo.Count, false);
		m_strNickName.Text = iLogin.Inst.nickname;
	}
	
	/// <summary>
	/// A failed download is ignored and the current texture stays; on success the texture is shown
	/// and cached locally under FacebookManager's profile image URL.
	/// </summary>
	private void OnProfileLoadComplete(WWWImageManager.WWWObject wwwObject) {
		if (false == WWWImageManager.IsSuccessWWWObject(wwwObject))
			return;
		
		m_UserPortrait.mainTexture = wwwObject.Texture;
		
		Define.Instance.saveProfileImageToLocal(FacebookManager.Instance.profileImageUrl, wwwObject.Texture);
	}
	
	void Update() {
		// The escape key acts like the close button.
		if(m_maingame != null && m_maingame.isKeyUpEscapeKey()) {
		    onClickClose(m_BtnClose);
		}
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
		// All rows are dropped on exit, so initialize rebuilds them the next time the panel
		// appears.
		m_scrollView.RemoveAllObject();
	}
	
	public override void ReponseMessageBox(int clickType) {
		if (clickType == (int)UIPanelMessageBox.MsgType.MB_OK) {
			// Only an OK on a SWITCHSERVER or NEWBIESERVER box acts, and both attributes run the
			// same code.
			switch (UIPanelMessageBox.m_attribute) {
			case UIPanelMessageBox.SWITCHSERVER:
			case UIPanelMessageBox.NEWBIESERVER:
				// The selected server and the current uid and PID go through GameTitle's static
				// fields, set before the Title scene is loaded.
				GameTitle._bIsReselectServer = true;
				GameTitle._i32ServerID = m_selectedID;
				string _SaveID   = iLogin.Inst.uid;
				long    _SavePID = iLogin.Inst.i64PID;
				GameTitle._i64PID = _SavePID;
				GameTitle._strUID = _SaveID;
				// The platform is taken from FB.IsLoggedIn at this moment, not from the platform
				// type stored in iLogin.
				GameTitle._ePlatformType = (FB.IsLoggedIn) ? EPLATFORM_TYPE.ePlatformType_FaceBook : EPLATFORM_TYPE.ePlatformType_Guest;
				Define.Instance.LoadSceneLevel("Title");
				break;
			}
		}
	}
	
	void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath) {
		if (content.m_cell == null) {
			return;
		}
		
		int UserServerListCount = iLogin.Inst.ArrPlayerServerInfo.Count;
		// Rows are shown in reverse list order: with 3 entries, row 0 shows element 2 and row 2
		// shows element 0. Rows past the count, and contents with no cell, are left untouched.
		if (indexPath < UserServerListCount) {
			UIServerInfoContent temp = (UIServerInfoContent)content.m_cell;
			temp.initialize(iLogin.Inst.ArrPlayerServerInfo[UserServerListCount - indexPath - 1]);
			temp.m_parentPanel = gameObject;
		}
	}
	
	string getProfileImageURL(UICustomScrollView scrollView, int indexPath) {
		return string.Empty;
	}
	
	void remove_contents(UICustomScrollView scrollView, int indexPath) {
		
	}
	
	void requestNextInformation(UICustomScrollView scrollView) {
	}
	
	void requestPrevInformation(UICustomScrollView scrollView) {
	}
				
	private void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickSelectServer(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		// Picking the server already in use only shows a notice and never reaches
		// ReponseMessageBox.
		if( iLogin.Inst.CurrentServerNo == m_selectedID) {
			m_maingame.OpenMessageBox(Localization.instance.Get("YouChoisenCurrentServer"), UIPanelMessageBox.MsgType.MB_OK, UIPanelMessageBox.UNDEFIND, null);
			
		} else {
			bool bExists = false;
			string szServerName = string.Empty;
			// The loop has no break, so if shard IDs repeat, the last matching entry decides
			// bExists and the name.
			foreach(CPlayerBaseInfo info in iLogin.Inst.ArrPlayerServerInfo) {
				if (info.i32ShardID == m_selectedID) {
					bExists = (null != info.strNickName);
					if (bExists)
						szServerName = info.strNickName;
				}
			}
			
			// A matching entry with a non-null nickname counts as an existing character there and
			// gets a confirmation that names it; otherwise the new-server confirmation is shown.
			// Both pass this gameObject, so the answer comes back to ReponseMessageBox.
			if (bExists) {
				m_maingame.OpenMessageBox(Localization.instance.Get("ConfirmationSwitchServer", szServerName), UIPanelMessageBox.MsgType.MB_OKCancel, UIPanelMessageBox.SWITCHSERVER, gameObject);
			} else {
				m_maingame.OpenMessageBox(Localization.instance.Get("ConfirmationSwitchNewServer"), UIPanelMessageBox.MsgType.MB_OKCancel, UIPanelMessageBox.NEWBIESERVER, gameObject);
			}
		}
	}
	
	public void DeselectAll() {
		// Only row objects that currently exist under the grid are visited. Every one is cleared,
		// and then rows whose shard equals m_selectedID are selected again.
		UIServerInfoContent []allChildren = m_scrollView.m_scrollGrid.GetComponentsInChildren<UIServerInfoContent>();
		
		foreach(UIServerInfoContent child in allChildren) {
			child.Deselect();
			
			if (child.m_info.i32ShardID == m_selectedID) {
				child.Select();
			}
		}
	}
}
