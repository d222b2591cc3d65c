/*
 * Drives the character equipment popup. It shows either the selected character's info card or an
 * empty-slot placeholder, and switches between a pick-a-character step and an equip step.
 * EnterPanel only raises a flag, and the next Update calls update_display once; update_display
 * reads the shared static UIPanelCharacterInfo._cinfo and the party flag set through
 * set_member_party. Tab and close clicks route back to GameMain and the team list panel, and
 * disabling the panel resets the view type and clears the team list selections.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelCharacterEquip : UIPopupPanel {

	private GameMain m_maingame;
	/// <summary>
	/// One-shot flag set through set_member_party; update_display consumes it and sets it back to
	/// false after loading the shared character into the card.
	/// </summary>
	private bool m_member_party = false;
	
	public GameObject[] m_BtnTabs;
	public GameObject m_BtnClose;
	public UICharacterInfo m_cinfo;
	public UIEquipSlot[] m_equip;
	public GameObject[] m_equipEmpty;
	public GameObject m_step1;
	public GameObject m_step2;
	public GameObject m_slotEmpty;
	public GameObject m_slotEmptyEffect;

	void Awake()
	{
		OnAwake();
		this.m_maingame = GameMain.GetGameMain ();
		this.m_panel_msgbox = m_maingame.m_panel_msgbox;
		this.m_panel_loading = m_maingame.m_panel_loading;
		// Only tabs 0, 1, 2, 4 and 5 get a listener; since index 5 is used, the array must hold at
		// least six elements, which onClickTabs also searches.
		MuhanDefine.Define.Instance.AddClickEventListener (m_BtnTabs [0], onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener (m_BtnTabs [1], onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener (m_BtnTabs [2], onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener (m_BtnTabs [4], onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener (m_BtnTabs [5], onClickTabs);
		MuhanDefine.Define.Instance.AddClickEventListener (m_BtnClose, onClickClose);
		MuhanDefine.Define.Instance.AddClickEventListener (m_cinfo.gameObject, onClickSlot1);
	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		// Leaving the panel by any route restores GameMain's default view and removes every
		// highlight in the team list.
		m_maingame.setDefaultViewType ();
		m_maingame.m_panelMain.GetPanelTeamList ().setAllCharacterClearSelected ();
	}

	void Update()
	{
		if(this.m_isEntered)
		{
			this.updateEnter();
		}
	}

	void updateEnter()
	{
		// Cleared before redrawing so the refresh runs on only the first frame after EnterPanel.
		this.m_isEntered = false;
		update_display ();
	}

	public void set_member_party(bool isParty) {
		this.m_member_party = isParty;
	}

	public override void EnterPanel()
	{
		this.m_isEntered = true;
	}
	
	public override void ExitPanel()
	{
		this.m_popuppanelEntered = false;
	}

	public void set_selected_character(UIPanelTeamCharacterListContent go) {

		// A CharID of zero or less leaves the card and placeholders unchanged.
		if (go.get_info().CharID > 0) {
			this.m_cinfo.gameObject.SetActive(true);
			this.m_cinfo.set_charinfo(go.get_info());
			this.m_slotEmpty.SetActive(false);
			// The glow effect always mirrors the placeholder's visibility here and in the other
			// methods.
			this.m_slotEmptyEffect.SetActive (this.m_slotEmpty.activeSelf);


			this.update_display();
		}
	}

	public void setEmptySlot()
	{
		this.m_cinfo.setEmpty ();
		this.m_cinfo.gameObject.SetActive (false);

		this.m_slotEmpty.SetActive (true);
		this.m_slotEmptyEffect.SetActive (this.m_slotEmpty.activeSelf);
	}

	public void update_display() {

		if (this.m_member_party) {
			this.m_cinfo.gameObject.SetActive(true);
			this.m_cinfo.set_charinfo(UIPanelCharacterInfo._cinfo);


			this.m_maingame.m_panelMain.GetPanelTeamList().enable_selectSlot(UIPanelCharacterInfo._cinfo.Slot);
			this.m_member_party = false;
		}

		// Even after the party branch, a shared character with CharID 0 hides the card and shows
		// the placeholder.
		if (UIPanelCharacterInfo._cinfo.CharID == 0) {
			this.setEmptySlot();
		}

		// Step 1 shows while the card holds no character (CharID 0); step 2 is shown in every
		// other case.
		this.m_step1.SetActive(this.m_cinfo.get_info().CharID == 0);
		this.m_step2.SetActive(!this.m_step1.activeSelf);
		
		this.m_slotEmpty.SetActive (!this.m_cinfo.gameObject.activeSelf);
		this.m_slotEmptyEffect.SetActive (this.m_slotEmpty.activeSelf);
	}

	void onClickTabs(GameObject go) {
		this.m_maingame.playAudioClip("UI_Select.ogg",false);

		// If go matches none of the first six tabs, index stays 0 and the team list is set to
		// (TeamManageTab)0.
		int index=0;
		for(int i=0;i<6;++i)
		{
			if(m_BtnTabs[i] == go)
			{
				index = i;
				break;
			}
		}
		
		this.m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
		
		UIPanelAnimScene._AtOnce = true;
		go.SendMessage("onAnimActivityTriggerEvent");
		this.m_maingame.m_panelMain.GetPanelTeamList().setPanelState((TeamManageTab)index);
	}
	
	void onClickClose(GameObject go) {
		this.m_maingame.playAudioClip("UI_Cancel.ogg", false);
		this.m_maingame.setDefaultViewType ();
		go.SendMessage("onAnimActivityTriggerEvent");
	}


	void onClickSlot1(GameObject go) {


	}

}
