/*
 * Shows one friend's portrait and nickname as a clickable cell and runs a two-stage boast to that
 * friend. When the social type is Facebook, a click on an unselected cell registers three Facebook
 * social-point callbacks and opens the request. Completion then sends a BoastToFriend request to
 * the web server, and the server's reply decides the cell's state. m_isSelected is the shared
 * flag: it blocks clicks in onClickPortrait and drives m_objLock in every handler that changes it.
 * initialize must run before the first Update, since UpdateProfile reads m_data.
 */
using UnityEngine;
using GarmeLia.Common;
using GarmeLia.Client;

using SytaLin;
using MuhanDefine;

public class UIPanelKakaoShowupContents : MonoBehaviour
{
	public UITexture m_texProfile;
	public UILabel	m_strName;
	public GameObject	m_objLock;

	public UIPanelMessageBox m_panel_msgbox;
	public UIPanel m_panel_loading;
	
	bool m_isSelected = false;
	iFriend	m_data;
	/// <summary>
	/// Makes UpdateProfile do its work once per cell; it is never reset, so a later initialize call
	/// does not reload the image.
	/// </summary>
	bool	m_isLoadProfile = false;
	GameRuns m_maingame;

	// Use this for initialization
	void Awake ()
	{
		m_maingame = GameRuns.GetGameRuns();

		m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
		
	    Define.Instance.AddClickEventListener(this.gameObject, onClickPortrait);
	}
	
	void Start ()
	{
		
	}
	private void CheckTouch()
	{
	}
	void Update ()
	{
		UpdateProfile();
		
		if(InputHelper.IsPressed)
			CheckTouch();
	}
	
	void	UpdateProfile()
	{
		if (!m_isLoadProfile)
		{
			// The default portrait goes in first so the cell shows something while a remote image
			// is pending; a local hit overwrites it at once, and a null return leaves it until
			// OnProfileLoadComplete succeeds.
			m_texProfile.mainTexture = Define.Instance.LoadTextureFromAssetBundle("defaultUser.png", "portraitData.ab");
			Texture2D tex = Define.Instance.GetProfileImageFromLocal(m_data.profileImage, OnProfileLoadComplete);
			if (tex != null)
				m_texProfile.mainTexture = tex;
			m_isLoadProfile = true;
		}
	}
	
	void OnProfileLoadComplete(WWWImageManager.WWWObject wwwObject)
	{
		if (!WWWImageManager.IsSuccessWWWObject(wwwObject))
			return;
			
		m_texProfile.mainTexture = wwwObject.Texture;
		// Stores the downloaded texture under the same profileImage key that UpdateProfile passes
		// when asking for a local image.
		Define.Instance.saveProfileImageToLocal(m_data.profileImage, wwwObject.Texture);
	}
	
	public void	initialize(iFriend fb)
	{
		m_data = fb;
		
		m_strName.text = m_data.NickName;
		
		m_objLock.SetActive(m_isSelected?true:false);
	}
	
	public bool	isSelected()
	{
		return m_isSelected;
	}
	
	private void PrideSendSuccess()
	{
		if (Define.Instance.m_eSocialType == Define.SocialType.eFacebook)
		{
		    // Handlers are cleared before the server step so a later social-point result no longer
		    // reaches this cell.
		    FacebookManager.Instance.sendSocialPointComplete = null;
			FacebookManager.Instance.sendSocialPointCancel = null;
		    FacebookManager.Instance.sendSocialPointError = null;
		}
		
		// Registering the callback before issuing the command makes the server reply arrive in
		// BoastToFriendCallback.
		WebClient.Instance.EventDelegate.OnBoastToFriend = this.BoastToFriendCallback;
		
			CBoastToFriendRequest Request = new CBoastToFriendRequest();
			
		WebClient.Instance.Command.BoastToFriend(Request);
	}
	
	private void PrideSendCancel()
	{
		FacebookManager.Instance.sendSocialPointComplete = null;
		FacebookManager.Instance.sendSocialPointCancel = null;
		FacebookManager.Instance.sendSocialPointError = null;
		
		m_panel_loading.gameObject.SetActive(false);
		
		// m_isSelected stays false here so this cell remains unlocked and the friend can be tried again.
		m_isSelected = false;
		m_objLock.SetActive(m_isSelected?true:false);
	}
	
	private void PrideSendFailed(string status, string message)
	{
		if (Define.Instance.m_eSocialType == Define.SocialType.eFacebook)
		{
			FacebookManager.Instance.sendSocialPointComplete = null;
			FacebookManager.Instance.sendSocialPointCancel = null;
		    FacebookManager.Instance.sendSocialPointError = null;
		    
			m_panel_msgbox.m_hookingObject = this.gameObject;
			m_panel_msgbox.gameObject.SetActive(true);
			m_panel_msgbox.MessageBox(message, UIPanelMessageBox.MsgType.MB_OK);
		}
		m_panel_loading.gameObject.SetActive(false);
		
		// Flips rather than assigns: starting from false, as a click requires, this sets
		// m_isSelected to true and shows the lock.
		m_isSelected = !m_isSelected;
		m_objLock.SetActive(m_isSelected?true:false);
	}
	
	void ReponseMessageBox(int clickType)
	{
		if (clickType == 1)
		{
			
		}
	}
	
	private void BoastToFriendCallback(CBoastToFriendNotify notify)
	{
		bool Result = notify.Result;
		int Error_code = notify.ErrorCode;
		
		if(Result == true)
		{
			// A success flips m_isSelected from false to true, which blocks further clicks on this
			// friend through the guard in onClickPortrait.
			m_isSelected = !m_isSelected;
			m_objLock.SetActive(m_isSelected?true:false);
		}
		else
		{
			// The numeric error code is cast to eErrorCode so the message shows the enum name;
			// m_isSelected is left unchanged, so the friend stays clickable.
			m_panel_msgbox.MessageBox("Failed BoastToFriendCallback : " + (eErrorCode)Error_code, UIPanelMessageBox.MsgType.MB_OK);
		}

		m_panel_loading.gameObject.SetActive(false);
	}
	
	void onClickPortrait(GameObject go)
	{
		if (m_isSelected) return;

		//SE PLAY
		m_maingame.playAudioClip("UI_Select.ogg");
		
		//자랑으로..
		if (Define.Instance.m_eSocialType == Define.SocialType.eFacebook)
		{
			string caption = Localization.instance.Get("ShowUp");
			string message = Localization.instance.Get("FBPrideAsk", 
				new object[]{m_data.NickName});

	    	FacebookManager.Instance.sendSocialPointComplete = PrideSendSuccess;
			FacebookManager.Instance.sendSocialPointCancel = PrideSendCancel;
	    	FacebookManager.Instance.sendSocialPointError = PrideSendFailed;
			FacebookManager.Instance.CallFBSocialPoint(m_data.i64PID.ToString(), caption, message);
		}
	}
}
