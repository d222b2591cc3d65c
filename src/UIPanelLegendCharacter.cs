/*
 * Lists the characters that recipes can produce, shows the chosen character's stats, skills and a
 * draggable 3D model, and submits a make request with three ingredient characters taken from the
 * player's roster. Awake wires the buttons and the scroll-view callbacks, and EnterPanel fills the
 * list. initialize_info selects a recipe and fills the three ingredient slots; it also arms a
 * counter that LateUpdate uses to load the model a frame later. The make button hands the recipe
 * and ingredients to the confirm panel through its static fields. MakeLegendCharReq sends the
 * request, and onMakeLegendCharEventHandler applies the server result to the roster and
 * currencies.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SytaLin;
using MuhanDefine;
using GarmeLia.Common;


/// <summary>
/// Overrides the UIPopupPanel enter, exit and animation hooks, and uses the base class's
/// m_isEntered, m_popuppanelEntered and message-box members.
/// </summary>
public class UIPanelLegendCharacter : UIPopupPanel {

    public GameObject m_BtnMake;

    public GameObject m_BtnClose;

    public UICustomScrollView m_scrollView;
    public UIScrollBar m_scrollBar;

    /// <summary>
    /// The code indexes this array at 0, 1 and 2, and reads a UILegendCharacterIngredient from each
    /// entry, so it needs at least three such objects; entry i is recipe slot i+1.
    /// </summary>
    public GameObject[] m_arrResourceCharacters;

    public UILabel m_labelMakeCost;

    public GameObject m_charParent;
    /// <summary>
    /// Its collider is the raycast target that starts a model drag; Start sets alpha to 0, so it is
    /// invisible but can still be hit.
    /// </summary>
    public UISprite m_dragdummy;

    /// <summary>
    /// The character currently shown; setCharacter3D builds the model from it.
    /// </summary>
    public iCharacterInfo m_info;
    private GameObject m_dragcharacter;
    private AudioClip m_audioSpeech;

    /// <summary>
    /// Frame countdown: initialize_info sets it to 1 and the next LateUpdate loads the model, so
    /// several calls within one frame load only the latest m_info.
    /// </summary>
    private int m_3dcharacterCount;

    /// <summary>
    /// Distinct result character IDs in recipe-table order; only Awake clears it, so reloads depend
    /// on the Contains check to avoid duplicates.
    /// </summary>
    private List<int> m_listResultCharID = new List<int>();
    private List<iLegendCharacterRecipe> m_listSelectedRecipe = new List<iLegendCharacterRecipe>();
    private GameMain m_maingame;

    public UILegendCharacterContent m_contents;

    /// <summary>
    /// Within this class only initialize_info assigns it, and CheckEnableToMake, onClickBtnMake and
    /// MakeLegendCharReq read it, so a character must be initialized before those run.
    /// </summary>
    public iLegendCharacterRecipe m_selectedRecipe;

    public GameObject m_MakeBtnEffect;
    /// <summary>
    /// Marks the highlighted list row and selects which recipe rows GetIngredientCharID reads.
    /// </summary>
    public int m_selectedRecipeID;

    public UIViewport m_vportCamera;
    public UILabel m_labelHP;
    public UILabel m_labelAttack;
    public UILabel m_labelDefence;
    public UILabel m_labelCritical;
    public UILabel m_labelCounteAttack;
    public UILabel m_labelCharName;
    public UILabel m_labelResistance;
    public UILabel m_labelEffectUsage;

    public UISkillSlot[] m_arrSkills;

    /// <summary>
    /// Touch position from the previous drag frame; the horizontal difference drives the rotation.
    /// </summary>
    Vector3 m_mouseposition = Vector3.zero;
    public int m_initSelected;
    public Transform m_tooltipPosition;

    void Awake() 
    {
        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;
        
        m_info = new iCharacterInfo();

        Define.Instance.AddClickEventListener(m_BtnMake, onClickBtnMake);
        Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);

        // The scroll view pulls cell contents through these delegates; only cellForRowAtIndexPath
        // does real work.
        m_scrollView.getProfileImage += new UICustomScrollView.getProfileImageURLDelegate(getProfileImageURL);
        m_scrollView.cellForRowAtIndexPath += new UICustomScrollView.cellForRowAtIndexPathDelegate(cellForRowAtIndexPath);
        m_scrollView.removeCellContents += new UICustomScrollView.removeCellContentsDelegate(remove_contents);

        m_scrollView.requestNextInformation += new UICustomScrollView.requestNextInformationDelegate(requestNextInformation);
        m_scrollView.requestPrevInformation += new UICustomScrollView.requestPrevInformationDelegate(requestPrevInformation);

        // The model stays hidden until setCharacter3D activates it.
        m_charParent.SetActive(false);
        m_selectedRecipeID = 0;

        m_listResultCharID.Clear();
    }

    void Start() 
    {
        m_dragdummy.alpha = 0.0f;
        m_initSelected = 0;
    }

    void SetEntered() {

    }

    public override void EnterPanel() {

        m_popuppanelEntered = true;
        m_listSelectedRecipe.Clear();
        // onClickClose turns this team viewport camera back on.
        m_maingame.m_panelMain.GetPanelTeam().setViewPortCameraEnable(false);
        LoadCharcaterList();

        SetViewportCameraToGameMain();

    }
    public override void ExitPanel() {
        m_popuppanelEntered = false;
        m_listSelectedRecipe.Clear();
    }

    public override void DidEndedExitAnim() {

    }
    public override void DidEndedAppearAnim() {

        // One-shot flag that the next LateUpdate consumes through update_entered.
        m_isEntered = true;
    }
    void OnEnable() 
    {

    }

    void OnDisable() 
    {

    }
    void LateUpdate() {

        if(m_isEntered == true)
        {
            update_entered();
        }

        // Counts down to zero only once per arming, so the coroutine starts exactly one frame
        // after initialize_info.
        if(m_3dcharacterCount > 0)
        {
            if(--m_3dcharacterCount == 0)
            {
                StartCoroutine(setCharacter3D(m_info));
            }
        }
        update_spin_character();
    }

    void update_entered()
    {
        m_isEntered = false;
        m_popuppanelEntered = true;
    }

    void update_spin_character() {

        // While pressed and no drag target is set, each frame casts a ray from the 2D UI camera at
        // the dummy collider; a miss is retried on the next frame.
        if(InputHelper.IsPress == true)
        {
            if(m_dragcharacter == null)
            {
                m_mouseposition = InputHelper.TouchPos;
                RaycastHit hit;
                Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
                
                if( m_charParent != null
                    && m_dragdummy.collider.Raycast(ray, out hit, 100000))
                {
                    m_dragcharacter = m_charParent;
                }
            }
            else {
                // Dragging 30 pixels to the right gives axis.x = -30, which turns the model -30
                // degrees about Y; multiplying on the left applies the turn in the parent's space.
                Vector3 axis = m_mouseposition - InputHelper.TouchPos;
                if( axis.x != 0 )
                {
                    m_dragcharacter.transform.localRotation = Quaternion.Euler(0, axis.x * 1.0f, 0)
                                                            * m_dragcharacter.transform.localRotation;
                    
                }
                m_mouseposition = InputHelper.TouchPos;
            }
        }
        else {
            // Releasing the touch drops the target, so the next press must hit the dummy again.
            m_dragcharacter = null;
        }
    }

    IEnumerator setCharacter3D(iCharacterInfo cb) {
        m_vportCamera.sourceCamera = m_maingame.m_uicamera2d;
        // The parent is moved far away while the model is built in the GUI3DViewport layer and
        // activated, and is put back after one frame, so the new model is off view for that first
        // frame.
        Vector3 vBackupPos = m_charParent.transform.position;
        m_charParent.transform.position = new Vector3(0, -10000, 0);
        m_maingame.load_character(cb, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), true, false);
        m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>(), false);
        m_charParent.SetActive(true);
        yield return null;
        m_charParent.transform.position = vBackupPos;
    }

    public override void ReponseMessageBox(int clickType) {

        if( clickType == 1 ) 
        {
            switch(UIPanelMessageBox.m_attribute)
            {
            case 870: break;
            }
        }
    }


    private void LoadCharcaterList()
    {

        // Collects each result character once; recipes with results 101, 101, 102 and 103 give
        // [101, 102, 103].
        if(StaticData.Instance.GetLegendCharRecipe.Count > 0)
        {
            foreach(var recipeInfo in StaticData.Instance.GetLegendCharRecipe)
            {
                if(!m_listResultCharID.Contains(recipeInfo.ResultCharacterID))
                {
                    m_listResultCharID.Add(recipeInfo.ResultCharacterID);

                }
            }
        }

        int maximumValue = m_listResultCharID.Count;
        int iLastIndex = m_listResultCharID.Count - 1;
        // The default selection is the first recipe for the last ID, 103 in the example above.
        m_selectedRecipeID = StaticData.Instance.GetLegendCharRecipe.Find(x => x.ResultCharacterID == m_listResultCharID[iLastIndex]).RecipeID;
        // The row count equals the number of distinct result characters.
        m_scrollView.initialize(maximumValue, false);
    }


    private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath) 
    {
        // Cells with no content and rows past the list end are left untouched.
        if(content.m_cell == null) { return; }
        int totalCount = m_listResultCharID.Count;
        
        if(indexPath < totalCount)
        {
            UILegendCharacterContent legendCharacterContent = (UILegendCharacterContent)content.m_cell;
            bool isSelected = false;

            // Rows are filled in reverse, so with [101, 102, 103] row 0 shows 103 and row 2 shows
            // 101; the default selection therefore sits in the top row. A row is marked selected
            // when the first recipe for its character has the selected RecipeID.
            if(m_selectedRecipeID == StaticData.Instance.GetLegendCharRecipe.Find(x => x.ResultCharacterID == m_listResultCharID[totalCount-indexPath-1]).RecipeID)
            {
                isSelected = true;
            }

            iLegendCharacterRecipe icr = StaticData.Instance.GetLegendCharRecipe.Find(x => x.ResultCharacterID == m_listResultCharID[totalCount-indexPath-1]);
            
            legendCharacterContent.initialize(m_listResultCharID[totalCount-indexPath-1], icr, isSelected);

        }
    }
    string getProfileImageURL( UICustomScrollView scrollView, int indexPath ) {
        return string.Empty;
    }

    void remove_contents(UICustomScrollView scrollView, int indexPath) {

    }

    void requestNextInformation(UICustomScrollView scrollView) {

    }

    void requestPrevInformation(UICustomScrollView scrollView) {

    }

    void onClickBtnMake(GameObject go) 
    {
        // Compares the absolute cost with GameMoney; when that is too low, the gold purchase scene
        // opens and nothing else happens.
        int costValue = Mathf.Abs(m_selectedRecipe.CostValue);
        if(iLogin.Inst.GameMoney < costValue)
        {
            m_maingame.find_UIPanelAnimScene("100BuyGold").onBeginEvent();
            return;
        }

        // The confirm panel reads these static fields, so they are set before
        // CreatePanelLegendCharacterConfirm runs.
        UIPanelLegendCharacterConfirm._cinfo = m_selectedRecipe;
        UIPanelLegendCharacterConfirm._slot1 = m_arrResourceCharacters[0].GetComponent<UILegendCharacterIngredient>().m_slotIndex;
        UIPanelLegendCharacterConfirm._slot2 = m_arrResourceCharacters[1].GetComponent<UILegendCharacterIngredient>().m_slotIndex;
        UIPanelLegendCharacterConfirm._slot3 = m_arrResourceCharacters[2].GetComponent<UILegendCharacterIngredient>().m_slotIndex;
        UIPanelLegendCharacterConfirm._charID1 = m_arrResourceCharacters[0].GetComponent<UILegendCharacterIngredient>().m_charID;
        UIPanelLegendCharacterConfirm._charID2 = m_arrResourceCharacters[1].GetComponent<UILegendCharacterIngredient>().m_charID;
        UIPanelLegendCharacterConfirm._charID3 = m_arrResourceCharacters[2].GetComponent<UILegendCharacterIngredient>().m_charID;
        UIPanelLegendCharacterConfirm._recipeSlot1 = m_arrResourceCharacters[0].GetComponent<UILegendCharacterIngredient>().m_recipeSlot;
        UIPanelLegendCharacterConfirm._recipeSlot2 = m_arrResourceCharacters[1].GetComponent<UILegendCharacterIngredient>().m_recipeSlot;
        UIPanelLegendCharacterConfirm._recipeSlot3 = m_arrResourceCharacters[2].GetComponent<UILegendCharacterIngredient>().m_recipeSlot;

        m_maingame.m_panelMain.CreatePanelLegendCharacterConfirm();

        UIPanelAnimActivity.InsertActivityTriggerScene(m_BtnMake, "100LegendCharacterConfirm");

        m_maingame.playAudioClip("UI_Button.ogg", false);
        m_maingame.playAudioClip("UI_MenuOpen.ogg", false);

        // Starts the activity animation queued on the clicked button.
        go.SendMessage("onAnimActivityTriggerEvent");
    }


    void onClickClose(GameObject go) 
    {
        // Reverses EnterPanel's camera change and hides the model.
        m_maingame.m_panelMain.GetPanelTeam().setViewPortCameraEnable(true);
        m_charParent.SetActive(false);
        m_maingame.playAudioClip("UI_Cancel.ogg", false);
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    public void initialize_info(iCharacterInfo ib) {
        // In test mode nothing changes, so the earlier selection and labels stay.
        if (Define.Instance.isTestMode)
        {
            return;
        }
        m_maingame.adjustment_character3d(ib.CharID);

        Define.Instance.PlayCharacterSpeech(ib);

        // Stores the caller's object itself; the Grade write below changes the same object that
        // m_info refers to.
        m_info = ib;


        StaticData.iMuhan_BT_Char cb;
        StaticData.Instance.GetMuhan_BT_Char(ib.CharID, out cb);

        byte currentMaxLvl = CGameConfig.GetMaxCharLvl((byte)ib.Grade);
        int _grade = 7;
        // Grade is set to 7 on the passed object before the skill order is computed.
        ib.Grade = _grade;
        Dictionary<int, CSkillInfo> orderedSkills = GameMain.SetSkillSort(cb, ib);

        // Slots past the number of sorted skills are hidden; a slot inside that count with no key
        // i keeps its previous active state.
        for(int i = 0; i < m_arrSkills.Length; i++)
        {
            if(i < orderedSkills.Count)
            {
                CSkillInfo skillInfo;
                if(orderedSkills.TryGetValue(i, out skillInfo))
                {
                    m_arrSkills[i].initialize(skillInfo.i32SkillID, ib);
                    m_arrSkills[i].gameObject.SetActive(true);
                }
            }
            else
            {
                m_arrSkills[i].gameObject.SetActive(false);
            }
        }

        // Each stat label is optional, but the name label is always written.
        if(m_labelHP != null)
        {
            m_labelHP.text = m_info.GetHealthPoint(true) + string.Empty;
        }
        if(m_labelAttack != null)
        {
            m_labelAttack.text = m_info.GetAttPoint(true) + string.Empty;
        }
        if(m_labelDefence != null)
        {
            m_labelDefence.text = m_info.GetDefencePoint(true) + string.Empty;
        }
        if(m_labelCritical != null)
        {
            m_labelCritical.text = m_info.GetCriticalPoint(true).ToString("F1") + "%";
        }
        if(m_labelCounteAttack != null)
        {
            m_labelCounteAttack.text = m_info.GetCounterAttackRate(true).ToString("F1") + "%";
        }
        if(m_labelEffectUsage != null)
        {
            m_labelEffectUsage.text = m_info.GetEffectApplication(true).ToString("F1") + "%";
        }
        if(m_labelResistance != null)
        {
            m_labelResistance.text = m_info.GetEffectResistance(true).ToString("F1") + "%";
        }
        m_labelCharName.text = Localization.instance.Get(m_info.Name);

        // Takes the first recipe whose result is this character.
        foreach(iLegendCharacterRecipe recipeInfo in StaticData.Instance.GetLegendCharRecipe)
        {
            if(recipeInfo.ResultCharacterID == ib.CharID)
            {
                m_selectedRecipe = recipeInfo;
                m_selectedRecipeID = recipeInfo.RecipeID;
                break;
            }
        }

        m_3dcharacterCount = 1;
        // Slot i gets the candidate that GetIngredientCharID(i) picks for recipe slot i+1.
        m_arrResourceCharacters[0].GetComponent<UILegendCharacterIngredient>().initialize(GetIngredientCharID(0));
        m_arrResourceCharacters[1].GetComponent<UILegendCharacterIngredient>().initialize(GetIngredientCharID(1));
        m_arrResourceCharacters[2].GetComponent<UILegendCharacterIngredient>().initialize(GetIngredientCharID(2));

        m_arrResourceCharacters[0].GetComponent<UILegendCharacterIngredient>().m_recipeSlot = 1;
        m_arrResourceCharacters[1].GetComponent<UILegendCharacterIngredient>().m_recipeSlot = 2;
        m_arrResourceCharacters[2].GetComponent<UILegendCharacterIngredient>().m_recipeSlot = 3;
        m_arrResourceCharacters[0].GetComponent<UILegendCharacterIngredient>().m_recipeID = m_selectedRecipeID;
        m_arrResourceCharacters[1].GetComponent<UILegendCharacterIngredient>().m_recipeID = m_selectedRecipeID;
        m_arrResourceCharacters[2].GetComponent<UILegendCharacterIngredient>().m_recipeID = m_selectedRecipeID;

        // The "#,###" format shows 12500 as "12,500" and a zero cost as an empty string.
        m_labelMakeCost.text = m_selectedRecipe.CostValue.ToString("#,###");
        // The button state and its effect both follow the same check, which reads the ingredient
        // components just initialized.
        Define.Instance.SetButtonEnable(m_BtnMake, CheckEnableToMake() );
        m_MakeBtnEffect.SetActive(CheckEnableToMake());
        
    }

    int GetIngredientCharID(int IngradientSlotIndex)
    {
        // Index 0 selects the selected recipe's row for ingredient slot 1; that row lists up to
        // five acceptable character IDs.
        iLegendCharacterRecipe icr = StaticData.Instance.GetLegendCharRecipe.FindAll(x => x.RecipeID == m_selectedRecipeID).Find(x => x.IngradientSlot == IngradientSlotIndex + 1);
        List<iCharacterInfo> possibleIngradients = new List<iCharacterInfo>();
        foreach(iCharacterInfo info in iLogin.Inst.ArrChars)
        {
            if(info.CharID == icr.IngradientCharID_1 || info.CharID == icr.IngradientCharID_2
                || info.CharID == icr.IngradientCharID_3 || info.CharID == icr.IngradientCharID_4
                    || info.CharID == icr.IngradientCharID_5)
                possibleIngradients.Add(info);
        }
        // The sort puts the preferred candidate first; when no owned character matches, the row's
        // first ingredient ID is shown instead.
        possibleIngradients = sortSameCharactgers(ref possibleIngradients);
        if(possibleIngradients.Count == 0) return icr.IngradientCharID_1;
        else    return possibleIngradients[0].CharID;

    }

    /// <summary>
    /// Sorts the list in place in ascending order and returns the same list.
    /// </summary>
    private List<iCharacterInfo> sortSameCharactgers(ref List<iCharacterInfo> charsList)
    {
        charsList.Sort(
            delegate(iCharacterInfo x, iCharacterInfo y)
            {
                // Order of keys: characters at ReinforceLvl 5 first, then awakened grade-3
                // characters before others, then lower grade, lower level, fewer attached
                // equipment, lower equipment grade total, lower equipment reinforce total, and
                // lower skill level total.
                if( isReinforcementRequired(x) > isReinforcementRequired(y)) return 1;
                else if(isReinforcementRequired(x) < isReinforcementRequired(y)) return -1;

                else if(AwakenCheck(x) < AwakenCheck(y)) return 1;
                else if(AwakenCheck(x) > AwakenCheck(y)) return -1;

                else if(x.Grade > y.Grade) return 1;
                else if(x.Grade < y.Grade) return -1;
                
                else if(x.Lev > y.Lev) return 1;
                else if(x.Lev < y.Lev) return -1;
                
                else if(x.arrAttachEquipInfo.Length > y.arrAttachEquipInfo.Length) return 1;
                else if(x.arrAttachEquipInfo.Length < y.arrAttachEquipInfo.Length) return -1;

                else if(getEquipGradeSummation(x) > getEquipGradeSummation(y)) return 1;
                else if(getEquipGradeSummation(x) < getEquipGradeSummation(y)) return -1;

                else if(getEquipReinforceSummation(x) > getEquipReinforceSummation(y)) return 1;
                else if(getEquipReinforceSummation(x) < getEquipReinforceSummation(y)) return -1;

                else if(getSkillLevelSummation(x) > getSkillLevelSummation(y)) return 1;
                else if(getSkillLevelSummation(x) < getSkillLevelSummation(y)) return -1;

                return 0;
            }
            );
        return charsList;
    }
    private int AwakenCheck(iCharacterInfo charinfo)
    {
        // Returns 1 only for a BaseGrade 3 character that is awakened.
        if(charinfo.BaseGrade == 3 && charinfo.bIsAwakening == true)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    private int isReinforcementRequired(iCharacterInfo charinfo)
    {
        // Returns 0 only at exactly ReinforceLvl 5.
        if(charinfo.ReinforceLvl == 5)
            return 0;
        else
            return 1;
    }
    private int getEquipGradeSummation(iCharacterInfo info)
    {
        int equipGradeSum = 0;
        foreach(iEquip equip in info.arrAttachEquipInfo)
        {
            equipGradeSum += equip.EquipGrade;
        }
        return equipGradeSum;
    }
    private int getEquipReinforceSummation(iCharacterInfo info)
    {
        int equipReinforceSum = 0;
        foreach(iEquip equip in info.arrAttachEquipInfo)
        {
            equipReinforceSum += equip.ReinforceLvl;
        }
        return equipReinforceSum;
    }

    private int getSkillLevelSummation(iCharacterInfo info)
    {
        int sklLevelsum = 0;
        foreach(KeyValuePair<int, CSkillInfo> skill in info.Skill)
        {
            iSkillStoneItem data;
            if(StaticData.Instance.GetSkillStoneItem.TryGetValue(skill.Value.i32SkillStoneID, out data))
            {
                // A skill adds its stone's level, or 1 when that level is 0 or the stone is not in
                // the table; stones at levels 3 and 0 plus one missing stone give 3 + 1 + 1 = 5.
                sklLevelsum += data.SkillLvl == 0 ? 1 : data.SkillLvl;
            }
            else sklLevelsum += 1;

        }
        return sklLevelsum;
    }

    public bool CheckEnableToMake()
    {
        bool ret = false;

        int slot1 = m_arrResourceCharacters[0].GetComponent<UILegendCharacterIngredient>().m_slotIndex;
        int slot2 = m_arrResourceCharacters[1].GetComponent<UILegendCharacterIngredient>().m_slotIndex;
        int slot3 = m_arrResourceCharacters[2].GetComponent<UILegendCharacterIngredient>().m_slotIndex;

        // A negative slot index means no owned character fills that slot.
        if(slot1 < 0 || slot2 < 0 || slot3 < 0) return false;

        ret = m_arrResourceCharacters[0].GetComponent<UILegendCharacterIngredient>().m_bEnable &&
                m_arrResourceCharacters[1].GetComponent<UILegendCharacterIngredient>().m_bEnable &&
                m_arrResourceCharacters[2].GetComponent<UILegendCharacterIngredient>().m_bEnable;

        if(ret == false) return false;

        // Cost type 0 checks Diamond, 1 checks GameMoney and 2 checks SocialPoint; any other type
        // leaves the result true.
        switch(m_selectedRecipe.CostType)
        {
        case 0:
            ret = iLogin.Inst.Diamond >= m_selectedRecipe.CostValue;
            break;
        case 1:
            ret = iLogin.Inst.GameMoney >= m_selectedRecipe.CostValue;
            break;
        case 2:
            ret = iLogin.Inst.SocialPoint >= m_selectedRecipe.CostValue;
            break;
        default:
            break;
        }

        if(ret == false) return false;


        return ret;
    }

    public void DeselectOther()
    {
        // Calls Deselect on every content object under the scroll grid.
        foreach(UILegendCharacterContent content in m_scrollView.m_scrollGrid.GetComponentsInChildren<UILegendCharacterContent>())
        {
            content.Deselect();
        }
    }

    public void RefreshList()
    {
        // The cells are removed first and then rebuilt; the selection returns to the recipe for
        // the last result ID.
        m_scrollView.RemoveAllObject();
        LoadCharcaterList();
    }

    #region NetworkCommands

    public void MakeLegendCharReq()
    {
        int slot1 = m_arrResourceCharacters[0].GetComponent<UILegendCharacterIngredient>().m_slotIndex;
        int slot2 = m_arrResourceCharacters[1].GetComponent<UILegendCharacterIngredient>().m_slotIndex;
        int slot3 = m_arrResourceCharacters[2].GetComponent<UILegendCharacterIngredient>().m_slotIndex;
        // Returns without sending or showing a loading state if any slot is unfilled.
        if(slot1 < 0 || slot2 < 0 || slot3 < 0) return;
        
        // The handler is registered before the command goes out, so the reply reaches this panel.
        WebClient.Instance.EventDelegate.OnMakeLegendChar = new MuhanServer_NotifyHandler.EventHandler_MakeLegendChar(onMakeLegendCharEventHandler);
        CMakeLegendCharRequest req = new CMakeLegendCharRequest();

        req.i32RecipeID = m_selectedRecipe.RecipeID;
        List<CMakeCharRecipeSubInfo> List = new List<CMakeCharRecipeSubInfo>();
        for(int i = 0; i < 3; i++)
        {
            CMakeCharRecipeSubInfo subInfo = new CMakeCharRecipeSubInfo();
            subInfo.i32CharID = m_arrResourceCharacters[i].GetComponent<UILegendCharacterIngredient>().m_charID;
            // The byte casts keep only the low 8 bits, so a slot index above 255 would wrap.
            subInfo.u8CharSlot = (byte)m_arrResourceCharacters[i].GetComponent<UILegendCharacterIngredient>().m_slotIndex;
            subInfo.u8RecipeSlot = (byte)m_arrResourceCharacters[i].GetComponent<UILegendCharacterIngredient>().m_recipeSlot;
            List.Add(subInfo);
        }

        req.listMakeCharRecipeSubInfo = List;

        WebClient.Instance.Command.MakeLegendChar(req);

        // Both branches of onMakeLegendCharEventHandler stop this loading state.
        StartNetworkLoading();
    }

    public void onMakeLegendCharEventHandler(CMakeLegendCharNotify notify)
    {
        if(notify.Result)
        {
            // Removes every consumed ingredient slot from the local roster.
            foreach (var delCharSlot in notify.listDelCharSlot)
            {
                int i32Slot = Convert.ToInt32(delCharSlot);
                iLogin.Inst.remove_character_value(i32Slot);
            }

            int iCharResultID = notify.cMakeCharInfo.i32CharID;
            iCharacterInfo iNewCharacter;
            // The result panel's static fields are set before it is created; when CreateCharacter
            // fails, no result panel opens, but the currency update below still runs.
            if (StaticData.Instance.CreateCharacter(iCharResultID, out iNewCharacter, 0))
            {
                iNewCharacter.Slot = notify.cMakeCharInfo.i16Slot;
                
                UIPanelCharacterMixResult._cinfo = iNewCharacter;
                UIPanelCharacterMixResult._isSuccess = UIPanelCharacterMixResult.MixResultType.Success;
                UIPanelCharacterMixResult._isMailboxReceive = 0;
                UIPanelCharacterMixResult._AgainGacha = 0;
                
                m_maingame.m_panelMain.CreatePanelCharacterMixResult();

                UIPanelAnimActivity.InsertActivityTriggerScene(m_BtnMake, "12CharacterMixResult");
            }

            // The server sends the new balance, which overwrites the local value for that currency
            // rather than being subtracted from it.
            switch((SytaLin.EMONEY_TYPE)notify.eMoneyType)
            {
            case SytaLin.EMONEY_TYPE.eMoneyType_Diamond:
                iLogin.Inst.Diamond = notify.int32MoneyAmount;
                break;
            case SytaLin.EMONEY_TYPE.eMoneyType_Gold:
                iLogin.Inst.GameMoney = notify.int32MoneyAmount;
                break;
            case SytaLin.EMONEY_TYPE.eMoneyType_SocialPoint:
                iLogin.Inst.SocialPoint = notify.int32MoneyAmount;
                break;
            default:
                break;
            }

            m_maingame.update_panelMainTopPanel();
            
            StopNetworkLoading();
            m_BtnMake.SendMessage("onAnimActivityTriggerEvent");
        }
        else
        {
            StopNetworkLoading();
            // On failure the roster and currencies stay as they were, and only the error message
            // is shown.
            OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK);
        }
    }

    #endregion
}
