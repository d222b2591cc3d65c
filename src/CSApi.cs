/*
 * Sends JSON requests to a content server one at a time and hands the parsed result to each
 * caller's callback. Requests wait in a queue, and NextRequest takes one only when no request is
 * in flight. RequestNow then either replays a cached reply or posts the body through
 * WWWImageManager. Response reads Result and ERR, calls the callback, caches successful replies,
 * frees the slot and starts the next request. UpdateTimeout must run each frame to drive the
 * timeout countdown, and m_isGalnevexDecrypt chooses the cipher for both sending and receiving.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using BraveRix;

public class CSApi
{
    public const string start_server_url = "http://www.content-server.example";
	
	public delegate void ResponseCallback(bool isSuccess, int errorCode, string responseData);

	const  string default_language_code = "ko";
	
	const string url_VersionCheck        = "VersionCheck.aspx";

	enum ApiType
	{
		VersionCheck = 0
	}

	/// <summary>
	/// Per-API cache that reuses a successful reply until delayTime seconds of real time pass.
	/// VersionCheck is registered with delay 0, so its end time equals the current time and
	/// IsValidLastResponse is false at once.
	/// </summary>
	class ApiInfo
	{
		public string requestURL;
		public float delayTime;

		public string lastResponse;
		public float lastResponseEndTime;


		public ApiInfo(string _requestURL, float _delayTime)
		{
			this.requestURL = _requestURL;
			this.delayTime = _delayTime;
		}

		public void Response(string response)
		{
			// An identical reply inside the window keeps the old end time, so repeated answers
			// cannot stretch the cache period.
			if(IsValidLastResponse() == false  ||  this.lastResponse != response)
			{
				this.lastResponse = response;
				this.lastResponseEndTime = TimeHelper.realtimeSinceStartup + this.delayTime;
			}
		}

		public void ResetLastResponseTime()
		{
			this.lastResponseEndTime = 0;
		}

		public bool IsValidLastResponse()
		{
			return TimeHelper.realtimeSinceStartup < this.lastResponseEndTime;
		}
	}

	class RequestInfo
	{
		public ApiType type;
		public Dictionary<string, object> dictParam;
		public ResponseCallback responseCallback;
		
		
		public RequestInfo(ApiType _type, Dictionary<string, object> _dictParam, ResponseCallback _responseCallback)
		{
			this.type = _type;
			
			// Only non-null parameters are copied, and only then is the callback kept, so a
			// request built with null parameters reports to nobody.
			if(_dictParam != null)
			{
				this.dictParam = new Dictionary<string, object>(_dictParam);
				this.responseCallback = _responseCallback;
			}
		}
	}


	
	string     m_baseUrl;
	Dictionary<ApiType, ApiInfo> m_dictApiInfos = new Dictionary<ApiType, ApiInfo>();
	/// <summary>
	/// Alternate base URLs for individual APIs, which GetUrl prefers over m_baseUrl;
	/// RegisterExceptionURL never replaces an existing entry.
	/// </summary>
	Dictionary<ApiType, string> m_exceptionURL = new Dictionary<ApiType, string>();

	private static BraveRix.eStoreType StoreType
	{
		get
		{
			return BraveRix.eStoreType.eStoreType_Invalid;
		}
	}

	private static string LanguageCode
	{
		get
		{
			return default_language_code;
		}
	}

	Queue<RequestInfo> m_qRequestInfos = new Queue<RequestInfo>();
	/// <summary>
	/// The single request in flight; while it is non-null, new requests only wait in
	/// m_qRequestInfos.
	/// </summary>
	RequestInfo        m_currentRequestInfo;

	static CSApi m_instance;
	
	const float MaxTimeOut = 15.0f;

	/// <summary>
	/// Seconds left before the in-flight request times out; 0 means no countdown is running.
	/// </summary>
	float m_timer_connection;

	/// <summary>
	/// Mode 0 uses MuhanPacketEncryptor, 1 uses VersionEncryptor, and any other positive value
	/// sends no MSG field and decrypts nothing.
	/// </summary>
	public int m_isGalnevexDecrypt;
	
	public static CSApi Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = new CSApi();
			}
			return m_instance;
		}
	}
	
	public CSApi()
	{
		
		SetBaseUrl(start_server_url);
		RegisterApis();
	}

	public void SetBaseUrl(string url)
	{
		m_baseUrl = url;
		InAppManager.Instance.SetURL					(m_baseUrl);
	}

	public string GetBaseUrl()
	{
		return m_baseUrl;
	}
	
	public void StopAll()
	{
		// Queued requests are discarded without their callbacks being called.
		m_currentRequestInfo = null;
		m_qRequestInfos.Clear();
	}
	
	
	/// <summary>
	/// Counts down with Time.deltaTime. For example, 15 seconds of frames after a post, loads are
	/// stopped, requests are dropped and GameState gets SetNetworkTimeOut. If no object has the
	/// GameState tag, the timer just stops at 0 and nothing is cancelled.
	/// </summary>
	public void UpdateTimeout()
	{
		if(m_timer_connection > 0)
		{
			m_timer_connection -= Time.deltaTime;
			
			if(m_timer_connection <= 0)
			{
				m_timer_connection = 0;
				GameObject gm = GameObject.FindWithTag("GameState");
				if(gm != null)
				{
					WWWImageManager.Instance.StopAllLoadWWW();
					WWWImageManager.Instance.StopAllLoadWWW();
					StopAll();
					
					gm.SendMessage("SetNetworkTimeOut", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public void ResetServerURL()
	{
		SetBaseUrl(start_server_url);
	}
	
	
	/// <summary>
	/// StoreType is always eStoreType_Invalid here, and the language code is taken from the system
	/// language rather than from LanguageCode.
	/// </summary>
	public void VersionCheck(int clientVersion, int appID, int resourceVersion, string uid, ResponseCallback responseCallback)
	{
		Dictionary<string,object> dictParam = new Dictionary<string,object>();
		dictParam.Add("StoreType", (int)StoreType);
		dictParam.Add("AppID", appID);
		dictParam.Add("clientversion", clientVersion);
		dictParam.Add("UID", uid);
		dictParam.Add("resourceversion", resourceVersion);
		dictParam.Add("languagecode", GalnevexServerLanguageCode.ConvertToLanguageCode((int)Application.systemLanguage));

		Request(ApiType.VersionCheck, dictParam, responseCallback);
	}

	
	void RegisterApis()
	{
		RegisterApi(ApiType.VersionCheck, url_VersionCheck, 0);
	}


	public void RegisterExceptionURLType1(string exceptionURL)
	{
	}
	

	/// <summary>
	/// Registering an API a second time keeps its URL and cached reply and changes only the delay.
	/// </summary>
	private void RegisterApi(ApiType type, string url, float delayTime)
	{
		if(m_dictApiInfos.ContainsKey(type) == false)
		{
			m_dictApiInfos.Add(type, new ApiInfo(url, delayTime));
		}
		else
		{
			m_dictApiInfos[type].delayTime = delayTime;
		}
	}

	private void RegisterExceptionURL(ApiType type, string exceptionURL)
	{
		if(m_exceptionURL.ContainsKey(type) == false)
		{
			m_exceptionURL.Add(type, exceptionURL);
		}
	}
	
	
	void NextRequest()
	{
		if(m_currentRequestInfo != null)
			return;
		
		if(m_qRequestInfos.Count == 0)
			return;
		
		m_currentRequestInfo = m_qRequestInfos.Dequeue();

		RequestNow();
	}

	void Request(ApiType type, Dictionary<string, object> dictParam, ResponseCallback responseCallback)
	{
		RequestInfo requestInfo = new RequestInfo(type, dictParam, responseCallback);

		m_qRequestInfos.Enqueue(requestInfo);
		
		
		// Sends at once only when idle; otherwise Response starts this request after the current
		// one finishes.
		if(m_currentRequestInfo == null)
		{
			NextRequest();
		}
	}

	void setTimeoutState(ApiType type)
	{
		m_timer_connection = MaxTimeOut;
	}

	void RequestNow()
	{
		if(m_currentRequestInfo == null)
			return;

		
		// 캐시된 응답이 사용가능한지
		if(m_dictApiInfos[m_currentRequestInfo.type].IsValidLastResponse())
		{
			// A cached reply is delivered right away through Response, which then moves on to the
			// next queued request in the same call.
			Response(true, m_dictApiInfos[m_currentRequestInfo.type].lastResponse);		
		}
		else
		{
			
			string jsonBody = Json.Serialize(m_currentRequestInfo.dictParam);
			
			
			setTimeoutState(m_currentRequestInfo.type);
			
			if(m_isGalnevexDecrypt > 0)
			{
				if(m_isGalnevexDecrypt == 1)
				{
					// The post data is added to WWWRequest before LoadWWWAsync, so it goes with
					// this load.
					WWWImageManager.Instance.WWWRequest.AddPostData("MSG", VersionEncryptor.Encrypt(jsonBody));
				}
			}
			else
			{
				WWWImageManager.Instance.WWWRequest.AddPostData("MSG", SytaLin.MuhanPacketEncryptor.Encrypt(jsonBody));
			}
			
			WWWImageManager.Instance.LoadWWWAsync(GetUrl(m_currentRequestInfo.type), true, 
				new WWWImageManager.CallbackLoadComplete(CallbackLoadComplete));
		}
	}

	string GetUrl(ApiType type)
	{
		if(m_exceptionURL.ContainsKey(type) == true)
		{
			return MakeURLFromExceptionURL(m_dictApiInfos[type].requestURL, m_exceptionURL[type]);
		}
		else
		{
			return MakeURLFromBaseURL(m_dictApiInfos[type].requestURL);
		}
	}
	
	string MakeURLFromExceptionURL(string url, string exceptionURL)
	{
		if(WWWImageManager.IsProtocolPath(url))
		{
			return url;
		}
		// For example, a base of "x/" and a url of "/VersionCheck.aspx" give
		// "x/VersionCheck.aspx", with exactly one slash between them.
		return exceptionURL.TrimEnd(new char[]{'/'}) + "/" + url.TrimStart(new char[]{'/'});
	}
	
	string MakeURLFromBaseURL(string url)
	{
		if(WWWImageManager.IsProtocolPath(url))
		{
			return url;
		}
		return m_baseUrl.TrimEnd(new char[]{'/'}) + "/" + url.TrimStart(new char[]{'/'});
	}

	



	
	/// <summary>
	/// Reports success only when the reply parses as a JSON object whose Result is true, and ERR
	/// becomes errorCode if present. A transport failure reports false with error 0 and null data.
	/// Only successful replies are cached.
	/// </summary>
	void Response(bool isWWWSuccess, string responseData)
	{
		m_timer_connection = 0;
		
		if(m_currentRequestInfo != null)
		{
			RequestInfo r = m_currentRequestInfo;
			{
				bool isMsgSuccess=false;
				int errorCode = 0;
				if(isWWWSuccess && responseData != null)
				{
					Dictionary<string, object> dict = Json.Deserialize(responseData) as Dictionary<string, object>;
					if(dict != null && dict.ContainsKey("Result"))
					{
						isMsgSuccess = (bool)dict["Result"];
					}

					if(dict != null && dict.ContainsKey("ERR"))
						errorCode = System.Convert.ToInt32(dict["ERR"]);
					
				}
				
				if(r.responseCallback != null)
				{
					r.responseCallback(isMsgSuccess, errorCode, responseData);
				}
				
				if(isMsgSuccess)
				{
					m_dictApiInfos[r.type].Response(responseData);
				}
			}
		}

		// The slot is freed even when no request was current, so the queue keeps moving.
		m_currentRequestInfo = null;
		NextRequest();
	}
	
	void CheckErrorPopup(bool isWWWSuccess, int errorCode)
	{
		SytaLin.eErrorCode error = (SytaLin.eErrorCode)errorCode;
	}
	
	void CallbackLoadComplete (WWWImageManager.WWWObject wwwObject)
	{
		bool isWWWSuccess = false;
		string responseData = null;
		// On a transport failure responseData stays null, and Response reports failure.
		if(WWWImageManager.IsSuccessWWWObject(wwwObject))
		{
			isWWWSuccess = true;
			
			// With a mode above 1 the text is not decrypted, so responseData stays null and
			// Response treats the reply as failed.
			if(m_isGalnevexDecrypt > 0)
			{
				if(m_isGalnevexDecrypt == 1)
				{
					responseData = VersionEncryptor.Decrypt(wwwObject.www.text);
				}
				
				// The mode is reset after one reply, so only the first successful response after
				// m_isGalnevexDecrypt is set to 1 uses VersionEncryptor; later requests fall back to
				// the MuhanPacketEncryptor path.
				m_isGalnevexDecrypt = 0;
			}
			else
			{
				responseData = SytaLin.MuhanPacketEncryptor.Decrypt(wwwObject.www.text);
			}
			
			
		}

		
		Response(isWWWSuccess, responseData);
	}
}
