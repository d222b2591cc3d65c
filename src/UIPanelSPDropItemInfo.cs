/*
 * Lists special acts in a popup and keeps one selected, passing the choice to
 * UIPanelSPSubDropItemInfo, which shows that act's drop items. OnEnable copies the acts from
 * static data. EnterPanel raises a flag that the next Update turns into a scroll view reload, and
 * the scroll view then binds rows through cellForRowAtIndexPath. The first row bound after
 * entering becomes the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SytaLin;
using ICSharpCode.SharpZipLib.Zip;
using MuhanDefine;

public class UIPanelSPDropItemInfo : UIPopupPanel
{
	public GameObject m_BtnClose;
	public UICustomScrollView		   m_scrollView;
	public UIPanelSPSubDropItemInfo m_pSubDropItemInfo;
	public UIGrid m_grid;

	private List<iActData> m_ListSpActID = new List<iActData>();
	private iActData m_nSelectedAct;
	/// <summary>
	/// Set once the first row after EnterPanel has been auto-selected; EnterPanel clears it again.
	/// </summary>
	private bool m_bIsFirst = false;

	private GameMain m_maingame;

    private void Awake()
    {
		OnAwake();

		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		Define.Instance.AddClickEventListener(m_BtnClose,	 onClickClose);

		m_scrollView.getProfileImage		+= this.getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath	+= this.cellForRowAtIndexPath;
		m_scrollView.removeCellContents		+= remove_contents;
		m_scrollView.requestNextInformation += this.requestNextInformation;
		m_scrollView.requestPrevInformation += this.requestPrevInformation;
    }

	private void OnEnable()
	{
		m_ListSpActID.Clear();
		int nSize = StaticData.Instance.GetSpecialAct.Count;
		for (int nIndex = 0; nIndex < nSize; nIndex++)
		{
			iActData tmpData = StaticData.Instance.GetSpecialAct[nIndex];
			m_ListSpActID.Add(tmpData);
		}
	}

	private void OnDisable()
	{
	}

    // Update is called once per frame
    private void Update()
    {
        if (m_isEntered)
        {
            SetEnter();
        }

        // Escape closes the popup the same way as the close button.
        if (GameMain.isEscapeKey())
        {
            onClickClose(m_BtnClose);
        }
    }

    private void SetEnter()
    {
        m_isEntered = false;
        m_scrollView.initialize(m_ListSpActID.Count, true);
    }

    public override void EnterPanel()
    {
        m_isEntered = true;
        m_popuppanelEntered = true;

		m_bIsFirst = false;
	}

	public override void ExitPanel()
    {
		m_popuppanelEntered = false;
	}

	private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if (content.m_cell == null)
		{
			return;
		}

		if (indexPath < m_ListSpActID.Count)
		{
			UIPanelSPDropItemInfoContents obj = (UIPanelSPDropItemInfoContents)content.m_cell;
			obj.initialize(m_ListSpActID[indexPath], this);

			if (!m_bIsFirst)
			{
				m_bIsFirst = true;
				unselectedCell(m_ListSpActID[indexPath], obj, true);
				return;
			}

			// On later bindings, a recycled row showing the selected act gets its highlight back,
			// because initialize resets every row to unselected. The drop item list is not rebuilt
			// here.
			if (m_nSelectedAct.ActID == obj.GetActID())
			{
				unselectedCell(m_ListSpActID[indexPath], obj, false);
			}
		}
		
	}

	private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		return string.Empty;
	}


	public void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
	}


	private void requestNextInformation(UICustomScrollView scrollView)
	{
	}

	private void requestPrevInformation(UICustomScrollView scrollView)
	{
	}

	/// <summary>
	/// Returns early if this cell already shows as selected. Otherwise it records the act and flips
	/// the buttons of every row under m_grid, so only rows with that ActID appear selected. When
	/// bIsUpdate is true it also rebuilds the drop item list.
	/// </summary>
	public void unselectedCell(iActData ActData, UIPanelSPDropItemInfoContents cell, bool bIsUpdate = true)
	{
		// 선택 상태...
		if (cell.m_BtnSelect.activeSelf)
		{
			return;
		}

		m_nSelectedAct = ActData;

		UIPanelSPDropItemInfoContents[] arrChild = m_grid.GetComponentsInChildren<UIPanelSPDropItemInfoContents>();
		foreach (UIPanelSPDropItemInfoContents item in arrChild)
		{
			item.m_BtnSelect.SetActive(item.GetActID() == m_nSelectedAct.ActID);
			item.m_BtnUnSelect.SetActive(!item.m_BtnSelect.activeSelf);
		}

		if (bIsUpdate)
		{
			m_pSubDropItemInfo.UpdateSubList(m_nSelectedAct);
		}
	}

	private void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
