/*
 * Shows another player's character card with close, visit and invite buttons, and sends a
 * game-friend request once the invite is confirmed. The nickname, UID and character come from
 * static fields at entry. An invite opens an OK/Cancel box tagged 51, and confirming it sends the
 * request, whose reply is shown by ReqFriendCallBack.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelChatFriendInfo : UIPopupPanel {
	public static MuhanDefine.iCharacterInfo		_info;
	public static string							_strNickName;
	public static string							_strUID;
	public GameObject								m_btnClose;
	public GameObject								m_btnVisit;
	public GameObject								m_btnInvite;
	public UIPanelTeamCharacterListContent			m_panelCharInfo;
	private GameMain								m_maingame;
	public string									m_strNickName;
	public string									m_strUID;


	// Use this for initialization
	void Awake () {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_btnClose, OnClickClose );
		Define.Instance.AddClickEventListener(m_btnVisit, OnClickVisit );
		Define.Instance.AddClickEventListener(m_btnInvite, OnClickInvite );
	}

	void OnEnable () {
		
	}
	
	void Start () {

	}
	
	void Update () {

	}
	
	public override void EnterPanel(){
		// These values are copied into instance fields so the invite and its reply use what was
		// captured at entry.
		m_strNickName = _strNickName;
		m_strUID = _strUID;
		SetCharInfo(_info);
		m_popuppanelEntered = true;
	}
	
	public override void ExitPanel() {
		m_popuppanelEntered = false;
	}
	
	public void SetCharInfo(MuhanDefine.iCharacterInfo info)
	{
		// This also overwrites the static _info, so the next entry shows this character unless a
		// caller sets it again.
		_info = info;
		m_panelCharInfo.set_charinfo(_info);
	}
	
	void OnClickClose( GameObject GO) {
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		GO.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void OnClickVisit( GameObject GO)
    {
		
	}
	
	void OnClickInvite( GameObject GO)
    {
		// Accounts whose UID contains "Guest" get no sound and no request.
		if (iLogin.Inst.uid.Contains("Guest"))
		{
			return;
		}
		m_maingame.playAudioClip("UI_Button.ogg", false);
		string strMsg = Localization.instance.Get("RequestFriendSend", m_strNickName);
		m_maingame.OpenMessageBox(strMsg, UIPanelMessageBox.MsgType.MB_OKCancel, 51, this.gameObject);
	}

	public override void ReponseMessageBox (int clickType)
	{
		// Only OK (clickType 1) on the invite box tagged 51 sends the request; the success box
		// tagged 50 is not handled here.
		if (clickType == 1 && UIPanelMessageBox.m_attribute == 51)
		{
			m_maingame.StartNetworkLoading();
			WebClient.Instance.EventDelegate.OnRequestGameFriend = ReqFriendCallBack;
			CRequestGameFriendRequest req = new CRequestGameFriendRequest();
			// long.Parse throws on a UID that is not a whole number, before the request is sent.
			req.i64FriendPID = long.Parse(m_strUID);
			WebClient.Instance.Command.RequestGameFriend(req);
		}
	}

	
	/// <summary>
	/// Both overloads do the same work: they stop the loading indicator, then show either a success
	/// box tagged 50 naming the player or the error text for the code in an untagged box.
	/// </summary>
	public void ReqFriendCallBack(CRequestGameFriendNotify notify)
	{
		bool isSucces	= notify.Result;
		int  errorCode	= notify.ErrorCode;
		m_maingame.StopNetworkLoading();
		if (isSucces == true)
		{
			string strMsg = Localization.instance.Get("RequestFriendSuccess", m_strNickName);
			m_maingame.OpenMessageBox(strMsg, UIPanelMessageBox.MsgType.MB_OK, 50, this.gameObject);
		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}

	public void ReqFriendCallBack(bool isSuccess, int errorCode, string responseData)
	{
		m_maingame.StopNetworkLoading();
		if (isSuccess)
		{
			string strMsg = Localization.instance.Get("RequestFriendSuccess", m_strNickName);
			m_maingame.OpenMessageBox(strMsg, UIPanelMessageBox.MsgType.MB_OK, 50, this.gameObject);
		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}
}
