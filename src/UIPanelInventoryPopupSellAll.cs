/*
 * Confirms selling either one equipment item or a selection of equipment and gems, shows the items
 * and the total price, and sends the sale. The caller sets bIsSingleItem and _Equip, or fills
 * UIPanelInventoryItemList.m_SelectItemList, and then calls EnterPanel. On the next frame SetEnter
 * builds the single or multi view, sorting the shared selection list in place. onClickSell splits
 * the selection into equipment and rune slot lists for one request, and the callback applies the
 * server's result to gold and inventory and resets the selection.
 */
using UnityEngine;

public class UIPanelInventoryPopupSellAll : UIPopupPanel
{
	/// <summary>
	/// When true, only _Equip is sold; when false, the whole shared selection list is sold.
	/// </summary>
	public		static	bool				bIsSingleItem;
	public		static	MuhanDefine.iEquip	_Equip;

	public		GameObject		m_BtnClose;
	public		GameObject		m_BtnSell;

	public		UIPanelInventoryEquipContents[]	m_SellItemList;
	public		UIEquipSlot				m_EquipSlot;

	public		UILabel					m_strSellMsg;
	public		UILabel					m_strPrice;

	public		GameObject				m_SingleItemSellObj;
	public		GameObject				m_MultiItemSellObj;

	private		GameMain				m_maingame;

