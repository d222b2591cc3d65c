/*
 * Shows a popup listing the characters in the shared UIPanelMainFriend.m_characters list, next to
 * a detail view of one of them: stats, party order, six equipment slots, skills and a 3D model the
 * user can spin by dragging. EnterPanel sorts the shared list, sizes the scroll view, hooks
 * portrait clicks and picks the character with PartyIdx 1. It then sets m_isEntered, which the
 * next LateUpdate consumes to fill the detail view. The sort buttons re-sort the same list in
 * place and redraw, while a portrait click only swaps m_cinfo and redraws the details.
 */
using MuhanDefine;
using System;
using UnityEngine;

public class UIPanelFriendCharacterInfo : UIPopupPanel
{
	/// <summary>
	/// Character shown in the detail view, set by EnterPanel or a portrait click; every call to
	/// initialize_info passes it.
	/// </summary>
	private iCharacterInfo m_cinfo;

	public GameObject m_BtnClose;
	public GameObject m_BtnSortLv;
	public GameObject m_BtnSortGrade;

	public UICharacterInfo m_charinfo;
	public UILabel m_strMemberCount;

	public UIEquipSlot[] m_equipSlot;
	public GameObject[] m_equipSlotEmpty;

	public UISkillSlot[] m_skillSlot;

	public GameObject m_charParent;
	public UISprite m_dragdummy;

	/// <summary>
	/// Holds m_charParent only while a press that began on the drag dummy is held down; null
	/// otherwise.
	/// </summary>
	private GameObject m_dragcharacter;

	private GameMain m_maingame;

	public GameObject m_order;
	public UILabel m_strOrder;

	public UIGrid m_grid;

	public UIScrollBar m_scrollBar;

	public UICustomScrollView m_scrollView;

	public UIViewport m_vportCamera;

	/// <summary>
	/// Touch position from the previous frame of a drag, so each frame rotates by only that frame's
	/// movement.
	/// </summary>
	private Vector3 m_mouseposition = Vector3.zero;

	private void Awake()
	{
		this.OnAwake();

		this.m_maingame = GameMain.GetGameMain();
		this.m_panel_msgbox = this.m_maingame.m_panel_msgbox;
		this.m_panel_loading = this.m_maingame.m_panel_loading;

		// Handlers are registered once here, not per entry, so reopening the panel does not stack
		// them.
		Define.Instance.AddClickEventListener(this.m_BtnClose, this.onClickClose);

		Define.Instance.AddClickEventListener(this.m_BtnSortLv, this.onClickSortLv);
		Define.Instance.AddClickEventListener(this.m_BtnSortGrade, this.onClickSortGrade);

		this.m_scrollView.getProfileImage += this.getProfileImageURL;
		this.m_scrollView.cellForRowAtIndexPath += this.cellForRowAtIndexPath;
		this.m_scrollView.removeCellContents += this.remove_contents;
		this.m_scrollView.requestNextInformation += this.requestNextInformation;
		this.m_scrollView.requestPrevInformation += this.requestPrevInformation;
	}

	// Use this for initialization
	void Start()
	{
		// The drag dummy is invisible; only its collider is used as the hit area for spinning the
		// model.
		this.m_dragdummy.alpha = 0.0f;
	}

	void OnEnable()
	{
		this.m_vportCamera.sourceCamera = this.m_maingame.m_uicamera2d;
	}

	void OnDisable()
	{
	}

	// Update is called once per frame
	void LateUpdate()
	{
		// The flag is set by EnterPanel, so the detail view is built on the following LateUpdate
		// rather than inside EnterPanel.
		if (this.m_isEntered) {
			this.update_entered();
		}

		this.update_spin_character();
	}

