/*
 * Chat popup that displays traffic from UIMainChatSystem. When its appear animation ends, it
 * becomes the socket's message receiver and stops background buffering. It then replays the
 * buffered history. On exit it hands receiving back to the top panel. Each message dictionary is
 * routed by protocolname into a channel notice, a chat line or a notify entry, each cloned from a
 * template into a grid capped at the chat system's maximum. A touch keyboard, polled every Update,
 * edits either the chat text or a channel number. Taps on names fill static fields of the info
 * panels before firing their open animation.
 */
using System.Collections.Generic;
using SytaLin;
using MuhanDefine;
using UnityEngine;
using System.Linq;

public class UIPanelChat : UIPopupPanel {

	public GameObject m_BtnClose;
	public UIGrid m_contentsGrid;
	
	public GameObject m_contents_message;
	public GameObject m_contents_objectGet;
	public GameObject m_contents_Me;
	public GameObject m_contents_Notice;
	public GameObject m_BtnInputText;
	public GameObject m_BtnChangeChatRoom;

	public UIPanel m_panelChar3DFore;
	
	public UILabel m_strInputText;
	public UILabel m_strChannel;
	
	public UISysFontLabel m_strInputSysFont;
	
	/// <summary>
	/// Used for zero-padded clone names, for example 7 gives "ChatBContents0007".
	/// </summary>
	int m_namecount = 0;

	/// <summary>
	/// Indexed by grade-1: grade 1 is "C", grade 4 is "S", grade 7 is "L".
	/// </summary>
	string[] m_arrGradeString = { "C", "B", "A", "S", "SS", "SSS", "L" };
	
	TouchScreenKeyboard m_keyboard = null;
	
	GameMain m_maingame;
	public string m_strChannelInput;
	
	/// <summary>
	/// Decides whether UpdateKeybardState feeds the keyboard text into the chat label or into the
	/// channel number.
	/// </summary>
	EKeyboardMode m_eMode = EKeyboardMode.eTypeChatting;

	void Awake() {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnInputText, onClickInputText);
		Define.Instance.AddClickEventListener(m_BtnChangeChatRoom, onClickChangeChatRoom);

