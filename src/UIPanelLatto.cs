/*
 * Runs a random gold draw popup. EnterPanel starts the animation and sound, registers a reply
 * handler and sends a gold-shop request for _LattoID. The animation pauses itself at an event with
 * value 900 until a successful reply arrives, after which Update turns it back on. On success the
 * label shows the gold gained, measured as the change in game money across the purchase callback.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelLatto : UIPopupPanel {
    
    #region public - 퍼블릭 변수

    /// <summary>
    /// Public static, so any code can choose which draw the next EnterPanel requests.
    /// </summary>
    public static int _LattoID = 401;  // 401~406
    
    public GameObject   m_BtnOK; // 확인 버튼
    public UILabel m_strGold;

    #endregion

    #region private - 프라이빗 변수

    private GameMain m_maingame = null;
    
    /// <summary>
    /// Cleared by EnterPanel and set only by a successful reply; a failed reply leaves the
    /// animation paused at its idle event.
    /// </summary>
    private bool m_isReceivePacket = false;

    #endregion

    #region Unity 가상함수

    void Awake()
    {
        OnAwake();
        
        m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        // 랜덤뽑기 확인 버튼
        Define.Instance.AddClickEventListener( m_BtnOK, onClickOK );
    }

    void Update()
    {
        // Checked every frame, so the animation resumes on the first frame after the reply
        // arrives.
        if( !animation.enabled && m_isReceivePacket ) {
            animation.enabled = true;
        }
    }

    #endregion

    #region public 함수

    // 랜덤 뽑기 연출 시작
    public override void EnterPanel()
    {
        m_isReceivePacket = false;
        
        // 애니메이션 재생
        animation.enabled = true;
        
        m_maingame.playAudioClip( "UI_Gatcha_Latto.ogg" );
       
        // 랜덤 뽑기 요청
        CPurchaseGoldFromGoldShopRequest req = new CPurchaseGoldFromGoldShopRequest();                
        req.i32GoldID = _LattoID;
        // Assigning replaces any handler registered earlier for this event.
        WebClient.Instance.EventDelegate.OnPurchaseGoldFromGoldShop = new MuhanServer_NotifyHandler.EventHandler_PurchaseGoldFromGoldShop( onPurchaseGoldFromGoldShopEventHandler );
        WebClient.Instance.Command.PurchaseGoldFromGoldShop( req );

        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public void onEventAnimation( int intValue )
    {
        // 애니메이션 Idle 상태에서 패킷을 받지 않은 경우 현재 상태 유지
        if( intValue == 900 && !m_isReceivePacket ) {
            animation.enabled = false;
        }
    }

    #endregion

    #region private 함수

    // 랜덤뽑기
    private void onPurchaseGoldFromGoldShopEventHandler( CPurchaseGoldFromGoldShopNotify notify )
    {
        StopNetworkLoading();
        
        if( notify.Result ) {            
            // Captured before the callback updates the money, e.g. 1,000 before and 1,500 after
            // gives a label of 500.
            int previousGold = (int)iLogin.Inst.GameMoney;

            if( GameMain.PurchaseGoldFromGoldShopCallback( notify.Result, notify.ErrorCode, notify ) ) {
                m_maingame.update_panelMainTopPanel();

                int brandNewGold = (int)iLogin.Inst.GameMoney - previousGold;
                // The format adds thousands separators, e.g. 12500 shows as "12,500".
                m_strGold.text = brandNewGold.ToString( "#,##0" );
            }

            m_isReceivePacket = true;
        }
        else {
            // On failure an error box opens and the packet flag stays false.
            OpenMessageBox( GetErrorMsg( notify.ErrorCode ), UIPanelMessageBox.MsgType.MB_OK, 0, null );
        }
    }
    
    // 확인 버튼 클릭
    private void onClickOK( GameObject go )
    {
        m_maingame.playAudioClip( "UI_Button.ogg", false );
        // SendMessage goes to the button's own GameObject.
        go.SendMessage( "onAnimActivityTriggerEvent" );
    }

    #endregion
}
