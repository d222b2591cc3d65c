/*
 * Shows an Android web view through a Java plugin, with an IMGUI bar holding a one-day-hide
 * checkbox and an exit button. StartActivity creates the plugin, records the url, force flag and
 * daily type, and loads the page; Start then removes the object unless CanWebView allows it.
 * CanWebView and Stop share a PlayerPrefs entry keyed by the url itself, holding a DateTime in
 * binary form.
 */
using UnityEngine;
using System;
using LitJson;

public class WebViewObject : MonoBehaviour
{
	public bool visibility = false;
	public Texture2D	texTopbar;
	public Texture2D	texCheck;
	public Texture2D	texUnCheck;
	public Texture2D	texExit;

	private Action<string> callback;
	private string m_url;
	private bool m_isForce;
	private int m_dailyType;
	private bool m_isOneDayIgnore = false;
	
	public AudioClip		sndClick;

	private Action CallbackExit;
	//GUIStyles
	public GUIStyle exitGuiStyle = new GUIStyle();
	public GUIStyle checkGuiStyle = new GUIStyle();
	public GUIStyle unCheckGuiStyle = new GUIStyle();
	public int topBarHeight = 72;
	public int webViewTopTerm = 64;
	public int exitBtnHeight = 50;
	public int exitBtnTerm = 7;
	public float exitBtnScale = 1.0f;
	public int checkBtnHeight = 50;
	public int checkBtnTerm = 7;
	public float checkBtnScale = 1.0f;
	
	/// <summary>
	/// StartActivity must set the url or the force flag before Start runs; otherwise m_url is
	/// empty, CanWebView returns false and the object is destroyed.
	/// </summary>
	void Start()
	{
		if (CanWebView() == false)
		{
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
	}

	private AndroidJavaObject webView;

	public void Init(Action<string> cb = null)
	{
		callback = cb;
		offset = new Vector2(0f, 0f);
		webView = new AndroidJavaObject("com.pnixgames.webviewplugin");
		webView.Call("Init", this.name);
	}

	void OnDestroy()
	{
		// Without Init there is no plugin, so the exit callback and the hiding of the progress
		// dialog are skipped as well.
		if (webView == null)
		{
			return;
		}
		webView.Call("Destroy");
		
		if(CallbackExit != null)
			CallbackExit();
		
		
		NativeBinding.ShowProgressDialog(false);
	}

	Vector2 offset;
	
	public void SetMargins(int left, int top, int right, int bottom)
	{
		if (webView == null)
		{
			return;
		}
		offset = new Vector2(left, top);
		webView.Call("SetMargins", left, top, right, bottom);
	}

	public void SetVisibility(bool v)
	{
		if (webView == null)
		{
			return;
		}
		visibility = v;
		webView.Call("SetVisibility", v);
	}

	public void LoadURL(string url)
	{
		if (webView != null)
		{
			webView.Call("LoadURL", url);		
		}
	}
	

	
	public void EvaluateJS(string js)
	{
		if (webView == null)
		{
			return;
		}
		// Runs script by loading a javascript: URL; for example, js "f()" loads "javascript:f()".
		webView.Call("LoadURL", "javascript:" + js);
	}	

	public void CallFromJS(string message)
	{
		if (callback != null)
			callback(message);
	}

	public void ClearView()
	{
		if (webView == null)
		{
			return;
		}
		webView.Call("ClearView");
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if(MuhanDefine.Define._currentScene == "Main")
				UIEventListener._OnClickEnabledTime = 0.5f;
			
			Stop();
		}
		else
		{
			// Any frame without Escape resets the click delay to 0.2.
			UIEventListener._OnClickEnabledTime = 0.2f;
		}
	}

	void OnGUI()
	{
		DrawBottomBar();
	}
	
