/*
 * Popup listing user grades, with the player's portrait moved into the slot for their current
 * level. Each time it is enabled, it restarts the intro animation, scrolls back to the top,
 * reparents the portrait and picks the portrait texture by login platform. Facebook images can
 * arrive later through OnProfileLoadComplete.
 */
using UnityEngine;
using System;
using MuhanDefine;
using SytaLin;
using System.Security.Cryptography;

public class UIPanelUserGradeInfo : UIPopupPanel {
		private GameMain		m_maingame;
		public GameObject 		m_BtnClose;
    	public GameObject 		m_portraitObject;
		public UITexture		m_texPic;
        public GameObject[] m_position;
        public UIScrollBar m_scrollBar;

    void Awake() {
		OnAwake();
    	m_maingame	= GameMain.GetGameMain();
    	Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
    }
    
    void Start() {
    	m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
    }
    
    void OnEnable() {
        animation.Stop();
        animation.Play("PopUp_DefaultIntro");
        m_scrollBar.scrollValue = 0;
        
       // The level maps to slot level minus 1, clamped to 0..19: level 1 goes to slot 0, and level
       // 25 or higher goes to slot 19. m_position therefore needs at least 20 entries.
       int pos = Mathf.Clamp(iLogin.Inst.UserLevel - 1, 0, 19);
       m_portraitObject.transform.parent = m_position[pos].transform;
       // After reparenting, resetting the local position and scale puts the portrait at the slot's
       // origin at unit scale.
       m_portraitObject.transform.localPosition = Vector3.zero;
       m_portraitObject.transform.localScale = Vector3.one;
        
        if (iLogin.Inst.ePlatformType == EPLATFORM_TYPE.ePlatformType_Guest) {
			iCharacterInfo info = iLogin.Inst.ArrChars[0];
			m_texPic.mainTexture = info.GetPortrait();
		} else if (iLogin.Inst.ePlatformType == EPLATFORM_TYPE.ePlatformType_FaceBook) {
			string purl = iLogin.Inst.profileURL;
			// The URL is used only if it is non-null, longer than four characters and contains
			// "http"; otherwise the first character's portrait is used.
			if ((purl != null) && (purl.Length > 4) && purl.Contains("http")) {
				m_texPic.mainTexture = Define.Instance.GetProfileImageFromLocal(purl, OnProfileLoadComplete);
			}
			else {
				iCharacterInfo info = iLogin.Inst.ArrChars[0];
				m_texPic.mainTexture = info.GetPortrait();
			}
		}
    }
    
	private void OnProfileLoadComplete(WWWImageManager.WWWObject wwwObject) {
		// A failed download keeps the current texture; a successful one is shown and saved locally
		// under FacebookManager's profile image URL.
		if (false == WWWImageManager.IsSuccessWWWObject(wwwObject))
			return;
		
		m_texPic.mainTexture = wwwObject.Texture;
		
		Define.Instance.saveProfileImageToLocal(FacebookManager.Instance.profileImageUrl, wwwObject.Texture);
	}
    
	private void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void Update() {
	}
}
