/*
 * A popup where the player pairs one equipment item with one gem and pays gold to attach the gem.
 * The inventory feeds its choices through SetItemInfo and SetGemInfo. A Slot of -1 in m_Equip or
 * m_Gem marks that side as empty, and SetActiveBtn and SetStep redraw the button, price and step
 * hint from those two slots. The add button opens a message box whose attribute decides the
 * answer: 100 sends the attach request, and 220 forwards to the top panel's onClickGameMoney.
 * AttachRuneItemCallback applies the server result, removes the gem from the rune list, updates
 * gold and shows the result popup.
 */
using UnityEngine;
using System;

using MuhanDefine;
using SytaLin;

public class UIPanelInventoryAddGem : UIPopupPanel {

	public GameObject		m_BtnClose;

	public UIEquipSlot		m_EquipContents;
	public UIPanelInventoryGemContents m_GemContents;

	public GameObject		m_BtnAddGem;
	public GameObject		m_EmptyGemSlot;
	public GameObject		m_EmptyEquipSlot;
	public UILabel			m_strPrice;

	public GameObject		m_Step1;
	public GameObject		m_Step2;
	public GameObject		m_Step3;

	private GameMain		m_maingame;
	
	MuhanDefine.iEquip		m_Equip;
	MuhanDefine.iRuneInfo	m_Gem;
	/// <summary>
	/// The index of the rune slot on the equipment that the gem goes into. It is sent as u8RuneIdx.
	/// </summary>
	int nRuneIndex;
	/// <summary>
	/// Chooses the callback branch: true updates the selected character's worn equipment, false
	/// updates the inventory list.
	/// </summary>
	bool m_bIsEquipedItem;

	// Use this for initialization
	void Awake () 
	{
		// manager..	
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnAddGem, onClickAddGem);

