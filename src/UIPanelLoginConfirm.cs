/*
 * Asks the user whether to load the account data tied to a login or replace it, showing the stored
 * nickname and level. The static bIsIngame flag, which must be set before Awake, decides whether
 * the message box and loading panel come from the in-game UI or from GameMain. In-game mode also
 * leaves m_maingame null, which turns off the escape-key close. Load and Replace open an OK/Cancel
 * box tagged LOGIN_LOAD or LOGIN_REPLACE, and ReponseMessageBox resets the Facebook login with
 * _bIsReplaceLogin set to match. Closing logs out of Facebook if the user is logged in.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

/// <summary>
/// 계약 정보 패널 제어 스크립트
/// </summary>
public class UIPanelLoginConfirm : UIPopupPanel {    
    #region public - 퍼블릭 변수

    // 콘트렉트 닉네임/유저 레벨
    public static string strNickName;
    /// <summary>
    /// Chooses the localized description key, e.g. level 2 looks up "UserLevelDescKey_2".
    /// </summary>
    public static byte u8UserLvl = 0;

    public GameObject m_BtnClose;
    public GameObject m_BtnLoad; // 데이터로드
    public GameObject m_BtnReplace; // 데이터교체
    public SysFontText m_strMsg;

    /// <summary>
    /// Read in Awake, Start, EnterPanel and every button handler, so it must be set before the
    /// panel wakes.
    /// </summary>
    public static bool bIsIngame = false; //인게임에서 사용하는지 여부

    #endregion    

    #region private - 프라이빗 변수

    private GameMain m_maingame = null;
    #endregion

    #region Unity 가상함수    

    void Awake()
    {
        OnAwake();
        
        if( bIsIngame ) {
            m_maingame = null;
            m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
            m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
        }
        else {
            m_maingame = GameMain.GetGameMain();
            m_panel_msgbox = m_maingame.m_panel_msgbox;
            m_panel_loading = m_maingame.m_panel_loading;
        }

        // 버튼 클릭 이벤트 설정
        Define.Instance.AddClickEventListener( m_BtnClose, onClickClose );
        Define.Instance.AddClickEventListener( m_BtnLoad, onClickLoad );
        Define.Instance.AddClickEventListener( m_BtnReplace, onClickReplace );
    }

	// Use this for initialization
	void Start () 
    {
        // In-game, the message is set once here because EnterPanel skips it; outside the game,
        // each EnterPanel refreshes it.
        if( bIsIngame ) {
            SetMsg();
        }
	}

    // Update is called once per frame
    void Update()
    {
        if( m_isEntered ) {
            SetEnter();
        }

        // m_maingame is null in in-game mode, so the escape key closes the panel only in the
        // lobby.
        if( m_maingame != null && m_maingame.isKeyUpEscapeKey() ) {
            onClickClose( m_BtnClose );
        }
    }

    // 계약 정보 패널 진입
    void SetEnter()
    {
        // 진입 신호 초기화
        m_isEntered = false;        
    }

    void OnEnable()
    {
        // Assigned on enable and cleared on disable, so the logout callback reaches this panel
        // only while it is active; the handler itself is empty.
        FacebookManager.Instance.logoutComplete = onLogoutComplete;
    }

    void OnDisable()
    {
        FacebookManager.Instance.logoutComplete = null;
    }
    #endregion

    #region public 함수

    // 계약 정보 패널 진입 시 호출
    public override void EnterPanel()
    {
        // 진입 신호 전달
        m_isEntered = true;
        m_popuppanelEntered = true;

        if( !bIsIngame ) {
            SetMsg();
        }
    }

    void SetMsg()
    {
        // LoginConfirm1 receives the nickname and the localized level description as its two
        // arguments.
        string strMsg = Localization.instance.Get( "LoginConfirm1", new object[] { strNickName, Localization.instance.Get( "UserLevelDescKey_" + u8UserLvl ) } );

        m_strMsg.Text = strMsg;
    }

    // 계약 정보 패널 종료 시 호출
    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    #endregion

    #region private 함수

    // 닫기 버튼 클릭 시 
    void onClickClose( GameObject go )
    {
        // A logged-in Facebook session is logged out before the panel closes in either mode.
        if( FB.IsLoggedIn ) {
            FacebookManager.Instance.CallFBLogout();
        }
        
        // 인게임은 다른 스크립트에서도 버튼 클릭 이벤트 처리중이라 딜레이 해제해준다.
        if( bIsIngame ) {
            UIEventListener._OnClickEnabledTime = 0f;
            gameObject.SetActive( false );
        }
        else {
            go.SendMessage( "onAnimActivityTriggerEvent" );
        }
    }

    void onLogoutComplete()
    {
    }

    // 데이터 로드 버튼 클릭 시
    void onClickLoad( GameObject go )
    {
        if( bIsIngame ) {
            UIEventListener._OnClickEnabledTime = 0f;
            // In-game, the message box object is activated before OpenMessageBox is called on it.
            m_panel_msgbox.gameObject.SetActive(true);
        }
        
        // Passes this GameObject along with the LOGIN_LOAD attribute that ReponseMessageBox
        // checks.
        OpenMessageBox( Localization.instance.Get( "LoginConfirm2" ), UIPanelMessageBox.MsgType.MB_OKCancel, (int) PopupAttributes.LOGIN_LOAD, gameObject );
    }
    
    // 데이터 교체 버튼 클릭 시
    void onClickReplace( GameObject go )
    {
        if( bIsIngame ) {
            UIEventListener._OnClickEnabledTime = 0f;
            m_panel_msgbox.gameObject.SetActive(true);
        }
        
        OpenMessageBox( Localization.instance.Get( "LoginConfirm3" ), UIPanelMessageBox.MsgType.MB_OKCancel, (int) PopupAttributes.LOGIN_REPLACE, gameObject );
    }

    public override void ReponseMessageBox( int clickType )
    {
        if( clickType == (int) UIPanelMessageBox.MsgType.MB_OK ) {
            if( UIPanelMessageBox.m_attribute == (int) PopupAttributes.LOGIN_LOAD ) {
                if( bIsIngame ) {
                    // The tutorial page is advanced only when loading in-game.
                    UIPanelTutorial.SetCurrentPage( (int) TutorialEventType.ClickFacebookContractFlash );
                }

                // Load and replace differ only in this flag, the in-game tutorial step and the
                // lobby mission cleanup; both reset the Facebook login.
                GameTitle._bIsReplaceLogin = false;

                StartNetworkLoading();

                if( null != m_maingame ) {
                    // Lobby mission popups are cleared only outside the game and only on load.
                    m_maingame.ClearLobbyMissionPopup();
                }

                GameMain.ResetLogin( EPLATFORM_TYPE.ePlatformType_FaceBook, false );

            }
            else if( UIPanelMessageBox.m_attribute == (int) PopupAttributes.LOGIN_REPLACE ) {
                GameTitle._bIsReplaceLogin = true;

                StartNetworkLoading();
                GameMain.ResetLogin( EPLATFORM_TYPE.ePlatformType_FaceBook, false );
            }
        }
       else if( clickType == 0 && bIsIngame )
        {
            // A clickType of 0 in-game only clears the click delay; other non-OK clicks do nothing
            // here.
            UIEventListener._OnClickEnabledTime = 0f;
         }

    }


    #endregion
    
}
