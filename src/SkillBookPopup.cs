/*
 * Shows the player's skill stones in a scrolling grid, lets the player pick up to ten of them for
 * sale, and buys more inventory slots. initBooks copies the login data's stone entries into
 * m_listStoneID. The scroll view then pulls each visible cell through cellForRowAtIndexPath, which
 * fills a UIPanelSkillStoneContent in reverse list order. Clicking a cell toggles its slot number
 * in m_listSellSlot, which drives the confirm button and is handed to the sell panel on confirm.
 * Slot expansion runs from the message box to ReponseMessageBox, which sends the request, and then
 * to onSkillBookSlotExpansionEventHandler, which updates the login data and rebuilds the list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using ICSharpCode.SharpZipLib.BZip2;

using SytaLin;

public class UIPanelSkillBookList : UIPopupPanel
{
    private GameMain m_maingame;

    public UILabel m_strBookCount;
    public UILabel m_strSkillbookSlotCost;

    public UIPanelSkillStoneContent m_objBookContent;
    public GameObject m_btnSlotExpansion;

    public GameObject m_btnSelectSell;
    public GameObject m_btnSellCancel;
    public GameObject m_btnSellConfirm;
    public GameObject m_SellBtnGroup;

    public GameObject m_EmptySlotObject1;
    public GameObject m_EmptySlotObject2;

    public UICustomScrollView m_scrollView;
    /// <summary>
    /// Copy of the login data's stone entries: Key is the slot number and Value the stone ID, in
    /// the order they are passed to the cell's initialize(id, slot).
    /// </summary>
    private List<KeyValuePair<short, int>> m_listStoneID = new List<KeyValuePair<short, int>>();
    /// <summary>
    /// Slot numbers (the Keys) currently picked for sale, capped at 10 by onClickSkillBookContent.
    /// </summary>
    private List<int> m_listSellSlot = new List<int>();

    private void Awake()
    {
        // Runs the base setup before the message box and loading panels are taken from GameMain.
        this.OnAwake();

        this.m_maingame = GameMain.GetGameMain();
        this.m_panel_msgbox = this.m_maingame.m_panel_msgbox;
        this.m_panel_loading = this.m_maingame.m_panel_loading;

        MuhanDefine.Define.Instance.AddClickEventListener(this.m_btnSelectSell, this.onClickSelectSellBtn);
        MuhanDefine.Define.Instance.AddClickEventListener(this.m_btnSellCancel, this.onClickSellCancel);
        MuhanDefine.Define.Instance.AddClickEventListener(this.m_btnSellConfirm, this.onClickSellConfirm);
        MuhanDefine.Define.Instance.AddClickEventListener(this.m_btnSlotExpansion, this.onClickSlotExpansion);

        // Only cellForRowAtIndexPath does any work; the other scroll view callbacks are empty or
        // return an empty string.
        this.m_scrollView.getProfileImage += new UICustomScrollView.getProfileImageURLDelegate(this.getProfileImageURL);
        this.m_scrollView.cellForRowAtIndexPath += new UICustomScrollView.cellForRowAtIndexPathDelegate(this.cellForRowAtIndexPath);
        this.m_scrollView.removeCellContents += new UICustomScrollView.removeCellContentsDelegate(this.remove_contents);
        this.m_scrollView.requestNextInformation += new UICustomScrollView.requestNextInformationDelegate(this.requestNextInformation);
        this.m_scrollView.requestPrevInformation += new UICustomScrollView.requestPrevInformationDelegate(this.requestPrevInformation);
    }

    // Use this for initialization
    private void Start()
    {
        this.m_strSkillbookSlotCost.text = Mathf.Abs(-15).ToString();
        // The label shows 15, and the expansion button is shown only while the maximum is below
        // 120, checked once here when the panel starts.
        this.m_btnSlotExpansion.SetActive(MuhanDefine.iLogin.Inst.MaxSkillStoneInventortCnt < 120);
    }

    private void onEnable()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public override void ReponseMessageBox(int clickType)
    {
        // Only a YES on a box opened with the BuyCSItem attribute, as onClickSlotExpansion does,
        // sends the expansion request; any other click does nothing.
        if (clickType == UIPanelMessageBox.YES && UIPanelMessageBox.m_attribute == (int)UIPanelMessageBox.iAttribute.BuyCSItem)
        {
            StartNetworkLoading();

            // The reply handler is set before the request is sent, so the notify is routed to
            // onSkillBookSlotExpansionEventHandler.
            WebClient.Instance.EventDelegate.OnExpandSkillStoneItemInventory = this.onSkillBookSlotExpansionEventHandler;

            SytaLin.NoneRequest kRequest = new NoneRequest();
            WebClient.Instance.Command.ExpandSkillStoneItemInventory(kRequest);
        }
    }

    public void initBooks()
    {
        // Rebuilds from scratch on each call, so repeated calls don't duplicate entries.
        this.m_listStoneID.Clear();
        foreach (KeyValuePair<short, int> obj in MuhanDefine.iLogin.Inst.ArrSkillStoneInfo)
        {
            this.m_listStoneID.Add(obj);
        }

        this.m_strBookCount.text = this.m_listStoneID.Count.ToString() + " / " + MuhanDefine.iLogin.Inst.MaxSkillStoneInventortCnt.ToString();

        // Cells sit three per row, and the fillers pad the last row: 7 stones leave remainder 1
        // and show both fillers, 8 leave 2 and show one, and 9 show none.
        int remainObj = m_listStoneID.Count % 3;
        this.m_EmptySlotObject1.SetActive(remainObj == 1 || remainObj == 2);
        this.m_EmptySlotObject2.SetActive(remainObj == 1);

        // The selection is dropped on every rebuild, so the confirm button below always ends up
        // disabled here.
        this.m_listSellSlot.Clear();

        // Old cells are removed before the view is sized to the new count.
        this.m_scrollView.RemoveAllObject();
        this.m_scrollView.initialize(this.m_listStoneID.Count, false);

        MuhanDefine.Define.Instance.SetButtonEnable( this.m_btnSellConfirm, (m_listSellSlot.Count > 0) );
    }

    void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
    {
        if (content.m_cell == null)
            return;

        int nCount = this.m_listStoneID.Count;

        // Index 0 maps to the last entry: with 5 stones, indexPath 0 shows m_listStoneID[4] and
        // indexPath 4 shows [0]. Indices at or past the count leave the cell untouched.
        if (indexPath < nCount)
        {
            UIPanelSkillStoneContent cell = (UIPanelSkillStoneContent)content.m_cell;
            cell.initialize(this.m_listStoneID[nCount - indexPath - 1].Value, this.m_listStoneID[nCount - indexPath - 1].Key);
            // Recycled cells take their highlight from m_listSellSlot, so a pick survives
            // scrolling.
            cell.select(this.m_listSellSlot.Contains(this.m_listStoneID[nCount - indexPath - 1].Key));
            // The onClick null check keeps a reused cell from getting the handler twice.
            if (content.GetComponentInChildren<UIPanelSkillStoneContent>() != null && UIEventListener.Get(content.gameObject).onClick == null)
            {
                UIEventListener.Get(content.gameObject).onClick += this.onClickSkillBookContent;
            }
        }
    }

    string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
    {
        return string.Empty;
    }

    public void remove_contents(UICustomScrollView scrollView, int indexPath)
    {
    }

    void requestNextInformation(UICustomScrollView scrollView)
    {
    }

    void requestPrevInformation(UICustomScrollView scrollView)
    {
    }

    private void onClickSelectSellBtn(GameObject go)
    {
    }

    private void onClickSellConfirm(GameObject go)
    {
        // The same list instance is shared with the sell panel rather than copied, so a later
        // Clear here (initBooks, slot expansion) also empties what that panel holds.
        UIPanelInventorySkillBookSell._listSkillbookSlot = m_listSellSlot;

        // Sends the target scene name first and then the trigger, both to the clicked button.
        go.SendMessage("setAnimPanelScene", "100InventorySkillbookSell");
        go.SendMessage("onAnimActivityTriggerEvent");

        this.m_maingame.m_panelMain.GetPanelCharacterSkill().EnableSkillPage(true);
    }

    private void onClickSellCancel(GameObject go)
    {
        // Sends only the trigger to the clicked button, with no scene set.
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    private void onClickSkillBookContent(GameObject go)
    { 
        List<UICustomDragPanelContents> listSkillStoneCell = this.m_scrollView.GetScrollCustomCellList();
        if (listSkillStoneCell == null)
            return;

        // Deselecting is always allowed, but a new pick is refused at 10 picks, with no change and
        // no sound.
        bool bSelected = go.GetComponentInChildren<UIPanelSkillStoneContent>().isSelected();
        if (!bSelected && m_listSellSlot.Count >= 10)
            return;

        go.GetComponentInChildren<UIPanelSkillStoneContent>().select(!bSelected);

        m_maingame.playAudioClip("UI_Button.ogg", false);

        // The list stores the cell's slot number, which matches the Key checked in
        // cellForRowAtIndexPath.
        if (bSelected)
            m_listSellSlot.Remove(go.GetComponentInChildren<UIPanelSkillStoneContent>().m_Slot);
        else
            m_listSellSlot.Add(go.GetComponentInChildren<UIPanelSkillStoneContent>().m_Slot);

        // The collider state stands in for the button's enabled state here, so SetButtonEnable is
        // called only when the state would change.
        if (m_listSellSlot.Count > 0)
        {
            if (!this.m_btnSellConfirm.collider.enabled)
            {
                MuhanDefine.Define.Instance.SetButtonEnable( this.m_btnSellConfirm, true );
            }
        }
        else if (this.m_btnSellConfirm.collider.enabled)
        {
            MuhanDefine.Define.Instance.SetButtonEnable( this.m_btnSellConfirm, false );
        }
    }

    private void onClickSlotExpansion(GameObject go)
    {
        // Drops any sale picks before the purchase prompt.
        this.m_listSellSlot.Clear();
        base.OpenMessageBox(Localization.instance.Get("AskBuySlot"), UIPanelMessageBox.MsgType.MB_OKCancel, (int)UIPanelMessageBox.iAttribute.BuyCSItem, this.gameObject);
    }

    private void onSkillBookSlotExpansionEventHandler(SytaLin.CExpandSkillStoneItemInventoryNotify notify)
    {
        this.StopNetworkLoading();

        if (notify.Result == true)
        {
            // The old maximum is read before it is overwritten so the message can show both the
            // before and after limits.
            int iBeforeCnt = MuhanDefine.iLogin.Inst.MaxSkillStoneInventortCnt;
            int iAfterCnt = notify.u8MaxSkillStoneInvCnt;

            MuhanDefine.iLogin.Inst.MaxSkillStoneInventortCnt = iAfterCnt;
            MuhanDefine.iLogin.Inst.Diamond = notify.i32RemainDiamond;

            // Called after the new maximum is stored, so the "count / max" label shows the new
            // limit.
            this.initBooks();

            GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);

            this.m_maingame.update_panelMainTopPanel();

            this.OpenMessageBox(Localization.instance.Get("SkillBookSlotExpand", iBeforeCnt, iAfterCnt), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
        else
        {
            // On a failed reply the stored limit and diamonds stay as they were, and the error
            // text for the code is shown.
            this.OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
    }
}

/// <summary>
/// List cell for one skill stone that shows its portrait, level and name or count, and keeps a
/// selection flag and highlight that the list panel reads and sets.
/// </summary>
public class UIPanelSkillStoneContent : UICustomCell
{
    public UILabel m_strLevel;
    public UILabel m_strCount;
    public UITexture m_texPortrait;
    public GameObject m_objSelect;

    private int m_ID = 0;
    private bool m_Select = false;

    /// <summary>
    /// Slot number taken from the list's Key; initialize compares it to decide whether the old
    /// selection still applies.
    /// </summary>
    public int m_Slot;

    public int   m_skillID;
    public int   m_count;

    public int   m_skillLevel;
    public int   m_skillElementalType;

    private void Awake()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    private void OnEnable()
    {
    }
    
    public void initialize(int skillstoneID)
    {
        // Uses slot 0, so a cell already on slot 0 keeps its selection.
        this.initialize(skillstoneID, 0);
    }

    public void initialize(int skillstoneID, int iSlot)
    {
        this.m_ID = skillstoneID;

        // A cell reused for a different slot loses its selection, while one given the same slot
        // keeps it.
        if (iSlot != this.m_Slot)
            this.m_Select = false;

        this.m_Slot = iSlot;

        if (m_objSelect != null)
        {
            m_objSelect.SetActive(this.m_Select);
        }

        MuhanDefine.iSkillStoneItem skillStone;
        // An ID missing from the static data leaves the portrait and labels as they were.
        if (StaticData.Instance.GetSkillStoneItem.TryGetValue(this.m_ID, out skillStone) == true)
        {
            m_texPortrait.mainTexture = GetPortrait(skillStone.ElementalType, skillStone.SkillLvl);

            if (m_strLevel != null)
            {
                this.m_strLevel.text = skillStone.SkillLvl.ToString();
            }
            if (m_strName != null)
            {
                this.m_strName.text = Localization.instance.Get(skillStone.CodeName);
            }
        }
    }

    /// <summary>
    /// Fills the cell from the element type and level directly, without a static data lookup, and
    /// leaves m_Slot and the ID unchanged.
    /// </summary>
    public void initialize(int iElementType, int iLevel, int count)
    {
        if (m_objSelect != null)
        {
            m_objSelect.SetActive(this.m_Select);
        }

        if (m_strLevel != null)
        {
            this.m_strLevel.text = iLevel.ToString();
        }
        
        if (m_strCount != null)
        {
            this.m_strCount.text = count.ToString();
        }

        this.m_skillLevel = iLevel;
        this.m_skillElementalType = iElementType;
        this.m_count = count;

        m_texPortrait.mainTexture = GetPortrait(iElementType, iLevel);
    }

    public Texture GetPortrait(int iElementalType, int Level)
    {
        // Ten portraits per element: element 2 at level 3 gives 10*2+3-1 = 22, which loads
        // SkillBook22.png from equipmentData.ab.
        int iSkillIndex = 10 * iElementalType + Level - 1;
        string strName = "SkillBook" + iSkillIndex.ToString();

        Texture portrait = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(strName + ".png", "equipmentData.ab");

        return portrait;
    }

    public void select(bool bSelect)
    {
        if (m_objSelect != null)
            m_objSelect.SetActive(bSelect);
        
        // The flag is stored even when there is no highlight object, so isSelected stays correct.
        this.m_Select = bSelect;
    }

    public bool isSelected()
    {
        return this.m_Select;
    }
}