		Define.Instance.AddClickEventListener(m_EquipContents.gameObject, onClickEquipPortrait); 
		Define.Instance.AddClickEventListener(m_GemContents.gameObject, onClickGemPortrait);
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		// Entering only clears the flag. This popup rebuilds nothing per entry.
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

	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		UIPanelInventoryMain.Instance().HideAddGem(false);
	}

	void onClickAddGem(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);

		// The price depends on the gem's grade. Abs makes a negative configured cost read as
		// positive, both here and in SetActiveBtn.
		Int32 nAddGemCost = Mathf.Abs(CGameConfig.GetAttachRuneItemCost((byte)m_Gem.Grade));
 
		// With too little gold, the box carries attribute 220. Otherwise the confirmation carries
		// attribute 100. ReponseMessageBox routes the YES answer by these numbers.
		if(iLogin.Inst.GameMoney < nAddGemCost)
		{
			m_maingame.OpenMessageBox(
				Localization.instance.Get("NotEnoughAddGemGold"),
				UIPanelMessageBox.MsgType.MB_OKCancel, 220, this.gameObject);
		}
		else
		{
			m_maingame.OpenMessageBox(
				Localization.instance.Get("AddGemMsg", nAddGemCost),
				UIPanelMessageBox.MsgType.MB_OKCancel, 100, this.gameObject);
		}

	}



	public override void ReponseMessageBox(int clickType)
	{
		if(clickType == UIPanelMessageBox.YES)       
		{

			if(UIPanelMessageBox.m_attribute == 100)
			{                
				// The callback is registered before the request is sent, so the reply reaches this
				// popup. The loading indicator is stopped in the callback on both success and
				// failure.
				StartNetworkLoading();    
			
				WebClient.Instance.EventDelegate.OnAttachRuneItem = AttachRuneItemCallback;

				SytaLin.CAttachRuneItemRequest AttachRuneItem = new SytaLin.CAttachRuneItemRequest();
				AttachRuneItem.i16RuneSlot = (Int16)m_Gem.Slot;
				AttachRuneItem.i64ItemDBID = m_Equip.ItemDBID;
				AttachRuneItem.u8RuneIdx = (byte)nRuneIndex;

				WebClient.Instance.Command.AttachRuneItem(AttachRuneItem);            
			}
			else if(UIPanelMessageBox.m_attribute == 220)
			{
				m_maingame.m_panelTop.SendMessage("onClickGameMoney", m_maingame.m_panelTop.m_BtnGameMoney);
			}
		}
	}


	public void Init()
	{
		// Both sides start empty, so the button is disabled and the Step1 hint shows until items
		// are supplied.
		m_Equip.Slot = (Int16)(-1);
		m_Gem.Slot = (Int16)(-1);
		
		SetActiveEquipSlot(false);
		SetActiveGemSlot(false);
	}


	public void SetItemInfo(ref MuhanDefine.iEquip _Equip, bool bIsEquipedItem)
	{
		// An item with Slot > -1 is taken. Anything else clears the equipment side. The worn flag
		// is stored only when an item is taken.
		if( _Equip.Slot > -1)
		{
			m_bIsEquipedItem = bIsEquipedItem;
			m_Equip = _Equip;
			m_EquipContents.initialize(ref m_Equip);
			SetActiveEquipSlot(true);
		}
		else
		{
			 m_Equip.Slot = (Int16)(-1);
			SetActiveEquipSlot(false);
		}

		SetActiveBtn();
		SetStep();
	}

	/// <summary>
	/// Step3 shows when both sides are filled and Step2 when only equipment is. Step1 covers a gem
	/// alone or nothing chosen. For example, equipment Slot 4 with gem Slot -1 shows Step2.
	/// </summary>
	void SetStep()
	{
		m_Step1.SetActive(false);
		m_Step2.SetActive(false);
		m_Step3.SetActive(false);

		if( (m_Equip.Slot > -1)
		 && (m_Gem.Slot > -1))
		{
			 m_Step3.SetActive(true);
		}
		else if( (m_Equip.Slot > -1)
		 && (m_Gem.Slot < 0))
		{
			 m_Step2.SetActive(true);
		}
		else if( (m_Equip.Slot < 0)
		 && (m_Gem.Slot > -1))
		{
			 m_Step1.SetActive(true);
		}
		else if( (m_Equip.Slot < 0)
		 && (m_Gem.Slot < 0))
		{
			 m_Step1.SetActive(true);
		}

	}

	public void SetGemInfo(ref MuhanDefine.iRuneInfo _Gem, int Index)
	{
		// Same rule as SetItemInfo: the gem and its target rune index are stored only when Slot >
		// -1.
		if( _Gem.Slot > -1)
		{
			nRuneIndex = Index;
			m_Gem = _Gem;
			m_GemContents.initialize(ref m_Gem, false);
			SetActiveGemSlot(true);
		}
		else
		{
			m_Gem.Slot = (Int16)(-1);
			SetActiveGemSlot(false);
		}

		SetActiveBtn();
		SetStep();
	}

	public bool IsEquipItem()
	{
		return (m_Equip.Slot > -1);
	}

	public bool IsGem()
	{
		return (m_Gem.Slot > -1);
	}

	void SetActiveEquipSlot(bool bIsActive)
	{
		m_EmptyEquipSlot.SetActive(!bIsActive);
		m_EquipContents.gameObject.SetActive(bIsActive);
	}

	void SetActiveGemSlot(bool bIsGem)
	{
		m_EmptyGemSlot.SetActive(!bIsGem);
		m_GemContents.gameObject.SetActive(bIsGem);
	}

	/// <summary>
	/// The button is enabled, with a price, only when both sides are filled. The price uses
	/// "#,###", so 12500 shows as 12,500. With either side empty, the price shows "0" and the
	/// button is disabled.
	/// </summary>
	void SetActiveBtn()
	{
		if( (m_Equip.Slot > (Int16)(-1))
		 && (m_Gem.Slot > (Int16)(-1)))
		{
			Define.Instance.SetButtonEnable(m_BtnAddGem, true);
			m_strPrice.text = Mathf.Abs(CGameConfig.GetAttachRuneItemCost((byte)m_Gem.Grade)).ToString("#,###"); 
		}
		else
		{
			m_strPrice.text = "0"; 
			Define.Instance.SetButtonEnable(m_BtnAddGem, false);
		}
	}

	//------------------------------------------------------------
	// equip command
	void onClickEquipPortrait(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_Equip.Slot = (Int16)(-1);
		UIPanelInventoryMain.Instance().GetInvenItemList().UnselectSlot(0, true);
		SetActiveEquipSlot(false);
		SetActiveBtn();
		SetStep();
	}

	void onClickGemPortrait(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_Gem.Slot = (Int16)(-1);
		UIPanelInventoryMain.Instance().GetInvenItemList().UnselectSlot(1, true);
		SetActiveGemSlot(false);
		SetActiveBtn();
		SetStep();
	}

	public void remove_Gem(int slot)
	{
		// Removes only the first rune with the matching Slot. If there is no match, the list is
		// left as it is.
		for(int i = 0; i < MuhanDefine.iLogin.Inst.ArrRune.Count; i++)
		{
			if(MuhanDefine.iLogin.Inst.ArrRune[i].Slot == slot)
			{
				MuhanDefine.iLogin.Inst.ArrRune.RemoveAt(i);
				break;
			}
		}
	}

	public MuhanDefine.iEquip GetEquipItem()
	{
		return m_Equip;
	}

	public MuhanDefine.iRuneInfo GetGemItem()
	{
		return m_Gem;
	}

	void AttachRuneItemCallback(SytaLin.CAttachRuneItemNotify notify)
	{
		bool result = notify.Result;
		int errorCode = notify.ErrorCode;

		if(result)
		{
			Int64 i64ItemDBID = notify.i64ItemDBID;
			int u8RuneIdx = (int)notify.u8RuneIdx;
			int i16RuneSlot = (int)notify.i16RuneSlot;
			int i32RuneID = notify.i32RuneID;
			int i32RuneData = notify.i32RuneData;

			// For worn equipment, the character's equipment at index EquipType is updated only if
			// its ItemDBID matches the server's. The new rune is created from the id and then
			// given the server's slot and data. GetCharFormular recomputes the character's values
			// into ciCurrentCharInfoFormula, which is then written to both character lists.
			if(m_bIsEquipedItem)
			{
				MuhanDefine.iCharacterInfo ciCurrentCharInfo = UIPanelInventoryMain.Instance().GetInvenChar().GetSelectedCharInfo();
				MuhanDefine.iCharacterInfo ciCurrentCharInfoFormula = ciCurrentCharInfo;

				if(ciCurrentCharInfo.arrAttachEquipInfo[m_Equip.EquipType].ItemDBID == i64ItemDBID)
				{
					ciCurrentCharInfo.arrAttachEquipInfo[m_Equip.EquipType].ItemDBID = i64ItemDBID;
					ciCurrentCharInfo.arrAttachEquipInfo[m_Equip.EquipType].arrRuneInfo[u8RuneIdx] = StaticData.Instance.CreateRuneData(i32RuneID);
					ciCurrentCharInfo.arrAttachEquipInfo[m_Equip.EquipType].arrRuneInfo[u8RuneIdx].Slot = i16RuneSlot;
					ciCurrentCharInfo.arrAttachEquipInfo[m_Equip.EquipType].arrRuneInfo[u8RuneIdx].RuneID = i32RuneID;
					ciCurrentCharInfo.arrAttachEquipInfo[m_Equip.EquipType].arrRuneInfo[u8RuneIdx].RuneData = i32RuneData;

					Define.Instance.GetCharFormular(ref ciCurrentCharInfo, out ciCurrentCharInfoFormula);

					UIPanelInventoryPopupResult._ResultEquip1 = ciCurrentCharInfo.arrAttachEquipInfo[m_Equip.EquipType];
				}
				else
				{
				}

				iLogin.Inst.change_character_value(ciCurrentCharInfo.Slot, ciCurrentCharInfoFormula);
				iLogin.Inst.change_joincharacter_value(ciCurrentCharInfo.Slot, ciCurrentCharInfoFormula);
				UIPanelInventoryMain.Instance().GetInvenChar().UpdateSelectedCharEquipInfo(m_Equip.EquipType, true);

				remove_Gem(i16RuneSlot);
			}
			else
			{
				// For unworn equipment, the inventory entry with the same Slot is replaced by the
				// updated m_Equip. The same copy also feeds the result popup.
				for(int i = 0; i < iLogin.Inst.ArrEquip.Count; i++)
				{
					if(iLogin.Inst.ArrEquip[i].Slot == m_Equip.Slot)
					{
						m_Equip.ItemDBID = i64ItemDBID;

						m_Equip.arrRuneInfo[u8RuneIdx] = StaticData.Instance.CreateRuneData(i32RuneID);
						m_Equip.arrRuneInfo[u8RuneIdx].Slot = i16RuneSlot;
						m_Equip.arrRuneInfo[u8RuneIdx].RuneID = i32RuneID;
						m_Equip.arrRuneInfo[u8RuneIdx].RuneData = i32RuneData;

						iLogin.Inst.ArrEquip[i] = m_Equip;

						UIPanelInventoryPopupResult._ResultEquip1 = m_Equip;

						break;
					}
				}

				remove_Gem(i16RuneSlot);
			}

			// Gold is taken from the server's remaining value instead of subtracting the cost
			// locally.
			iLogin.Inst.GameMoney = notify.i32RemainGold;
			m_maingame.update_panelMainTopPanel();

			// The inventory list is refreshed and the result popup is told this was a gem attach
			// before it opens.
			UIPanelInventoryMain.Instance().GetInvenItemList().ComplateEquipSortting(false);
			UIPanelInventoryPopupResult._CurOpenInventoryPopupType = InventoryPopupType.AddGem;

			UIPanelInventoryPopupResult._ResultState = 1;

			UIPanelInventoryMain.Instance().ShowResultPopUP();

		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg((Int32)errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);             
		}

		// Loading stops and the popup hides after either outcome, so a failure leaves only the
		// error box open.
		StopNetworkLoading();

		UIPanelInventoryMain.Instance().HideAddGem(false);
	}
}
