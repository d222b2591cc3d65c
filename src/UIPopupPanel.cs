/*
 * Base class for popup screens that toggles a network-loading panel, opens the shared message box
 * and registers its UI camera with GameMain. Message box answers come back through
 * ReponseMessageBox, which UIPanelMessageBox calls only on the UIPopupPanel found on the object
 * tagged "GameState", and only when no hook object is set. The remaining virtual hooks are empty
 * here, for subclasses to override.
 */
using UnityEngine;
using System.Collections.Generic;

using MuhanDefine;

using GarmeLia.Client;

// UIPanel을 상속받지 말것. 자꾸 깨지는건 알아내는데 시간이 걸려서 대충...
public abstract class UIPopupPanel : MonoBehaviourObject
{
	public enum PopupType : int {
		CLIENTVERSION_INCHANGE = 1,
		VERSION_UPDATE,
		DATELOADING,
	}

	public enum ClickType : int {
		/// <summary>
		/// These mirror UIPanelMessageBox.NO and YES, so the int passed to ReponseMessageBox can be
		/// compared with them.
		/// </summary>
		NONE = UIPanelMessageBox.NO,
		OK = UIPanelMessageBox.YES,
	}

	public bool isAutomaticallyOut = false;
	bool m_isPopupPanelAwake = false;
	public bool IsPopupPanelAwake {
		get { return m_isPopupPanelAwake; }
	}

	protected bool m_isEntered = false;
	protected bool m_popuppanelEntered = false;
	public bool IsPopupPanelEntered { get { return m_popuppanelEntered; } }
	public UIPanel m_panel_loading;
	public UIPanelMessageBox m_panel_msgbox;

	public void OnAwake() {
		if (!m_isPopupPanelAwake) {
			m_isPopupPanelAwake = true;
		}

		// Playback is left to the subclass instead of starting when the object is enabled.
		if (animation != null) {
			animation.playAutomatically = false;
		}
	}

	void OnUpdate() {
	}

	// network
	#region NETWORK_LOADING
	public void StartNetworkLoading() {
		if (m_panel_loading != null) {
			m_panel_loading.gameObject.SetActive(true);
		}
	}
	public void StopNetworkLoading() {
		if (m_panel_loading != null) {
			m_panel_loading.gameObject.SetActive(false);
		}
	}
	#endregion

	// message box
	#region MESSAGEBOX
	public void OpenMessageBox(string msg, UIPanelMessageBox.MsgType type, int attribute = UIPanelMessageBox.NO, GameObject hookObject = null) {
		// Messages of length 0 or 1 are ignored; msg must not be null.
		if (m_panel_msgbox != null && msg.Length > 1) {
			// Set before opening, because onClickButton sends "ReponseMessageBox" to this object
			// if it is not null. Otherwise the answer goes to the GameState panel.
			m_panel_msgbox.m_hookingObject = hookObject;
			UIPanelMessageBox.OpenMessageBox(
				m_panel_msgbox,
				msg,
				type, 
				attribute
			);
		}
	}

	public void OpenMessageBox(string msg) {
		if (m_panel_msgbox != null) {
			// Clears any hook left by an earlier call, so the answer goes to the GameState panel.
			m_panel_msgbox.m_hookingObject = null;
			UIPanelMessageBox.OpenMessageBox(m_panel_msgbox, msg, UIPanelMessageBox.MsgType.MB_OK);
		}
	}

	/// <summary>
	/// Uses the TimerConnectionOut attribute, so dismissing this box restarts the game from the
	/// title scene.
	/// </summary>
	public virtual void SetNetworkTimeOut() {
		StopNetworkLoading();
		OpenMessageBox(KeyTextReader.Instance.Get("NetworkTimeout"), UIPanelMessageBox.MsgType.MB_OK, (int)UIPanelMessageBox.iAttribute.TimerConnectionOut);
	}

	#endregion

	public static string GetErrorMsg(int errorCode){
		// The error code's enum name is the localization key. An undefined code has no name, so
		// its ToString gives its digits instead.
		return Localization.instance.Get(((SytaLin.eErrorCode)errorCode).ToString());
	}

	#region SETCAMERA_TO_GAMEMAIN
	/// <summary>
	/// Registers this panel's UI camera in the first empty slot of GameMain.m_cameras unless it is
	/// already there. If no slot is free, nothing is registered.
	/// </summary>
	protected void SetViewportCameraToGameMain() {
		UICamera cam = gameObject.GetComponentInChildren<UICamera>();
		if (cam != null) {
			for (int i = 0; i < GameMain.GetGameMain().m_cameras.Length; ++i) {
				if (GameMain.GetGameMain().m_cameras[i] == cam.camera) {
					return ;
				}
			}

			for (int i = 0; i < GameMain.GetGameMain().m_cameras.Length; ++i) {
				if (GameMain.GetGameMain().m_cameras[i] == null) {
					GameMain.GetGameMain().m_cameras[i] = cam.camera;
					break;
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Receives NO when Cancel is clicked and YES for either OK button.
	/// </summary>
	public virtual void ReponseMessageBox(int clickType) {

	}

	#region ScreenAnimation
	public virtual void EnterPanel() {

	}

	public virtual void ExitPanel() {

	}

	public virtual void DidEndedAppearAnim() {
	}

	public virtual void DidEndedExitAnim() {
	}

	public virtual void ReceivevSocketMessage(Dictionary<string, object> dict) {
		return;
	}
	
	public virtual void OnRequestTimeOutProtocol(RequestInfo requestInfo, int type) {
		return;
	}

	#region private
	protected virtual void OnIn(bool isFirstCall) {

	}
	#endregion
	#endregion
}
