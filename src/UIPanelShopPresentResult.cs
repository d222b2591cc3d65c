/*
 * Fills the gift result popup with the chosen friend: EnterPanel finds the friend-list entry whose
 * PID equals the static _FriendUID, sets the title, name and last-login text, and shows a locally
 * stored profile image, which OnProfileLoadComplete replaces and saves once a download succeeds.
 * The OK button plays the click sound and passes control to the button's animation trigger.
 */
using System;
using UnityEngine;

using MuhanDefine;
using SytaLin;
using GarmeLia.Common;
public class UIPanelShopPresentResult : UIPopupPanel
{
	public GameObject m_BtnOK;
	public UILabel m_strTitleName;

	public UITexture m_texProfile;
	public UILabel m_strName;
	public UILabel m_strLastConnectTime;
	
	static public string _FriendUID = System.String.Empty;
	string m_strProfileURL = System.String.Empty;

	GameMain m_maingame;
	void Awake()
	{
		OnAwake();
	
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
	}
	public override void ReponseMessageBox(int clickType)
	{
	}
	public override void EnterPanel()
	{
		// _FriendUID is parsed with long.Parse, so it must be numeric; a value of one character or
		// less skips the lookup and leaves the labels as they were.
		if (_FriendUID.Length > 1)
		{
			foreach (iFriend fv in iLogin.Inst.ArrKakaoFriends)
			{
				if (fv.i64PID == long.Parse(_FriendUID))
				{
					m_strProfileURL = fv.profileImage;
					m_strTitleName.text = KeyTextReader.Instance.Get("SendPresent", fv.NickName);
		
					m_strName.text = fv.NickName;
					m_strLastConnectTime.text = UIPanelFriend.find_lastconnecttime(fv.ElapseLastLoginSec);
						
					m_texProfile.mainTexture = MuhanDefine.Define.Instance.GetProfileImageFromLocal(m_strProfileURL, new WWWImageManager.CallbackLoadComplete(OnProfileLoadComplete));
					break;
				}
			}
		}
		
		m_popuppanelEntered = true;
	}
	private void OnProfileLoadComplete(WWWImageManager.WWWObject wwwObject)
	{
		if (false == WWWImageManager.IsSuccessWWWObject(wwwObject))
			return;

		m_texProfile.mainTexture = wwwObject.Texture;

		MuhanDefine.Define.Instance.saveProfileImageToLocal(m_strProfileURL, wwwObject.Texture);
	}
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	void onClickOK(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
