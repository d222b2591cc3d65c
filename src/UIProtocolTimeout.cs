/*
 * Offers a retry-or-return-to-title message box for a pending request. Setting the static
 * _RequestType above 0 together with a non-null _RequestInfo opens the box on the next Update.
 * Confirming restarts the scene's loading indicator and resends through WebClient for type 1 or
 * WebCommunityClient otherwise, and any other button loads the Title scene.
 */
using UnityEngine;

using GarmeLia.Client;
using MuhanDefine;
using SytaLin;

public class UIProtocolTimeout : MonoBehaviour
{
	/// <summary>
	/// A value above 0, with _RequestInfo set, triggers the box; 1 picks WebClient for the retry
	/// and any other value picks WebCommunityClient.
	/// </summary>
	public static int _RequestType = 0;
	public static RequestInfo _RequestInfo = null;
	
	private static UIProtocolTimeout m_instance = null;
	
	public static UIProtocolTimeout Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(UIProtocolTimeout)) as UIProtocolTimeout;
				if(m_instance == null)
				{
					GameObject igo = new GameObject("UIProtocolTimeout");
					m_instance = igo.AddComponent<UIProtocolTimeout>();
				}
			}
			return m_instance;
		}
	}
	
	/// <summary>
	/// Copy of _RequestType kept for the reply, because the static is cleared as soon as the box
	/// opens.
	/// </summary>
	private int m_sttype = 0;
	// Use this for initialization
	void Start ()
	{
	}

	public void Initialize()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if( _RequestType > 0 && _RequestInfo != null)
		{
			m_sttype = _RequestType;
			// Cleared so that the box opens only once per signal; _RequestInfo stays set for the
			// retry.
			_RequestType = 0;
			
			ShowProtoRetryMessageBox();
		}
	}
	
	private void ReponseMessageBox(int clickType)
	{
		// Attribute 100 marks the box opened by ShowProtoRetryMessageBox; a reply to any other box
		// clears all the pending state.
		if( UIPanelMessageBox.m_attribute ==  100)
		{
			if(clickType == 1)
			{
				// 연결 돌려주기
				if( Define._currentScene == "Main" )
				{
					GameMain gameMain = GameMain.GetGameMain();
					gameMain.StartNetworkLoading();
				}
				else if( Define._currentScene == "Ingame" )
				{
					GameRuns gameRuns = GameRuns.GetGameRuns();
					gameRuns.StartNetworkLoading();
				}
				else if( Define._currentScene == "Title" )
				{
				    GameTitle gameTitle = GameTitle.GetGameTitle();
				    gameTitle.StartNetworkLoading();				
				}
				
				if(m_sttype == 1)
				{
					WebClient.Instance.RetryRequest(_RequestInfo);
				}
				else
				{
					WebCommunityClient.Instance.RetryRequest(_RequestInfo);
				}
			}
			else
			{
				// 종료 
				Application.LoadLevel("Title");
			}
		}
		else
		{
			// 종료 
			_RequestInfo = null;
			_RequestType = 0;
			m_sttype = 0;
		}
	}
	
	private void ShowProtoRetryMessageBox()
	{
		string msg = KeyTextReader.Instance.Get("RetryNetwork");
		// The box is handed this gameObject and attribute 100, which ReponseMessageBox checks for;
		// a scene other than Main, Ingame or Title shows nothing.
		if( Define._currentScene == "Main" )
		{
			GameMain gameMain = GameMain.GetGameMain();
			gameMain.StopNetworkLoading();
			gameMain.OpenMessageBox(msg, UIPanelMessageBox.MsgType.MB_OKCancel, 100, gameObject);
		}
		else if( Define._currentScene == "Ingame" )
		{
			GameRuns gameRuns = GameRuns.GetGameRuns();
			gameRuns.StopNetworkLoading();	
			gameRuns.OpenMessageBox(msg, UIPanelMessageBox.MsgType.MB_OKCancel, 100, gameObject);
		}
		else if( Define._currentScene == "Title" )
		{
			GameTitle gameTitle = GameTitle.GetGameTitle();
			gameTitle.StopNetworkLoading();			
			gameTitle.OpenMessageBox(msg, UIPanelMessageBox.MsgType.MB_OKCancel, 100, gameObject);
		}
	}
}
