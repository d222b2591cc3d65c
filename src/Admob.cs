using UnityEngine;

public class Admob : MonoBehaviour
{
	/// <summary>
	/// 어드몹배너 배치 위치
	/// </summary>
	public enum BannerPosition
	{
		None = -1,
		TopLeft				= 0,
		TopCenter			= 1,
		TopRight			= 2,
		Centered			= 3,
		BottomLeft			= 4,
		BottomCenter		= 5,
		BottomRight			= 6,

	}//BannerPosition

	/// <summary>
	/// Admob 배너의 타입
	/// </summary>
	public enum BannerType
	{
		None = -1,
		//! 320x50, Standard Phone Banner
		iPhoneiPad_320x50	= 0,	// Standard Phone Banner

		//! 728x90, Tablet Leaderboard
		iPad_728x90			= 1,	// Tablet Leaderboard

		//! 468x60, Tablet Large Banner
		iPhoneiPad_468x60	= 2,	// Tablet Large Banner

		//! 300x250, IAB Medium Rectangle
		iPhoneiPad_300x250	= 3,	// IAB Medium Rectangle

		//! Screen width x 32|50|90, Smart Phone Portrait
		SmartPortrait		= 4,	// Smart Phone Portrait

		//! Screen width x 32|50|90, Smart Phone Landscape
		SmartLandscape		= 5,		// Smart Phone Landscape
		 
	}//BannerType

	#region Class Member
	/// <summary>
	/// Java class loaded by Initialize; its static GetInstance must return the plugin object.
	/// </summary>
	private static string class_name = "com.galnevex.ads.AdsPlugin";

	public const string interstitial_pid = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	public const string banner_pid = "YOUR_ADMOB_BANNER_UNIT_ID";
	#endregion

    #region Member Variable
	private bool				m_bCreateBanner;
	private bool				m_bCreateInterstitial;

    bool                        is_test_device;
	string						device_id = string.Empty;
	AndroidJavaObject 			plug_in;

	#endregion

    #region Delegate
    /// <summary>
    /// Starting with an empty handler keeps these events non-null, so they can be raised with no
    /// subscribers.
    /// </summary>
    public static event System.Action ReceivedAd = delegate() { };
    public static event System.Action FailedToReceiveAd = delegate() { };
    #endregion

	#region 초기화
    /// <summary>
    /// 생성
    /// </summary>
    /// <returns></returns>
	public static Admob Create( Transform trans )
	{
		// The new object is parented under trans before AddComponent, so Awake runs with the
		// hierarchy already set.
		Admob instance = new GameObject{ transform = { parent = trans }}.AddComponent<Admob>();
		return instance;
	}//Create

	/// <summary>
	/// 최초 호출
	/// </summary>
	void Awake()
	{
		// This name goes to the Java plugin as the callback target in Initialize, so it must be
		// set first.
		gameObject.name = GetType().ToString();
		Initialize();
	}//Awake

	/// <summary>
	/// 어플리케이션 전환 처리
	/// </summary>
	/// <param name="isout">true가 들어오는 경우는 OnApplicationQuit()로 다른 프로그램이 실행되는 경우임</param>
	void OnApplicationPause( bool isout )
	{
		if(plug_in == null)
			return;
	}//OnApplicationPause

	/// <summary>
	/// 초기화
	/// </summary>
	void Initialize()
	{
		// Test-device registration runs only when device_id is non-empty.
		is_test_device = !string.IsNullOrEmpty( device_id );
		AndroidJavaClass androidJC = new AndroidJavaClass( class_name );
		if( androidJC == null ) return;

		// 플러그인 초기화
		plug_in = androidJC.CallStatic<AndroidJavaObject>( "GetInstance" );
		// The Java side calls back OnCallbackBanner and OnCallbackInstitial on the object named
		// here.
		plug_in.Call("Initialize", gameObject.name, "OnCallbackBanner", "OnCallbackInstitial");
		//! 테스트 디바이스 설정
		if(is_test_device == true)
			plug_in.Call( "setTestDevice", new object[]{ device_id } );
	}//Initialize