	/// <summary>
	/// Blocks repeat sells: the flag is set on the first click and cleared only by SetEnter, so
	/// each opening sends at most one request.
	/// </summary>
	private		bool					m_bIsClickSell = false;

	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnSell, onClickSell);
	}

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        
    }

    void Update()
    {
        if(m_isEntered == true)
            SetEnter();

        if (GameMain.isEscapeKey())
            onClickClose(m_BtnClose);
    }

    void SetEnter()
    {
		if (bIsSingleItem)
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
		
		m_bIsClickSell = false;
        m_isEntered = false;
    }

	void SetSingleItem()
	{
		m_strSellMsg.gameObject.SetActive(true);
		// Grade 4 and above gets the stronger warning text.
		if (_Equip.EquipGrade >= 4)
		{
			m_strSellMsg.text = Localization.instance.Get("SEquipItemSellMsg");
		}
		else
		{
			m_strSellMsg.text = Localization.instance.Get("EquipItemSellMsg");
		}
		
		// The "#,###" format prints nothing for 0, so a zero price leaves the label empty.
		int nOrigin = SytaLin.CGameConfig.GetSellEquipItemPrice((byte)_Equip.EquipGrade);
		m_strPrice.text = nOrigin.ToString("#,###");

		m_EquipSlot.initialize(ref _Equip);
	}

	void SetMultiItem()
	{
		// The shared list is sorted in place below before it is read, so both the row order and
		// the later request order follow the sort.
		int nCount = UIPanelInventoryItemList.m_SelectItemList.Count;

		bool bIsConfirmSell = true;
		m_strSellMsg.text = Localization.instance.Get("EquipItemSellMsg");
        m_strSellMsg.gameObject.SetActive(true);
		
		SortSelectItemListForGrade();

        int allItemSellSum = 0;
        int nPrice = 0;
        // At most ten rows are filled, so m_SellItemList needs at least ten entries. With more
        // than ten selected, only the first ten after sorting are shown and added to the displayed
        // total.
        for (int i = 0; i < 10; i++)
		{
			if (i >= nCount)
            {
                m_SellItemList[i].gameObject.SetActive(false);
                continue;
            }

			// The text switches to the stronger warning at the first gem, or at the first
			// equipment item of grade 4 or more; after that the flag stops further checks.
			if (bIsConfirmSell == true)
			{
				if (UIPanelInventoryItemList.m_SelectItemList[i].bIsEquipItem == true)
				{
					iInvenItem _iItem = UIPanelInventoryItemList.m_SelectItemList[i];
					if (_iItem._iEquip.EquipGrade >= 4)
					{
						bIsConfirmSell = false;
						m_strSellMsg.text = Localization.instance.Get("SEquipItemSellMsg");
					}
				}
				else
				{
					bIsConfirmSell = false;
					m_strSellMsg.text = Localization.instance.Get("SEquipItemSellMsg");
				}
			}

			// per item sum
			if (UIPanelInventoryItemList.m_SelectItemList[i].bIsEquipItem)
            {
                iInvenItem itemEquip = UIPanelInventoryItemList.m_SelectItemList[i];
                nPrice = SytaLin.CGameConfig.GetSellEquipItemPrice((byte)itemEquip._iEquip.EquipGrade);
            }
            else
            {
                iInvenItem itemGem = UIPanelInventoryItemList.m_SelectItemList[i];
                nPrice = SytaLin.CGameConfig.GetSellRuneItemPrice((byte)itemGem._iGem.Grade);
            }

            // Running total: for example, two equipment items priced 100 and 250 plus a gem priced
            // 50 give 400, shown as "400".
            allItemSellSum += nPrice;

			m_SellItemList[i].initialize(UIPanelInventoryItemList.m_SelectItemList[i]);
			m_SellItemList[i].gameObject.SetActive(true);				
		}

		m_strPrice.text = allItemSellSum.ToString("#,###");
	}


	/// <summary>
	/// 등급순으로 정렬
	/// </summary>
	public void SortSelectItemListForGrade()
	{
		// Equipment comes before gems, and equipment runs from highest grade down. Two gems, or
		// two items of equal grade, compare as equal, so List.Sort does not keep their relative
		// order. For example, grades 2 and 5 plus a gem sort as 5, 2, gem.
		UIPanelInventoryItemList.m_SelectItemList.Sort((x, y) =>
			   {
				   // Gem은 나중에 번들에 나오게 한다.
				   if (!x.bIsEquipItem && y.bIsEquipItem) return 1;
				   else if (x.bIsEquipItem && !y.bIsEquipItem) return -1;
				   else if (x.bIsEquipItem && y.bIsEquipItem)
				   {
					   // 등급순으로 정렬
					   if (x._iEquip.EquipGrade < y._iEquip.EquipGrade) return 1;
					   else if (x._iEquip.EquipGrade > y._iEquip.EquipGrade) return -1;
				   }
				   return 0;
			   }
			  );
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

	void SendSell()
	{
	}
	
	void onClickSell(GameObject go)
    {
		if (m_bIsClickSell == true)
			return;

		m_bIsClickSell = true;

        m_maingame.playAudioClip("UI_Button.ogg");

        int nCount = UIPanelInventoryItemList.m_SelectItemList.Count;

		System.Collections.Generic.List<short> sellEquipList = new System.Collections.Generic.List<short>();
		System.Collections.Generic.List<short> sellRuneList = new System.Collections.Generic.List<short>();
		sellEquipList.Clear();
		sellRuneList.Clear();
		// A single sale puts only _Equip's slot in the equipment list and leaves the rune list
		// empty.
		if (bIsSingleItem == true)
		{
			sellEquipList.Add((short)_Equip.Slot);
		}
		else
		{
			for (int i = 0; i < nCount; i++)
			{
				if (UIPanelInventoryItemList.m_SelectItemList[i].bIsEquipItem == true)
				{
					sellEquipList.Add((short)UIPanelInventoryItemList.m_SelectItemList[i]._iEquip.Slot);
				}
				else
				{
					sellRuneList.Add((short)UIPanelInventoryItemList.m_SelectItemList[i]._iGem.Slot);
				}
			}
		}
		
        StartNetworkLoading();
        // The handler is bound before sending so that the reply reaches
        // SellEquipItemListToShopCallback.
        WebClient.Instance.EventDelegate.OnSellEquipNRuneItemToShop = SellEquipItemListToShopCallback;
        SytaLin.CSellEquipNRuneItemToShopRequest req1 = new SytaLin.CSellEquipNRuneItemToShopRequest();
        req1.listEquipSlot = sellEquipList;
        req1.listRuneSlot = sellRuneList;
        WebClient.Instance.Command.SellEquipNRuneItemToShop(req1);
    }

    void SellEquipItemListToShopCallback(SytaLin.CSellEquipNRuneItemToShopNotify notify)
    {
        StopNetworkLoading();
        bool Result = notify.Result;
        int nErrorCode = notify.ErrorCode;

        if (Result == true)
        {
            // Gold is taken from the server's remaining total rather than added up locally.
            MuhanDefine.iLogin.Inst.GameMoney = notify.i32RemainGold;

            // Items are removed by the slots the server returns, not by the slots requested; a
            // null list removes nothing of that kind.
            if (notify.listEquipSlot != null)
            {
                int nEquipCount = notify.listEquipSlot.Count;

                for (int i = 0; i < nEquipCount; i++)
                {
                    MuhanDefine.iLogin.Inst.remove_equipment(notify.listEquipSlot[i]);
                }
            }

            if (notify.listRuneSlot != null)
            {
                int nGemcount = notify.listRuneSlot.Count;
                for (int i = 0; i < nGemcount; i++)
                {
                    MuhanDefine.iLogin.Inst.remove_rune(notify.listRuneSlot[i]);
                }
            }

            m_maingame.playAudioClip("UI_ShopComplete.ogg");
            m_maingame.update_panelMainTopPanel();
            // After a successful sale the selection is reset and the item view is refreshed
            // through HideItemMain(false).
            UIPanelInventoryMain.Instance().GetInvenItemList().ResetSelectedSellItemList();
            UIPanelInventoryMain.Instance().HideItemMain(false);
        }
        else
        {
            m_maingame.OpenMessageBox(GetErrorMsg(nErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }

        // Runs after both success and failure, so the button's animation event is triggered
        // whatever the result.
        m_BtnSell.SendMessage("onAnimActivityTriggerEvent");
    }

}
