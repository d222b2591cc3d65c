/*
 * Drives the character skill upgrade popup, where the player picks one of a character's skills and
 * a skill stone level and then sends the upgrade. SetCharacter gathers the player's stones that
 * match the character's element and fills six skill book slots for levels 2 to 7.
 * setSelectSkillbookAutomated then picks the next level above the equipped one, and RefreshGUI
 * redraws descriptions, price and button states. Clicks on skill icons and books write the chosen
 * character slot, skill, stone slot and stone ID into static fields on
 * UIPanelCharSkillUpgradeConfirm, which the confirm panel and later checks read.
 * UpgradeCharSkillCallback applies the server result and redraws.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;

public class UIPanelCharacterSkill : UIPopupPanel 
{
    public GameObject m_BtnClose;
    public GameObject[] m_BtnTabs;

    public GameObject[] m_arrUpgradeStepGuidance;

    public GameObject[] m_arrSkillBookList;
    public GameObject m_BtnUpgrade;
	public GameObject m_objEmptySlot;
	public GameObject m_objSlotEffect;
    public GameObject m_btnRequireLevelBtn;
	public GameObject m_BtnSellSkillStone;

    public GameObject m_DisabledImage;
    public GameObject m_BtnHelp;

    public UICharacterInfo m_objCharcterInfo;
    public UISkillContent[] m_arrSkillObject;

    public UILabel m_labelSkillNameDescription;
    public UILabel m_labelMaxLevelDescriptionStep2;
    public UILabel m_labelMaxLevelDescriptionStep3;

    public UILabel m_labelUpgradePrice;
    public UILabel m_labelUpgradeRequireLevel;
    public UILabel m_labelNotAbleUpgradeCause;

    public UISkillDescription m_objBeforeUpgradeStep2;
    public UISkillDescription m_objAfterUpgradeStep2;
    public UISkillDescription m_objStep3;

    /// <summary>
    /// _SelectSkillLv receives the new skill level from a successful upgrade response.
    /// </summary>
    public static int _SelectSkillID = 0;
    public static int _SelectSkillLv = 0;

    //UI에서 캐릭터 선택이 완료된 후에 스킬 패널에 들어왔을 경우의 처리에 필요합니다.
    public bool m_isSetCharacterFromCharInfoPanel = false;

    /// <summary>
    /// Read only by onClickSellSkillStone, to skip its click sound; the sell handler and every
    /// skill book click reset it to false.
    /// </summary>
    bool m_isNotPlayClickSound = false;

    /// <summary>
    /// Set to 1 by set_selected_character to mean a character is waiting to be applied; Init
    /// consumes it and resets it to 0.
    /// </summary>
    private int m_state = 0;
    /// <summary>
    /// Step 1 is the empty slot, 2 is before/after upgrade, and 3 is max level; guidance panel
    /// step-1 is the one shown.
    /// </summary>
    private int m_iCurrentStep = 1;
    /// <summary>
    /// Index into m_arrSkillObject, and also the position used to walk the character's skill
    /// collections in enumeration order.
    /// </summary>
    private int m_iCurrentChosenIndex = 0;

    GameMain m_maingame;
    /// <summary>
    /// Only the player's stones whose element matches the current character; SetCharacter rebuilds
    /// it and ExitPanel clears it.
    /// </summary>
    List<SkillStoneInfo> m_listSkillStone = new List<SkillStoneInfo>();
    
    /// <summary>
    /// Set by RefreshGUI and checked against the player's gold in onClickUpgrade.
    /// </summary>
    int m_iPriceToUpgrade = 0;
    /// <summary>
    /// Target level of the selected skill book, from 2 to 7; 0 means none has been chosen yet.
    /// </summary>
    int m_iSelectedLevel = 0;

    #region CUSTOM_FUNCTION
    public int GetState()
    {
        return m_state;
    }

	public void SetState(int state){
		
		m_state = state;
	}

    /// <summary>
    /// Finds the skill at m_iCurrentChosenIndex in the opened skill list and reads its level from
    /// the equipped stone. It then selects the book for the next level: book index i holds level
    /// i+2, so index level-1 is the next one. For example, equipped level 3 selects index 2, the
    /// level-4 book. At level 7 there is nothing higher, so it only switches to step 3 and redraws.
    /// </summary>
    private void setSelectSkillbookAutomated()
    {
        int iEquipedSkillId = 0;
        int iFoundIndex = 0;
        iCharacterInfo info = m_objCharcterInfo.get_info();
        // If the index is past the end of the list, iEquipedSkillId stays 0, no Skill entry
        // matches, and the level falls back to 1.
        foreach (int iSkillID in info.m_listFullOpenedSkillID)
        {
            if (iFoundIndex == m_iCurrentChosenIndex)
            {
                iEquipedSkillId = iSkillID;
                break;
            }
            iFoundIndex++;
        }

        //장착된 스킬의 현재 레벨
        int iEquipedSkillStoneID = 0;
        // Matches by skill ID, not by position, because the Skill collection can be ordered
        // differently from the opened skill list.
        foreach (KeyValuePair<int, CSkillInfo> pair in info.Skill)
        {
            if (pair.Value.i32SkillID == iEquipedSkillId)
            {
                iEquipedSkillStoneID = pair.Value.i32SkillStoneID;
                break;
            }
        }
        int iEquipedSkillLevel = 1;
        iSkillStoneItem outStoneItem;
        // The equipped stone's table entry gives the current level of the chosen skill.
        if (StaticData.Instance.GetSkillStoneItem.TryGetValue(iEquipedSkillStoneID, out outStoneItem))
        {
            // A stone with level 0 is shown as level 1.
            iEquipedSkillLevel = outStoneItem.SkillLvl == 0 ? 1 : outStoneItem.SkillLvl;
        }
        //장착된 스킬이 없을 경우 해당 스킬 1레벨로 보여짐.
        if (iEquipedSkillStoneID == 0)
        {
            iEquipedSkillLevel = 1;
        }

        if (iEquipedSkillLevel == 7)
        {
            m_iCurrentStep = 3;
            RefreshGUI();
            return;
        }

        for (int i = 0; i < m_arrSkillBookList.Length; ++i)
        {
            UIPanelSkillStoneContent obj = m_arrSkillBookList[i].GetComponent<UIPanelSkillStoneContent>();
            // Highlights only the next-level book; the click handler then stores its stone slot
            // and ID and calls RefreshGUI.
            obj.select(i == iEquipedSkillLevel - 1);
            if (i == iEquipedSkillLevel - 1)
                onClickSkillBookPortrait(m_arrSkillBookList[i]);
        }
        //보유한 스킬스톤중에서 다음 강화단계의 스톤을 장착
        m_iSelectedLevel = iEquipedSkillLevel + 1;
    }
    #endregion
    #region COMPONENT_OVERIDE
    /// <summary>
    /// Caches the main game and its shared message box and loading panels before wiring button
    /// listeners. Awake runs before OnEnable, which depends on m_maingame.
    /// </summary>
    void Awake()
    { 
		
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		//패널 버튼 이벤트
		Define.Instance.AddClickEventListener(m_BtnTabs[0], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[1], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[3], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[4], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnTabs[5], onClickTabs);
		Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener(m_BtnUpgrade, onClickUpgrade);
		Define.Instance.AddClickEventListener(m_objCharcterInfo.gameObject, onClickPortrait);
		Define.Instance.AddClickEventListener(m_BtnSellSkillStone, onClickSellSkillStone);
		Define.Instance.AddClickEventListener(m_BtnHelp, onClickHelp);
        //강화에 필요한 레벨보다 캐릭터의 레벨이 낮은 경우 이를 출력하는 창을 비활성화 해준다.
        m_btnRequireLevelBtn.SetActive(false);

        // Every skill icon and every skill book goes to one shared handler, which works out the
        // index by comparing the clicked GameObject.
        foreach (UISkillContent iSkillGUIInfo in m_arrSkillObject) {
            Define.Instance.AddClickEventListener(iSkillGUIInfo.gameObject, onClickSkillIcon);
        }
        foreach (GameObject gameObject in m_arrSkillBookList) {
            Define.Instance.AddClickEventListener(gameObject, onClickSkillBookPortrait);
        }
	}
    void Start()
    {
        m_iCurrentStep = 1;
    }
    /// <summary>
    /// Marks the team list's skill tab as current. If a character is already loaded, it runs
    /// SetCharacter again so the stone counts and books match the current inventory.
    /// </summary>
    void OnEnable()
    {
        m_maingame.m_panelMain.GetPanelTeamList().setPanelTabIndex(TeamManageTab.SkillUP);
        if (m_objCharcterInfo.get_info().CharID > 0)
        {
            SetCharacter(m_objCharcterInfo.get_info());
        }

    }
	public override void ReponseMessageBox(int clickType)
	{
		if(clickType == 1)
		{
		}
	}
	#endregion
    #region UIPOPUP_OVERIDE
    /// <summary>
    /// Puts the main view back to default and marks the popup as entered.
    /// </summary>
    public override void EnterPanel()
    {
        m_maingame.setDefaultViewType();

        m_popuppanelEntered = true;
    }

    /// <summary>
    /// Hides the first six skill books and clears the selection state, the stone list and the
    /// pending flags, so the next character starts fresh. It expects at least six books.
    /// </summary>
    public override void ExitPanel()
    {
        for (int iIndex = 0; iIndex < 6; iIndex++)
        {
            m_arrSkillBookList[iIndex].SetActive(false);
        }
        m_popuppanelEntered = false;
        m_state = 0;

        m_listSkillStone.Clear();
        m_iSelectedLevel = 0;
        m_isSetCharacterFromCharInfoPanel = false;
        m_isNotPlayClickSound = false;
    }
    #endregion
    #region 65_UPDATE
    /// <summary>
    /// Handles a character handed over from the character info panel: once that character has
    /// loaded, picks its next skill book once and clears the flag. The sell handler's click sound
    /// is muted for this automated pick.
    /// </summary>
    void Update()
    {
        //유저가 강화화면에서 팀 가방 버튼을 눌러 바로 이 선택한 캐릭터의 강화를 할 수 있도록 한다.
        if (this.m_isSetCharacterFromCharInfoPanel && this.gameObject.activeSelf == true)
        {
            if (m_objCharcterInfo.get_info().CharID > 0)
            {
                this.m_isNotPlayClickSound = true;
                setSelectSkillbookAutomated();
                this.m_isSetCharacterFromCharInfoPanel = false;
            }
        }
    }

    #endregion

    #region ANIMATION_EVENT
    /// <summary>
    /// Waits until the end of the current frame and does nothing more.
    /// </summary>
    public IEnumerator onEventAnimation(int intValue)
    {
        yield return new WaitForEndOfFrame();
    }
    #endregion

    #region CUSTOM_FUNCTION
    /// <summary>
    /// Loads a character into the panel at step 2 with the first skill chosen and no stone slot
    /// selected. It rebuilds the element-matched stone list and sets up each of the six books with
    /// its level and owned count. Auto-selection runs only while the panel is active, because
    /// OnEnable calls this method again on activation.
    /// </summary>
    public void SetCharacter(iCharacterInfo ib)
    {
        m_iCurrentChosenIndex = 0;
        m_objCharcterInfo.set_charinfo(ib);
        m_iCurrentStep = 2;
        m_objEmptySlot.SetActive(false);
        m_objCharcterInfo.gameObject.SetActive(true);
        m_labelSkillNameDescription.gameObject.SetActive(true);
        m_objSlotEffect.SetActive(false);
        m_iSelectedLevel = 0;
        m_listSkillStone.Clear();
        UIPanelCharSkillUpgradeConfirm._stoneSlot = -1;

        iSkillStoneItem outStoneItem;
        // Stone slots with no entry in the static stone table are skipped.
        foreach (KeyValuePair<short, int> pair in iLogin.Inst.ArrSkillStoneInfo)
        {
            if (StaticData.Instance.GetSkillStoneItem.TryGetValue(pair.Value, out outStoneItem))
            {
                //현재 선택한 캐릭터(구속성)만을 가지는 스킬스톤만 모은다.
                if (outStoneItem.ElementalType == m_objCharcterInfo.get_info().ElementalType)
                {
                    SkillStoneInfo info = new SkillStoneInfo();
                    info.m_item = outStoneItem;
                    info.m_Slot = pair.Key;
                    m_listSkillStone.Add(info);
                }
            }
        }

        iCharacterInfo currCharInfo = m_objCharcterInfo.get_info();

        //스킬강화에 필요한 서버 패킷에 사용될 값들
        UIPanelCharSkillUpgradeConfirm._charSlot = currCharInfo.Slot;
        UIPanelCharSkillUpgradeConfirm._stoneID = -1;
        // Seeds the confirm panel with the first skill icon's ID. _stoneID stays -1 until a book
        // is clicked.
        UIPanelCharSkillUpgradeConfirm._skillID = m_arrSkillObject[m_iCurrentChosenIndex].m_iSkillID;

        for (int i = 0; i < 6; ++i)
        {
            int iSkillBookLevel = i + 2;
            // Example: book index 0 is level 2; if the player owns three level-2 stones of this
            // element, it shows a count of 3.
            int iSameKindCount = m_listSkillStone.FindAll(x => x.m_item.SkillLvl == iSkillBookLevel).Count;
            m_arrSkillBookList[i].GetComponent<UIPanelSkillStoneContent>().initialize(m_objCharcterInfo.get_info().ElementalType, iSkillBookLevel, iSameKindCount);

            // Books are shown only when a real character is loaded (CharID > 0).
            m_arrSkillBookList[i].SetActive(m_objCharcterInfo.get_info().CharID > 0);
        }

        if (this.gameObject.activeSelf == true)
        {
            this.setSelectSkillbookAutomated();
        }
    }
    
    /// <summary>
    /// Returns the panel to step 1 with an empty slot and everything hidden. If
    /// set_selected_character queued a character (m_state == 1), it then loads
    /// UIPanelCharacterInfo._cinfo through SetCharacter.
    /// </summary>
    public void Init()
    {
        //step1의 상태부터 시작
        m_iCurrentStep = 1;
        m_iCurrentChosenIndex = 0;

        foreach (GameObject iSkillStepGuidePanel in m_arrUpgradeStepGuidance) {
            iSkillStepGuidePanel.SetActive(false);
        }

        foreach (UISkillContent iSkill in m_arrSkillObject) { 
            iSkill.gameObject.SetActive(false);
        }

        for (int i = 0; i < m_arrUpgradeStepGuidance.Length; i++) {
            m_arrUpgradeStepGuidance[i].SetActive(i == m_iCurrentStep - 1);
        }

        for (int i = 0; i < m_arrSkillBookList.Length; i++) {
            m_arrSkillBookList[i].gameObject.SetActive(false);
        }

        // Always false here because the step was just set to 1, so the upgrade button is hidden.
        m_BtnUpgrade.SetActive(m_iCurrentStep >= 2);

        m_btnRequireLevelBtn.SetActive(false);
        m_iPriceToUpgrade = 0;

        m_objCharcterInfo.gameObject.SetActive(false);
        m_labelSkillNameDescription.gameObject.SetActive(false);
        m_objEmptySlot.SetActive(true);
        m_objSlotEffect.SetActive(true);

        if (m_state == 1) {
            m_state = 0;
            SetCharacter(UIPanelCharacterInfo._cinfo);
        }
    }
    
    public void EnableSkillPage(bool bEnable)
    {
    }

    /// <summary>
    /// Redraws everything for the chosen skill. It looks up the skill and its equipped stone level,
    /// then fills either the step 2 before/after descriptions (level under 7) or the step 3
    /// max-level text. It prices the upgrade, updates every skill icon, and toggles the upgrade or
    /// requirement button. Nothing is drawn when no skill ID can be found at the chosen index.
    /// </summary>
    public void RefreshGUI()
    {
        int iSkillCount = m_objCharcterInfo.get_info().m_listFullOpenedSkillID.Count;
        int iTargetLevelGrade = m_objCharcterInfo.get_info().Grade;
        int iTargetLevelLv = m_objCharcterInfo.get_info().Lev;

        //현재 레벨
        int iCurrentLevel = 0;

        //현재 인덱스에 있는 스킬의 id와 레벨을 검색합니다.
        int iCurrentSelectedSkillID = 0;
        int iCurrentSkillStoneID = 0;

        int idx = 0;
        // Walks the Skill collection by position, so index N is the N-th entry in its enumeration
        // order.
        foreach (KeyValuePair<int, CSkillInfo> pair in m_objCharcterInfo.get_info().Skill) {
            if (idx == m_iCurrentChosenIndex) {
                iCurrentSelectedSkillID = pair.Value.i32SkillID;
                iCurrentSkillStoneID = pair.Value.i32SkillStoneID;
                break;
            }
            idx++;
        }

        //관련 정보가 없으면 스킬 리스트에서 관련 정보를 다시 찾아본다. 첫 스킬이 선택되어있다면 바로 검색된다.
        if (iCurrentSelectedSkillID == 0) {
            idx = 0;
            foreach (int iSkillID in m_objCharcterInfo.get_info().m_listFullOpenedSkillID) {
                if (idx == m_iCurrentChosenIndex) {
                    iCurrentSelectedSkillID = iSkillID;
                    break;
                }
                idx++;
            }
        }

        if (iCurrentSelectedSkillID > 0) {
            iSkillInfo outSkillInfo;
            if (StaticData.Instance.GetSkillInfo.TryGetValue(iCurrentSelectedSkillID, out outSkillInfo)) {
                m_labelSkillNameDescription.text = outSkillInfo.GetName();
            }

            // With no equipped stone, the table lookup fails and the level stays 1.
            iCurrentLevel = 1;
            iSkillStoneItem outSkillStone;
            if (StaticData.Instance.GetSkillStoneItem.TryGetValue(iCurrentSkillStoneID, out outSkillStone)) {
                //0레벨인 경우는 1레벨로 표시한다.
                iCurrentLevel = outSkillStone.SkillLvl == 0 ? 1 : outSkillStone.SkillLvl;
            }

            if (iCurrentLevel < 7) {
                string strCurrentSkillLevelDescription = outSkillInfo.GetDesc(iCurrentLevel);
                // The "after" text comes from m_iSelectedLevel, the chosen book's level, which can
                // be more than one level above the current one.
                string strNextSkillLevelDescription = outSkillInfo.GetDesc(m_iSelectedLevel);
                if (m_iSelectedLevel == 7)
                {
                    // At level 7, types 2 and 3 add the max-level bonus text to the normal
                    // description; any other type replaces the description with the bonus text.
                    if (outSkillInfo.LastLvlUpType == 2 || outSkillInfo.LastLvlUpType == 3)
                    {
                        strNextSkillLevelDescription += "\n";
                        strNextSkillLevelDescription += outSkillInfo.GetLastLevelAdditionalDesc(true);
                    }
                    else
                    {
                        strNextSkillLevelDescription = outSkillInfo.GetLastLevelAdditionalDesc(true);
                    }
                }
                if (strCurrentSkillLevelDescription != null) {
                    m_objBeforeUpgradeStep2.m_labelSkillLevel.text = iCurrentLevel.ToString();
                    m_objBeforeUpgradeStep2.m_labelMainText.text = strCurrentSkillLevelDescription;

                    m_objAfterUpgradeStep2.m_labelSkillLevel.text = m_iSelectedLevel.ToString();
                    m_objAfterUpgradeStep2.m_labelMainText.text = strNextSkillLevelDescription;

                    // Step 2 is set only when the current level's description exists.
                    m_iCurrentStep = 2;
                }
            } else {
                m_iCurrentStep = 3;
                m_objStep3.m_labelMainText.text = outSkillInfo.GetDesc(7);
                m_objStep3.m_labelMainText.pivot = UIWidget.Pivot.Center;
                if (outSkillInfo.LastLvlUpType == 2 || outSkillInfo.LastLvlUpType == 3)
                {
                    //기존 스킬 이펙트에 + 최대레벨 보너스 이펙트
                    m_objStep3.m_labelMainText.text += "\n";
                    m_objStep3.m_labelMainText.text += outSkillInfo.GetLastLevelAdditionalDesc(true);
                }
                else //완전 새롭게 교체됨
                {
                    m_objStep3.m_labelMainText.text = outSkillInfo.GetLastLevelAdditionalDesc(true);
                }
                m_objStep3.m_labelSkillLevel.text = Convert.ToString(7);

                m_labelMaxLevelDescriptionStep3.text = outSkillInfo.GetLastLevelAdditionalDesc(true);
                
            }

            //현재 강화레벨보다 더 높은 레벨을 클릭한 경우
            int iTargetLevel = m_iSelectedLevel;
            iSkillStoneItem sitem;
            // When a stone is selected, its own level sets the price; otherwise the chosen book
            // level does. For example, an unowned level-5 book with _stoneID 0 and no table entry
            // is priced at level 5.
            if (StaticData.Instance.GetSkillStoneItem.TryGetValue(UIPanelCharSkillUpgradeConfirm._stoneID, out sitem))
            {
                iTargetLevel = sitem.SkillLvl;
            }
            //강화에 필요한 비용
            m_iPriceToUpgrade = Mathf.Abs(CGameConfig.GetAttachStoneItemCost((short)iTargetLevel));

            for (int i = 0; i < m_arrUpgradeStepGuidance.Length; i++) {
                m_arrUpgradeStepGuidance[i].SetActive(i == m_iCurrentStep - 1);
            }

            //스킬 강화가 가능한지를 판단
            bool isUpgradeAble = false;
            bool isMaxLevel = iCurrentLevel >= 7;

            //선택된 강화단계가 현재 단계보다 높아야 success
            if (m_iSelectedLevel > 0) {
                isUpgradeAble =
                    (iCurrentLevel < m_iSelectedLevel)
                    && (m_iCurrentStep >= 2)
                    && (m_iPriceToUpgrade > 0)
                    && (m_iSelectedLevel <= 7)
                    && (UIPanelCharSkillUpgradeConfirm._stoneSlot >= 0);
            }

            //스킬 아이콘 정보를 설정
            for (int i = 0; i < m_arrSkillObject.Length; i++) {
                int iSkillID = 0;
                int iSkillLevel = 0;
                int iEquipedSkillStoneID = 0;
                int iidx = 0;
                // Finds the skill at position i. iSkillID is written on every step, so when i is
                // past the list end it holds the last ID; the icon is hidden anyway because i >=
                // iSkillCount.
                foreach (int iSkillTempID in m_objCharcterInfo.get_info().m_listFullOpenedSkillID) {
                    iSkillID = iSkillTempID;

                    //current index에 있는 스킬을 가져옵니다
                    if (iidx == i) {
                        if (iidx < m_objCharcterInfo.get_info().Skill.Count) {
                            CSkillInfo skillInfo;
                            // The Skill collection is looked up with the position as its key.
                            // Stone ID 0 means nothing is equipped and is shown as level 1.
                            if (m_objCharcterInfo.get_info().Skill.TryGetValue(iidx, out skillInfo)) {
                                iSkillStoneItem equipedStone;
                                StaticData.Instance.GetSkillStoneItem.TryGetValue(skillInfo.i32SkillStoneID, out equipedStone);
                                iSkillLevel = skillInfo.i32SkillStoneID == 0 ? 1 : equipedStone.SkillLvl;
                                iEquipedSkillStoneID = equipedStone.SkillStoneID;
                            }
                        } else {
                            // Opened skills with no Skill entry are shown at level 0.
                            iSkillLevel = 0;
                            iEquipedSkillStoneID = 0;
                        }

                        break;
                    }
                    iidx++;
                }

                m_arrSkillObject[i].SetSkillInfo(iSkillID, iSkillLevel, m_objCharcterInfo.get_info().ElementalType);
                m_arrSkillObject[i].SetThisSelect(m_iCurrentChosenIndex == i);

                bool bUpgradeAble = iTargetLevelLv >= iSkillLevel * 5 && iSkillLevel < 7;
                m_arrSkillObject[i].SetEnableUpgradeNoti(false);

                m_arrSkillObject[i].gameObject.SetActive(i < iSkillCount);
                m_arrSkillObject[i].SetSkillLock(!m_objCharcterInfo.get_info().IsOpenedSkill(i));

                //현재 선택된 스킬에 대한 정보(confirm패널에 이 정보를 뿌려준다)
                if (m_iCurrentChosenIndex == i) {
                    UIPanelCharSkillUpgradeConfirm._charSlot = m_objCharcterInfo.get_info().Slot;
                    UIPanelCharSkillUpgradeConfirm._skillID = iSkillID;
                }
            }

            //강화에 필요한 스킬스톤 소유 개수
            int iSameKindCount = m_listSkillStone.FindAll(x => x.m_item.SkillLvl == m_iSelectedLevel).Count;

            m_labelNotAbleUpgradeCause.text = Localization.instance.Get("SkillNeedSkillbook");


            //스킬스톤의 강화 가격
            m_labelUpgradePrice.text = m_iPriceToUpgrade.ToString("#,##0");

            m_btnRequireLevelBtn.SetActive(iSameKindCount == 0);
            m_BtnUpgrade.SetActive(!m_btnRequireLevelBtn.activeSelf);

            //스킬강화에 대한 제한 설정
            Define.Instance.SetButtonEnable(m_BtnUpgrade, m_objCharcterInfo.get_info().IsOpenedSkill(m_iCurrentChosenIndex));
        }

        
    }

    //팀캐릭터 리스트에서 선택된 캐릭터를 팀캐릭터 매니저에 반영해준다.
    public bool set_selected_character(UIPanelTeamCharacterListContent obj)
    {
        m_state = 1;    //내가 선택되었엉!!!

        UIPanelCharacterInfo._cinfo = obj.get_info();

        Init();

        return true;
    }

    /// <summary>
    /// Empties the character view and goes back to step 1, like Init. Unlike Init, it does not hide
    /// the books and does not load any queued character.
    /// </summary>
    public void InitNonSelectiveGUI() { 
        //대상 캐릭터 정보(캐릭터 정보패널에서 전달된 캐릭터의 정보는 유지된다)
        m_objCharcterInfo.setEmpty();
        //step1의 상태부터 시작
        m_iCurrentStep = 1;
        m_iCurrentChosenIndex = 0;

        foreach (GameObject iSkillStepGuidePanel in m_arrUpgradeStepGuidance) {
            iSkillStepGuidePanel.SetActive(false);
        }

        foreach (UISkillContent iSkill in m_arrSkillObject) {
            iSkill.gameObject.SetActive(false);
        }

        for (int i = 0; i < m_arrUpgradeStepGuidance.Length; i++) {
            m_arrUpgradeStepGuidance[i].SetActive(i == m_iCurrentStep - 1);
        }

        m_BtnUpgrade.SetActive(m_iCurrentStep >= 2);

        m_btnRequireLevelBtn.SetActive(false);
        m_iPriceToUpgrade = 0;

        m_objCharcterInfo.gameObject.SetActive(false);
        m_labelSkillNameDescription.gameObject.SetActive(false);
        m_objEmptySlot.SetActive(true);
        m_objSlotEffect.SetActive(true);
    }
    #endregion

	/// <summary>
	/// Finds which of the first six tab buttons was clicked; an unmatched object counts as tab 0.
	/// Every tab except index 2 switches the team list to character mode. The team list state is
	/// then set to the TeamManageTab value whose number matches the index.
	/// </summary>
	void onClickTabs(GameObject go){
	 	
		m_maingame.playAudioClip("UI_Select.ogg");
		
		int clickIndex=0;
		for(int i=0; i<6; i++){
			if(m_BtnTabs[i]==go){
				clickIndex=i;
				break;
			}
		}
		
		if(clickIndex!=2){
			m_maingame.m_panelMain.GetPanelTeamList().SetCharacterMode();
		}
		
		// Set before the animation trigger so the next panel animation plays at once.
		UIPanelAnimScene._AtOnce=true;
        go.SendMessage("onAnimActivityTriggerEvent");
		m_maingame.m_panelMain.GetPanelTeamList().setPanelState((TeamManageTab)clickIndex);
		
	}
	
	/// <summary>
	/// Returns to the default view and lets the button's animation component close the popup.
	/// </summary>
	void onClickClose(GameObject go){
		m_maingame.playAudioClip("UI_Button.ogg");
        m_maingame.setDefaultViewType();
        go.SendMessage("onAnimActivityTriggerEvent");
        
    }

    /// <summary>
    /// Makes the clicked icon the chosen skill, clears any earlier stone choice, auto-selects the
    /// next book and redraws. A locked skill shows level 0 and the grade needed to open it. If the
    /// chosen stone is found in the table, the upgrade button is disabled when the equipped stone
    /// is at the same or higher level, at level 7, or when the skill's AttributeType2 equals 20048.
    /// </summary>
    void onClickSkillIcon(GameObject go)
    {
        
        for (int i = 0; i < m_arrSkillObject.Length; ++i)
        {
            if (go == m_arrSkillObject[i].gameObject)
            {
                m_iCurrentChosenIndex = i;
                break;
            }
        }
        UIPanelCharSkillUpgradeConfirm._stoneSlot = -1; //초기화

        UIPanelCharSkillUpgradeConfirm._stoneID = -1; //초기화

        UIPanelCharSkillUpgradeConfirm._charSlot = m_objCharcterInfo.get_info().Slot;
        UIPanelCharSkillUpgradeConfirm._skillID = m_arrSkillObject[m_iCurrentChosenIndex].m_iSkillID;
        this.setSelectSkillbookAutomated();
        RefreshGUI();

        if (m_objCharcterInfo.get_info().IsOpenedSkill(m_iCurrentChosenIndex) == false) {
            m_arrSkillObject[m_iCurrentChosenIndex].m_labelSKillLevel.text = "0";

            string[] array = { "C", "B", "A", "S", "SS", "SSS", "L" };

            int requireGrade = m_objCharcterInfo.get_info().RequiredGradeForSkillOpen(m_iCurrentChosenIndex);
            // The needed grade is 1-based: grade 1 maps to "C" and grade 7 to "L".
            m_labelSkillNameDescription.text = Localization.instance.Get("OpenSkillLevel", array[requireGrade - 1]);
        }

        int iSkillID = UIPanelCharSkillUpgradeConfirm._skillID;
        int iSkillStoneID = 0;
        iSkillStoneItem outStoneItem;
        if (StaticData.Instance.GetSkillStoneItem.TryGetValue(UIPanelCharSkillUpgradeConfirm._stoneID, out outStoneItem))
        {
            foreach (KeyValuePair<int, CSkillInfo> pair in m_objCharcterInfo.get_info().Skill)
            {
                if (pair.Value.i32SkillID == iSkillID)
                {
                    iSkillStoneID = pair.Value.i32SkillStoneID;
                    break;
                }
            }
            iSkillInfo outSkillInfo;
            bool iDisable = false;
            if (StaticData.Instance.GetSkillInfo.TryGetValue(iSkillID, out outSkillInfo))
            {
                iDisable = outSkillInfo.AttributeType2 == 20048;
                Define.Instance.SetButtonEnable(m_BtnUpgrade, !iDisable);
            }
            
            
            if (iSkillStoneID > 0)
            {
                iSkillStoneItem outStoneItem2;
                if (StaticData.Instance.GetSkillStoneItem.TryGetValue(iSkillStoneID, out outStoneItem2))
                {
                    if (outStoneItem2.SkillLvl == outStoneItem.SkillLvl || outStoneItem2.SkillLvl > outStoneItem.SkillLvl || outStoneItem2.SkillLvl>=7 || iDisable)
                    {
                        Define.Instance.SetButtonEnable(m_BtnUpgrade, false);
                    }
                }
            }

            
        }
    }
    
    /// <summary>
    /// Checks before the confirm popup opens. Too little gold opens the gold purchase scene. An
    /// equipped stone at the same or higher level than the chosen stone shows an error. A missing
    /// stone slot shows the "no skill book" message. Only when all checks pass does the button open
    /// the confirm scene.
    /// </summary>
    void onClickUpgrade(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        
        int iMoney = iLogin.Inst.GameMoney;
        if(m_iPriceToUpgrade > iMoney) {
            m_maingame.find_UIPanelAnimScene("100BuyGold").onBeginEvent();
            return;
        }

        int iSkillID = UIPanelCharSkillUpgradeConfirm._skillID;
        int iSkillStoneID = 0;
        iSkillStoneItem outStoneItem;
        if (StaticData.Instance.GetSkillStoneItem.TryGetValue(UIPanelCharSkillUpgradeConfirm._stoneID, out outStoneItem))
        {
            // There is no break here, so if several entries share the skill ID, the last one wins.
            foreach (KeyValuePair<int, CSkillInfo> pair in m_objCharcterInfo.get_info().Skill)
            {
                if (pair.Value.i32SkillID == iSkillID)
                {
                    iSkillStoneID = pair.Value.i32SkillStoneID;
                }
            }
            if (iSkillStoneID > 0)
            {
                iSkillStoneItem outStoneItem2;
                if (StaticData.Instance.GetSkillStoneItem.TryGetValue(iSkillStoneID, out outStoneItem2))
                {
                    if (outStoneItem2.SkillLvl == outStoneItem.SkillLvl)
                    {
                        m_maingame.OpenMessageBox(Localization.instance.Get("SkillUpgradeFailToSameLevel"),
                            UIPanelMessageBox.MsgType.MB_OK, 0, null);
                        return;
                    }

                    if (outStoneItem2.SkillLvl > outStoneItem.SkillLvl)
                    {
                        m_maingame.OpenMessageBox(Localization.instance.Get("SkillUpgradeFailToLowerLevel"),
                            UIPanelMessageBox.MsgType.MB_OK, 0, null);
                        return;
                    }
                }
            }
        }


        if (UIPanelCharSkillUpgradeConfirm._stoneSlot < 0)
        {
            // 스킬스톤을 선택하지 않은 경우
            m_maingame.OpenMessageBox(Localization.instance.Get("SkillUpgradeNotSetSkillbook"),
                            UIPanelMessageBox.MsgType.MB_OK, 0, null);
            return;
        }
        
        // Names the scene to animate into first, then fires the trigger, so the confirm panel
        // opens.
        go.SendMessage("setAnimPanelScene", "100CharSkillUpgradeConfirm");
        go.SendMessage("onAnimActivityTriggerEvent");
    }
    
	/// <summary>
	/// Clicking the character portrait clears the panel back to the empty slot and resets the panel
	/// state.
	/// </summary>
	void onClickPortrait(GameObject go)
	{
        InitNonSelectiveGUI();
        ExitPanel();
    }

	public void onClickHelp(GameObject go){
		
		m_maingame.playAudioClip("UI_Button.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	/// <summary>
	/// Opens the skill book list and fills it with books.
	/// </summary>
	void onClickSellSkillStone(GameObject go){
		
		if(!m_isNotPlayClickSound)
            m_maingame.playAudioClip("UI_Button.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");

        GameMain.GetGameMain().m_panelMain.GetSkillBookList().SetActive(true);
        GameMain.GetGameMain().m_panelMain.GetSkillBookList().initBooks();
        this.m_isNotPlayClickSound = false;
    }


    /// <summary>
    /// Selects one skill book level. It clears every highlight and takes the slot of the first
    /// owned stone at that level, or -1 if there is none. It then writes the slot, skill and stone
    /// ID to the confirm panel and redraws. The clicked book is highlighted only after RefreshGUI,
    /// and the upgrade button is then checked again with the same rules as onClickSkillIcon.
    /// </summary>
    void onClickSkillBookPortrait(GameObject go)
    {

        UIPanelSkillStoneContent content = go.GetComponentInChildren<UIPanelSkillStoneContent>();
        
        foreach (GameObject obj in m_arrSkillBookList)
        {
           UIPanelSkillStoneContent script = obj.GetComponentInChildren<UIPanelSkillStoneContent>();
            if(script.gameObject != null)
            {
                script.select(false);
            }
        }

        //강화레벨에 해당하는 스킬스톤이 있을 경우
        short iStoneSlot = -1;
        if (m_listSkillStone.FindAll(x => x.m_item.SkillLvl == content.m_skillLevel).Count >= 1)
        {
            iStoneSlot = m_listSkillStone.Find(x => x.m_item.SkillLvl == content.m_skillLevel).m_Slot;
        }

        m_iSelectedLevel = content.m_skillLevel;

        UIPanelCharSkillUpgradeConfirm._skillID = m_arrSkillObject[m_iCurrentChosenIndex].m_iSkillID;
        UIPanelCharSkillUpgradeConfirm._stoneSlot = iStoneSlot;
        UIPanelCharSkillUpgradeConfirm._charSlot = m_objCharcterInfo.get_info().Slot;

        //스킬스톤의 슬롯 값으로 스킬스톤 ID를 검색합니다.
        int iStoneID = 0;
        // The stone ID is found by inventory slot. A slot of -1 is not expected to match, so the
        // later table lookup fails and no level comparison is made.
        iLogin.Inst.ArrSkillStoneInfo.TryGetValue(iStoneSlot, out iStoneID);
        UIPanelCharSkillUpgradeConfirm._stoneID = iStoneID;
        
        RefreshGUI();
        go.GetComponentInChildren<UIPanelSkillStoneContent>().select(true);

        this.m_isNotPlayClickSound = false;

        int iSkillID = UIPanelCharSkillUpgradeConfirm._skillID;
        int iSkillStoneID = 0;
        iSkillStoneItem outStoneItem;
        if (StaticData.Instance.GetSkillStoneItem.TryGetValue(UIPanelCharSkillUpgradeConfirm._stoneID, out outStoneItem))
        {
            foreach (KeyValuePair<int, CSkillInfo> pair in m_objCharcterInfo.get_info().Skill)
            {
                if (pair.Value.i32SkillID == iSkillID)
                {
                    iSkillStoneID = pair.Value.i32SkillStoneID;
                    break;
                }
            }
            iSkillInfo outSkillInfo;
            bool iDisable = false;
            if (StaticData.Instance.GetSkillInfo.TryGetValue(iSkillID, out outSkillInfo))
            {
                iDisable = outSkillInfo.AttributeType2 == 20048;
                Define.Instance.SetButtonEnable(m_BtnUpgrade, !iDisable);
            }
            
            
            if (iSkillStoneID > 0)
            {
                iSkillStoneItem outStoneItem2;
                if (StaticData.Instance.GetSkillStoneItem.TryGetValue(iSkillStoneID, out outStoneItem2))
                {
                    if (outStoneItem2.SkillLvl == outStoneItem.SkillLvl || outStoneItem2.SkillLvl > outStoneItem.SkillLvl || outStoneItem2.SkillLvl >= 7 || iDisable)
                    {
                        Define.Instance.SetButtonEnable(m_BtnUpgrade, false);
                    }
                }
            }


        }
    }
    #region NETWORK_RESPONSE

    /// <summary>
    /// Handles the server's upgrade result after the loading indicator stops. On success it reloads
    /// the character from its slot, stores it back and as _cinfo, and updates gold, missions and
    /// the top panel. It then plays a sound, shows the level change and redraws at step 2. On
    /// failure it shows the message for the error code.
    /// </summary>
    void UpgradeCharSkillCallback(CUpgradeCharSkillNotify notify)
    {

        bool bIsSuccess = notify.Result;
        int iResultCode = notify.ErrorCode;
        StopNetworkLoading();

        if (bIsSuccess)
        {
            int iCharacterSlot = notify.i16CharSlot;
            int skilllv = notify.u8SkillLvl;
            _SelectSkillLv = skilllv;

            iCharacterInfo cinfo = iLogin.Inst.get_character_slot(iCharacterSlot);
            iLogin.Inst.change_character_value(iCharacterSlot, cinfo);
            UIPanelCharacterInfo._cinfo = cinfo;
            //강화된 스킬의 레벨
            int iCharacterSkillLevel = notify.u8SkillLvl;

            //보유한 골드의 변화
            iLogin.Inst.GameMoney = notify.i32RemainGold;
            GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
            m_maingame.update_panelMainTopPanel();

            //강화에 성공하면 강화한 효과음을 발생
            m_maingame.playAudioClip("UI_Skill.ogg");

            // The message shows the previous and new level; for example, level 5 shows 4 and 5.
            this.OpenMessageBox(Localization.instance.Get("SkillUpgradeSuccess", iCharacterSkillLevel-1, iCharacterSkillLevel),
                UIPanelMessageBox.MsgType.MB_OK, 0, null);

            m_iCurrentStep = 2;
            RefreshGUI();
            

            m_maingame.ShowLobbyWindowProcess();
		}
		else{OpenMessageBox(GetErrorMsg(iResultCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);}
	}
	#endregion
}
