/*
 * Keeps one persistent WebSocket chat connection for the whole game, created on first use of
 * Instance and opened by initialize or ResetChatSocketByServerSelect. The socket callbacks only
 * parse incoming JSON into the queue or set reconnect state. LateUpdate takes one queued message
 * per frame: it answers connection_ack with a random-channel join and forwards other messages to
 * the in-game message panel or to the registered receiver object. Messages are also kept in a
 * capped history list for a chat panel to replay. After a close or error, a one-second countdown
 * in LateUpdate re-runs initialize, while a close caused by an app pause reconnects at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP.WebSocket;
using System;

public class UIMainChatSystem : MonoBehaviour { 	
	/// <summary>
	/// Cap on the history list: when a 31st entry arrives the oldest is removed, so at most 30 are
	/// kept. UIPanelChat reads the same cap through GetMaxChatCount.
	/// </summary>
	const int m_iMaxChatCount = 30;
	/// <summary>
	/// -1 means no channel is joined; SocketOpened uses it to choose between rejoining this channel
	/// and a random one, and the panel then shows "Connecting...".
	/// </summary>
	int m_iCurrentChannel = -1;
	const int MaxChannel = 100;
	bool m_bError = false;
	/// <summary>
	/// Filled by SocketMessage and drained one entry per LateUpdate call.
	/// </summary>
	Queue<Dictionary<string, object>> m_msgQueue = new Queue<Dictionary<string, object>>();

	WebSocket m_client = null;
	ArrayList m_arrReceivedMsgList = new ArrayList();
	/// <summary>
	/// Receives each non-ack message through SendMessage("ReceivevSocketMessage") whenever the
	/// scene is not "Ingame" and the object is active.
	/// </summary>
	GameObject m_senderObject  = null;
	static private UIMainChatSystem m_instance;
	
	//System baground,foreground state.
	public bool m_bClearBackgroundMsg = false;

	public bool m_bCreateClient = false;
	
	public List<string> m_listErrorList = new List<string>();
	
	bool m_bPaused = false;
	/// <summary>
	/// Set once a client has been built; LateUpdate's retry branch runs only while this is true and
	/// m_client is null.
	/// </summary>
	bool m_bFirstCreateClient = false;
	/// <summary>
	/// Seconds left before LateUpdate calls initialize again; a value above zero also makes
	/// SocketError return early, so only one retry is pending at a time.
	/// </summary>
	float m_ConnectionRetryTimer = 0f;
	
	static public UIMainChatSystem Instance{
		get{
			if(m_instance==null){
				m_instance = (UIMainChatSystem)FindObjectOfType(typeof(UIMainChatSystem));
				if(m_instance == null) {
					GameObject sysObject = new GameObject("UIMainChatSystem");					
					DontDestroyOnLoad(sysObject);
					m_instance = sysObject.AddComponent<UIMainChatSystem>();
				}
			}
			return m_instance;
		}
	}

	void OnApplicationFocus(bool focusStatus) {
		if(MuhanDefine.Define.Instance.isTestMode)
			return;
	}

	/// <summary>
	/// Only a pause is handled. Closing here and setting m_bPaused makes SocketConnectionClosed
	/// reconnect immediately instead of waiting for the timer.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
			m_bPaused = true;
			if(m_client != null)
				m_client.Close();
		}
	}

	void Awake(){

		DontDestroyOnLoad(this.gameObject);
		m_listErrorList.Clear();
	}	

	void OnDestroy(){
		
		if(MuhanDefine.Define.Instance.isTestMode)
			return;
		
		m_bCreateClient = false;
		m_bFirstCreateClient = false;
		m_bPaused = false;
		
		if(m_client != null)
		{
			m_client.Close();
			m_client = null;
		}
	}
	
	public void RemoveInstance(){
		DestroyImmediate(this.gameObject);
	}
	
	public void initialize(){

		// On the review server no socket is ever built, so every send and drain guard below stays
		// false.
		if (MuhanDefine.Define.isReviewServer)
			return;

		// An existing but closed client is reopened rather than replaced. In test mode without a
		// client, nothing happens.
		if(m_client != null || MuhanDefine.Define.Instance.isTestMode) {
			if(m_client != null && !m_client.IsOpen)
			{
				m_client.Open();
				m_bError = false;
			}
			return;
		}

		try {

		 	BestHTTP.HTTPManager.IsCachingDisabled = true;
			BestHTTP.HTTPManager.EnablePrivateBrowsing = true;
			m_client = new BestHTTP.WebSocket.WebSocket(new Uri(MuhanDefine.Define.ChattingServerURL));

			m_client.OnOpen += SocketOpened;
			m_client.OnMessage += SocketMessage;
			m_client.OnClosed += SocketConnectionClosed;
			m_client.OnError += SocketError;
	
			// These flags are set before Open so that SocketOpened's join request passes the
			// m_bCreateClient guard in SendPublicChannelRequest.
			m_bCreateClient = true;
			m_bFirstCreateClient = true;
			
			m_client.Open();
			
			m_listErrorList.Add("SocketOpen req");
			m_bError = false;
			
		} catch (Exception ex) {
			
			m_listErrorList.Add("Socket Ex : " + ex);
			m_bCreateClient = false;
			m_client = null;
		}
	}

	void LateUpdate(){
		if(m_bError)
		{

		}
		
		// Example: after a close, the timer is 1 and at 60 fps it reaches zero after about 60
		// frames, then initialize builds a new socket. The return keeps the queue untouched while
		// disconnected.
		if(m_bFirstCreateClient && m_client == null)
		{
			if(m_ConnectionRetryTimer > 0f)
			{
				m_ConnectionRetryTimer -= Time.deltaTime;
				if(m_ConnectionRetryTimer <= 0f)
				{
					m_ConnectionRetryTimer = 0f;
					initialize();
				}
			}
			return;
		}

		if(m_bCreateClient == false || m_client == null)
			return;

		if(m_msgQueue.Count > 0)
		{
			Dictionary<string, object> dic = m_msgQueue.Dequeue ();
			string pName = Convert.ToString(dic["protocolname"]);
			
			// The server's ack triggers a join request with -1, which picks a random channel.
			if(pName == "connection_ack") {
				SendPublicChannelRequest(-1);

			}
			else {
			
				if(MuhanDefine.Define._currentScene == "Ingame")
					InGameSystem.Instance.m_InGameUI.m_PanelIngameMSG.GetComponent<InGamePanelMSG>().ReceivevSocketMessage(dic);
				else if(m_senderObject != null && m_senderObject.activeSelf)
					m_senderObject.SendMessage("ReceivevSocketMessage", dic);
			}
			
			// While the chat panel is open it receives messages directly, so they are not added to
			// the history.
			if(!m_bClearBackgroundMsg)
				m_arrReceivedMsgList.Add(dic);
			
			if(m_arrReceivedMsgList.Count > m_iMaxChatCount)
				m_arrReceivedMsgList.RemoveAt(0);
		}

	}

	/// <summary>
	/// Channel 0 and anything above 100 are ignored, and negative values pick a random channel 1 to
	/// 99, because the integer Random.Range excludes its maximum. m_iCurrentChannel changes as soon
	/// as the request is sent, before any server reply.
	/// </summary>
	public void SendPublicChannelRequest(int iChannelID){

		if(m_bCreateClient == false || m_client == null)
			return;
		
		if (iChannelID > MaxChannel || iChannelID == 0)
			return;

		if (iChannelID < 0) {

			m_iCurrentChannel = UnityEngine.Random.Range(1, MaxChannel);
			
		} else {
			m_iCurrentChannel = iChannelID;
		}
		
		Dictionary<string,object> dict = new Dictionary<string,object>();
		dict.Add("protocolname", "public_channel_join");
		dict.Add("nickname", MuhanDefine.iLogin.Inst.name);
		dict.Add("UID", MuhanDefine.iLogin.Inst.uid);
		dict.Add("channel", m_iCurrentChannel);
		m_client.Send(MiniJSON.Json.Serialize(dict));
	}
	
	public void SetSocketReceiveObject(GameObject obj){
		
		if(MuhanDefine.Define.Instance.isTestMode)
			return;
		
		m_senderObject = obj;
	}

	void SocketOpened(WebSocket ws){
		
		m_listErrorList.Add("SocketOpened");
		m_ConnectionRetryTimer = 0f;
		
		if(m_iCurrentChannel >=0)
			SendPublicChannelRequest(m_iCurrentChannel);
		else
			SendPublicChannelRequest(-1);
	}
	
	/// <summary>
	/// A paused close rebuilds the socket at once, because initialize sees m_client as null. Any
	/// other close arms the one-second retry.
	/// </summary>
	void SocketConnectionClosed(WebSocket ws, UInt16 code, string message){

		// A close from a socket that has already been replaced is ignored.
		if(m_client != null && ws != m_client)
			return;

		m_iCurrentChannel = -1;
		m_listErrorList.Add("SocketClosed");
		m_listErrorList.Add(message);
		
		m_client = null;
		if(m_bPaused)
		{
			initialize();
			m_bPaused = false;
		}
		else
			m_ConnectionRetryTimer = 1f;
	}
	
	void SocketMessage(WebSocket ws, string message){

		if(message != null && message.Length > 1) {
			Dictionary<string, object> dict = MiniJSON.Json.Deserialize(message) as Dictionary<string, object>;
			m_msgQueue.Enqueue(dict);
		}
	}
	
	/// <summary>
	/// If the socket is still open, Close is called and the return leaves the retry to
	/// SocketConnectionClosed. Otherwise the client is dropped and the timer is armed here.
	/// </summary>
	void SocketError(WebSocket ws, Exception ex) {
		
		m_listErrorList.Add("SocketError");
		if(ex != null)
		{
			m_listErrorList.Add(ex.ToString());
		}
		if(m_ConnectionRetryTimer > 0f)
			return;
		
		m_bError = true;
		m_iCurrentChannel = -1;
		if(m_client != null) {
			if(m_client.IsOpen)
			{
				m_client.Close();
				return;
			}
			else
				m_client = null;
		} 
		
		m_ConnectionRetryTimer = 1f;
	}
	
	public void SendChatMessage(string strMessage){
		
		if(m_bCreateClient == false || m_client == null)
			return;
		
		// The filtered text is sent twice, under both "message" and "args". "charid" is the
		// character in login slot 0, sent as a string.
		strMessage = SlangFilter.instance.ProcessSlangWord(strMessage);

		Dictionary<string,object> dict = new Dictionary<string,object>();
		dict.Add( "protocolname", "public_channel_chatting" );
		dict.Add( "message", strMessage );
		dict.Add( "nickname", MuhanDefine.iLogin.Inst.nickname );
		dict.Add( "UID", MuhanDefine.iLogin.Inst.uid);
		dict.Add( "args", strMessage );

	    int iMainCharID = MuhanDefine.iLogin.Inst.get_character_slot(0).CharID ;
		dict.Add("charid", System.Convert.ToString(iMainCharID));

		dict.Add("channel", m_iCurrentChannel);
		m_client.Send(MiniJSON.Json.Serialize(dict));
	}
	
	/// <summary>
	/// Returns null if no client was ever created or if the index is outside 0 to Count-1.
	/// </summary>
	public Dictionary<string, object> GetReceivedMsgDicByIndex(int iIndex){
		
		if(m_bCreateClient == false)
			return null;
		
		if(iIndex < m_arrReceivedMsgList.Count && iIndex >= 0 && m_arrReceivedMsgList.Count > 0) {
			return m_arrReceivedMsgList[iIndex] as Dictionary<string, object>;
		}
		
		return null;
	}
	
	public void ClearReceivedMsgDicList()
	{
		m_arrReceivedMsgList.Clear();
	}
	
	public int GetBackgroundReceivedMsgCount(){
		return m_arrReceivedMsgList.Count;
	}
	
	public int GetMaxChatCount()
	{
		return m_iMaxChatCount;	
	}
	
	public int GetCurrentChannel()
	{
		return m_iCurrentChannel;	
	}

	/// <summary>
	/// Unlike initialize, this skips the review-server and test-mode checks and always builds a
	/// fresh socket. The old socket's later close event is ignored by the ws != m_client check.
	/// </summary>
	public void ResetChatSocketByServerSelect(){

		if(m_client != null) {
			m_client.Close();
			m_client = null;
		}

		BestHTTP.HTTPManager.IsCachingDisabled = true;
		BestHTTP.HTTPManager.EnablePrivateBrowsing = true;

		m_client = new BestHTTP.WebSocket.WebSocket(new Uri(MuhanDefine.Define.ChattingServerURL));
		m_client.OnOpen += SocketOpened;
		m_client.OnMessage += SocketMessage;
		m_client.OnClosed += SocketConnectionClosed;
		m_client.OnError += SocketError;
		
		m_bCreateClient = true;
		m_bFirstCreateClient = true;
		
		m_client.Open();
		m_bError = false;
	}

	
}
