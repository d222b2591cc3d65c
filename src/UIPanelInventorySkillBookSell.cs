/*
 * Confirms selling one or more skill books and sends the sale. The caller fills the static
 * _listSkillbookSlot with inventory slots before the panel is enabled. OnEnable looks up each
 * slot's item key in ArrSkillStoneInfo and its level in the static skill-stone data, then either
 * fills the single view or copies m_content into the item slots, summing the prices into
 * m_resellValue. ExitPanel destroys those copies and resets the sum, and the server callback
 * updates gold, removes the sold books and refreshes the skill panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelInventorySkillBookSell : UIPopupPanel
{
    public GameObject m_BtnClose;
    public GameObject m_BtnSell;

    public GameObject m_SingleItemSellObj;
    public GameObject m_MultiItemSellObj;

    public UIPanelSkillStoneContent m_content;
    public UIPanelSkillStoneContent m_SingleItem;
    public GameObject[] m_objItemSlots;

    public UILabel m_strResellValue;
    public UILabel m_strSellMessage;

    private GameMain m_maingame;
    /// <summary>
    /// Running total that SetMultiSkillBook adds to and ExitPanel sets back to 0; SetSingleItem
    /// does not use it.
    /// </summary>
    private int m_resellValue;

    /// <summary>
    /// Copies of m_content made for the multi view; ExitPanel destroys them.
    /// </summary>
    private List<GameObject> m_listInstiatedObjects = new List<GameObject>();

    /// <summary>
    /// Slots to sell, shared with the opening code and cleared after a successful sale.
    /// </summary>
    public static List<int> _listSkillbookSlot = new List<int>();

    // Use this for initialization
    void Awake()
    {
        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickExit);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnSell, onClickSell);
    }

    void Start()
    {
    }

    /// <summary>
    /// The view is built here rather than in SetEnter, so it reflects _listSkillbookSlot as it
    /// stands when the panel is activated. Exactly one slot uses the single view; any other count,
    /// including zero, uses the multi view.
    /// </summary>
    void OnEnable()
    {
        m_strSellMessage.gameObject.SetActive(false);
        if (_listSkillbookSlot.Count == 1)
        {
            m_SingleItemSellObj.SetActive(true);
            m_MultiItemSellObj.SetActive(false);
            SetSingleItem();
        } 
        else
        {
            m_SingleItemSellObj.SetActive(false);
            m_MultiItemSellObj.SetActive(true);
            SetMultiItem();
        }
    }

    void Update()
    {
        if(m_isEntered == true)
            SetEnter();

        if(GameMain.isEscapeKey())
            onClickExit(m_BtnClose);
    }

    void SetEnter()
    {
        m_isEntered = false;
    }

    public override void ReponseMessageBox(int clickType)
    {
        // Only the OK reply to the 1101 box, which is opened after a successful sale, triggers the
        // close button's animation event.
        if ((clickType == 1) && (UIPanelMessageBox.m_attribute == 1101))
        {
            m_BtnClose.SendMessage("onAnimActivityTriggerEvent");
        }
    }

    void onClickSell(GameObject go)
    {
        StartNetworkLoading();
        WebClient.Instance.EventDelegate.OnSellStoneItemToShop = onSellStoneItemNotifyCallback;
        SytaLin.CSellStoneItemToShopRequest req = new SytaLin.CSellStoneItemToShopRequest();

        // Every listed slot is sent, including slots past the visible item slots.
        for (int i = 0; i < _listSkillbookSlot.Count; i++)
        {
            req.listStoneSlot.Add((short)_listSkillbookSlot[i]);
        }
        WebClient.Instance.Command.SellStoneItemToShop(req);
    }

    void onClickExit(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    public override void EnterPanel()
    {
        m_isEntered = true;
        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
        // Unity's null check also skips copies that have already been destroyed.
        foreach (GameObject obj in m_listInstiatedObjects)
        {
            if (obj != null)
                Destroy(obj);
        }
        m_listInstiatedObjects.Clear();
        m_resellValue = 0;
    }

    void SetSingleItem()
    {
        int ItemSlot = _listSkillbookSlot[0];
        int ItemKey = 0;
        // Linear search of the slot-to-key pairs. If the slot is absent, ItemKey stays 0 and the
        // single view is not initialised.
        foreach (KeyValuePair<short, int> kvp in MuhanDefine.iLogin.Inst.ArrSkillStoneInfo)
        {
            if (ItemSlot == kvp.Key)
            {
                ItemKey = kvp.Value;
                break;
            }
        }

        if (ItemKey > 0)
        {
            m_SingleItem.initialize(ItemKey, ItemSlot);
            m_SingleItemSellObj.SetActive(true);
            m_MultiItemSellObj.SetActive(false);
        }
        m_strSellMessage.gameObject.SetActive(true);
        MuhanDefine.iSkillStoneItem SkillStoneData;
        StaticData.Instance.GetSkillStoneItem.TryGetValue(ItemKey, out SkillStoneData);

        // Level 3 and above gets the confirmation warning; lower levels get the plain sell text.
        if (SkillStoneData.SkillLvl >= 3)
        {
            m_strSellMessage.text = Localization.instance.Get("ConfirmSkillbookSell");
            m_strSellMessage.gameObject.SetActive(true);
        }
        else
        {
            m_strSellMessage.text = Localization.instance.Get("EquipItemSellMsg");
        }

        // Mathf.Abs keeps the displayed price non-negative, whatever sign the config returns.
        int nOrigin = Mathf.Abs(SytaLin.CGameConfig.GetSellStoneItemPrice((short)SkillStoneData.SkillLvl));
        m_strResellValue.text = nOrigin.ToString("#,###");
    }

    void SetMultiItem()
    {
        // The message label stays hidden from OnEnable unless some book reaches level 3. In that
        // case SetMultiSkillBook switches both its text and its visibility, and a later
        // lower-level book does not switch it back.
        m_strSellMessage.text = Localization.instance.Get("EquipItemSellMsg");
        m_content.gameObject.SetActive(false);

        // Only as many slots as the array holds are filled; books beyond that are sold too, so
        // they are not shown but still priced.
        for (int i = 0; i < m_objItemSlots.Length; i++)
        {
            m_objItemSlots[i].SetActive(false);
            if (i < _listSkillbookSlot.Count)
            {
                m_objItemSlots[i].SetActive(true);
                SetMultiSkillBook(_listSkillbookSlot[i], i);
            }
        }
        // For example, with 8 item slots and 10 books, books 8 and 9 get no copy here but still
        // add to m_resellValue.
        for (int i = m_objItemSlots.Length; i < _listSkillbookSlot.Count; i++)
        {
            SetMultiSkillBook(_listSkillbookSlot[i], i);
        }

        m_SingleItemSellObj.SetActive(false);
        m_MultiItemSellObj.SetActive(true);
        m_strResellValue.text = m_resellValue.ToString("#,###");
    }

	void SetMultiSkillBook(int iSlot, int iIndex)
	{
		// A fresh copy per slot under that slot's transform; localScale is reset because
		// reparenting keeps the world scale. A book past the slots gets no copy.
		UIPanelSkillStoneContent item = null;
		if (iIndex < m_objItemSlots.Length)
		{
			item = Instantiate(m_content) as UIPanelSkillStoneContent;
			m_listInstiatedObjects.Add(item.gameObject);
			item.transform.parent = m_objItemSlots[iIndex].gameObject.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.gameObject.SetActive(true);
		}
        // Same lookup as SetSingleItem. A slot missing from ArrSkillStoneInfo leaves ItemSN at 0
        // and the copy uninitialised.
        int ItemSN = 0;
        foreach (KeyValuePair<short, int> kvp in MuhanDefine.iLogin.Inst.ArrSkillStoneInfo)
        {
            if (iSlot == kvp.Key)
            {
                ItemSN = kvp.Value;
                if (item != null)
                    item.initialize(ItemSN, iSlot);
                break;
            }
        }

        MuhanDefine.iSkillStoneItem SkillStoneData;
        StaticData.Instance.GetSkillStoneItem.TryGetValue(ItemSN, out SkillStoneData);

        if (SkillStoneData.SkillLvl >= 3)
        {
            m_strSellMessage.text = Localization.instance.Get("ConfirmSkillbookSell");
            m_strSellMessage.gameObject.SetActive(true);
        }

		// Each book adds its level's price; for example, books of levels 1, 1 and 3 add the
		// level-1 price twice and the level-3 price once.
		m_resellValue += Mathf.Abs(SytaLin.CGameConfig.GetSellStoneItemPrice((short)SkillStoneData.SkillLvl));
	}

    void onSellStoneItemNotifyCallback(SytaLin.CSellStoneItemToShopNotify notify)
    {
        StopNetworkLoading();

        bool Result = notify.Result;
        int error = notify.ErrorCode;
        if (Result == true)
        {
            MuhanDefine.iLogin.Inst.GameMoney = (int)notify.i32RemainGold;
            // Removal uses the slots the server reports as sold.
            foreach (short nSlot in notify.listStoneSlot)
            {
                MuhanDefine.iLogin.Inst.remove_skillStone(nSlot);
            }
            // The skill book list and the character skill panel are rebuilt so that they no longer
            // show the sold books.
            m_maingame.m_panelMain.GetSkillBookList().initBooks();
            m_maingame.m_panelMain.GetPanelCharacterSkill().SetCharacter(
                m_maingame.m_panelMain.GetPanelCharacterSkill().m_objCharcterInfo.get_info());
            _listSkillbookSlot.Clear();
            GameMain.GetGameMain().m_panelTop.set_display();

            // Attribute 1101 ties this box to ReponseMessageBox; the close animation is also
            // triggered directly just below.
            OpenMessageBox(Localization.instance.Get("SkillbookSellComplete"),
                UIPanelMessageBox.MsgType.MB_OK, 1101, m_maingame.gameObject);

            m_BtnClose.SendMessage("onAnimActivityTriggerEvent");
        }
        else
        {
            // Failure shows the error text with attribute 2000, which ReponseMessageBox ignores.
            OpenMessageBox(GetErrorMsg(error), UIPanelMessageBox.MsgType.MB_OK, 
                2000, m_maingame.gameObject);
        }
    }
}
