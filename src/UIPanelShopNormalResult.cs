/*
 * Shows a plain message from the static _Comment after a purchase, and closes with the OK button.
 */
using UnityEngine;
using MuhanDefine;
using StaticDataDefine;

public class UIPanelShopNormalResult : UIPopupPanel
{
    /// <summary>
    /// Set by the previous panel, for example the event confirm after a successful purchase, before
    /// this one is entered.
    /// </summary>
    public static string _Comment;

    public GameObject m_BtnOK;
    public UILabel m_strComment;

    GameMain m_maingame;

    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
    }

    public override void ReponseMessageBox(int clickType)
    {
    }

    public override void EnterPanel()
    {
        m_popuppanelEntered = true;

        // The text is read on each entry, so the latest value set by the caller is the one shown.
        m_strComment.text = _Comment;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    void onClickOK(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }
}
