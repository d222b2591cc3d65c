/*
 * Popup for changing the player's nickname. Tapping the edit box opens the system keyboard, and
 * Update copies its text into the label each frame. OK checks that the name is 2 to 12 characters
 * long and contains no ASCII punctuation, then shows loading and sends the change request. On
 * success, the callback writes the new name into login state, the current server entry, the top
 * panel and any open profile panel, then closes the popup. The Escape key closes it as well.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelNick : UIPopupPanel
{
	public GameObject m_BtnClose;
	public GameObject m_BtnOK;
	public SysFontText m_strNickName;
	public GameObject m_BtnNickEditbox;
	
	private GameMain m_maingame;
	private TouchScreenKeyboard m_keyboard;
	
	// Use this for initialization
	void Awake ()
	{
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
	}
	
	void Start ()
	{
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
		Define.Instance.AddClickEventListener(m_BtnNickEditbox, onClickNickEditbox);

		m_strNickName.Text = string.Empty;
	}
	
	void OnEnable()
	{
	}
	
	private void update_nickname_check()
	{
		if (m_keyboard != null)
		{
			if (m_keyboard.text.Length <= 12)
			{
				m_strNickName.Text = m_keyboard.text;
			}
			else
			{
				// Input over 12 characters is replaced with the last accepted text, so extra
				// characters are dropped.
				m_keyboard.text = m_strNickName.Text;
			}
			
			if (m_keyboard.active == false)
			{
				// Releasing the closed keyboard lets onClickNickEditbox open a new one.
				m_keyboard = null;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameMain.isEscapeKey())
		{
			onClickClose(m_BtnClose);
		}
		
		update_nickname_check();
	}
	
	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	
	public override void DidEndedAppearAnim()
	{
	}
	
	public override void DidEndedExitAnim()
	{
	}
	
	private bool check_nickname(string nick)
	{
		char[] l_cr = nick.ToCharArray();
		
		for (int i = 0; i < l_cr.Length; i++)
		{
			// These four ranges cover every printable ASCII symbol and punctuation mark. Letters,
			// digits, space and non-ASCII characters such as Hangul pass.
			if (l_cr[i] >= '!' && l_cr[i] <= '/') return false;
			if (l_cr[i] >= ':' && l_cr[i] <= '@') return false;
			if (l_cr[i] >= '[' && l_cr[i] <= '`') return false;
			if (l_cr[i] >= '{' && l_cr[i] <= '~') return false;
		}
		
		return true;
	}
		
	//----------------------------------------------------------------
	private void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		// Closing works by messaging the button object. The Escape key and a successful change use
		// the same path.
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	//----------------------------------------------------------------
	private void onClickOK(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");

		if (m_strNickName.Text.Length < 2)
		{
			OpenMessageBox(KeyTextReader.Instance.Get("FailLengthUserNick"), UIPanelMessageBox.MsgType.MB_OK, 4);
		}
		else if (m_strNickName.Text.Length > 12)
		{
			OpenMessageBox(KeyTextReader.Instance.Get("MakeNickName_Error1"), UIPanelMessageBox.MsgType.MB_OK, 4);
		}
		else if (this.check_nickname(m_strNickName.Text) == false)
		{
			OpenMessageBox(KeyTextReader.Instance.Get("NotUserNick"), UIPanelMessageBox.MsgType.MB_OK, 4);
		}
		else
		{
			StartNetworkLoading();

			// The callback is assigned before the request is sent, so the response has a handler.
			WebClient.Instance.EventDelegate.OnChangeNickName = ChangeNickNameCallback;
			CChangeNickNameRequest l_request = new CChangeNickNameRequest();
			l_request.strNickName = m_strNickName.Text;
			WebClient.Instance.Command.ChangeNickName(l_request);
		}
	}

	//----------------------------------------------------------------
	private void onClickNickEditbox(GameObject go)
	{
		if (m_keyboard == null)
		{
			m_keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
		}
	}

	//----------------------------------------------------------------
	private void ChangeNickNameCallback(SytaLin.CChangeNickNameNotify notify)
	{
		StopNetworkLoading();
		bool l_result = notify.Result;
		int l_iErrorCode = notify.ErrorCode;

		if (l_result)
		{       
			// A negative remaining-diamond value leaves the stored diamond count unchanged.
			if (notify.i32RemainDiamond > -1)
				iLogin.Inst.Diamond = notify.i32RemainDiamond;
			iLogin.Inst.i16NickNameChangeCnt++;
			iLogin.Inst.nickname = notify.strNickName;
			
			// Also renames the entry for the server the player is currently on.
			iLogin.Inst.ArrPlayerServerInfo.Find(x => x.i32ShardID == iLogin.Inst.CurrentServerNo).strNickName = notify.strNickName;
			
			m_maingame.update_panelMainTopPanel();

			// Updates the profile panel's name only if one exists in the scene.
			UIPanelUserProfile l_objUserProfile = FindObjectOfType<UIPanelUserProfile>();
			if (l_objUserProfile != null)
			{
				l_objUserProfile.m_strNickName.Text = iLogin.Inst.nickname;
			}
			onClickClose(m_BtnClose);
		}
		else
		{
			OpenMessageBox(GetErrorMsg(l_iErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0);
		}
	}
}
