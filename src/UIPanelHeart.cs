/*
 * Heart popup with a close button and a buy button, wired to GameMain's message box and loading
 * panels. Escape and the close button play a cancel sound and send the close trigger to the
 * button. The buy button records shop tab 5 in UIPanelShop._TabValue, then sends the same trigger.
 */
using UnityEngine;

public class UIPanelHeart : UIPopupPanel
{
    public GameObject m_BtnClose;
    public GameObject m_BtnBuyHeart;

    GameMain m_maingame;

    #region INIT
    void Awake()
    {
        OnAwake();
        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;
        
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBuyHeart, onClickBuyHeart);
    }

    void Update()
    {
        // Escape is checked every frame only while the GameMain reference is set.
        if (null != m_maingame)
        {
            if (m_maingame.isKeyUpEscapeKey())
            {
                onClickClose(m_BtnClose);
            }
        }
    }

    #endregion
    #region Override Function
    public override void ReponseMessageBox(int clickType)
    {
    }
    //panel entered
    public override void EnterPanel()
    {
        m_popuppanelEntered = true;
    }
    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }
    #endregion
    #region EventHandler
    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg", false);
        go.SendMessage("onAnimActivityTriggerEvent");
    }
    void onClickBuyHeart(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg", false);
        
        // 유료 하트 구입 탭으로 이동
        UIPanelShop._TabValue = 5;
        // Sending the message to the clicked buy button makes it share the close button's trigger.
        go.SendMessage("onAnimActivityTriggerEvent");
    }
    #endregion
    #region Functions
    #endregion
}
