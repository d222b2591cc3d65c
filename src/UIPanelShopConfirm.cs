/*
 * Confirmation popup for a shop item. Callers set the static _Category and _Kind before opening
 * the panel. EnterPanel only raises m_isEntered, and the next LateUpdate runs update_entered,
 * which shows the one content view for the category, initializes it and toggles the VAT label. The
 * close button and the Escape key both play the cancel sound and trigger the exit animation.
 */
using UnityEngine;
using MuhanDefine;
using StaticDataDefine;
using SytaLin;
using GarmeLia.Common;

public class UIPanelShopConfirm : UIPopupPanel
{
    /// <summary>
    /// One-based category that selects one of the six content views: 1 maps to index 0 and 6 to
    /// index 5.
    /// </summary>
    public static int _Category;
    public static int _Kind;

    GameMain m_maingame;

    public UIShopContents[] m_shopContents = new UIShopContents[6];
    public UILabel m_strVAT;
    
    public GameObject m_BtnClose;

    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
    }

	// Use this for initialization
	void OnEnable()
	{
	}

    void update_entered()
    {
        // Cleared first so that the setup runs once per EnterPanel, not on every frame.
        m_isEntered = false;

        // For example, _Category 3 activates m_shopContents[2] and hides the other five; a value
        // of 0 or less skips all setup.
        if (_Category > 0)
        {
            for (int i = 0; i < 6; i++)
            {
                if (m_shopContents[i] != null)
                {
                    m_shopContents[i].gameObject.SetActive(i == _Category - 1);
                }
            }

            if (m_shopContents[_Category - 1] != null)
            {
                m_shopContents[_Category - 1].initialize(_Category, _Kind);
            }

            if (m_strVAT != null)
            {
                iShopItem shopData = m_shopContents[_Category - 1].GetShopData();
                // The VAT note is shown only when the item has a cost in won greater than 0.
                m_strVAT.gameObject.SetActive(shopData.GetCostForWon() > 0);
            }
        }

        m_popuppanelEntered = true;            
    }

	// Update is called once per frame
	void LateUpdate () 
	{
        if (m_isEntered == true)
        {
            update_entered();
        }

        if (m_maingame != null)
        {
            // Escape is handled like pressing the close button.
            if (m_maingame.isKeyUpEscapeKey() == true)
            {
                onClickClose(m_BtnClose);
            }
        }

	}

    public override void ReponseMessageBox(int clickType)
    {
        if (clickType == 1)
        {
        }
    }

    public override void EnterPanel()
    {
        m_isEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

}