	void Stop()
	{
		// A checked box stores tomorrow's time under the url key. When the box is unchecked, daily
		// type 0 clears the key and any other type also stores tomorrow. CanWebView reads this
		// value later.
		if (m_isOneDayIgnore)
		{
			PlayerPrefs.SetString(m_url, (System.DateTime.Now.AddDays(1)).ToBinary().ToString());
		}
		else
		{
			if (m_dailyType == 0)
			{
				PlayerPrefs.DeleteKey(m_url);
			}
			else
			{
				PlayerPrefs.SetString(m_url, (System.DateTime.Now.AddDays(1)).ToBinary().ToString());
			}
		}
		// Destroying the object leads to OnDestroy, which releases the plugin and runs the exit
		// callback.
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public void StartActivity(string url, bool isforce, int dailyType)
	{
		Init(
			msg =>
			{
				// The :Close test comes first, so a message that also holds another marker does
				// nothing.
				if (msg.Contains(":Close"))
				{
				}
				else if (msg.Contains(":BrowserLink") && msg.Contains("#"))
				{
					// Keeps the text from the first '#' on and strips every '#', ')' and ';'. For
					// example, "a:BrowserLink#xyz);" becomes "#xyz);", then "xyz);", then "xyz;",
					// then "xyz".
					msg = msg.Substring(msg.IndexOf("#"));
					msg = msg.Replace("#", string.Empty);
					msg = msg.Replace(")", string.Empty);
					string browserLink = msg.Replace(";", string.Empty);
					Application.OpenURL(browserLink);
				}
				else if (msg.Contains(":HyperLink"))
				{
					NativeBinding.ShowProgressDialog(true);
				}
				else if(msg.Contains(":LoadFinish"))
				{
					NativeBinding.ShowProgressDialog(false);
				}
				return;
			});

		// These fields are set after Init and before Start's CanWebView check. The page starts
		// loading before that check decides.
		m_url = url;
		m_isForce = isforce;
		m_dailyType = dailyType;
		LoadURL(m_url);
	}
	
	void DrawBottomBar()
	{
		if (null != texTopbar)
		{
			// GUI y grows downward, so this strip lies along the bottom edge of the screen.
			GUI.DrawTexture(new Rect(0f, (float)(Screen.height-topBarHeight), (float)Screen.width, (float)topBarHeight), texTopbar);
		}

		// The checkbox is drawn only for pages that are not forced, and each click flips
		// m_isOneDayIgnore.
		if (!m_isForce)
		{
			if (m_isOneDayIgnore)
			{
				if (null != texCheck)
				{
					if ( GUI.Button( new Rect(checkBtnTerm, Screen.height-checkBtnHeight, texCheck.width*checkBtnScale, texCheck.height*checkBtnScale), "", checkGuiStyle) )
					{
						m_isOneDayIgnore = false;
					}
				}
			}
			else
			{
				if (null != texUnCheck)
				{
					if ( GUI.Button( new Rect(checkBtnTerm, Screen.height-checkBtnHeight, texUnCheck.width*checkBtnScale, texUnCheck.height*checkBtnScale), "", unCheckGuiStyle) )
					{
						m_isOneDayIgnore = true;
					}
				}
			}
		}
		
		// The button is right-aligned at x = width - exitBtnTerm - scaled width. For example, 1280
		// - 7 - 100 = 1173.
		if (GUI.Button(new Rect(Screen.width-exitBtnTerm-texExit.width*exitBtnScale, Screen.height-exitBtnHeight, texExit.width*exitBtnScale, texExit.height*exitBtnScale), "", exitGuiStyle))
		{
			if(sndClick != null)
				AudioManager.Instance.PlayAudioClip(sndClick);
			Stop();
		}

	}

	public bool CanWebView()
	{
		if (m_isForce)
		{
			return true;
		}

		if (string.IsNullOrEmpty(m_url) == true)
		{
			return false;
		}


		// With no stored entry, the default is the current time in binary form.
		string loadDateTimeString = PlayerPrefs.GetString(m_url, System.DateTime.Now.ToBinary().ToString());
		long lastTime = System.Int64.Parse(loadDateTimeString);
		
		TimeSpan elapsedTime = Utility.DeltaTime(Utility.CurrentNowTimeBinary(), lastTime);

		// A zero or negative span from Utility.DeltaTime allows the page, and any positive span
		// blocks it.
		if (elapsedTime.TotalSeconds <= 0)
		{
			return true;
		}
		
		
		return false;
	}

	/// <summary>
	/// These do the same as the :LoadFinish and :HyperLink messages.
	/// </summary>
	void webViewDidFinishLoad()
	{
		NativeBinding.ShowProgressDialog(false);
	}
	
	void webViewStartLoad()
	{
		NativeBinding.ShowProgressDialog(true);
	}
	
	/// <summary>
	/// This callback runs from OnDestroy, and only if Init created the plugin.
	/// </summary>
	public void SetCallbackExit(Action callback)
	{
		CallbackExit = callback;
	}
}