	/// <summary>
	/// 전면 광고 생성
	/// </summary>
	public void CreateInstitial( )
	{
        // Skipped when ads are off or a loaded interstitial is still waiting to be shown.
        if (!AdManager.IsActivated || m_bCreateInterstitial)
			return;

        plug_in.Call("createInterstitial", interstitial_pid);
	}//CreateInstitial

	/// <summary>
	/// 배너를 생성한다.
	/// </summary>
	/// <param name="pid"></param>
	/// <param name="showFirst"></param>
	/// <param name="size_type"></param>
	/// <param name="pos_type"></param>
	public void CreateBanner( string pid, bool showFirst, BannerType size_type, BannerPosition pos_type )
	{
		if(m_bCreateBanner)
			return;

		// Enum values go over as ints, so None arrives as -1.
		plug_in.Call( "createBanner", pid, (int)size_type, (int)pos_type );

		//! 광고가 생성만되고 보이지 않는 상태
		if( showFirst == false){
			// HideBanner ignores IsActivated, while ShowBanner does nothing when ads are off.
			HideBanner();
		}else{
			ShowBanner();
		}//if...else

		// Only the first call creates a banner; later calls are ignored whatever their arguments,
		// so changes go through ChangeBannerAttrib.
		m_bCreateBanner = true;		
	}//CreateBanner
	
    /* ! 배너광고(Android)의 Callback */
	void OnCallbackBanner( string result )
	{
        // Only the exact string "true" counts as success; anything else raises FailedToReceiveAd.
        if( result == "true")
        {
            //! 광고설정이 되어있지 않으면 화면에 표시하지 않음
			if(!AdManager.IsActivated) return;

			// With ads off, a success raises no event, but a failure still does.
			ReceivedAd();
        }else{
			FailedToReceiveAd();
        }//if...else
	}//OnCallbackBanner

    /// <summary>
    /// 전면광고 정리
    /// </summary>
    void CleanupInterstitial()
    {
        UIEventListener._OnClickEnabledTime = 0;
    }//CleanupInterstitial

	/// <summary>
	/// 인스피셜의 Callback
	/// </summary>
	/// <param name="result">생성 성공 여부</param>
	void OnCallbackInstitial( string result )
	{        
        if( result == "true"){
			//! 광고설정이 되어있지 않으면 화면에 표시하지 않음
			if(!AdManager.IsActivated) return;

			// Blocks further CreateInstitial requests until ShowInstitial or a failed load clears
			// it.
			m_bCreateInterstitial = true;
            ReceivedAd();
		}else{
			m_bCreateInterstitial = false;
			FailedToReceiveAd();
		}//if...else
	}//OnCallbackInstitial

	/// <summary>
	/// 전면광고 화면에 표시
	/// </summary>
	public void ShowInstitial()
	{
		//! 전면광고 표시중에는 전면광고 생성중 false와 광고를 실행 취소
        m_bCreateInterstitial = false;
		// The flag is cleared even without a plugin, so the next CreateInstitial can request
		// again.
		if(plug_in == null) return;
		plug_in.Call("showInstitial" );
	}//ShowInstitial

	/// <summary>
	/// 배너를 화면에 표시
	/// </summary>
	public void ShowBanner()
	{
		//! 광고설정이 되어있지 않으면 화면에 표시하지 않음
		if(!AdManager.IsActivated) return;

        if (plug_in == null)
            return;

		plug_in.Call("showBanner" );
	}//ShowBanner	

	/// <summary>
	/// 화면에서 배너를 숨긴다
	/// </summary>
	public void HideBanner()
	{
        if (plug_in == null)
            return;

		plug_in.Call("hideBanner" );
	}//HideBanner

	/// <summary>
	/// 배너의 사이즈나 포지션을 바꾼다
	/// </summary>
	/// <param name="size_type"></param>
	/// <param name="pos_type"></param>
	public void ChangeBannerAttrib( BannerType size_type, BannerPosition pos_type )
	{
		if(plug_in == null)
			return;

		// Size and position are sent as two separate calls, size first.
		plug_in.Call("setBannerSize", (int)size_type);
		plug_in.Call("setBannerPosition", (int)pos_type);
	}//ChangeBannerAttrib

	#endregion
}//Admob
