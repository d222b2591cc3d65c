/*
 * Lists the fixed gacha coupons that are still open, split across three tabs by coupon type, and
 * previews the reward of the selected coupon. OnEnable sorts the static coupon table into three
 * lists. EnterPanel, through Update, and the tab handlers rebuild the scroll view with the current
 * tab's count, and the scroll view calls cellForRowAtIndexPath to fill each cell. The first cell
 * filled after a reset, or a cell whose coupon matches the stored selection, goes through
 * unselectedCell. That method marks the selection across the grid, fills the preview widgets and
 * writes header text into static fields of UIPanelGacha9. A character reward's 3D model is loaded
 * a few frames later from Update.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using MuhanDefine;
using SytaLin;

public class UIPanelGachaSelect : UIPopupPanel
{
	public GameObject				m_BtnClose;
	public GameObject				m_BtnGoGacha;
	public UITogglebox[]			m_BtnTab;
	public UICustomScrollView		m_scrollView;
	public UIGrid					m_grid;

	/// <summary>
	/// Six preview groups, indexed the same way as the bHasContents flags in unselectedCell. Only
	/// the group matching the current selection is left active.
	/// </summary>
	public GameObject[]				m_objGachaType;
	public UICharacterInfo			m_charinfo;	
	public UILabel					m_strCharinfoText;
	public GameObject				m_charParent;
	public UIViewport				m_viewport;
	public UISkillSlot[]			m_skillInfo;

	public UIEquipSlot				m_equipInfo;
	public UILabel					m_strEquipInfoText;

	public UIGemSlot				m_gemInfo;
	public UILabel					m_strGemInfoText;
	public UILabel					m_strGemInfoBoxText;
	public UILabel					m_strGemInfoBoxGradeName1;
	public UILabel					m_strGemInfoBoxGradeName2;
	public UISprite					m_gemInfoBoxIcon;

	private GameMain				m_maingame;
	/// <summary>
	/// The coupon chosen last. cellForRowAtIndexPath compares it by ID to re-mark a refilled cell
	/// as selected.
	/// </summary>
	private iFixedGachaCoupon		m_selectedGacha;
	/// <summary>
	/// 0 selects the character list, 1 the equipment list, and any other value the gem list. Awake
	/// sets it to 0, so the first entry shows characters.
	/// </summary>
	private int						m_curTab = -1;
	private List<iFixedGachaCoupon>	m_arrGachaChar = new List<iFixedGachaCoupon>();
	private List<iFixedGachaCoupon>	m_arrGachaEquip = new List<iFixedGachaCoupon>();
	private List<iFixedGachaCoupon>	m_arrGachaGem = new List<iFixedGachaCoupon>();
	/// <summary>
	/// Frame countdown for loading the 3D character. unselectedCell sets it to 5, and Update
	/// decrements it only on frames where m_gachaChar.CharID &gt; 0, so the model loads on the
	/// fifth such frame.
	/// </summary>
	private int						m_3dcharacterCount = 0;
	private iCharacterInfo			m_gachaChar = new iCharacterInfo();
	/// <summary>
	/// False after entering the panel or switching tabs. The next cell that gets filled is then
	/// selected automatically.
	/// </summary>
	private bool					m_isFirsted = false;

	// Use this for initialization
	void Awake ()
	{
		// Runs the base popup setup before this panel wires its own handlers.
		OnAwake();

		m_curTab = 0;
		// manager..	
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnGoGacha, onClickGoGacha);
		Define.Instance.AddClickEventListener(m_BtnTab[0].gameObject, onClickTabGachaChar);
		Define.Instance.AddClickEventListener(m_BtnTab[1].gameObject, onClickTabGachaEquip);
		Define.Instance.AddClickEventListener(m_BtnTab[2].gameObject, onClickTabGachaGem);

		// The scroll view pulls cell content through these delegates instead of this panel pushing
		// rows into it.
		m_scrollView.getProfileImage += getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollView.removeCellContents += remove_contents;
		m_scrollView.requestNextInformation += requestNextInformation;
		m_scrollView.requestPrevInformation += requestPrevInformation;

		// The viewport renders through the game's 2D UI camera, which is where the 3D character
		// preview appears.
		m_viewport.sourceCamera = GameMain.GetGameMain().m_uicamera2d;
	}

	void OnEnable()
	{
		m_arrGachaChar.Clear();
		m_arrGachaEquip.Clear();
		m_arrGachaGem.Clear();

		// Only coupons with RemainOpenSec > 0 are kept. Type 0 goes to characters, 1 to equipment,
		// and every other type to gems. The lists are cleared first, so their indices match the
		// scroll view rows after each enable.
		foreach( iFixedGachaCoupon fixedGacha in StaticData.Instance.GetFixedGachaCoupon)
		{
			if(fixedGacha.RemainOpenSec > 0)
			{
				if(fixedGacha.FixedGachaType == 0) {
					m_arrGachaChar.Add(fixedGacha);
				}
				else if(fixedGacha.FixedGachaType == 1) {
					m_arrGachaEquip.Add(fixedGacha);
				}
				else {
					m_arrGachaGem.Add(fixedGacha);
				}
			}
		}
	}

	void SetEntered()
	{
		// Rebuilds the scroll view with the row count of the current tab's list. Each visible row
		// then comes back through cellForRowAtIndexPath.
		m_scrollView.initialize(
			(m_curTab == 0) ? m_arrGachaChar.Count : 
			(m_curTab == 1) ? m_arrGachaEquip.Count : m_arrGachaGem.Count , true);
	}

	// Update is called once per frame
	void Update () {
		// EnterPanel only raises the flag, so the rebuild happens on the next frame and runs once
		// per entry.
		if(m_isEntered)
		{
			m_isEntered = false;
			SetEntered();
		}

		// Counts down only while a character with CharID > 0 is held. When the count hits 0, the
		// model is loaded once and the countdown stays at 0 until the next selection.
		if(m_3dcharacterCount > 0)
		{
			if(m_gachaChar.CharID > 0)
			{
				if(--m_3dcharacterCount == 0)
				{
					StartCoroutine(setCharacter3D(m_gachaChar));
				}
			}
		}
	}
	public override void ReponseMessageBox(int clickType)
	{
		if(clickType == UIPanelMessageBox.YES)
		{
		}
	}

	public override void EnterPanel()
	{
		// Resetting m_isFirsted makes the first cell the scroll view fills become the selection.
		m_isEntered = true;
		m_popuppanelEntered = true;
		m_isFirsted = false;
		SetViewportCameraToGameMain();
	}

	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}

	/// <summary>
	/// Binds row indexPath of the current tab's list to a reused cell. Rows past the end of the
	/// list, and contents without a cell, are skipped.
	/// </summary>
	void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if(content.m_cell == null)
			return;

		if(m_curTab == 0)
		{
			if(indexPath < m_arrGachaChar.Count)
			{
				UIPanelGachaSelectContent obj = (UIPanelGachaSelectContent)content.m_cell;
				obj.initialize(m_arrGachaChar[indexPath], this);

				// Only one automatic selection happens per reset. After that, a refilled cell is
				// reselected only when its coupon ID equals m_selectedGacha.ID, because initialize
				// always resets the cell to the unselected look.
				if(!m_isFirsted)
				{
					m_isFirsted = true;
					unselectedCell(m_arrGachaChar[indexPath], obj);
				}
				else if(m_selectedGacha.ID == obj.GetCouponIdnr()) 
				{
					unselectedCell(m_arrGachaChar[indexPath], obj);
				}
			}
		}
		else if(m_curTab == 1)
		{
			if(indexPath < m_arrGachaEquip.Count)
			{
				UIPanelGachaSelectContent obj = (UIPanelGachaSelectContent)content.m_cell;
				obj.initialize(m_arrGachaEquip[indexPath], this);
				
				if(!m_isFirsted)
				{
					m_isFirsted = true;
					unselectedCell(m_arrGachaEquip[indexPath], obj);
				}
				else if(m_selectedGacha.ID == obj.GetCouponIdnr()) 
				{
					unselectedCell(m_arrGachaEquip[indexPath], obj);
				}
			}
		}
		else
		{
			if(indexPath < m_arrGachaGem.Count)
			{
				UIPanelGachaSelectContent obj = (UIPanelGachaSelectContent)content.m_cell;
				obj.initialize(m_arrGachaGem[indexPath], this);
				
				if(!m_isFirsted)
				{
					m_isFirsted = true;
					unselectedCell(m_arrGachaGem[indexPath], obj);
				}
				else if(m_selectedGacha.ID == obj.GetCouponIdnr()) 
				{
					unselectedCell(m_arrGachaGem[indexPath], obj);
				}
			}
		}
	}



	string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		// The rows load no profile images by URL, so an empty string is returned for every index.
		return string.Empty;
	}


	public void remove_contents(UICustomScrollView scrollView,  int indexPath)
	{
	}


	/// <summary>
	/// The whole list is handed to the scroll view at once, so the paging requests need no work
	/// here.
	/// </summary>
	void requestNextInformation(UICustomScrollView scrollView)
	{
	}

	void requestPrevInformation(UICustomScrollView scrollView)
	{
	}




	//--------------------------------------------------
	//
	// callback function
	//
	public void unselectedCell(iFixedGachaCoupon fixGacha, UIPanelGachaSelectContent cell)
	{
		// If the cell already shows its select button, it is the current choice and nothing is
		// redone.
		if(cell.m_BtnSelect.activeSelf)
			return;

		m_selectedGacha = fixGacha;

		// The choice is also published in a static field of UIPanelGacha9, along with the header
		// fields set below.
		UIPanelGacha9._SelectedCoupon = fixGacha;

		// Every cell in the grid is updated, so only cells whose coupon ID equals the selected ID
		// show the select button. All other cells show the unselect button.
		UIPanelGachaSelectContent[] array = m_grid.GetComponentsInChildren<UIPanelGachaSelectContent>();
		foreach(UIPanelGachaSelectContent unselectCell in array)
		{
			unselectCell.m_BtnSelect.SetActive( (unselectCell.GetCouponIdnr() == m_selectedGacha.ID) );
			unselectCell.m_BtnUnSelect.SetActive( !(unselectCell.m_BtnSelect.activeSelf) );
		}

		// One flag per preview group: 0 fixed character, 1 random character, 2 fixed equipment, 3
		// random equipment, 4 fixed gem, 5 gem box. These match the _HeadType values. If a lookup
		// fails, no flag is set and every group is hidden.
		bool[] bHasContents = new bool[6] {false, false, false, false, false, false};

		if(m_selectedGacha.FixedGachaType == 0)
		{
			// SpecificResult > 0 names the exact reward. Zero or less takes the generic text
			// branch.
			int retVal = m_selectedGacha.SpecificResult;

			if(retVal > 0)
			{
				iCharacterInfo logChar;
				if(StaticData.Instance.CreateCharacter(retVal, out logChar, 0))
				{
					// Starts the five-frame countdown that Update uses to load the model.
					m_3dcharacterCount = 5;
					m_strCharinfoText.text = Localization.instance.Get("UserGachaText", logChar.GetName());
					GameMain.SetCharacterSkillSlot(logChar, m_skillInfo);

					// Every skill slot shows level 1, the level of a newly created character.
					for(int i=0; i<m_skillInfo.Length; ++i)
					{
						m_skillInfo[i].SetLevel(1);
					}
					bHasContents[0] = true;

					m_gachaChar = logChar;
					m_charinfo.set_charinfo(logChar);

					UIPanelGacha9._HeadTitle = logChar.GetName();
					UIPanelGacha9._HeadComment1 = Localization.instance.Get("HuntingCardInfo8", logChar.GetName());
					UIPanelGacha9._HeadComment2 = Localization.instance.Get("HuntingCardInfo9", logChar.GetName());
					UIPanelGacha9._HeadType = 0;
				}
			}
			else
			{
				bHasContents[1] = true;
				UIPanelGacha9._HeadTitle = Localization.instance.Get("HuntingCardInfo6");
				UIPanelGacha9._HeadComment1 = Localization.instance.Get("HuntingCardInfo5");
				UIPanelGacha9._HeadComment2 = Localization.instance.Get("HuntingCardInfo2");
				UIPanelGacha9._HeadType = 1;
			}
		}
		else if(m_selectedGacha.FixedGachaType == 1)
		{
			int retVal = m_selectedGacha.SpecificResult;
			if(retVal > 0)
			{
				iEquip equipData = new iEquip();
				if(StaticData.Instance.GetEquipments.TryGetValue(retVal, out equipData))
				{
					m_equipInfo.initialize(ref equipData);
					m_strEquipInfoText.text = Localization.instance.Get("UserGachaText", equipData.GetName());
					bHasContents[2] = true;

					UIPanelGacha9._HeadTitle = equipData.GetName();
					UIPanelGacha9._HeadComment1 = Localization.instance.Get("HuntingCardInfo8", equipData.GetName());
					UIPanelGacha9._HeadComment2 = Localization.instance.Get("HuntingCardInfo9", equipData.GetName());
					UIPanelGacha9._HeadType = 2;
				}
			}
			else
			{
				bHasContents[3] = true;
				UIPanelGacha9._HeadTitle = Localization.instance.Get("HuntingCardInfo7");
				UIPanelGacha9._HeadComment1 = Localization.instance.Get("HuntingCardInfo5");
				UIPanelGacha9._HeadComment2 = Localization.instance.Get("HuntingCardInfo2");
				UIPanelGacha9._HeadType = 3;
			}
		}
		else
		{
			int retVal = m_selectedGacha.SpecificResult;
			if(retVal > 0)
			{
				// A fixed gem is looked up by rune id. Its display name comes from localizing its
				// CodeName.
				iRuneInfo runeData = new iRuneInfo();
				if(StaticData.Instance.GetRuneData(retVal, ref runeData))
				{
					m_gemInfo.initialize(ref runeData);
					string strName = Localization.instance.Get(runeData.CodeName);
					m_strGemInfoText.text = Localization.instance.Get("UserGachaText", strName);
					bHasContents[4] = true;

					UIPanelGacha9._HeadTitle = strName;
					UIPanelGacha9._HeadComment1 = Localization.instance.Get("HuntingCardInfo8", strName);
					UIPanelGacha9._HeadComment2 = Localization.instance.Get("HuntingCardInfo9", strName);
					UIPanelGacha9._HeadType = 4;
				}
			}
			else
			{
				bHasContents[5] = true;

				// The gem box uses the coupon's first FixedCouponID and describes the last entry
				// of its result list. For example, with three results, index 2 supplies the name
				// and grade. If the list is empty, flag 5 is still set but the labels and header
				// fields keep their previous values.
				iRuneInfo[] gacharesults = StaticData.Instance.GetCouponRuneGachaInfo(m_selectedGacha.FixedCouponID[0]);
				if(gacharesults.Length > 0)
				{
					iRuneInfo runeData = gacharesults[gacharesults.Length-1];
					m_strGemInfoBoxGradeName1.text = Localization.instance.Get(runeData.CodeName);
					m_strGemInfoBoxGradeName2.text = Localization.instance.Get("HuntingCardInfo10", runeData.Grade);
					m_strGemInfoBoxText.text = Localization.instance.Get("HuntingCardInfo4", (runeData.Grade));
					m_gemInfoBoxIcon.spriteName = "RewardIconItemJewel";
					m_gemInfoBoxIcon.MakePixelPerfect();

					UIPanelGacha9._HeadTitle = Localization.instance.Get("HuntingCardInfo10", runeData.Grade);
					UIPanelGacha9._HeadComment1 = Localization.instance.Get("HuntingCardInfo12", runeData.Grade);
					UIPanelGacha9._HeadComment2 = Localization.instance.Get("HuntingCardInfo2", runeData.Grade);
					UIPanelGacha9._HeadType = 5;
				}
			}
		}

		// Shows the one group whose flag was set and hides the rest. m_objGachaType must hold at
		// least six entries.
		for(int i=0; i<6; ++i)
		{
			m_objGachaType[i].SetActive(bHasContents[i]);
		}
	}

	IEnumerator setCharacter3D(iCharacterInfo ib)
	{
		// The model is loaded under m_charParent on the "GUI3DViewport" layer so the viewport
		// camera renders it. The animator found under that parent is then set up. The coroutine
		// finishes after yielding one frame.
		m_maingame.load_character(ib, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, true);
		m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>(), false);
		yield return null;
	}

	//------------------------------------------------------------
	// button command

	void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		// Closing and moving on are handled by whatever component on the clicked button receives
		// onAnimActivityTriggerEvent.
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickGoGacha(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	void onClickTabGachaChar(GameObject go)
	{
		// Clicking the active tab does nothing. A new tab resets the automatic selection and
		// rebuilds the list at once, without waiting for Update.
		if(m_curTab != 0)
		{
			m_curTab = 0;

			m_isFirsted = false;
			SetEntered();
		}
	}

	void onClickTabGachaEquip(GameObject go)
	{
		if(m_curTab != 1)
		{
			m_curTab = 1;

			m_isFirsted = false;
			SetEntered();
		}
	}

	void onClickTabGachaGem(GameObject go)
	{
		if(m_curTab != 2)
		{
			m_curTab = 2;

			m_isFirsted = false;
			SetEntered();
		}
	}
}
