/*
 * Shows one selected equipment item for splitting. SetItemInfo fills the cell and enables the
 * button, while a portrait click or an empty slot clears it. The button hands the stored item to
 * UIPanelInventoryPopupDevide and then triggers the button's animation event.
 */
using UnityEngine;

public class UIPanelInventoryDevide : UIPopupPanel
{
	public GameObject m_BtnClose;
	public GameObject m_BtnDevide;
	public UIPanelInventoryEquipContents m_EquipContents;
	public GameObject	m_EmptyMsgObj;
	
	private GameMain m_maingame;

	private MuhanDefine.iEquip m_Equip;

	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnDevide, onClickDevide);
		MuhanDefine.Define.Instance.AddClickEventListener(m_EquipContents.gameObject, onClickPortrait);
	}
	
	// Use this for initialization
	void OnEnable () 
	{
	}
	
	void OnDisable()
	{
	}	

	// event OnClick Functions
	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		UIPanelInventoryMain.Instance().HideItemDevide();
	}
	
	void onClickDevide(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		// Stored before the animation event fires, so the popup it leads to reads this item.
		UIPanelInventoryPopupDevide._Equip = m_Equip;

		go.SendMessage("onAnimActivityTriggerEvent");
	}

	public void Init()
	{
		SetActiveContentSlot(false);
		SetActiveBtn(false);
	}

	public void SetItemInfo(ref MuhanDefine.iEquip _Equip)
	{
		// A Slot of -1 or less only hides the cell and disables the button; m_Equip keeps its
		// previous value.
		if(_Equip.Slot > -1)
		{
			m_Equip = _Equip;
			m_EquipContents.initialize(ref m_Equip);
			
			SetActiveContentSlot(true);
			SetActiveBtn(true);
		}
		else
		{
			SetActiveContentSlot(false);
			SetActiveBtn(false);
		}
	}

	private void SetActiveContentSlot(bool bIsActive)
	{
		m_EquipContents.gameObject.SetActive(bIsActive);
		m_EmptyMsgObj.gameObject.SetActive(!bIsActive);
	}

	private void SetActiveBtn(bool bIsActive)
	{
		MuhanDefine.Define.Instance.SetButtonEnable(m_BtnDevide, bIsActive);
	}

	void onClickPortrait(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		// This panel has a single item, so it unselects list slot 0 and passes false for hiding.
		UIPanelInventoryMain.Instance().GetInvenItemList().UnselectSlot(0, false);
		SetActiveContentSlot(false);
		SetActiveBtn(false);
	}

	public void ResultMatCnt(int nMatCnt)
	{
	}

	public void ResultRuneInfo(int nRuneSlot, int nRuneID)
	{
	}
}
