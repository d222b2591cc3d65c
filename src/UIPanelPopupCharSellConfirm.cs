/*
 * Confirms the sale of one or more characters. Callers fill m_ListCharSlot through AddSellInfo
 * before the panel is enabled, because OnEnable builds the display and the summed resale price
 * from that list. Sell sends one request for every listed slot. A successful reply updates gold,
 * removes the characters locally, refreshes the main panels and closes the popup, and a failure
 * opens an error box. The list is cleared on close, on disable and after a successful sale.
 */
using UnityEngine;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;
using GarmeLia.Common;

public class UIPanelPopupCharSellConfirm : UIPopupPanel 
{
	private GameMain 			m_maingame				= null;
	
	/// <summary>
	/// Duplicates are allowed here, and Remove deletes only the first match.
	/// </summary>
	public List<short>			m_ListCharSlot			= new List<short>();
	public GameObject			m_BtnClose				= null;
	public GameObject			m_BtnSell				= null;
	
	public UILabel				m_LabelResellValue		= null;
	
	public UICharacterInfo[]	m_objCharContents		= null;
	public GameObject[]			m_objListBackSprite		= null;
	public UICharacterInfo		m_objSingleChracter		= null;
	
	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnSell, onClickSell);
	}
	
	void OnEnable()
	{
		SetInit();
	}
	
	void OnDisable()
	{
		m_ListCharSlot.Clear();
	}
	
	void Update()
	{
		if(m_maingame != null && m_maingame.isKeyUpEscapeKey()) onClickClose(m_BtnClose);
	}
	
	public void SetInit()
	{
		foreach(UICharacterInfo entry in m_objCharContents)
		{
			entry.gameObject.SetActive(false);
		}
		
		DisplaySellInfo();
		
		m_isEntered = false;
	}
	
	void DisplaySellInfo()
	{
		if(m_ListCharSlot.Count > 0)
		{
			int result = 0;
			// Several slots use the list rows, one row per slot by index. A single slot uses the
			// separate large display instead.
			if(m_ListCharSlot.Count > 1)
			{
				m_objSingleChracter.gameObject.SetActive(false);
				for(int i = 0; i < m_ListCharSlot.Count; i++)
				{
					iCharacterInfo charInfo = iLogin.Inst.get_character_slot(m_ListCharSlot[i]);
					// A slot with CharID 0 leaves its row hidden and adds nothing to the price.
					if(charInfo.CharID != 0)
					{
						m_objCharContents[i].set_charinfo(charInfo);
						m_objCharContents[i].gameObject.SetActive(true);
						m_objListBackSprite[i].SetActive(true);
						result += CGameConfig.GetSellCharPrice ((byte)charInfo.Grade);
					}
				}
			}
			else
			{
				for(int i = 0; i < m_objCharContents.Length; i++)
				{
					m_objCharContents[i].gameObject.SetActive(false);
					m_objListBackSprite[i].SetActive(false);
				}
				iCharacterInfo charInfo = iLogin.Inst.get_character_slot(m_ListCharSlot[0]);
				m_objSingleChracter.set_charinfo(charInfo);
				m_objSingleChracter.gameObject.SetActive(true);
				result += CGameConfig.GetSellCharPrice((byte)charInfo.Grade);
			}
			
			// The "#,###" format groups thousands, so 12500 shows "12,500", and a total of 0 shows
			// an empty string.
			m_LabelResellValue.text = result.ToString("#,###");
		}
	}
	
	public void AddSellInfo(int slot)
	{
		m_ListCharSlot.Add((short)slot);
	}
	
	public void RemoveSellInfo(int slot)
	{
		m_ListCharSlot.Remove((short)slot);
	}
	
	public void InitSellInfo()
	{
		m_ListCharSlot.Clear();
	}
	
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		
		InitSellInfo ();
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickSell(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		SendSellRequest();
	}
	
	void SendSellRequest()
	{	
		StartNetworkLoading();
		
		CSellCharToShopRequest request = new CSellCharToShopRequest();
		request.listCharSlot = m_ListCharSlot;
		// The callback is assigned before the command is sent, so the reply is routed to this
		// panel.
		WebClient.Instance.EventDelegate.OnSellCharToShop = OnSellCharToShopNotify;
		WebClient.Instance.Command.SellCharToShop(request);
	}
	
	void OnSellCharToShopNotify(CSellCharToShopNotify notify)
	{
		if(notify.Result)
		{
			m_maingame.playAudioClip("UI_ShopComplete.ogg", false);
			iLogin.Inst.GameMoney = notify.i32ReminGold;
			// The local removals and the arena offense save happen before the list is cleared,
			// since both depend on the sold slots.
			foreach(short slot in m_ListCharSlot)
			{
				iLogin.Inst.remove_character_value(slot);
			}

			Define.Instance.SaveArenaOffenseRegister(iLogin.Inst.ArrArenaOffenseChars);
			m_ListCharSlot.Clear ();
			
			m_maingame.update_panelMainTopPanel();
			m_maingame.m_panelMain.GetPanelTeamList().RemoveSoldCharacter();
			
			// Closes through the close button's exit animation without calling onClickClose, so no
			// cancel sound plays.
			m_BtnClose.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
		
		// The loading indicator stops on both the success and the failure paths.
		StopNetworkLoading();
	}
}
