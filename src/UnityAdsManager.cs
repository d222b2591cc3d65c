/*
 * Wraps Unity Ads in a singleton that persists across scene loads and serves one rewarded video
 * zone. Init starts the service on supported platforms and attaches ShowAdsResult to the shared
 * show options. ShowAds plays the zone's ad when ready, and each outcome is reported through
 * exactly one of ShowFinished, ShowSkipped or ShowFailed.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {

	// -------------------------------------------------
	private const string strAppID = "YOUR_UNITY_ADS_GAME_ID"; // 일반
	private const string strZoneID = "incentivisedVideoZone";
	// -------------------------------------------------
	
	public static UnityAdsManager Instance
	{
		get 
		{
			if(null == _instance)
			{
				_instance = FindObjectOfType(typeof(UnityAdsManager)) as UnityAdsManager;
				
				if(null == _instance)
				{
					GameObject obj = new GameObject("UnityAdsManager");
					
					_instance = obj.AddComponent<UnityAdsManager>();
				}
			}
			return _instance;
		}
	}

	private static UnityAdsManager _instance = null;
	
	public delegate void delegateShowFinished();
	public delegate void delegateShowFailed();
	public delegate void delegateShowSkipped();

	public delegateShowFinished ShowFinished;
	public delegateShowFailed ShowFailed;
	public delegateShowSkipped ShowSkipped;
	
	/// <summary>
	/// Reused for every show. It only gets its pause flag and result callback in Init, and only on
	/// supported platforms.
	/// </summary>
	public ShowOptions m_ShowOptions = new ShowOptions();

	void Awake()
	{
		gameObject.name = "UnityAdsManager";
		_instance = this;
		DontDestroyOnLoad(this);
	}
	
	public void Init()
	{
		// Check supported
		if (UnityEngine.Advertisements.Advertisement.isSupported) 
		{
			// Prepare the Unity Ads Service
			// 이 설정은 미리 캐쉬에 받아둘건지의 여부를 결정함, Default = true;, null로 넣어주면 이 성정을 뺄 수 있음 
			UnityEngine.Advertisements.Advertisement.allowPrecache = true;
			
			// Initialize Unity Ads. Use test mode for debugging!
			bool bTestMode = false;
			UnityEngine.Advertisements.Advertisement.Initialize(strAppID, bTestMode);
			
			// Pauses the game while the ad plays.
			m_ShowOptions.pause = true;
			m_ShowOptions.resultCallback = ShowAdsResult;
		}
	}
	
	public bool IsReady()
	{
		return Advertisement.isReady(strZoneID);
	}
	
	/// <summary>
	/// An ad that is not ready is reported through ShowFailed at once, so callers handle "no ad"
	/// and "ad failed" with the same delegate.
	/// </summary>
	public void ShowAds()
	{
		if(Advertisement.isReady(strZoneID))
		{
			Advertisement.Show(strZoneID, m_ShowOptions);
		}
		else
		{
			// 광고가 없다 -> ShowFailed 호출
			if(ShowFailed != null)
				ShowFailed();
		}
	}
		
	/// <summary>
	/// Called by Unity Ads when the ad ends; each result maps to its own delegate, which is skipped
	/// when unset.
	/// </summary>
	void ShowAdsResult(ShowResult eShowResult)
	{
		switch (eShowResult)
		{
			case UnityEngine.Advertisements.ShowResult.Failed:
				if(ShowFailed != null)
					ShowFailed();
				
				break;
			case UnityEngine.Advertisements.ShowResult.Skipped:
				if(ShowSkipped != null)
					ShowSkipped();
				
				break;
			case UnityEngine.Advertisements.ShowResult.Finished:
				if(ShowFinished != null)
					ShowFinished();
				
				break;		
		} 
		
	}
}
