/*
 * Wraps the TwitterAndroid plugin in a singleton that persists across scene loads. Init registers
 * the app credentials once, and Login and Logout act only after Init. The two posting methods send
 * a status update, with or without a screenshot, when logged in; otherwise they just open the
 * login dialog.
 */
using UnityEngine;
using MiniJSON;

public class TwitterUIManager : MonoBehaviour {	
	
	//--------------------------------------------------
	private const string strConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
	private const string strConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
	
	/// <summary>
	/// Keeps Init from initializing the plugin more than once; Login and Logout do nothing while it
	/// is false.
	/// </summary>
	private bool m_isTwitterInit;
	//--------------------------------------------------
	
	public static TwitterUIManager Instance
	{
		get 
		{
			if(null == _instance)
			{
				_instance = FindObjectOfType(typeof(TwitterUIManager)) as TwitterUIManager;
				
				if(null == _instance)
				{
					GameObject obj = new GameObject("TwitterUIManager");
					
					_instance = obj.AddComponent<TwitterUIManager>();
				}
			}
			return _instance;
		}
	}

	private static TwitterUIManager _instance = null;
	
	void Awake()
	{
		gameObject.name = "TwitterUIManager";
		_instance = this;
		DontDestroyOnLoad(this);
		
		m_isTwitterInit = false;
		
	}
	
	void Start () {
	}
	
	public void Init() 
	{
		if (!m_isTwitterInit)
		{
			TwitterAndroid.init(strConsumerKey, strConsumerSecret);
			m_isTwitterInit = true;
		}
	}
	
	/**
	 * Are we already logged in to Twitter?
	 */
	public bool IsLogin () 
	{
		return TwitterAndroid.isLoggedIn();		
	}	
	
	// Login
	public void Login()
	{
		if(m_isTwitterInit)
			TwitterAndroid.showLoginDialog();
	}
	
	// Logout
	public void Logout () 
	{
		if(m_isTwitterInit)
			TwitterAndroid.logout();
	}
	
	// Feed
	public void SendFeed(string strMsg) 
	{
		// When not logged in, the message is not kept; the user only sees the login dialog and
		// SendFeed must be called again.
		if(TwitterAndroid.isLoggedIn())
		{
			TwitterAndroid.postStatusUpdate(strMsg);
		}
		else
		{
			Login();
		}
	}
	
	// Feed(Image)
	public void SendImageFeed(string strfileName, string strMsg)
	{
		if(TwitterAndroid.isLoggedIn())
		{
			// The screenshot is taken in a coroutine, so the post goes out at the end of the frame
			// rather than during this call.
			StartCoroutine(SendImageFeedAsync(strMsg));
		}
		else
		{
			Login();
		}
		
	}

	private System.Collections.IEnumerator SendImageFeedAsync(string strMsg)
	{
		// ReadPixels needs the frame to have finished rendering before it copies the screen.
		yield return new WaitForEndOfFrame();

		// Screenshot of the rendered frame at the end of the frame, encoded as PNG and attached to
		// the status update.
		int xResolution = Screen.width;
		int yResolution = Screen.height;
		Texture2D ScreenShotTex = new Texture2D(xResolution, yResolution, TextureFormat.RGB24, false);
		ScreenShotTex.ReadPixels(new Rect(0, 0, xResolution, yResolution), 0, 0);
		ScreenShotTex.Apply();
		
		byte[] imageByte = ScreenShotTex.EncodeToPNG(); 
		
		TwitterAndroid.postStatusUpdate (strMsg, imageByte);
	}
}
