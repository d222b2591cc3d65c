/*
 * Shows details for one gem, with close, sell and combine buttons. SetGemInfo stores the gem and
 * fills the contents, the type label and the combine button state. Combine hands the gem to
 * ShowCombineGem, while sell asks for confirmation with a box tagged 100, whose YES sends a sell
 * request for that single rune slot. The sell callback applies the server's gold and removed
 * slots, resorts the list, and hides the panel whether or not the sale succeeded.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelInventoryGemInfo : UIPopupPanel
{
	public GameObject m_BtnClose;	
	public GameObject m_BtnSell;
	public GameObject m_BtnCombineGem;

	public UIPanelInventoryGemContents m_GemContents;
	public UILabel m_strEquipTypeObj;
	public UISprite m_EquipTypeImage;
	
	private GameMain m_maingame;
	
	private MuhanDefine.iRuneInfo m_Gem;
	
	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnSell, onClickSell);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnCombineGem, onClickCombineGem);
	}
	
	// Use this for initialization
	void OnEnable () 
	{
	}
	
	void OnDisable()
	{
	}	
	
	// Update is called once per frame
	void Update ()
	{
		if(m_isEntered)
		{
			SetEnter();
		}
	}
	
	void SetEnter()
	{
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

	// event OnClick Functions
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		UIPanelInventoryMain.Instance().HideGemInfo();
	}

	void onClickCombineGem(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		UIPanelInventoryMain.Instance().ShowCombineGem(ref m_Gem);
	}
	
	void onClickSell(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		
		// The prompt shows the absolute value of the configured sell price for the gem's grade.
		int nPrice = Mathf.Abs(SytaLin.CGameConfig.GetSellRuneItemPrice((byte)m_Gem.Grade));
		OpenMessageBox(Localization.instance.Get("AskSellGem", nPrice), UIPanelMessageBox.MsgType.MB_OKCancel, 100, this.gameObject);	
	}

	public override void ReponseMessageBox(int clickType)
	{
		if (clickType == UIPanelMessageBox.YES)
		{
			if(UIPanelMessageBox.m_attribute == 100)
			{
				// The equipment list is sent empty; only this gem's slot goes in the rune list.
				List<short> listEquipSlot = new List<short>();
				List<short> listRuneSlot = new List<short>();
				
				listEquipSlot.Clear();
				listRuneSlot.Clear();
				listRuneSlot.Add((short)m_Gem.Slot);
				
				StartNetworkLoading();
				// The callback is registered before the request is sent, so the reply is routed to
				// this panel.
				WebClient.Instance.EventDelegate.OnSellEquipNRuneItemToShop = SellEquipItemListToShopCallback;
				SytaLin.CSellEquipNRuneItemToShopRequest request = new SytaLin.CSellEquipNRuneItemToShopRequest();
				request.listEquipSlot = listEquipSlot;
				request.listRuneSlot = listRuneSlot;
				WebClient.Instance.Command.SellEquipNRuneItemToShop( request );
			}
		}
	}

	void SellEquipItemListToShopCallback(SytaLin.CSellEquipNRuneItemToShopNotify notify)
	{
		// Loading is stopped first, before any error box opens.
		StopNetworkLoading();
		
		bool bSuccess = notify.Result;
		int nError = notify.ErrorCode;
		
		if (bSuccess)
		{
			MuhanDefine.iLogin.Inst.GameMoney = notify.i32RemainGold;

			// Removals follow the slots the server returns, not the slot that was sent; a null
			// list is skipped.
			if(notify.listEquipSlot != null)
			{
				int nCount = notify.listEquipSlot.Count;
				
				for(int i = 0; i < nCount; i++)
				{
					MuhanDefine.iLogin.Inst.remove_equipment(notify.listEquipSlot[i]);
				}
			}
			
			if(notify.listRuneSlot != null)
			{
				int nCount = notify.listRuneSlot.Count;
				
				for(int i = 0; i < nCount; i++)
				{
					MuhanDefine.iLogin.Inst.remove_rune(notify.listRuneSlot[i]);
				}
			}			

			m_maingame.update_panelMainTopPanel();
			m_maingame.playAudioClip("UI_ShopComplete.ogg");

			UIPanelInventoryMain.Instance().GetInvenItemList().ComplateEquipSortting(false);
		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg(nError), UIPanelMessageBox.MsgType.MB_OK);
		}
		
		UIPanelInventoryMain.Instance().HideGemInfo();
	}
	
	public void SetGemInfo(ref MuhanDefine.iRuneInfo _Gem)
	{
		// A Slot of -1 or less changes nothing, so the panel keeps showing its previous gem.
		if(_Gem.Slot > -1)
		{
			m_Gem = _Gem;
			m_GemContents.initialize(ref m_Gem);
			m_GemContents.gameObject.SetActive(true);
			SetEquipType(m_Gem.EquipType);

			// Combine is enabled only for grades below 5.
			MuhanDefine.Define.Instance.SetButtonEnable(m_BtnCombineGem, (m_Gem.Grade < 5));
		}
	}

	public void SetEquipType(int nType)
	{
		// The label text key is "EquipType" plus the type number, e.g. type 2 reads "EquipType2".
		m_strEquipTypeObj.text = Localization.instance.Get("EquipType" + nType);
		UIPanelInventoryMain.SetEquipTypeColor(ref m_EquipTypeImage, nType);
	}
}
