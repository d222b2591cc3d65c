/*
 * Drives a screen that awakens the character in a single slot. It shows the recipe's elemental
 * materials with owned/needed counts and the gold cost, and enables the go button only when a
 * character is set, gold suffices and every shown material is sufficient. EnterPanel empties the
 * slot if the iLogin slot data says the character is already awakened, sets m_state from whether
 * the slot holds a character, then calls update_displayType. That method can also take over
 * UIPanelCharacterInfo._cinfo when _MemberParty is set. Tab, close and filled-slot clicks reset
 * the slot through setEmptySlot. The go button hands the character to UIPanelAwakeProcess._cinfo,
 * or opens a gold purchase scene when money is short.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;
using GarmeLia.Common;

public class UIPanelCharacterOverEnchant : UIPopupPanel {
	private GameMain m_maingame;
	/// <summary>
	/// 0 means the slot is empty and step 0 is shown; 1 means a character is selected and step 1 is
	/// shown.
	/// </summary>
	private int m_state=0;


	public GameObject m_BtnClose;
	public GameObject[] m_BtnTabs;
	public GameObject m_BtnGoOverEnchant;
	public GameObject m_BtnHelp;

	public UILabel m_strPrice;
	public UICharacterInfo m_slot1;
	public GameObject m_slot1Empty;
	public GameObject[] m_step;
	
	public GameObject m_BtnMaterialMix;
	public UILabel m_strOverEnchantPrice;
	
	/// <summary>
	/// When true, the next update_displayType loads UIPanelCharacterInfo._cinfo into the slot; it
	/// is cleared once consumed and by setEmptySlot.
	/// </summary>
	public static bool _MemberParty=false;

	public GameObject[] m_materials;
	public UITexture[] m_texMaterials;
	public UILabel[] m_strMaterialsNum;

	void Awake() {
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		// onClickTabs casts the clicked button's array index to TeamManageTab, so the order of
		// this array must match that enum.
		Define.Instance.AddClickEventListener(m_BtnTabs[0], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[1], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[2], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[3], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[4], onClickTabs);
		Define.Instance.AddClickEventListener(m_slot1.gameObject, onClickSlot1);
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnMaterialMix, onClickElementMix);
		Define.Instance.AddClickEventListener(m_BtnGoOverEnchant, onClickGoOverEnchant);
		Define.Instance.AddClickEventListener(m_BtnHelp, onClickHelp);
	}
	
	void OnEnable() {
		// Every enable switches the info panel view type and the team list tab to over-enchant
		// mode.
		UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.OverEnchant;
		m_maingame.m_panelMain.GetPanelTeamList().setPanelTabIndex(TeamManageTab.OverEnchant);
	}
	
	void OnDisable() {
	}

	void Update () {
	}

	public override void ReponseMessageBox(int clickType)
    {
        if (clickType == 1)
        {
        }
    }
    
	public override void EnterPanel () {
		// Checks the live slot data in iLogin rather than the cached slot info, so a character
		// already awakened there is dropped from the slot.
		if (m_slot1.get_info().CharID > 0) {
			MuhanDefine.iCharacterInfo slotInfo = iLogin.Inst.get_character_slot(m_slot1.get_info().Slot);
			if (slotInfo.bIsAwakening) {
				setEmptySlot();
			}
		}
	
		MuhanDefine.iCharacterInfo info = m_slot1.get_info();
		// update_displayType may still override this to 1 when _MemberParty is set.
		m_state = (info.CharID > 0 ? 1 : 0);
		
		update_displayType();
		m_popuppanelEntered = true;
		collider.enabled = false;
    
    }

	private void update_displayType() {
		if (UIPanelCharacterOverEnchant._MemberParty) {
			m_slot1.set_charinfo(UIPanelCharacterInfo._cinfo);
			UIPanelCharacterOverEnchant._MemberParty = false;
			m_state = 1;
		}
		
		MuhanDefine.iCharacterInfo info = m_slot1.get_info();
		m_slot1.gameObject.SetActive(info.CharID > 0);
		m_slot1Empty.gameObject.SetActive(!m_slot1.gameObject.activeSelf);
		
		m_step[0].SetActive( m_state == 0 );
		m_step[1].SetActive( m_state == 1 );

		bool isEnableOverEnchant = true;
		MuhanDefine.iAwakenCharRecipe r;
		// The lookup result is not checked; material rows depend on r.ElementalType being
		// non-null, and the price depends on r.CharID > 0.
		StaticData.Instance.GetAwakenCharRecipe.TryGetValue(info.CharID, out r);
		// Four material rows; a row shows only when a character is selected and the recipe's
		// element type at that index is 0 or more.
		for(int i=0; i<4; i++) {
			if (info.CharID > 0 && r.ElementalType != null && r.ElementalType[i] >= 0) {
				int count = GetElementCount(r.ElementalType[i], r.Grade[i]);
				m_materials[i].SetActive(true);
				m_texMaterials[i].mainTexture = Define.Instance.LoadTextureFromAssetBundle(string.Format("IconStance{0}{1}.png",
				                                                                                                r.ElementalType[i],
				                                                                                                r.Grade[i])
				                                                                           , "equipmentData.ab");
				// Example: owning 3 of 5 needed shows "3/5" in red and keeps the go button
				// disabled.
				m_strMaterialsNum[i].color = (count < r.Cnt[i] ? Color.red : Color.black);
				m_strMaterialsNum[i].text = string.Format("{0}/{1}", count, r.Cnt[i]);
				if (count < r.Cnt[i]) isEnableOverEnchant = false;
			} else {
				m_materials[i].SetActive(false);
			}

		}
		
		// "#,###" groups thousands, so a cost of 12000 shows as "12,000".
		m_strOverEnchantPrice.text = (r.CharID > 0 ? r.Cost.ToString("#,###") : "0");
		Define.Instance.SetButtonEnable(m_BtnGoOverEnchant, (info.CharID > 0 && iLogin.Inst.GameMoney >= r.Cost && isEnableOverEnchant));
	}

	/// <summary>
	/// Sums Count over every inventory entry matching both element type and grade, so duplicate
	/// entries add up.
	/// </summary>
	private int GetElementCount(int type, int grade) {
		int count=0;
		for (int i=0; i<iLogin.Inst.ArrAwakenMaterials.Count; i++) {
			if (iLogin.Inst.ArrAwakenMaterials[i].ElementType == type) {
				if (iLogin.Inst.ArrAwakenMaterials[i].Grade == grade) {
					count += iLogin.Inst.ArrAwakenMaterials[i].Count;
				}
			}
		}
		return count;
	}

	public override void ExitPanel () {
	}
	
	public IEnumerator onEventAnimation(int intValue) {
		
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Only update_displayType refreshes the display, and this method does not call it.
	/// </summary>
	public void SetSlot1(MuhanDefine.iCharacterInfo ib) {
		m_state=1;
		m_slot1.set_charinfo(ib);
	}

	/// <summary>
	/// Also drops any pending _MemberParty takeover, so an emptied slot is not refilled on the next
	/// display update.
	/// </summary>
	public void setEmptySlot() {
		_MemberParty = false;
		m_state=0;
		m_slot1.setEmpty();
	}
	
	public void onClickHelp(GameObject go) {
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	private void onClickTabs(GameObject go) {
		m_maingame.playAudioClip("UI_Select.ogg", false);
		
		int index=0;
		// If no button matches, index stays 0.
		for(int i=0; i<6; i++) {
			if(m_BtnTabs[i] == go) {
				index = i;
				break;
			}
		}
		setEmptySlot();
		
		UIPanelAnimScene._AtOnce = true;
		
		go.SendMessage("onAnimActivityTriggerEvent");
		m_maingame.m_panelMain.GetPanelTeamList().setPanelState((TeamManageTab)index);
	}
	
	private void onClickClose(GameObject go) {
		setEmptySlot();
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		m_maingame.setDefaultViewType();
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	private void onClickSlot1(GameObject go) {
		// A filled slot is emptied, the team list selection is cleared and re-sorted, and
		// EnterPanel redraws the empty state; clicking an empty slot does nothing.
		if (m_slot1.get_info().CharID > 0) {
			setEmptySlot();
			m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
			m_maingame.m_panelMain.GetPanelTeamList().onRetrySort();
			EnterPanel();
		}
	}
	
	private void onClickElementMix(GameObject go) {

		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	private void onClickGoOverEnchant(GameObject go) {
		// Uses the cached slot info; an awakened character gets a message box and nothing else.
		if (m_slot1.get_info().bIsAwakening) {
			m_maingame.OpenMessageBox("Already Awaken!!", UIPanelMessageBox.MsgType.MB_OK, 0, null);
			return;
		}
		MuhanDefine.iAwakenCharRecipe r;
		// With no recipe for this CharID, the click does nothing.
		if (StaticData.Instance.GetAwakenCharRecipe.TryGetValue(m_slot1.get_info().CharID, out r)) {
			if (r.Cost <= iLogin.Inst.GameMoney) {
				UIPanelAwakeProcess._cinfo = m_slot1.get_info();
				go.SendMessage("onAnimActivityTriggerEvent");
			} else {
				// Not enough gold opens the purchase scene found by that name instead of
				// proceeding.
				m_maingame.find_UIPanelAnimScene("100BuyGold").onBeginEvent();
			}
		}
	}

}