		m_eMode = EKeyboardMode.eTypeChatting;
	}

	void Start () {
		Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Chatting"));
		Define.Instance.SendGoogleAnalyticsScreen("Chatting");
		// The 60-unit row height is also the amount TrimChatMsgGrid shifts the grid by.
		m_contentsGrid.cellHeight = 60f;
	}
	
	void initialize()
	{
		
	}

	void OnEnable() {
		
	}
	
	/// <summary>
	/// Reverses DidEndedAppearAnim: the history is emptied, the top panel becomes the receiver
	/// again, and buffering resumes.
	/// </summary>
	override public void ExitPanel()
	{
		UIMainChatSystem.Instance.ClearReceivedMsgDicList();
		UIMainChatSystem.Instance.SetSocketReceiveObject(m_maingame.m_panelTop.gameObject);
		UIMainChatSystem.Instance.m_bClearBackgroundMsg = false;
	}

	/// <summary>
	/// The receiver is switched and buffering stopped before RefreshChatGUI, so buffered messages
	/// are replayed once and new ones arrive live. The templates are hidden and moved directly
	/// under the panel, outside the grid.
	/// </summary>
	override public void DidEndedAppearAnim(){
		UIMainChatSystem.Instance.SetSocketReceiveObject(this.gameObject);
		UIMainChatSystem.Instance.m_bClearBackgroundMsg = true;

		m_contents_message.SetActive(false);
		m_contents_message.transform.parent = this.gameObject.transform;
		
		m_contents_Me.SetActive(false);
		m_contents_Me.transform.parent = this.gameObject.transform;
		
		m_contents_objectGet.SetActive(false);
		m_contents_objectGet.transform.parent = this.gameObject.transform;
		
		m_contents_Notice.SetActive(false);
		m_contents_Notice.transform.parent = this.gameObject.transform;
		
		m_eMode = EKeyboardMode.eTypeChatting;
		RefreshChatGUI();

		if(UIMainChatSystem.Instance.m_listErrorList.Count > 0)
			UIMainChatSystem.Instance.m_listErrorList.Clear();
	}
	
	void Update () {

		UpdateKeybardState();
	}
	
	void UpdateKeybardState() {
		
		// Text up to 33 characters is mirrored into the label. A longer text is reset to the last
		// accepted one. After a send, both texts are cleared so the next frame, with done still
		// true, sends nothing again.
		if(m_eMode == EKeyboardMode.eTypeChatting) {
			if(m_keyboard != null) {
				if(m_keyboard.text.Length <= 33)
					m_strInputSysFont.Text = m_keyboard.text;
				else
					m_keyboard.text = m_strInputSysFont.Text;
				
				if(m_keyboard.done) {
					if(m_strInputSysFont.Text.Length > 0) {
						UIMainChatSystem.Instance.SendChatMessage(m_strInputSysFont.Text);
						m_strInputSysFont.Text = string.Empty;
						m_keyboard.text = string.Empty;
					}
				} else {
					if(m_keyboard.active == false)
						m_keyboard = null;
				}
			}
		} else if(m_eMode == EKeyboardMode.eTypeChannel) {
			if(m_keyboard != null) {
				
				// Up to 3 digits are accepted, so "123" is taken and "1234" is reverted. A failed
				// parse becomes -1, which means a random channel. "0" and values above 100 are
				// dropped by SendPublicChannelRequest.
				if(m_keyboard.text.Length < 4)
					m_strChannelInput = m_keyboard.text;
				else
					m_keyboard.text = m_strChannelInput;
				
				if(m_keyboard.done) {
					if(m_strChannelInput.Length > 0 && !Define.Instance.isTestMode) {
						int desiredChannel = -1;

						if(!int.TryParse(m_strChannelInput, out desiredChannel))
							desiredChannel = -1;
						
						UIMainChatSystem.Instance.SendPublicChannelRequest(desiredChannel);
						m_strChannelInput = string.Empty;
						m_keyboard.text = string.Empty;
					}
				} else {
					if(m_keyboard.active == false)
						m_keyboard = null;
				}
			}
		}
	}

	/// <summary>
	/// The clone is appended as the grid's last child, so objs[0] is the earliest row.
	/// DestroyImmediate removes it at once, keeping the row count at 30. The result may be null if
	/// the template has no UIChatContents, which callers check.
	/// </summary>
	private UIChatContents create_contents(GameObject contents){
		GameObject obj = Object.Instantiate(contents) as GameObject;
		obj.SetActive(true);
		obj.transform.parent = m_contentsGrid.transform;
		obj.name = "ChatBContents"+m_namecount.ToString("D4");
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		m_contentsGrid.repositionNow = true;
		
		//max 30
		UIChatContents[] objs = m_contentsGrid.GetComponentsInChildren<UIChatContents>();
		
		if(objs.Length > UIMainChatSystem.Instance.GetMaxChatCount())
		{
			//delete the first
			GameObject.DestroyImmediate(objs[0].gameObject);
		}
		
		m_namecount++;
		return obj.GetComponent<UIChatContents>();
	}
	
	/// <summary>
	/// Beyond 13 rows, the scroll view is reset with relative position (1,1) and the grid is raised
	/// by one cellHeight (60).
	/// </summary>
	private void TrimChatMsgGrid()
	{
		UIChatContents[] objs = m_contentsGrid.GetComponentsInChildren<UIChatContents>();
		
		if(objs.Length > 13)
		{
			UIDraggablePanel draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(m_contentsGrid.gameObject);
			draggablePanel.relativePositionOnReset = Vector2.one;
			draggablePanel.ResetPosition();
			m_contentsGrid.transform.localPosition = new Vector3(m_contentsGrid.transform.localPosition.x, m_contentsGrid.transform.localPosition.y + m_contentsGrid.cellHeight ,m_contentsGrid.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// When no NGUI label is assigned, the system-font labels are used with decoration: "[nick]"
	/// and "- msg".
	/// </summary>
	public void add_chatmessage(string nick, string msg, int iCharID, string stringUserID)
	{
		UIChatContents contents = create_contents(m_contents_message);
		
		if(contents != null) {
			
			contents.m_strUserID = stringUserID;
			contents.m_iCharID = iCharID;

			if(contents.m_strUser != null)
				contents.m_strUser.text = nick; 
			else
				contents.m_strUserSysFont.Text = "["+ nick +"]"; 
			
			if(contents.m_strMessage != null)
				contents.m_strMessage.text = msg; 
			else
				contents.m_strMessageSysFont.Text = "- "+ msg; 
			
			contents.resizePosition2ndLine();
			TrimChatMsgGrid();
		}
	}
	
	/// <summary>
	/// Setting the user ID to the player's own makes onClickUserName return early for these lines.
	/// </summary>
	public void add_myChatMessage(string strMsg)
	{
		UIChatContents contents = create_contents(m_contents_Me);
		
		if(contents != null) {
			
			if(contents.m_strUser != null)
				contents.m_strUser.text = iLogin.Inst.nickname; 
			else
				contents.m_strUserSysFont.Text = "["+ iLogin.Inst.nickname +"]"; 
			
			if(contents.m_strMessage != null)
				contents.m_strMessage.text = strMsg; 
			else
				contents.m_strMessageSysFont.Text = "- "+strMsg;

			contents.resizePosition2ndLine();

			contents.m_strUserID = iLogin.Inst.uid;
			TrimChatMsgGrid();
		}
	}
	
	/// <summary>
	/// A notice has only one text, so it is written into the user label slot.
	/// </summary>
	public void add_channelJoinMsg(string strMsg){

		UIChatContents contents = create_contents(m_contents_Notice);
		if(contents != null) {
			if(contents.m_strUser != null)
				contents.m_strUser.text = strMsg; 
			else
				contents.m_strUserSysFont.Text = strMsg;

			contents.resizePosition2ndLine();
			TrimChatMsgGrid();
		}
	}

	/// <summary>
	/// Types 2–5, 11, 14, 15 and 17 are character entries, and 13 and 16 are gold entries. Any
	/// other type keeps only the object name and nick.
	/// </summary>
	public void add_chatobject(string strUserID, int iCharID, string nick, int type, string objName, int grade, eCharacterMaxedOutResult eResultType = eCharacterMaxedOutResult.eTypeNone)
	{
		UIChatContents contents = create_contents(m_contents_objectGet);
		
		if(contents != null)
		{
			contents.m_strUserID = strUserID;
			contents.m_iCharID = iCharID;
			
			contents.m_strObjectName.text = objName;

			if(contents.m_strUser != null)
				contents.m_strUser.text = nick;
			
			if((type >= 2 && type <=5 ) || type == 11 || type == 14 || type == 15 || type == 17)
			{
				contents.m_type = UIChatContents.ChatObjectType.CharacterGet;
				if(contents.m_spriteGrade != null)
				{
					// Example: grade 4 gives "IconGradeS", and "IconGradeSPlus" when awakened.
					// Type 3 uses "Notify3", and every other character type uses "Notify4".
					contents.m_spriteGrade.spriteName = "IconGrade" + m_arrGradeString[grade-1];
					if(eResultType == eCharacterMaxedOutResult.eTypeAwakened)
						contents.m_spriteGrade.spriteName = "IconGrade" + m_arrGradeString[grade-1] + "Plus";
					contents.m_spriteGrade.MakePixelPerfect();
					int iNotifyType = 4;
					if(type==3)
						iNotifyType = type;
					string notifyText = Localization.instance.Get("Notify"+iNotifyType,nick, objName);
					contents.m_BtnObjectName.collider.enabled = true;
					contents.m_strUserSysFont.Text = notifyText;
					contents.m_iGrade = grade;
					contents.m_eType = eResultType;
				}
			}
			else if(type == 13 || type == 16)
			{
				contents.m_type = UIChatContents.ChatObjectType.LattoGet;
				
				if(contents.m_spriteGrade != null)
				{
					contents.m_spriteGrade.spriteName = "RewardIconGoldSmall";
					contents.m_spriteGrade.MakePixelPerfect();
					
					// Everything up to and including the last '}' of the localized text is
					// dropped, so "x{0}y" becomes "y". A text without '}' is kept whole.
					string objectiveString = Localization.instance.Get("Notify"+type);
					int iBracketsEndPosition = objectiveString.LastIndexOf("}");
					objectiveString = objectiveString.Substring(iBracketsEndPosition == -1 ? 0 : iBracketsEndPosition + 1);
					contents.m_strMessage.text = objectiveString;
					contents.m_BtnObjectName.collider.enabled = true;
					contents.m_strUserSysFont.Text += objectiveString;
				}
			}
			contents.resizePosition2ndLine();
			TrimChatMsgGrid();
		}

		
	}
	
	/// <summary>
	/// Entry point used by UIMainChatSystem through SendMessage while this panel is the receiver.
	/// </summary>
	override public void ReceivevSocketMessage(Dictionary<string, object> dict) {
		
		ProcessMessageByChatType(dict);
	}
	
	void onClickClose(GameObject go) {
		m_maingame.playAudioClip("UI_Cancel.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickInputText(GameObject go) {
		
		if(Define.Instance.isTestMode)
			return;
		
		m_keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);		
		m_eMode = EKeyboardMode.eTypeChatting;
	}
	
	void onClickChangeChatRoom(GameObject go){
		
		if(Define.Instance.isTestMode)
			return;
		
		// The number pad is opened for channel input, and the mode switch redirects
		// UpdateKeybardState.
		m_keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.NumberPad);

		m_eMode = EKeyboardMode.eTypeChannel;
	}
	
	public void onClickUserName(UIChatContents contents){

		// IDs containing "Guest" and the player's own lines do nothing. If character creation
		// fails, the trigger still fires without refreshed static fields.
		if(Define.Instance.isTestMode || contents.m_strUserID.Contains("Guest"))
			return;
		
		iCharacterInfo iforCreateChar;
		if(StaticData.Instance.CreateCharacter(contents.m_iCharID, out iforCreateChar))
		{
			if(contents.m_strUserID == iLogin.Inst.uid)
				return;
			
			UIPanelChatFriendInfo._info = iforCreateChar;
			// The system-font label holds "[nick]", so the brackets are trimmed back off.
			UIPanelChatFriendInfo._strNickName = contents.m_strUser != null ? contents.m_strUser.text : contents.m_strUserSysFont.Text.TrimStart('[').TrimEnd(']');
			UIPanelChatFriendInfo._strUID = contents.m_strUserID;
			
		}
		contents.m_BtnUser.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Only character entries react. The template character is raised by the recorded maxed-out
	/// type, for example eTypeMaxPower sets ReinforceLvl to 5, and the announced grade then
	/// overrides its grade.
	/// </summary>
	public void onClickObjectName(UIChatContents contents){

		if(Define.Instance.isTestMode)
			return;
		
		if(contents.m_type == UIChatContents.ChatObjectType.CharacterGet) {
			
			iCharacterInfo iforCreateChar;
			int iCharID = contents.m_iCharID;
			StaticData.iMuhan_BT_Char staticChar;
			if(StaticData.Instance.GetMuhan_BT_Char(iCharID, out staticChar))
			{
				StaticData.Instance.CreateCharacter(iCharID, out iforCreateChar);

				switch(contents.m_eType)
				{
					case eCharacterMaxedOutResult.eTypeMaxLevel:
					{
						byte level = CGameConfig.GetMaxCharLvl((byte)staticChar.BaseGrade);
						iforCreateChar.Lev = level;
						break;
					}
					case eCharacterMaxedOutResult.eTypeMaxPower:
					{
						iforCreateChar.ReinforceLvl = 5;
						break;
					}
					case eCharacterMaxedOutResult.eTypeAwakened:
					{
						iforCreateChar.bIsAwakening = true;
						break;
					}
					default:
						break;
				}

				iforCreateChar.Grade = contents.m_iGrade;
				UIPanelChatCharacterInfo._cinfo = iforCreateChar;
				UIPanelChatCharacterInfo._isBigGradeIcon = true;
			}		
			
			contents.m_BtnObjectName.SendMessage("onAnimActivityTriggerEvent");
			return;
		}

	}
	
	/// <summary>
	/// Buffered messages are replayed oldest first and then cleared. The channel label shows
	/// "Connecting..." while no channel is set.
	/// </summary>
	void RefreshChatGUI()
	{
		if(Define.Instance.isTestMode)
			return;
		
		int iBgMessageCount = UIMainChatSystem.Instance.GetBackgroundReceivedMsgCount();

		for(int i=0;i<iBgMessageCount;i++)
		{
			Dictionary<string, object> dict = UIMainChatSystem.Instance.GetReceivedMsgDicByIndex(i);
			if(dict != null) {
				ProcessMessageByChatType(dict);
			}
		}
		
		UIMainChatSystem.Instance.ClearReceivedMsgDicList();

		if(!Define.Instance.isTestMode) {
			m_strChannel.text = string.Format("Channel : "+UIMainChatSystem.Instance.GetCurrentChannel());
	
			if(UIMainChatSystem.Instance.GetCurrentChannel() < 0)
				m_strChannel.text = "Connecting...";
		}
	}

	/// <summary>
	/// Unknown protocol names are ignored.
	/// </summary>
	void ProcessMessageByChatType(Dictionary<string, object> dic)
	{
		string pName = System.Convert.ToString(dic["protocolname"]);
		if(pName == "public_channel_join_ack")
			ProcessChatChannelJoin(dic);
		else if(pName == "public_channel_message")
			ProcessChatChattingMesage(dic);
		else if(pName == "notify")
			ProcessChatNotify(dic);
	}
	
	/// <summary>
	/// The notice uses the channel from the server's reply, while the label shows the chat system's
	/// channel, set when the request was sent.
	/// </summary>
	void ProcessChatChannelJoin(Dictionary<string, object> dict)
	{
		int channel = System.Convert.ToInt32(dict["channel"]);
		string strMsg = Localization.instance.Get( "Notify101", channel );
		add_channelJoinMsg(strMsg);

		if(!Define.Instance.isTestMode) {
			m_strChannel.text = string.Format("Channel : "+UIMainChatSystem.Instance.GetCurrentChannel());
		}
	}
	
	void ProcessChatChattingMesage(Dictionary<string, object> dict)
	{
		string nick = System.Convert.ToString(dict["nickname"]);
		string msg = System.Convert.ToString(dict["message"]);
		int iCharID = System.Convert.ToInt32(dict["charid"]);
		string uid = System.Convert.ToString(dict["UID"]);
		
		if(uid == iLogin.Inst.uid)
			add_myChatMessage(msg);
		else
			add_chatmessage(nick, msg, iCharID, uid);
	}
	
	/// <summary>
	/// IDs below 6, plus 11, 14, 15 and 17, are character announcements, except ID 1, which is a
	/// plain text notice. IDs 13 and 16 are gold announcements.
	/// </summary>
	void ProcessChatNotify(Dictionary<string, object> dict)
	{
		int notidyId = System.Convert.ToInt32(dict["notifyid"]);
		Dictionary<string, object> notifyBodyDict = (Dictionary<string, object>)dict["notifybody"];
		if(notidyId < 6 || notidyId == 11 || notidyId == 14|| notidyId == 15|| notidyId == 17)
		{
			if(notidyId == 1)
			{
				string strMessage = System.Convert.ToString(notifyBodyDict["message"]);
				add_channelJoinMsg(strMessage);
			}
			else
			{
				string pid = System.Convert.ToString(notifyBodyDict["PID"]);
				string nickname = System.Convert.ToString(notifyBodyDict["nickname"]);
				int iCharID = System.Convert.ToInt32(notifyBodyDict["charid"]);
				int iGrade = System.Convert.ToInt32(notifyBodyDict["Grade"]);
				StaticData.iMuhan_BT_Char staticChar;
				if(StaticData.Instance.GetMuhanCharacters.TryGetValue(iCharID, out staticChar))
				{
					string msg = string.Empty;
					eCharacterMaxedOutResult eMsgType = eCharacterMaxedOutResult.eTypeNone;
					// The first key found picks the prefix text and the maxed-out type. With none
					// of them, the entry is just " " followed by the character name.
					if(notifyBodyDict.ContainsKey("charlvl"))
					{
						msg = Localization.instance.Get("ChatNotify_MaxLevel");
						eMsgType = eCharacterMaxedOutResult.eTypeMaxLevel;
					}
					else if (notifyBodyDict.ContainsKey("reinforcelvl"))
					{
						msg = Localization.instance.Get("ChatNotify_MaxPower");
						eMsgType = eCharacterMaxedOutResult.eTypeMaxPower;
					}
					else if (notifyBodyDict.ContainsKey("IsAwakening"))
					{
						msg = Localization.instance.Get("ChatNotify_Awakened");
						eMsgType = eCharacterMaxedOutResult.eTypeAwakened;
					}

					msg += " ";
					add_chatobject(pid, iCharID, nickname, notidyId, msg + staticChar.CharName, iGrade,eMsgType);
				}
			}
		}
		else if ( notidyId == 13 || notidyId == 16 )
		{
			string pid = System.Convert.ToString(notifyBodyDict["PID"]);
			string nickname = System.Convert.ToString(notifyBodyDict["nickname"]);
			// The gold amount is passed in the character-ID slot. "#,###" gives "1,234,567" for
			// 1234567 and an empty string for 0.
			int iGoldValue = System.Convert.ToInt32(notifyBodyDict["gold"]);
			string msg = iGoldValue.ToString("#,###");	

			add_chatobject(pid, iGoldValue, nickname, notidyId, msg, 0, eCharacterMaxedOutResult.eTypeNone);
		}
	}

	/// <summary>
	/// Builds a sample character entry of type 5 for the player's first character, using its base
	/// grade.
	/// </summary>
	void TestChatObject()
	{
		string uid = iLogin.Inst.uid;
		string nick = iLogin.Inst.nickname;
		int characterID = iLogin.Inst.ArrChars[0].CharID;
		StaticData.iMuhan_BT_Char iMuhanChar;
		if(StaticData.Instance.GetMuhanCharacters.TryGetValue(characterID, out iMuhanChar))
			add_chatobject(uid, characterID, nick, 5, "[Max Powered] " + iMuhanChar.CharName, iMuhanChar.BaseGrade );
	}

}
