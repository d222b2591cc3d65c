// Stands in for the sign-in and social plug-ins (Facebook SDK, Google Play Games and its GPGManager, Prime31 Twitter, GCM push): nobody is signed in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);
}

public enum HttpMethod
{
	GET,
	POST,
	DELETE,
}

public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

/// <summary>
/// Facebook is not reachable: nobody is logged in, a login comes back cancelled and every request
/// answers with an error.
/// </summary>
public static class FB
{
	const string NotLoggedIn = "Not logged in to Facebook";

	public static bool IsLoggedIn
	{
		get { return false; }
	}

	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null)
	{
		onInitComplete?.Invoke();
	}

	public static void ActivateApp()
	{
	}

	public static void Login(string scope = "", Facebook.FacebookDelegate callback = null)
	{
		callback?.Invoke(new FBResult("{\"cancelled\":true}"));
	}

	public static void Logout()
	{
	}

	public static void API(string query, HttpMethod method, Facebook.FacebookDelegate callback = null, WWWForm formData = null)
	{
		callback?.Invoke(new FBResult(string.Empty, NotLoggedIn));
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, Facebook.FacebookDelegate callback = null)
	{
		callback?.Invoke(new FBResult(string.Empty, NotLoggedIn));
	}

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", Facebook.FacebookDelegate callback = null)
	{
		callback?.Invoke(new FBResult(string.Empty, NotLoggedIn));
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

public static class GPGDefine
{
	public static class BG_Rank
	{
		public const int Arena_Rank = 0;
	}
}

/// <summary>
/// Google Play Games is not reachable: a sign-in fails and nothing is reported.
/// </summary>
public class GPGManager
{
	static readonly GPGManager mInstance = new GPGManager();

	public static GPGManager Instance
	{
		get { return mInstance; }
	}

	public event Action<bool> loginComplete;

	public bool Authenticated
	{
		get { return false; }
	}

	public bool Authenticating { get; set; }

	public void Init()
	{
	}

	public void Authenticate()
	{
		loginComplete?.Invoke(false);
	}

	public void ShowAchievementsUI()
	{
	}

	public void ShowLeaderboardUI()
	{
	}

	public void UpdataGpgAllData()
	{
	}

	public void SetAchievementComplete(int missionId)
	{
	}

	public void SetLeaderboardScore(int leaderboard, int score)
	{
	}
}

public static class TwitterManager
{
	public static Action<string> loginSucceededEvent;
	public static Action<string> loginFailedEvent;
	public static Action<object> requestDidFinishEvent;
	public static Action<string> requestDidFailEvent;
}

/// <summary>
/// Twitter is not reachable: nobody is logged in, a login fails and a post fails.
/// </summary>
public static class TwitterAndroid
{
	const string NotAvailable = "Twitter is not available";

	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static bool isLoggedIn()
	{
		return false;
	}

	public static void showLoginDialog()
	{
		TwitterManager.loginFailedEvent?.Invoke(NotAvailable);
	}

	public static void logout()
	{
	}

	public static void postStatusUpdate(string status)
	{
		TwitterManager.requestDidFailEvent?.Invoke(NotAvailable);
	}

	public static void postStatusUpdate(string status, byte[] image)
	{
		TwitterManager.requestDidFailEvent?.Invoke(NotAvailable);
	}
}

/// <summary>
/// Push notifications (GCM) are not reachable: registering and switching do nothing.
/// </summary>
public static class GCMManager
{
	public static void Setup(string uid, int gmt)
	{
	}

	public static void PushOnOff(string uid, Enum onOff)
	{
	}
}
