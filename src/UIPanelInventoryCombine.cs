/*
 * Lets the player pick two equipment items, a main one at index 0 and a second at index 1, and
 * shows the gold cost and required material for combining them, a step hint and whether the
 * combine button is enabled. Init clears both picks; SetItemInfo and onClickPortrait fill or clear
 * a pick and then recompute the button and the hint. The combine button checks material and gold,
 * then opens a message box whose attribute ReponseMessageBox reads back. Attribute 100 starts the
 * combine by passing both slot numbers to UIPanelInventoryCombineProcess, and 220 opens the gold
 * purchase through the top panel.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelInventoryCombine : UIPopupPanel
{
	public GameObject m_BtnClose;
	public GameObject m_BtnCombineEquip;
	public UILabel m_strPrice;
	public UILabel m_strMatCount;
	
	public UIPanelInventoryEquipContents[] m_EquipContents;
	public GameObject[] m_EmptyEquipSlot;
	
	public GameObject m_Step1;
	public GameObject m_Step2;
	public GameObject m_Step3_Ok;
	public GameObject m_Step3_EmptyMat;
	
	private GameMain m_maingame = null;
	
	/// <summary>
	/// A Slot of -1 marks an empty pick; every emptiness check in this class tests Slot.
	/// </summary>
	private iEquip[] m_Equip = new iEquip[2];
	/// <summary>
	/// True when the owned material covers the requirement for the grade last passed to
	/// SetMatCount.
	/// </summary>
	private bool m_bIsMat = false;
	private int m_nPrice = 0;
	
	public UIPanelInventoryCombine()
	{
	}
	
	void Awake ()
	{
		m_maingame = GameMain.GetGameMain();
		this.m_panel_msgbox = m_maingame.m_panel_msgbox;
		this.m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener (m_BtnClose, onClickClose); 
		Define.Instance.AddClickEventListener(m_BtnCombineEquip, onClickCombineEquip);
		Define.Instance.AddClickEventListener(m_EquipContents[0].gameObject, onClickPortrait);
		Define.Instance.AddClickEventListener(m_EquipContents[1].gameObject, onClickPortrait);
	}
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void Update()
	{		
		if( m_isEntered )
		{
			SetEnter();
		}
	}

	private void SetEnter()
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

	//아이템 착용/장착 해제시 장착창 표시 (아이콘)
	private void SetEquipSlot(int nIndex, bool bIsEquip)
	{
		m_EmptyEquipSlot[nIndex].SetActive(!bIsEquip);
		m_EquipContents[nIndex].gameObject.SetActive(bIsEquip);
	}

	/// <summary>
	/// The button is enabled only when both picks hold an item. The price then comes from the main
	/// item's grade; otherwise it shows 0.
	/// </summary>
	private void SetBtn()
	{
		bool bIsEnable = false;
		
		if( m_Equip[0].Slot > -1 && m_Equip[1].Slot > -1 )
		{
			SetPrice(m_Equip[0].EquipGrade);
			bIsEnable = true;
		}
		else
		{
			SetPrice(-1);
		}
		
		Define.Instance.SetButtonEnable(m_BtnCombineEquip, bIsEnable);
	}
	
	public void Init()
	{
		m_Equip[0].Slot = -1;
		m_Equip[1].Slot = -1;
		m_bIsMat = false;
		SetEquipSlot(0, false);
		SetEquipSlot(1, false);
		SetBtn();
		SetMatCount(-1);
		SetSetp();
	}
	
	
	/// <summary>
	/// For example, owning 3 material when the grade needs 5 shows "3 / 5" and leaves m_bIsMat
	/// false, so SetSetp shows the missing-material hint. The configured count is used as an
	/// absolute value.
	/// </summary>
	private void SetMatCount(int nGrade)
	{
		if( nGrade == -1 )
		{
			m_strMatCount.gameObject.SetActive(false);
			m_bIsMat = false;
		}
		else
		{
			int nMatCnt = System.Math.Abs(SytaLin.CGameConfig.GetEquipMaterialCntForCombineEquipItem((byte)nGrade));
			int nMyMatCnt = iLogin.Inst.EquipMaterialCnt;
			m_bIsMat = nMatCnt <= nMyMatCnt ? true : false;
			
			m_strMatCount.gameObject.SetActive(true);
			m_strMatCount.text = string.Format("{0} / {1}", nMyMatCnt, nMatCnt);
		}
	}
	
	private void SetPrice(int nGrade)
	{
		if( nGrade == -1 )
		{
			m_strPrice.text = "0";
			m_nPrice = 0;
		}
		else
		{
			m_nPrice = System.Math.Abs(SytaLin.CGameConfig.GetCombineEquipItemCost((byte)nGrade));
			m_strPrice.text = string.Format("{0:#,###}", m_nPrice);
		}
	}
	
	/// <summary>
	/// Shows at most one hint, the first that applies: main item missing, second item missing,
	/// material missing, or ready.
	/// </summary>
	public void SetSetp()
	{
		m_Step1.SetActive(false);
		m_Step2.SetActive(false);
		m_Step3_Ok.SetActive(false);
		m_Step3_EmptyMat.SetActive(false);
		
		if( m_Equip[0].Slot < 0 )
		{
			m_Step1.SetActive(true);
		}
		else if( m_Equip[1].Slot < 0 )
		{
			m_Step2.SetActive(true);
		}
		else if( ! m_bIsMat )
		{
			m_Step3_EmptyMat.SetActive(true);
		}
		else if(m_strMatCount.gameObject && m_Equip[0].Slot > -1 && m_Equip[1].Slot > -1)
		{
			m_Step3_Ok.SetActive(true);
		}
	}
	
	/// <summary>
	/// A Slot above -1 stores and shows the item; any other value clears the pick. The material
	/// count is recomputed from this item's grade, or hidden when the pick is cleared.
	/// </summary>
	public void SetItemInfo(int nIndex, ref iEquip _Equip)
	{
		if( _Equip.Slot > -1 )
		{
			m_Equip[nIndex] = _Equip;
			
			m_EquipContents[nIndex].initialize(ref _Equip);
			
			m_EquipContents[nIndex].gameObject.SetActive(true);
			
			SetEquipSlot(nIndex, true);
		
			SetMatCount(_Equip.EquipGrade);
		}
		else
		{
			m_Equip[nIndex].Slot = -1;
			
			SetEquipSlot(nIndex, false);
			
			SetMatCount(-1);
		}
		
		SetBtn();
		SetSetp();
	}
	
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		
		UIPanelInventoryMain.Instance().HideItemCombine();
	}
	
	void onClickCombineEquip(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// Material is checked again here, using the main item's grade. Too little material shows a
		// plain notice, while too little gold asks with attribute 220.
		int nMatCnt = System.Math.Abs(SytaLin.CGameConfig.GetEquipMaterialCntForCombineEquipItem((byte)m_Equip[0].EquipGrade));
		if( iLogin.Inst.EquipMaterialCnt < nMatCnt )
		{
			m_maingame.OpenMessageBox(Localization.instance.Get("NotEnoughMaterial"), UIPanelMessageBox.MsgType.MB_OK);
			return;
		}
		
		if( iLogin.Inst.GameMoney < m_nPrice )
		{
			m_maingame.OpenMessageBox(Localization.instance.Get("NotEnoughCombineGold"), UIPanelMessageBox.MsgType.MB_OKCancel, 220, gameObject);
			return ;
		}
		
		m_maingame.OpenMessageBox(Localization.instance.Get("AskItemCombine"), UIPanelMessageBox.MsgType.MB_OKCancel, 100, gameObject);
	}
	
	void onClickPortrait(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// Clicking a shown item removes that pick and clears its selection in the inventory item
		// list.
		if( m_EquipContents[0].gameObject == go)
		{
			UIPanelInventoryMain.Instance().GetInvenItemList().UnselectSlot(0);
			m_Equip[0].Slot = -1;
			SetEquipSlot(0, false);
		}
		else
		{
			UIPanelInventoryMain.Instance().GetInvenItemList().UnselectSlot(1);
			m_Equip[1].Slot = -1;
			SetEquipSlot(1, false);
		}

		SetBtn();
		SetSetp();
	}
	
	/// <summary>
	/// Returns the grade of the first filled pick, checking the main pick before the second;
	/// returns -1 when both are empty.
	/// </summary>
	public int GetEquipedItemGrade()
	{
		for (int i = 0; i < 2; i++ )
		{
			if( m_Equip[i].Slot >= 0)
				return m_Equip[i].EquipGrade;
		}
		
		return -1;
	}

	public override void ReponseMessageBox(int clickType)
	{
		// Only clickType 1 is acted on, as confirmation; any other value does nothing.
		if( clickType == 1 )
		{
			if(UIPanelMessageBox.m_attribute == 100)
			{
				UIPanelInventoryCombineProcess._MainSlot = m_Equip[0].Slot;
				UIPanelInventoryCombineProcess._SubSlot = m_Equip[1].Slot;
				
				m_BtnCombineEquip.SendMessage("onAnimActivityTriggerEvent");
			}
			else if(UIPanelMessageBox.m_attribute == 220)
			{
				m_maingame.m_panelTop.SendMessage("onClickGameMoney", m_maingame.m_panelTop.m_BtnGameMoney);
			}
		}
	}
}
