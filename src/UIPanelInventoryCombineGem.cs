/*
 * Drives a two-slot gem combine popup. The inventory list fills slots 0 and 1 through SetGemInfo,
 * and clicking a filled portrait empties that slot and tells the list to unselect it. Every change
 * reruns SetBtn and SetStep to refresh the combine button, the price and the step hint. Pressing
 * combine checks gold against the cost for slot 0's grade and opens a confirm box tagged 100, or
 * one tagged 220 when gold is short. ReponseMessageBox uses that tag to either send the combine
 * request or open the top panel's gold purchase. CombineRuneItemCallback then applies the server
 * result to the player's runes and gold and hands off to the result popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelInventoryCombineGem : UIPopupPanel
{
	public GameObject m_BtnClose;
	public GameObject m_BtnCombineGem;
	public UILabel m_strPrice;

	public UIPanelInventoryGemContents[]	m_GemContents;
	public GameObject[]		m_EmptyGemSlot;

	public GameObject		m_Step1;
	public GameObject		m_Step2;
	public GameObject		m_Step3;


	private GameMain m_maingame;

	/// <summary>
	/// A Slot above -1 marks a filled entry. Init and the clear paths set it to -1, and SetBtn,
	/// SetStep and GetEquipedItemGrade decide filled or empty by that test alone.
	/// </summary>
	private MuhanDefine.iRuneInfo[] m_Gem = new MuhanDefine.iRuneInfo[2];

	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnCombineGem, onClickCombineGem);
		MuhanDefine.Define.Instance.AddClickEventListener(m_GemContents[0].gameObject, onClickPortrait);
		MuhanDefine.Define.Instance.AddClickEventListener(m_GemContents[1].gameObject, onClickPortrait);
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
		// EnterPanel raises this flag and it is cleared on the next frame; SetEnter does nothing
		// else.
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

	private void SetGemSlot(int nIndex, bool bIsGem)
	{
		m_EmptyGemSlot[nIndex].SetActive(!bIsGem);
		m_GemContents[nIndex].gameObject.SetActive(bIsGem);
	}

	private void SetBtn()
	{
		// Combine is enabled only with both slots filled, and the price then comes from slot 0's
		// grade alone.
		if(m_Gem[0].Slot > -1 && m_Gem[1].Slot > -1)
		{
			MuhanDefine.Define.Instance.SetButtonEnable(m_BtnCombineGem, true);

			SetPrice(m_Gem[0].Grade);
		}
		else
		{
			MuhanDefine.Define.Instance.SetButtonEnable(m_BtnCombineGem, false);
			SetPrice(-1);
		}
	}

	/// <summary>
	/// Call before SetGemInfo so both slots start empty, the button is disabled and the price reads
	/// "0".
	/// </summary>
	public void Init()
	{
		m_Gem[0].Slot = -1;
		m_Gem[1].Slot = -1;

		SetGemSlot(0, false);
		SetGemSlot(1, false);

		SetBtn();
	}

	private void SetPrice(int nGrade)
	{
		if(nGrade == -1)
		{
			m_strPrice.text = "0";
		}
		else
		{
			// Shows the absolute value of the configured combine cost for the grade, with
			// thousands separators, e.g. 12500 shows as "12,500".
			m_strPrice.text = Mathf.Abs(SytaLin.CGameConfig.GetCombineRuneItemCost((byte)nGrade)).ToString("#,###");
		}
	}

	/// <summary>
	/// Step 1 shows whenever slot 0 is empty, whatever slot 1 holds; step 2 shows when only slot 0
	/// is filled; step 3 shows when both are filled.
	/// </summary>
	private void SetStep()
	{
		m_Step1.SetActive(false);
		m_Step2.SetActive(false);
		m_Step3.SetActive(false);

		if(m_Gem[0].Slot > -1 && m_Gem[1].Slot > -1)
		{
			m_Step3.SetActive(true);
		}
		else if(m_Gem[0].Slot > -1 && m_Gem[1].Slot <= -1)
		{
			m_Step2.SetActive(true);
		}
		else if(m_Gem[0].Slot <= -1 && m_Gem[1].Slot > -1)
		{
			m_Step1.SetActive(true);
		}
		else if(m_Gem[0].Slot <= -1 && m_Gem[1].Slot <= -1)
		{
			m_Step1.SetActive(true);
		}
	}

	public void SetGemInfo(int nIndex, ref MuhanDefine.iRuneInfo _Gem)
	{
		// A Slot of -1 or less clears this index instead, so callers can also use this method to
		// empty a slot.
		if(_Gem.Slot > -1)
		{
			m_Gem[nIndex] = _Gem;
			m_GemContents[nIndex].initialize(ref _Gem);
			
			m_GemContents[nIndex].gameObject.SetActive(true);
			
			SetGemSlot(nIndex, true);
		}
		else
		{
			m_Gem[nIndex].Slot = -1;
			SetGemSlot(nIndex, false);
		}

		SetBtn();
		SetStep();
	}

	// event OnClick Functions
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		UIPanelInventoryMain.Instance().HideCombineGem();
	}

	void onClickCombineGem(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");

		// Recomputed from slot 0's grade, so it is the same figure SetPrice displayed.
		int nCost = Mathf.Abs(SytaLin.CGameConfig.GetCombineRuneItemCost((byte)m_Gem[0].Grade));

		if(MuhanDefine.iLogin.Inst.GameMoney < nCost)
		{
			m_maingame.OpenMessageBox(Localization.instance.Get("NotEnoughCombineGemGold"), UIPanelMessageBox.MsgType.MB_OKCancel, 220, this.gameObject);
			return;
		}

		OpenMessageBox(Localization.instance.Get("GemCombineMsg", nCost), UIPanelMessageBox.MsgType.MB_OKCancel, 100, this.gameObject);
	}

	void onClickPortrait(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");

		if(m_GemContents[0].gameObject == go)
		{
			m_Gem[0].Slot = -1;
			
			// After the clicked slot is cleared, bIsHide is true only if the other slot was
			// already empty, e.g. clicking slot 0 while slot 1 is empty gives true.
			bool bIsHide = (m_Gem[0].Slot == -1 && m_Gem[1].Slot == -1);
			UIPanelInventoryMain.Instance().GetInvenItemList().UnselectSlot(0, bIsHide);
			
			SetGemSlot(0, false);
		}
		else
		{
			m_Gem[1].Slot = -1;
			
			bool bIsHide = (m_Gem[0].Slot == -1 && m_Gem[1].Slot == -1);
			UIPanelInventoryMain.Instance().GetInvenItemList().UnselectSlot(1, bIsHide);
			
			SetGemSlot(1, false);
		}

		SetBtn();
		SetStep();
	}

	/// <summary>
	/// Removes only the first rune in the player's list whose Slot matches; with no match the list
	/// is unchanged.
	/// </summary>
	public void remove_Gem(int slot)
	{
		for(int i = 0; i < MuhanDefine.iLogin.Inst.ArrRune.Count; i++)
		{
			if( MuhanDefine.iLogin.Inst.ArrRune[i].Slot == slot )
			{
				MuhanDefine.iLogin.Inst.ArrRune.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Scans the whole static rune table without stopping, so the last entry with a matching RuneID
	/// is kept; with no match RuneInfo keeps the value passed in.
	/// </summary>
	private void GetRuneInfo(int nRuneID, ref MuhanDefine.iRuneInfo RuneInfo)
	{
		List<MuhanDefine.iRuneInfo> RuneInfoList = StaticData.Instance.GetRuneInfo;
		int nCount = RuneInfoList.Count;
		
		for(int i = 0; i < nCount; i++)
		{
			if(RuneInfoList[i].RuneID == nRuneID)
			{
				RuneInfo = RuneInfoList[i];
			}
		}
	}

	// create gem combine callback function
	void CombineRuneItemCallback(SytaLin.CCombineRuneItemNotify notify)
	{
		bool bSuccess = notify.Result;
		int nError = notify.ErrorCode;

		if (bSuccess)
		{
			// Result says the request was processed, while bIsSuccess says the combine itself
			// took; gold is updated in both of these outcomes.
			bool bIsSuccess = notify.bIsSuccess;

			if(bIsSuccess == true)
			{
				if(notify.listDelRuneSlot != null) 
				{
					int nDeltListCount = notify.listDelRuneSlot.Count;
					
					for(int i = 0; i < nDeltListCount; i++)
					{
						remove_Gem(notify.listDelRuneSlot[i]);
					}
				}

				if(notify.cCombineRuneInfo != null)
				{
					int nRuneSlot = notify.cCombineRuneInfo.i16Slot;
					int nRuneID = notify.cCombineRuneInfo.i32RuneID;

					// The table entry supplies the display data, then RuneID and Slot are
					// overwritten with the server's values before the rune is added to the
					// player's list.
					MuhanDefine.iRuneInfo GetRunInfo = new MuhanDefine.iRuneInfo();
					GetRuneInfo(nRuneID, ref GetRunInfo);
					
					GetRunInfo.RuneID = nRuneID;
					GetRunInfo.Slot = nRuneSlot;

					MuhanDefine.iLogin.Inst.add_rune(GetRunInfo);
					
					UIPanelInventoryPopupResult._ResultRuneInfo = GetRunInfo;

					// The result state is 2 when the new grade is below slot 0's grade plus two,
					// and 1 otherwise; e.g. with main grade 3, a grade 4 rune gives 2 and a grade
					// 5 rune gives 1.
					if((m_Gem[0].Grade + 2) > GetRunInfo.Grade)
						UIPanelInventoryPopupResult._ResultState = 2;
					else
						UIPanelInventoryPopupResult._ResultState = 1;
				}

				UIPanelInventoryMain.Instance().GetInvenItemList().ComplateEquipSortting(false);
				
				UIPanelInventoryPopupResult._CurOpenInventoryPopupType = InventoryPopupType.CombineGem;
				UIPanelInventoryMain.Instance().ShowResultPopUP();
				UIPanelInventoryMain.Instance().HideCombineGem();
			}
			else
			{
				UIPanelInventoryPopupResult._ResultState = 0;
				m_maingame.playAudioClip("UI_Equip_Fail.ogg");
				OpenMessageBox(Localization.instance.Get("FailCombineGem"), UIPanelMessageBox.MsgType.MB_OK);
			}

			MuhanDefine.iLogin.Inst.GameMoney = notify.i32RemainGold;
			m_maingame.update_panelMainTopPanel();
		}
		else
		{
			m_maingame.OpenMessageBox(GetErrorMsg(nError), UIPanelMessageBox.MsgType.MB_OK);
		}

		// Reached on every path, including server errors.
		StopNetworkLoading();
	}

	public override void ReponseMessageBox(int clickType)
	{
		if (clickType == UIPanelMessageBox.YES )
		{
			// Tag 100 is the confirm box from onClickCombineGem. The callback is registered before
			// the request goes out, with slot 0 as main and slot 1 as sub.
			if(UIPanelMessageBox.m_attribute == 100)
			{
				StartNetworkLoading();
				WebClient.Instance.EventDelegate.OnCombineRuneItem = CombineRuneItemCallback;
				SytaLin.CCombineRuneItemRequest request = new SytaLin.CCombineRuneItemRequest();
				request.i16MainSlot = (short)m_Gem[0].Slot;
				request.i16SubSlot = (short)m_Gem[1].Slot;
				WebClient.Instance.Command.CombineRuneItem( request );
			}
			else if(UIPanelMessageBox.m_attribute == 220)
			{
				// Tag 220 is the not-enough-gold box from onClickCombineGem.
				m_maingame.m_panelTop.SendMessage("onClickGameMoney", m_maingame.m_panelTop.m_BtnGameMoney);
			}
		}
	}

	public void GetEquipedItemGrade(ref int nGrade, ref int nEquipType)
	{
		// Reports the grade and equip type of the first filled slot, checking slot 0 before slot
		// 1; with both slots empty, both outputs are -1.
		for(int i = 0; i < 2; i++)
		{
			if(m_Gem[i].Slot >= 0)
			{
				nGrade = m_Gem[i].Grade;
				nEquipType = m_Gem[i].EquipType;
				return;
			}
		}

		nGrade = -1;
		nEquipType = -1;
	}
}