	private void update_spin_character()
	{
		// A drag starts only if the touch ray hits the dummy's collider. Each later frame turns
		// the model by one degree per pixel of horizontal movement: a 30-pixel move to the right
		// gives moffset.x = -30, a -30 degree yaw.
		if (InputHelper.IsPress) {
			if (this.m_dragcharacter == null) {
				this.m_mouseposition = InputHelper.TouchPos;

				RaycastHit hit;
				Ray ray = this.m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);

				if (this.m_charParent != null &&
					this.m_dragdummy.collider.Raycast(ray, out hit, 100000.0f)) {
					this.m_dragcharacter = this.m_charParent;
				}
			}
			else {
				Vector3 moffset = this.m_mouseposition - InputHelper.TouchPos;

				if (moffset.x != 0) {
					// Multiplying on the left applies the yaw in the parent's space, not around
					// the model's already-rotated axes.
					this.m_dragcharacter.transform.localRotation = Quaternion.Euler(0, moffset.x * 1.0f, 0) * this.m_dragcharacter.transform.localRotation;
				}

				this.m_mouseposition = InputHelper.TouchPos;
			}
		}
		else {
			// Releasing ends the drag, so the next press must hit the dummy again.
			this.m_dragcharacter = null;
		}
	}

	/// <summary>
	/// Fills the detail view from ib and loads the model under m_charParent on the GUI3DViewport
	/// layer. With isSortList it also rebinds the visible list cells to the current list order.
	/// </summary>
	private void initialize_info(iCharacterInfo ib, bool isSortList = true)
	{
		this.m_charinfo.set_charinfo(ib);

		// The order badge shows only for party members (PartyIdx above 0).
		this.m_order.SetActive((ib.PartyIdx > 0));
		this.m_strOrder.text = ib.PartyIdx.ToString();

		this.m_maingame.load_character(ib, this.m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), false, false);
		this.m_maingame.apply_characterAnim(this.m_charParent.GetComponentInChildren<Animator>(), false);

		for (int i = 0; i < 6; ++i) {
			// An equipment ID of 0 marks an empty slot: the placeholder is shown and the real slot
			// is hidden and left uninitialized.
			this.m_equipSlotEmpty[i].SetActive(ib.arrAttachEquipInfo[i].ID == 0);

			this.m_equipSlot[i].gameObject.SetActive(!this.m_equipSlotEmpty[i].activeSelf);
			if (this.m_equipSlot[i].gameObject.activeSelf) {
				this.m_equipSlot[i].initialize(ref ib.arrAttachEquipInfo[i]);
			}
		}

		GameMain.SetCharacterSkillSlot(this.m_cinfo, this.m_skillSlot);

		if (isSortList) {
			UIPanelTeamCharacterListContent[] contents = this.m_grid.GetComponentsInChildren<UIPanelTeamCharacterListContent>();
			// Characters beyond the number of grid children are skipped.
			for (int i = 0; i < UIPanelMainFriend.m_characters.Count; ++i) {
				if (i < contents.Length) {
					contents[i].set_charinfo(UIPanelMainFriend.m_characters[i], 0);
				}
			}

			this.m_grid.repositionNow = true;
		}
	}

	private void update_entered()
	{
		// Cleared first so the detail setup runs once per entry.
		this.m_isEntered = false;

		this.initialize_info(m_cinfo, false);

		m_scrollBar.scrollValue = 0;
	}

	public override void EnterPanel()
	{
		if (Define.Instance.isTestMode) {
			return;
		}

		// Reads as "count/max", for example "12/50".
		this.m_strMemberCount.text = UIPanelMainFriend.m_characters.Count + "/" + Define.Instance.MaxCharacterCount;

		this.SortListObjects(0);

		this.m_scrollView.initialize(UIPanelMainFriend.m_characters.Count, false);

		var list = this.m_scrollView.GetScrollCustomCellList();
		foreach (var scrollCell in list) {
			// A handler is added only to cells with no onClick yet, so re-entering the panel does
			// not add duplicates.
			if (UIEventListener.Get(scrollCell.gameObject).onClick == null) {
				UIEventListener.Get(scrollCell.gameObject).onClick += this.onClickPortrait;
			}
		}

		// The first character with PartyIdx 1 is shown. If none has it, m_cinfo keeps its earlier
		// value.
		for (int i = 0; i < UIPanelMainFriend.m_characters.Count; ++i) {
			if (UIPanelMainFriend.m_characters[i].PartyIdx == 1) {
				this.m_cinfo = UIPanelMainFriend.m_characters[i];
				break;
			}
		}

		this.m_isEntered = true;
		this.m_popuppanelEntered = true;

		SetViewportCameraToGameMain();
	}

	public override void ExitPanel()
	{
		this.m_popuppanelEntered = false;
	}

	public override void ReponseMessageBox(int clickType)
	{
	}

	#region UIScrollView utility

	/// <summary>
	/// Binds a recycled cell to the list entry at indexPath. Cells without content, or with an
	/// index past the list, are left unchanged.
	/// </summary>
	private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if (content.m_cell == null) {
			return;
		}

		if (indexPath < UIPanelMainFriend.m_characters.Count) {
			UIPanelTeamCharacterListContent pitem = (UIPanelTeamCharacterListContent)content.m_cell;
			pitem.SetMyCharacter(false);
			pitem.set_charinfo(UIPanelMainFriend.m_characters[indexPath], 0);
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

	#endregion

	/// <summary>
	/// Sorts the shared list in place, so other users of UIPanelMainFriend.m_characters see the new
	/// order. Party members come first in ascending PartyIdx, then the rest. Type 0 breaks ties by
	/// level then grade, other types by grade then level, and CharID comes last, all descending.
	/// For example, party 2, party 1, non-party level 30 and non-party level 40 sort as party 1,
	/// party 2, level 40, level 30.
	/// </summary>
	void SortListObjects(int type)
	{
		if (type == 0) {
			UIPanelMainFriend.m_characters.Sort(delegate (iCharacterInfo x, iCharacterInfo y) {
				if (x.PartyIdx > 0 && y.PartyIdx == 0) { return -1; }
				if (x.PartyIdx == 0 && y.PartyIdx > 0) { return 1; }

				if (x.PartyIdx > 0 && y.PartyIdx > 0) {
					if (x.PartyIdx > y.PartyIdx) { return 1; }
					if (x.PartyIdx < y.PartyIdx) { return -1; }
				}

				if (x.Lev < y.Lev) { return 1; }
				if (x.Lev > y.Lev) { return -1; }

				if (x.Grade < y.Grade) { return 1; }
				if (x.Grade > y.Grade) { return -1; }

				if (x.CharID < y.CharID) { return 1; }
				if (x.CharID > y.CharID) { return -1; }
				return 0;
			});
		}
		else {
			UIPanelMainFriend.m_characters.Sort(delegate (iCharacterInfo x, iCharacterInfo y) {
				if (x.PartyIdx > 0 && y.PartyIdx == 0) { return -1; }
				if (x.PartyIdx == 0 && y.PartyIdx > 0) { return 1; }

				if (x.PartyIdx > 0 && y.PartyIdx > 0) {
					if (x.PartyIdx > y.PartyIdx) { return 1; }
					if (x.PartyIdx < y.PartyIdx) { return -1; }
				}

				if (x.Grade < y.Grade) { return 1; }
				if (x.Grade > y.Grade) { return -1; }

				if (x.Lev < y.Lev) { return 1; }
				if (x.Lev > y.Lev) { return -1; }

				if (x.CharID < y.CharID) { return 1; }
				if (x.CharID > y.CharID) { return -1; }
				return 0;
			});
		}
	}

	private void onClickClose(GameObject go)
	{
		this.m_maingame.playAudioClip("UI_Cancel.ogg", false);
		// Closing is handed to the button object through SendMessage; this handler does not call
		// ExitPanel itself.
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	private void onClickSortLv(GameObject go)
	{
		if (Define.Instance.isTestMode) {
			return;
		}

		this.m_maingame.playAudioClip("UI_Select.ogg", false);
		this.SortListObjects(0);
		// The default isSortList is true here, so the visible cells are rebound to the newly
		// sorted order.
		this.initialize_info(m_cinfo);
	}

	private void onClickSortGrade(GameObject go)
	{
		if (Define.Instance.isTestMode) {
			return;
		}

		this.m_maingame.playAudioClip("UI_Select.ogg", false);
		this.SortListObjects(1);
		this.initialize_info(m_cinfo);
	}

	private void onClickPortrait(GameObject go)
	{
		UICustomDragPanelContents ccell = go.GetComponent<UICustomDragPanelContents>();
		// The clicked cell's list content supplies the character to show. The list itself is not
		// re-sorted or rebound.
		UIPanelTeamCharacterListContent pitem = ccell.GetComponentInChildren<UIPanelTeamCharacterListContent>();
		if (pitem != null) {
			this.m_maingame.playAudioClip("UI_Select.ogg", false);

			this.m_cinfo = pitem.get_info();

			this.initialize_info(this.m_cinfo, false);
		}
	}
}
