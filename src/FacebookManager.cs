/*
 * Wraps the Facebook SDK in a singleton component that persists across scene loads. It initializes
 * the SDK one second after start, logs in and out, fetches the local user, and sends feed posts,
 * app requests and photo posts. Login reports through its own callback. Every other request goes
 * out with ResultCallback, tagged by storing its kind in m_eCurLoadingState just before the SDK
 * call. ResultCallback sends the SDK's error text to ResultError, or the response text to
 * ResultDelegate, which parses it with IsSuccess and fires the matching public delegate. Because
 * that tag is a single field, only one such request should be pending at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;


public class FacebookManager : MonoBehaviour {

	// --------------------------------------------------

	// 친구초대 이미지 URL
	public const string strBoastImageUrl = "http://us.event.game.example:25000/bannerNotice/";
	
	private const string FACEBOOK_GRAPH_URL = "https://graph.facebook.com/";
	
	/// <summary>
	/// Graph API paths and the JSON keys looked up in SDK responses and user data.
	/// </summary>
	private struct FaceBookApiDefine
	{
		public const string stMe 				= "me";
		public const string stFriends 			= "v2.0/me/friends";
		public const string stInvitableFriends 	= "me/friends?fields=name,installed";
		
		
		public const string stLogin 			= "is_logged_in";
		public const string stCancel 			= "cancelled";
		public const string stError 			= "error";
		public const string stErrorCode 		= "error_code";
		
		public const string stID 				= "id";
		public const string stName 				= "name";
		public const string stfirst_name 		= "first_name";
	}
	
	/// <summary>
	/// Records which request is awaiting a reply. ResultDelegate and ResultError only dispatch
	/// SC_ME, SC_INVITE_FRIEND, SC_SEND_SOCIAL_POINT and SC_BOAST, so a response that arrives in
	/// any other state is dropped.
	/// </summary>
	private enum SOCILA_STATE
	{
		SC_NONE					= -1,
		SC_LOGIN,
		SC_LOGOUT,
		SC_ME,
		SC_INVITE_FRIEND_LIST,
		SC_FRIEND_LIST,
		SC_INVITE_FRIEND,
		SC_SEND_SOCIAL_POINT,
		SC_BOAST,
	}
	
	/// <summary>
	/// Outcome that IsSuccess derives from a response body.
	/// </summary>
	private enum RESULT_STATE
	{
		CANCEL = 0,
		SUCCESS,
		ERROR,
	}
	
	public delegate void delegateAuthorized(bool authorized);
	public delegate void delegateLoginComplete();
	public delegate void delegateLoginCancel();
	public delegate void delegateLoginError(string status, string message);
	public delegate void delegateLocalUserComplete();
	public delegate void delegateLocalUserError(string status, string message);
	public delegate void delegateLogoutComplete();
	public delegate void delegateSendSocialPointComplete();
	public delegate void delegateSendSocialPointError(string status, string message);
	public delegate void delegateSendSocialPointCancel();	
	public delegate void delegateSendInviteComplete();
	public delegate void delegateSendInviteError(string status, string message);
	public delegate void delegateSendInviteCancel();	
	public delegate void delegateSendBoastComplete();	
	public delegate void delegateSendBoastCancel();	
	public delegate void delegateSendBoastError(string status, string message);
	
	
	/// <summary>
	/// Public hooks set by callers; each is checked for null before it is invoked, so unset ones
	/// are skipped.
	/// </summary>
	public delegateAuthorized authorized;
	public delegateLoginComplete loginComplete;
	public delegateLoginCancel loginCancel;
	public delegateLoginError loginError;
	public delegateLocalUserComplete localUserComplete;
	public delegateLocalUserError localUserError;
	public delegateLogoutComplete logoutComplete;
	
	public delegateSendSocialPointComplete sendSocialPointComplete;
	public delegateSendSocialPointError sendSocialPointError;
	public delegateSendSocialPointCancel sendSocialPointCancel;	
	
	public delegateSendInviteComplete sendInviteComplete;
	public delegateSendInviteError sendInviteError;
	public delegateSendInviteCancel sendInviteCancel;
	
	public delegateSendBoastComplete sendBoastComplete;
	public delegateSendBoastCancel sendBoastCancel;
	public delegateSendBoastError sendBoastError;

	
	//--------------------------------------------------	
	
	private SOCILA_STATE m_eCurLoadingState;
			
	/// <summary>
	/// Set once OnInitComplete runs; CallFBInit skips FB.Init while it is true.
	/// </summary>
	private bool m_isFacebookInit;
	
	/// <summary>
	/// Recipient ids read from the "to" array of the last successful invite response.
	/// </summary>
	public List<string> ListInvitedFBfriends = new List<string>();
	
	//--------------------------------------------------
	
	public static FacebookManager Instance
	{
		// Returns the cached instance, else one found in the scene, else a new GameObject with
		// this component added.
		get 
		{
			if(null == _instance)
			{
				_instance = FindObjectOfType(typeof(FacebookManager)) as FacebookManager;
				
				if(null == _instance)
				{
					GameObject obj = new GameObject("FacebookManager");
					
					_instance = obj.AddComponent<FacebookManager>();
				}
			}
			return _instance;
		}
	}

	private static FacebookManager _instance = null;
	
	public string userId		{ get; private set; }
	public string nickName		{ get; private set; }
	public string FirstName 	{ get; private set; }
	public string profileImageUrl { get; private set; }
	public bool IsFacebookInit	{get {return m_isFacebookInit;}}
	
	
	/// <summary>
	/// Renames the object and overwrites the static instance, so the most recently awakened
	/// component becomes Instance; DontDestroyOnLoad keeps it across scene loads.
	/// </summary>
	void Awake()
	{
		gameObject.name = "FacebookManager";
		_instance = this;
		DontDestroyOnLoad(this);
		
		// Facebook Init 초기화
		m_isFacebookInit = false;
	}
	
	// Use this for initialization
	IEnumerator Start () 
	{	
		// Start runs as a coroutine, so initialization begins one second after the component
		// starts.
		yield return new WaitForSeconds(1.0f);
		CallFBInit();
	}
	
	#region FB_INIT
	public void CallFBInit()
	{
		if (!m_isFacebookInit)
			FB.Init(OnInitComplete, OnHideUnity);
	}
	
	/// <summary>
	/// Marks the SDK ready and reports the current login state through authorized. It then starts a
	/// coroutine that waits one more second and calls FB.ActivateApp.
	/// </summary>
	void OnInitComplete()
	{
		m_isFacebookInit = true;
		
		if(authorized != null)
			authorized(FB.IsLoggedIn);
		
		// 인스톨
		StartCoroutine(FBPublishInstallAsync());
	}
	
	/// <summary>
	/// Passed to FB.Init as its hide-Unity callback; it does nothing.
	/// </summary>
	void OnHideUnity(bool isGameShown)
	{
	}
	#endregion
	
	#region FB_INSTALL
	IEnumerator FBPublishInstallAsync()
	{
		yield return new WaitForSeconds(1.0f);
		
		CallFBPublishInstall();
	}
	
	public void CallFBPublishInstall()
	{
		FB.ActivateApp();
	}
	
	void PublishComplete(FBResult result)
	{
	}
	
	#endregion
	
	#region LOGIN
	public void CallFBLogin()
	{
		// Requests the public_profile, email and user_friends permissions. The outcome arrives in
		// LoginCallback rather than the shared ResultCallback, so m_eCurLoadingState is left
		// unchanged.
		FB.Login("public_profile,email,user_friends", LoginCallback);
	}
		
	/// <summary>
	/// An error takes priority over login state and fires loginError with the text prefixed by
	/// "Error Response:\n". A result with no error while FB.IsLoggedIn is false counts as a cancel,
	/// and only a logged-in result fires loginComplete.
	/// </summary>
	void LoginCallback(FBResult result)
	{
		
		string stResult = string.Empty;
		
		// Error 인지 확인
		if(result.Error != null)
		{
			
			stResult = "Error Response:\n" + result.Error;
			
			if(loginError != null)
				loginError("Error Response", stResult);	
						
		}
		else if (!FB.IsLoggedIn)
		{
			if(loginCancel != null)
				loginCancel();
		}
		else
		{
			stResult = "Login was successful!";					
			
			if(loginComplete != null)
			{
				loginComplete();

			}
		}		
	}
	
	/// <summary>
	/// Returns false without doing anything when not logged in. Otherwise it logs out, clears the
	/// cached user id, name and profile image URL, and fires logoutComplete synchronously.
	/// </summary>
	public bool CallFBLogout()
	{
		if(!FB.IsLoggedIn)
			return false;

		FB.Logout();
		InitLocalUser();
		
		if(logoutComplete != null)
			logoutComplete();
		
		return true;
	}	
	#endregion
	
	// 통합 콜백
	void ResultCallback(FBResult result)
	{
		// A non-null Error goes to ResultError with the raw error text; otherwise the body text
		// goes to ResultDelegate, which uses IsSuccess to detect cancel and error bodies.
		if(result.Error != null)
			ResultError(result.Error);
		else
			ResultDelegate(result.Text);
	}

	
	#region FB_FEED
	// Feed 보스트
	public void SendFBFeed(string FeedToId="", string FeedLink="", string FeedLinkName="", string FeedLinkCaption="", string FeedLinkDescription="", string FeedPicture="")
	{
		// Tags the pending reply so ResultCallback sends it to ResponseBoast. Media source, action
		// and reference are passed empty and properties null.
		m_eCurLoadingState = SOCILA_STATE.SC_BOAST;
		
		FB.Feed(toId:FeedToId, link:FeedLink, linkName:FeedLinkName, 
				linkCaption:FeedLinkCaption, linkDescription:FeedLinkDescription, picture:FeedPicture,
				mediaSource:string.Empty, actionName:string.Empty, actionLink:string.Empty, 
				reference:string.Empty, properties:null, callback:ResultCallback);
	}
	
	#region DATA_ACCESS_METHOD	
	/// <summary>
	/// Maps the IsSuccess outcome to exactly one of sendBoastError, sendBoastCancel or
	/// sendBoastComplete.
	/// </summary>
	void ResponseBoast(string strResult)
	{
		RESULT_STATE eState = IsSuccess(strResult);
		
		if(eState == RESULT_STATE.ERROR)
		{
			if(sendBoastError != null)
				sendBoastError("Error Response", "Boast");
			return;
		}
		else if(eState == RESULT_STATE.CANCEL)
		{
			if(sendBoastCancel != null)
				sendBoastCancel();
			return;
		}
		else if(eState == RESULT_STATE.SUCCESS)
		{
			if(sendBoastComplete != null)
				sendBoastComplete();
		}
		
	}
	#endregion
	#endregion FB_FLOW
	
	#region FB_RESULT
	/// <summary>
	/// Expects the body to deserialize to a JSON object and checks keys in order: "error", then
	/// "error_code", then "cancelled"; code 4201 counts as a cancel. For example,
	/// {"error_code":4201} gives CANCEL, {"error_code":100} gives ERROR, {"cancelled":true} gives
	/// CANCEL, and an object with none of these keys gives SUCCESS.
	/// </summary>
	RESULT_STATE IsSuccess(string strResult)
	{
		Dictionary<string, object> dicObj = (Dictionary<string, object>)Json.Deserialize(strResult);
		
		if(dicObj.ContainsKey(FaceBookApiDefine.stError) == true)
		{
			// With an "error" key the code is matched against the raw text, so only a body
			// containing exactly "facebookErrorCode: 4201," is a cancel.
			if(strResult.Contains("facebookErrorCode: 4201,") == true)
				return RESULT_STATE.CANCEL;
			else
				return RESULT_STATE.ERROR;
		}
		else if(dicObj.ContainsKey(FaceBookApiDefine.stErrorCode) == true)
		{
			// The value is compared as text, so a numeric 4201 and a string "4201" both match.
			string strCode = dicObj[FaceBookApiDefine.stErrorCode].ToString();			
			if(strCode.Equals("4201"))
				return RESULT_STATE.CANCEL;
			else
				return RESULT_STATE.ERROR;
		}
		else if(dicObj.ContainsKey(FaceBookApiDefine.stCancel) == true)
		{
			return RESULT_STATE.CANCEL;
		}
		
		return RESULT_STATE.SUCCESS;
	}
	#endregion FB_RESULT

	#region LOCAL_USER
	void InitLocalUser()
	{
		userId = string.Empty;
		nickName = string.Empty;
		profileImageUrl = string.Empty;
	}
	
	/// <summary>
	/// Returns false when not logged in. Otherwise it asks the Graph API for "me", and the reply
	/// reaches ResponseMyInfo through the SC_ME tag.
	/// </summary>
	public bool CallFBlocaluser()
	{
		if(!FB.IsLoggedIn)
			return false;

		m_eCurLoadingState = SOCILA_STATE.SC_ME;
	
		FB.API(FaceBookApiDefine.stMe, HttpMethod.GET, ResultCallback);
		return true;
	}	
	
	#region DATA_ACCESS_METHOD	
	/// <summary>
	/// Only ERROR stops here; a CANCEL result also goes on to SetMyInfostring and
	/// localUserComplete.
	/// </summary>
	void ResponseMyInfo(string strResult)
	{
		
		RESULT_STATE eState = IsSuccess(strResult);
		
		if(eState == RESULT_STATE.ERROR)
		{
			if(localUserError != null)
				localUserError("Error Response", "Player Info");
			return;
		}
		
		SetMyInfostring(strResult);
		
		if(localUserComplete != null)
			localUserComplete();
	}
	#endregion DATA_ACCESS_METHOD
	
	void SetMyInfostring(string stMyInfo)
	{
		Dictionary<string, object> dicObj = (Dictionary<string, object>)Json.Deserialize(stMyInfo);
		
		// 아이디
		if(dicObj.ContainsKey(FaceBookApiDefine.stID) == true)
			userId = dicObj[FaceBookApiDefine.stID].ToString();
		
		// 이름
		if(dicObj.ContainsKey(FaceBookApiDefine.stName) == true)
			nickName = dicObj[FaceBookApiDefine.stName].ToString();
		
		// 이름
		if(dicObj.ContainsKey(FaceBookApiDefine.stfirst_name) == true)
			FirstName = dicObj[FaceBookApiDefine.stfirst_name].ToString();
		
		profileImageUrl = FACEBOOK_GRAPH_URL + userId;
	}		
			
	#endregion LOCAL_USER
	
	#region INVITE_FRIEND
	/// <summary>
	/// Returns false when not logged in. The ids are joined with commas and split again into the
	/// recipient string array: [11, 22] becomes "11,22" and then {"11", "22"}, while an empty list
	/// yields one empty string. The filter limits the selector to people who do not use the app,
	/// the data is "{}", and ListInvite itself is not modified.
	/// </summary>
	public bool CallFBInviteFriend(ref List<long> ListInvite, string title, string msg)
	{
		if(!FB.IsLoggedIn)
			return false;
		
		m_eCurLoadingState = SOCILA_STATE.SC_INVITE_FRIEND;
		
		List<object> filters = new List<object>(); 
		filters.Add("app_non_users");
		
		string strIn = string.Empty;
		int? maxRecipients = null;
		int iSize = ListInvite.Count;
		if(iSize > 0)
		{
			strIn = ListInvite[0].ToString();
			for(int i = 1; i < iSize; ++i)
			{
				strIn += ",";
				strIn += ListInvite[i].ToString();
			}
		}
		
		string[] to = strIn.Split(',');
		
		FB.AppRequest(
						  msg, 
			              null,
						  filters, 	// include_firends, app_users, app_non_users
			              to, 	// white list
						  maxRecipients,
						  "{}", 
						  title,
						  ResultCallback);		
		
		return true;
	}
	
	#region DATA_ACCESS_METHOD	
	/// <summary>
	/// Error and cancel return before the stored list is touched. On success, ListInvitedFBfriends
	/// is refilled from the response's "to" array before sendInviteComplete fires.
	/// </summary>
	void ResponseInviteFriend(string strResult)
	{
		RESULT_STATE eState = IsSuccess(strResult);
		
		if(eState == RESULT_STATE.ERROR)
		{
			if(sendInviteError != null)
				sendInviteError("Error Response", "Invite Friend");
			return;
		}
		else if(eState == RESULT_STATE.CANCEL)
		{
			if(sendInviteCancel != null)
				sendInviteCancel();
			return;
		}
		
		ListInvitedFBfriends.Clear();
		SetInvitedFriendList(ref ListInvitedFBfriends, ref strResult);
		
		if(sendInviteComplete != null)
			sendInviteComplete();
	}
	
	#endregion DATA_ACCESS_METHOD
	#endregion INVITE_FRIEND

	/// <summary>
	/// Empties friends first, so a response without a "to" key leaves the list empty; each array
	/// element is cast to string.
	/// </summary>
	void SetInvitedFriendList(ref List<string> friends, ref string stFriend)
	{
		friends.Clear();
		Dictionary<string, object> dicObj = (Dictionary<string, object>)Json.Deserialize(stFriend);

		if(dicObj.ContainsKey("to") == true)
		{
			
			// Json type에서 엘리먼트는 Dictionary<>, 배열은 List<>, 
			// Json string List를 Deserialize한 객체(dicObj["to"]) -> List<>로 받아야 한다.
			List<object> obj = (List<object>)dicObj["to"];
			
			foreach (object it in obj)
			{
				friends.Add((string)(it));
			}
		}
	}
	
	#region SOCIALPOINT
	
	/// <summary>
	/// Returns false when not logged in. FeedToId is a comma-separated list of recipient ids, e.g.
	/// "111,222" sends to two users. No filters, exclusions or recipient limit are passed, and the
	/// reply is routed to ResponseSocialPoint.
	/// </summary>
	public bool CallFBSocialPoint(string FeedToId, string strTitle, string strMsg)
	{
		if(!FB.IsLoggedIn)
			return false;
		
		m_eCurLoadingState = SOCILA_STATE.SC_SEND_SOCIAL_POINT;

		FB.AppRequest(
						  strMsg, 
			              FeedToId.Split(','),
			              null, 
			              null,
			              null,
						  string.Empty,
						  strTitle,
						  ResultCallback);
		
		return true;
	}

	#region DATA_ACCESS_METHOD	
	void ResponseSocialPoint(string strResult)
	{
		RESULT_STATE eState = IsSuccess(strResult);

		if(eState == RESULT_STATE.ERROR)
		{
			if(sendSocialPointError != null)
				sendSocialPointError("Error Response", "Social Point");
			return;
		}
		else if(eState == RESULT_STATE.CANCEL)
		{
			if(sendSocialPointCancel != null)
				sendSocialPointCancel();
			return;
		}
		
		if(sendSocialPointComplete != null)
			sendSocialPointComplete();
	}
	#endregion DATA_ACCESS_METHOD
	#endregion SOCIAL_POINT

	/// <summary>
	/// Dispatches a non-error body by the state stored when the request was sent. These handlers
	/// report failures with the status "Error Response" and a fixed label rather than the body.
	/// </summary>
	void ResultDelegate(string strResult)
	{
		switch(m_eCurLoadingState)
		{
		case SOCILA_STATE.SC_ME:
			ResponseMyInfo(strResult);
			break;
		case SOCILA_STATE.SC_INVITE_FRIEND:
			ResponseInviteFriend(strResult);
			break;
		case SOCILA_STATE.SC_SEND_SOCIAL_POINT:
			ResponseSocialPoint(strResult);
			break;
		case SOCILA_STATE.SC_BOAST:
			ResponseBoast(strResult);
			break;
		}
		
	}

		
	/// <summary>
	/// Unlike ResultDelegate, forwards the SDK's raw error text with the status "Error Result" to
	/// the error delegate of the pending request.
	/// </summary>
	void ResultError(string strResult)
	{
		switch(m_eCurLoadingState)
		{
		case SOCILA_STATE.SC_ME:
			if(localUserError != null)
				localUserError("Error Result", strResult);	
			break;
		case SOCILA_STATE.SC_INVITE_FRIEND:
			if(sendInviteError != null)
				sendInviteError("Error Result", strResult);	
			break;
		case SOCILA_STATE.SC_SEND_SOCIAL_POINT:
			if(sendSocialPointError != null)
				sendSocialPointError("Error Result", strResult);	
			break;
		case SOCILA_STATE.SC_BOAST:
			if(sendBoastError != null)
				sendBoastError("Error Result", strResult);	
			break;

		}
	}

	/// <summary>
	/// Sets the boast tag so both paths end in ResponseBoast. With bScreenShot the post waits for
	/// the end of the frame and is sent as a photo; otherwise only the message is posted to
	/// me/feed.
	/// </summary>
	public void PostFaceBook(string strMsg, bool bScreenShot = true)
	{
		m_eCurLoadingState = SOCILA_STATE.SC_BOAST;
		
		if (bScreenShot)
		{
			StartCoroutine(PostScreenShotAsync(strMsg));
		}
		else
		{
			WWWForm wwwForm = new WWWForm(); 
			wwwForm.AddField("message", strMsg);
			FB.API("me/feed", HttpMethod.POST, ResultCallback, wwwForm);
		}
	}

	private IEnumerator PostScreenShotAsync(string strMsg)
	{
		// ReadPixels must run after the frame has finished rendering, which WaitForEndOfFrame
		// provides.
		yield return new WaitForEndOfFrame();

		int xResolution = Screen.width;
		int yResolution = Screen.height;
		// Captures the rendered frame at the end of the frame as RGB24, so alpha is dropped. The
		// PNG is uploaded to me/photos with the message as its caption.
		Texture2D ScreenShotTex = new Texture2D(xResolution, yResolution, TextureFormat.RGB24, false);
		ScreenShotTex.ReadPixels(new Rect(0, 0, xResolution, yResolution), 0, 0);
		ScreenShotTex.Apply();
		
		byte[] imageByte = ScreenShotTex.EncodeToPNG(); 
		
		WWWForm wwwForm = new WWWForm(); 
		wwwForm.AddBinaryData("image", imageByte, "OfficeRumble.png"); 
		wwwForm.AddField("message", strMsg);
		FB.API("me/photos", HttpMethod.POST, ResultCallback, wwwForm);
	}
}
