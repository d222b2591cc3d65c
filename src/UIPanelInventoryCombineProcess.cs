/*
 * Plays an equipment combine animation and sends the combine request for the static _MainSlot and
 * _SubSlot on the first LateUpdate after EnterPanel. The server callback updates materials, gold
 * and the equipment list, prepares the result popup and sets m_isReceive. LateUpdate waits until
 * the animation is at its end or at zero time with that flag set, then closes once through
 * onClickAutoClose, which opens the result popup. In test mode no request is sent, and the
 * received flag is forced so the close happens as soon as the animation allows.
 */
using UnityEngine;
using System.Collections;

public class UIPanelInventoryCombineProcess : UIPopupPanel
{
    GameMain m_maingame;
	/// <summary>
	/// Set from outside before the panel enters, and reset to -1 after a successful combine.
	/// </summary>
	public static int _MainSlot = -1;
	public static int _SubSlot = -1;

	public GameObject m_BtnAutoClose;
	public GameObject m_BtnAutoPrevious;

	private bool m_animbool = false;
	private bool m_isReceive = false;
	private AnimationState m_animstate;
	
	void Awake()
	{
        OnAwake();
        m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
	}
	
	// Use this for initialization
	void Start () 
	{
        
	}

	void OnEnable()
	{
		m_isReceive = false;
	}

	void LateUpdate()
	{
		if(m_animstate != null)
		{
			if(m_animstate.time >= m_animstate.length || m_animstate.time == 0.0f)
			{
				if(MuhanDefine.Define.Instance.isTestMode)
				{
					m_isReceive = true;
				}

				// m_animbool makes this fire only once per entry; EnterPanel clears it again.
				if(m_animbool == false && m_isReceive == true)
				{
					m_isReceive = false;
					m_animbool = true;
					onClickAutoClose(m_BtnAutoClose);
				}
			}
		}

		if(m_isEntered == true)
		{
			m_isEntered = false;

			if(MuhanDefine.Define.Instance.isTestMode == false)
			{
				WebClient.Instance.EventDelegate.OnCombineEquipItem = CombineEquipItemCallback;
				SytaLin.CCombineEquipItemRequest request = new SytaLin.CCombineEquipItemRequest();
				request.i16MainSlot = (short)_MainSlot;
				request.i16SubSlot = (short)_SubSlot;
				WebClient.Instance.Command.CombineEquipItem( request );
			}
		}
	}

	public override void EnterPanel()
	{
		// Only the first animation state of the component is kept.
		foreach (AnimationState state in animation)
		{
			m_animstate = state;
			break;
		}	

		m_isEntered = true;
		m_animbool = false;
		m_isReceive = false;
		// Starting just past zero keeps LateUpdate's time == 0 test from treating the fresh
		// animation as finished.
		m_animstate.time = 0.01f;
        m_maingame.playAudioClip("UI_Gatcha_Item.ogg");
		m_popuppanelEntered = true;
	}

	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}

	public IEnumerator onEventAnimation(int intValue)
	{
		yield return null;
	}

	public override void ReponseMessageBox(int clickType)
	{
		// Any reply to a message box, whichever button was pressed, restores the previous-button
		// animation.
		m_BtnAutoPrevious.SendMessage("onAnimActivityPreviousRestore");
	}

	void CombineEquipItemCallback(SytaLin.CCombineEquipItemNotify notify)
	{
		
		bool bSuccess = notify.Result;
		int nError = notify.ErrorCode;
		
		if (bSuccess)
		{	
			m_maingame.playAudioClip("UI_Guard_Lock.ogg");

			int nEquipID = notify.i32CombineEquipID;
			long nEquipDBID = notify.i64CombineEquipDBID;
			int nSlot = notify.i16CombineEquipSlot;
			int nMainSlot = notify.i16MainSlot;
			int nSubSlot = notify.i16SubSlot;

			MuhanDefine.iLogin.Inst.EquipMaterialCnt =  notify.i32RemainEquipMaterialCnt;
			MuhanDefine.iLogin.Inst.GameMoney = notify.i32RemainGold;

			MuhanDefine.iEquip CreateEquip;
			// If the static data has no equipment for the id, nothing is added. The two source
			// items are still removed, and the result popup gets CreateEquip as CreateEquipment
			// left it.
			if(StaticData.Instance.CreateEquipment(nEquipID, out CreateEquip))
			{
				CreateEquip.ItemDBID = nEquipDBID;
				CreateEquip.Slot  = nSlot;
				CreateEquip.ID = nEquipID;
				
				MuhanDefine.iLogin.Inst.add_equipment(CreateEquip);
			}

			MuhanDefine.iLogin.Inst.remove_equipment(nMainSlot);
			MuhanDefine.iLogin.Inst.remove_equipment(nSubSlot);

			m_maingame.update_panelMainTopPanel();

			UIPanelInventoryPopupResult._CurOpenInventoryPopupType = InventoryPopupType.ItemCombine;
			UIPanelInventoryPopupResult._ResultEquip1 = CreateEquip;
			UIPanelInventoryPopupResult._ResultState = 1;
			m_isReceive = true;

			_MainSlot = -1;
			_SubSlot = -1;
		}
		else
		{
			// On error the combine panel is hidden at once instead of waiting for the animation.
			UIPanelInventoryMain.Instance().HideItemCombine();
			m_maingame.OpenMessageBox(GetErrorMsg(nError), UIPanelMessageBox.MsgType.MB_OK);
		}

		StopNetworkLoading();
	}

	void onClickAutoClose(GameObject go)
	{
		if(animation != null)
		{
			animation.Stop();
		}
		
		// In test mode the panel stays up and only the button's onBeginEvent handler runs, if it
		// has one.
		if(MuhanDefine.Define.Instance.isTestMode)
		{
			go.SendMessage("onBeginEvent", go, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			m_maingame.playAudioClip("UI_MenuOpen.ogg");
			UIPanelInventoryMain.Instance().ShowResultPopUP();
			UIPanelInventoryMain.Instance().HideItemCombine();
			this.gameObject.SetActive(false);
		}
	}
}
