/*
 * Shows a modal message with either a single centred OK button or OK and Cancel, and reports the
 * choice as YES or NO. OpenMessageBox activates the box, which runs OnEnable, before MessageBox
 * fills it. A click hides the box and forwards the result to m_hookingObject by SendMessage, or
 * otherwise to the UIPopupPanel on the GameState-tagged object. Static fields carry one-shot
 * settings: _OKButtonName and _MsgPivot apply to the next opening, and m_attribute is shared by
 * every instance.
 */
using System;
using UnityEngine;
using SytaLin;

public class UIPanelMessageBox : MonoBehaviour {
	public const int	NO = 0;
	public const int	YES = 1;

	public const int	UNDEFIND = -1;
	public const int	GAME_NONE = 0;
	public const int	GAME_LOGIN = 4000;
	public const int	CHANGE_TOKEN_SUCCESS = 4001;
	public const int	SWITCHSERVER = 4002;
	public const int	NEWBIESERVER = 4003;
	public const int	CHANGING_NICKNAME = 4004;

	public enum iAttribute : int {
		None = 0,

		CheckUserFailed = 1,
		LoginFailed = 2,
		CreateUserFailed = 3,
		InputNickName = 4,
		GameEndFailed = 5,
		StartGame = 6,
		BuyCSItem = 7,
		SelectAct = 8,
		AskCharacterSell = 9,
		VersionCheckFailed = 10,
		LowVersionClient = 11,
		ResourceVersionCheckFailed = 12,
		PurchaseCharFromHiringShopFailed = 13,
		PurchaseCharFromHiringShopFailedNotFoundCharID = 14,
		ChangCharPosition = 15,
		PurchaseSuperItemForStoryMode = 16,
		ReinforceChar = 17,
		CombineChar = 18,
		SellCharToShop = 19,
		WarningCanNotGetCharacter = 20,
		AttachEquipItem = 21,
		SellEquipItem = 22,
		RequestFriend = 23,

		TimerConnectionOut = 99999
	}

	public static	int				m_attribute;

	public SysFontText	m_strSysMsg;
	public UILabel		m_strMsg;
	public UILabel		m_strOKString;
	public GameObject	m_butCancel;
	public GameObject	m_butOK;
	public GameObject	m_butOKCenter;

	public GameObject 	m_hookingObject; // only in message box

	UIPopupPanel	m_maingame;

	public enum MsgType : int {
		MB_OKCancel = 0,
		MB_OK,
	}

	public static	string	_OKButtonName		= string.Empty;
	public static	UIWidget.Pivot	_MsgPivot = UIWidget.Pivot.Center;
	private	string	m_originOKName;

	void Awake() {
		GameObject gObj = GameObject.FindWithTag("GameState");
		m_maingame	= gObj != null ? gObj.GetComponent<UIPopupPanel>() : null;

		MuhanDefine.Define.Instance.AddClickEventListener(m_butCancel, onClickButton);
		MuhanDefine.Define.Instance.AddClickEventListener(m_butOK, onClickButton);
		MuhanDefine.Define.Instance.AddClickEventListener(m_butOKCenter, onClickButton);

		if (m_strOKString != null) {
			m_originOKName = m_strOKString.text;
		}
	}

	void OnEnable() {
		if (m_strOKString != null) {
			// The override is consumed here, so it has to be set before the box is activated, and
			// it stays pending if the box was already active.
			if (_OKButtonName.Length > 0) {
				m_strOKString.text = _OKButtonName;
				_OKButtonName = string.Empty;
			}
			else {
				m_strOKString.text = m_originOKName;
			}
		}
	}

	void Update() {
		// Escape or Q acts as the visible centred OK in single-button mode and as Cancel
		// otherwise.
		if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Q)) {
			if (m_butOKCenter.activeSelf == true) {
				onClickButton(m_butOKCenter);
			}
			else {
				onClickButton(m_butCancel);
			}
		}
	}

	public static void OpenMessageBox(UIPanelMessageBox panel, string msg, MsgType type, int attribute = NO) {
		panel.gameObject.SetActive(true);
		panel.MessageBox(msg, type, attribute);
	}

	public void MessageBox(string msg, MsgType type, int attribute = NO) {
		m_strMsg.text		= msg;
		m_strMsg.pivot		= _MsgPivot;
		bool isUseSysFont = true;
		// Only the first '[' and the first ']' are checked; when they sit exactly seven characters
		// apart, as in "[ff0000]text", the UILabel is used instead of the system font.
		if (msg.Contains("[") && msg.Contains("]") && msg.IndexOf("[")+7 == msg.IndexOf("]")) {
			isUseSysFont = false;
		}

		if (m_strSysMsg != null && isUseSysFont) {
			m_strSysMsg.Text = msg;
			m_strSysMsg.Pivot = SysFontText.PivotAlignment.Center;
			m_strMsg.gameObject.SetActive(false);
			m_strSysMsg.gameObject.SetActive(true);
		}
		else {
			if (m_strMsg != null) {
				m_strMsg.gameObject.SetActive(true);
			}
			if (m_strSysMsg != null) {
				m_strSysMsg.gameObject.SetActive(false);
			}
		}
		m_attribute = attribute;
		// Resetting the static pivot makes a custom pivot last for one message only.
		_MsgPivot = UIWidget.Pivot.Center;

		if (type == MsgType.MB_OK){
			m_butOKCenter.SetActive(true);
			m_butOK.SetActive(false);
			m_butCancel.SetActive(false);
		}
		else {
			m_butOKCenter.SetActive(false);
			m_butOK.SetActive(true);
			m_butCancel.SetActive(true);
		}
	}

	void onClickButton(GameObject go) {
		// Both OK buttons give YES; only Cancel gives NO.
		int		clickType = (go == m_butCancel) ? NO : YES;

		// A connection-timeout box resets the game and loads the Title scene instead of hiding
		// itself or sending a response.
		if(m_attribute == (int)iAttribute.TimerConnectionOut) {
			UIPanelOption.SetInitializeGame();
			MuhanDefine.Define.Instance.LoadSceneLevel("Title");
			return;
		}

		gameObject.SetActive(false);

		if(m_hookingObject != null) {
			// The hooking object needs a method named ReponseMessageBox that takes an int, and it
			// takes priority over the main game panel.
			m_hookingObject.SendMessage("ReponseMessageBox", clickType);
		}
		else if (m_maingame != null) {
			m_maingame.ReponseMessageBox(clickType);
		}
	}

}
