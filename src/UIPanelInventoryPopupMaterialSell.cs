/*
 * Lets the player choose how many equipment materials to sell, shows the price, and sends the sale
 * request. EnterPanel only raises m_isEntered, and the next Update calls SetEnter, which zeroes
 * the count and shows the owned total. The plus and minus handlers then move m_nSellCount between
 * 0 and the owned count and recompute m_nPrice from it. onClickSell sends that count to the
 * server, with the reply routed to the inventory main panel's callback.
 */
using UnityEngine;

public class UIPanelInventoryPopupMaterialSell : UIPopupPanel
{
    public	GameObject		m_BtnClose;
    public	GameObject[]	m_BtnPlus;
    public	GameObject[]	m_BtnMinus;
    public	GameObject		m_BtnSell;

    public UILabel			m_strSellMatNum;
    public	UILabel			m_strCurMatNum;
    public	UILabel			m_strPrice;

    private GameMain		m_maingame;

    /// <summary>
    /// Number of materials chosen for sale; the plus and minus handlers keep it between 0 and
    /// iLogin.Inst.EquipMaterialCnt, and SetEnter resets it to 0.
    /// </summary>
    private int				m_nSellCount;
    /// <summary>
    /// Price for m_nSellCount, set to ten per material by the plus and minus handlers.
    /// </summary>
    private int				m_nPrice;

    void Awake()
    {
        OnAwake();
        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnSell, onClickSell);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnPlus[0], onClickPlus);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnPlus[1], onClickPlus);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnPlus[2], onClickPlus);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnMinus[0], onClickMinus);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnMinus[1], onClickMinus);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnMinus[2], onClickMinus);
    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        
    }

    /// <summary>
    /// SetEnter runs on the first frame after EnterPanel and clears the flag, so the labels are
    /// refreshed once per opening rather than every frame.
    /// </summary>
    void Update()
    {
        if(m_isEntered == true)
            SetEnter();

        if(GameMain.isEscapeKey())
            onClickClose(m_BtnClose);
    }

    void SetEnter()
    {
        m_nSellCount = 0;

        m_strSellMatNum.text = "0";
        m_strPrice.text = "0";

        m_strCurMatNum.text = MuhanDefine.iLogin.Inst.EquipMaterialCnt.ToString("#,##0");

        m_isEntered = false;
    }

    public override void EnterPanel()
    {
        m_isEntered = true;
        m_popuppanelEntered = true;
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

    void onClickPlus(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");

        // The button's index in m_BtnPlus sets the step: index 0 adds 1, index 1 adds 5 and index
        // 2 adds 10. For example, with 3 materials owned and a count of 0, index 2 gives 10, which
        // is clamped to 3, for a price of 30.
        for (int i = 0; i < 3; i++)
        {
            if (m_BtnPlus[i] == go)
            {
                int nValue = 1;
                if (i > 0)
                    nValue = i * 5;

                m_nSellCount += nValue;

                if (MuhanDefine.iLogin.Inst.EquipMaterialCnt < m_nSellCount)
                    m_nSellCount = MuhanDefine.iLogin.Inst.EquipMaterialCnt;

                m_strSellMatNum.text = m_nSellCount.ToString("#,##0");

                m_nPrice = m_nSellCount * 10;
                m_strPrice.text = m_nPrice.ToString("#,##0");
                break;
            }
        }
    }

    void onClickMinus(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");

        // Uses the same steps as onClickPlus, but subtracts them and clamps at 0. For example, a
        // count of 4 with index 1 gives -1, which is clamped to 0, for a price of 0.
        for (int i = 0; i < 3; i++)
        {
            if (m_BtnMinus[i] == go)
            {
                int nValue = 1;
                if (i > 0)
                    nValue = i * 5;

                m_nSellCount -= nValue;

                if (0 > m_nSellCount)
                    m_nSellCount = 0;

                m_strSellMatNum.text = m_nSellCount.ToString("#,##0");

                m_nPrice = m_nSellCount * 10;
                m_strPrice.text = m_nPrice.ToString("#,##0");
                break;                    
            }
        }
    }

    void onClickSell(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        if (MuhanDefine.iLogin.Inst.GameMoney < m_nPrice)
        {
	        // Attribute 220 tags this message box so that ReponseMessageBox can recognise its
	        // reply.
	        this.m_maingame.OpenMessageBox(Localization.instance.Get("NotEnoughGold"), UIPanelMessageBox.MsgType.MB_OK, 220, this.gameObject);
		}
		else
	        {
            // A count of 0 sends no request.
            if (m_nSellCount > 0)
            {
                StartNetworkLoading();
                // The reply handler is bound before the command is sent, so the response goes to
                // UIPanelInventoryMain's callback rather than to this popup.
                WebClient.Instance.EventDelegate.OnSellEquipMaterialToShop = UIPanelInventoryMain.Instance().SellEquipMaterialToShopCallback;
                SytaLin.CSellEquipMaterialToShopRequest req = new SytaLin.CSellEquipMaterialToShopRequest();
                req.i32SellEquipMaterialCnt = m_nSellCount;
                WebClient.Instance.Command.SellEquipMaterialToShop(req);
                go.SendMessage("onAnimActivityTriggerEvent");
            }
        }
	}

	public override void ReponseMessageBox(int clickType)
    {
        // Only clickType 1 on the box opened with attribute 220 is forwarded to the top panel's
        // onClickGameMoney handler.
        if (clickType != 1)
            return;

        if (UIPanelMessageBox.m_attribute == 220)
            m_maingame.m_panelTop.SendMessage("onClickGameMoney", m_maingame.m_panelTop.m_BtnGameMoney);
    }
}
