/*
 * Sets up and swaps the active fighters of a player team and an NPC team, each held as slot
 * components in the scene. Awake creates the effect manager. Start then sorts the slot arrays by
 * IndexSlot, fills a list and a queue for each team, and activates the first slot, recording its
 * animator and character. In stress mode a breakable-object target can take the NPC team's place.
 * Passive leader and guard skills are then applied across each list. Later calls pick
 * replacements: NextCharacter draws from the queues, ChangeCharacter and ChangeNPCCharacter swap
 * list positions, and LoadPvPRound rebuilds both teams for a new round.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class CharacterManager : MonoBehaviourObject {

    GameObject m_objNPC;
    GameObject m_objPlayer;
    GameObject m_objObject;

    public CharacterSlot[] arrPlayerSlot;
    public CharacterSlot[] arrNPCSlot;

    /// <summary>
    /// Team rosters in slot-index order. ChangeCharacter and ChangeNPCCharacter treat position 0 as
    /// the active fighter's place. FindArrCharIndex and FindEscapeCharIndex return positions in
    /// these lists, not slot indexes.
    /// </summary>
    List<CharacterSlot> m_arrPlayercharacter = new List<CharacterSlot>();
    List<CharacterSlot> m_arrNPCCharacter = new List<CharacterSlot>();
    /// <summary>
    /// Second copy of the NPC roster. ChangeNPCCharacter may remove entries from m_arrNPCCharacter,
    /// but this list still holds every loaded NPC, so LoadCharacterPvPRound can reactivate and heal
    /// them all.
    /// </summary>
    List<CharacterSlot> m_arrNPCCharacterPvPSave = new List<CharacterSlot>();
    
    /// <summary>
    /// Fighters still waiting to come in; NextCharacter dequeues from these. Except for the NPC
    /// that is peeked in the stress-for-NPC case, the slot made active at load has already been
    /// dequeued and is not in them.
    /// </summary>
    Queue<CharacterSlot> m_qPlayerCharacter = new Queue<CharacterSlot>();
    Queue<CharacterSlot> m_qNPCCharacter = new Queue<CharacterSlot>();
    Queue<CharacterSlot> m_qPreviousNPCSlot = new Queue<CharacterSlot>();
    /// <summary>
    /// Breakable target slots built by LoadObject; only the front one is shown, and it is read with
    /// Peek.
    /// </summary>
    Queue<BreakDownStressObjectSlot> m_qBreakDownStressObject = new Queue<BreakDownStressObjectSlot>();


    /// <summary>
    /// Guard-skill holders for each team, rebuilt by SetSkillGuard and read by FindGuardCharIndex.
    /// </summary>
    List<GuardInfo> m_ListPlayGuardSlot = new List<GuardInfo>();
    List<GuardInfo> m_ListNPCGuardSlot = new List<GuardInfo>();

    /// <summary>
    /// One passive protect skill found on a character: its value (divided by 100 and compared with
    /// the HP ratio passed to FindGuardCharIndex), its chance, and the slot that owns it.
    /// </summary>
    struct GuardInfo
    {
        public int nSkillGuardProb;
        public int nSkillGuardValue;
        public CharacterSlot CharSlot;
    }

    Animator m_AnimatorNPC;
    Animator m_AnimatorPlayer;

    CharacterSlot m_PlayerSlot;
    CharacterSlot m_NPCSlot;
    CharacterSlot m_FriendSlot;
    CharacterSlot m_PreviousNPCSlot;
    
    Character m_CharacterPlayer;
    Character m_CharacterNPC;

    BreakDownStressObjectSlot m_StressObjectSlot;
    BreakDownStressObject m_StressObject;
    CharacterEffectManager m_CharacterEffectManager;

    #region Property
    public Animator AnimatorNPC { get { return m_AnimatorNPC; } }
    public Animator AnimatorPlayer { get { return m_AnimatorPlayer; } }

    public List<CharacterSlot> PlayerChange { get { return m_arrPlayercharacter; } }
    public List<CharacterSlot> NPCChange    { get { return m_arrNPCCharacter; } }

    public CharacterSlot PlayerSlot { get { return m_PlayerSlot; } }
    public CharacterSlot NPCSlot { get { return m_NPCSlot; } }

    /// <summary>
    /// Reading this removes the front slot from the queue, so each read returns a different slot;
    /// it returns null once the queue is empty. IsPreviousNPCSlot checks the same queue without
    /// removing anything.
    /// </summary>
    public CharacterSlot PreviousNPCSlot
    {
        get {   
            if (m_qPreviousNPCSlot.Count == 0) { return null;}
            CharacterSlot rev = m_qPreviousNPCSlot.Dequeue();
            return rev; 
        }
    }

    public bool IsPreviousNPCSlot { get { if (m_qPreviousNPCSlot.Count == 0) { return false; } return true; } }


    /// <summary>
    /// These read through the current slot, so loading must have set m_PlayerSlot or m_NPCSlot
    /// before they are used.
    /// </summary>
    public int PlayerSlotIndex { get { return m_PlayerSlot.IndexSlot; } }
    public int NPCSlotIndex { get { return m_NPCSlot.IndexSlot; } }

    #endregion
    
    public Character CharacterPlayer  { get { return m_CharacterPlayer;   } }
    public Character CharacterNPC     { get { return m_CharacterNPC;      } }

    public BreakDownStressObjectSlot StressObjectSlot { get { return m_StressObjectSlot; } }
    public BreakDownStressObject StressObject { get { return m_StressObject; } }

    #region MonoBehavior
    /// <summary>
    /// Runs before Start, so the effect manager exists by the time the load methods hand its
    /// effects to characters.
    /// </summary>
    void Awake()
    {
        LoadCharacterEffectManager();

    }
    void Start ()
    {
        LoadCharacter();
        InGameSystem.Instance.SetUI();
        
    }
    #endregion

    #region Load 캐릭터 로드
    void LoadCharacter()
    {
        LoadPlayerCharacter();
        
        // In stress mode LoadObject replaces the normal NPC team with its target; the player team
        // loads either way.
        if (MuhanDefine.StartGameInfo.IsStressMode())
        {
            LoadObject();
        }
        else
        {
            LoadNPC();
        } 
    }

    /// <summary>
    /// 메인 패널 캐릭터원들 UI를 로드하는 공용메서드.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="parent"></param>
    /// <param name="pos"></param>
    /// <param name="rot"></param>
    /// <returns>인스턴스화 unity객체를 반환한다.</returns>
    public GameObject InstantiateMainPanelMember(string path, Transform parent, Vector3 pos, Vector3 rot)
    {
        // Instantiate throws if Resources.Load finds nothing at path. Parenting happens before the
        // local position, scale and angles are set, so those values are relative to parent, and
        // scale is reset to one whatever the prefab had.
        GameObject obj = (GameObject)Instantiate(Resources.Load(path));
        obj.transform.parent = parent;
        obj.transform.localPosition = pos;
        obj.transform.localScale = Vector3.one;
        obj.transform.localEulerAngles = rot;

        return obj;

    }

    void LoadPlayerCharacter()
    {
        // Sorting first makes both the list and the queue follow IndexSlot order, so the
        // lowest-indexed slot that holds a character becomes the first fighter.
        SortCharacter(ref arrPlayerSlot);

        for (int i = 0, Count = arrPlayerSlot.Length; i < Count; i++)
        {
            CharacterSlot slot = arrPlayerSlot[i];

            if (slot.IsCharacter)
            {
                slot.GetCharacter.SetEffect(m_CharacterEffectManager.m_PlayerEffect);

                m_arrPlayercharacter.Add(slot);
                m_qPlayerCharacter.Enqueue(slot);
            }
            // Every slot is hidden, empty or not; only the chosen first fighter is shown again
            // below.
            slot.SetActive(false);
        }
       
        // Queue.Dequeue throws InvalidOperationException when no slot holds a character, so the
        // team needs at least one.
        CharacterSlot firstSlot = m_qPlayerCharacter.Dequeue();
        firstSlot.SetActive(true); 
        m_AnimatorPlayer = firstSlot.GetAnimator;
        m_PlayerSlot = firstSlot;
        firstSlot.GetCharacter.SetFeverHandPosition();
        m_CharacterPlayer = firstSlot.GetCharacter;

        InGameSystem.Instance.m_PlayerControl.GetAnimatorPlayer();

        // Leader and guard skills are skipped in stress mode, and guard skills are also skipped in
        // the building mode.
        if (MuhanDefine.StartGameInfo.IsStressMode() == false)
        {
            SetSkillLeader(ref m_arrPlayercharacter, ref m_CharacterPlayer, true);

            if(MuhanDefine.StartGameInfo.GameType != EGAME_TYPE.eGameType_PenetrateBuilding)
                SetSkillGuard(ref m_arrPlayercharacter, ref m_ListPlayGuardSlot);
    }
    }

    void LoadNPC()
    {
        SortCharacter(ref arrNPCSlot);
       
        for (int i = 0, Count = arrNPCSlot.Length; i < Count; i++)
        {
            CharacterSlot slot = arrNPCSlot[i];
            if (slot.IsCharacter)
            {
                // In PvP the NPC effect is set here on every NPC. Otherwise it is set below, only
                // on the slot that is loaded and shown.
                if (InGameSystem.Instance.IsPvPMode())
                {
                    slot.GetCharacter.SetEffect(m_CharacterEffectManager.m_NPCEffect);
                }
                m_arrNPCCharacter.Add(slot);
                m_arrNPCCharacterPvPSave.Add(slot);
                m_qNPCCharacter.Enqueue(slot);
            }
            slot.SetActive(false);
        }

        CharacterSlot Slot = null;

        // BreakDownStressForNPC peeks, which leaves the first NPC in the queue.
        // BreakDownStressForObject takes no slot, so no NPC becomes active. Any other type
        // dequeues the first NPC, as the player side does.
        if (StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC)
        {
            Slot = m_qNPCCharacter.Peek();
        }
        else if (StartGameInfo.GameType != EGAME_TYPE.eGameType_BreakDownStressForObject)
        {
            Slot = m_qNPCCharacter.Dequeue();
        }

        if (null != Slot)
        {
            Slot.SetActive(true);
            m_NPCSlot = Slot;
            if (false == InGameSystem.Instance.IsPvPMode())
            {
                // Outside PvP, CharacterLoad runs before SetEffect and before the animator and
                // character are read from the slot.
                m_NPCSlot.CharacterLoad();
                m_NPCSlot.GetCharacter.SetEffect(m_CharacterEffectManager.m_NPCEffect);
            }
            m_AnimatorNPC = Slot.GetAnimator;
            Slot.GetCharacter.SetFeverHandPosition();
            m_CharacterNPC = Slot.GetCharacter;
        }

        {
            // Leader skills apply to NPCs only in story and building modes, and guard skills only
            // in story mode.
            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode || StartGameInfo.GameType == EGAME_TYPE.eGameType_PenetrateBuilding)
                SetSkillLeader(ref m_arrNPCCharacter, ref m_CharacterNPC, false);
            
            // 공성전 보스방에서 적 가드스킬 제외.
            if(StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode)
                SetSkillGuard(ref m_arrNPCCharacter, ref m_ListNPCGuardSlot);
        }
    }

    /// <summary>
    /// Walks Char's skill IDs in order, looking for the first passive skill whose second target is
    /// All. It registers that skill as the team's leader skill, applies it to every character in
    /// arrChar, then stops, so at most one leader skill is used. Indexing mapSkillInfo throws
    /// KeyNotFoundException for an ID missing from the table.
    /// </summary>
    void SetSkillLeader(ref List<CharacterSlot> arrChar, ref Character Char, bool bIsPlayer = true)
    {
        Dictionary<int, iSkillInfo> mapSkillInfo = StaticData.Instance.GetSkillInfo;

        for (int i=0; i<Char.GetSkillID.Count; ++i)
        {
            iSkillInfo skillInfo = mapSkillInfo[Char.GetSkillID[i]];

            if(skillInfo.SkillType == (int)ESKILL_TYPE.eSkillType_passive
                && skillInfo.AttributeTarget2 == (int)ESKILL_ATTR_EFFECT_TARGET.All)
            {
                if (bIsPlayer)
                    InGameSystem.Instance.m_CommonPlayerSkill.SetLeaderSkillData(skillInfo);
                else
                    InGameSystem.Instance.m_CommonNPCSkill.SetLeaderSkillData(skillInfo);

                for (int j=0, Count2 = arrChar.Count; j<Count2; ++j)
                {
                    CharacterSlot charSlot = arrChar[j];

                    if (null != charSlot)
                    {
                        Character character = charSlot.GetCharacter;
                        if (null != character)
                        {
                            // GetSkillRunID is read in step with GetSkillID: a positive entry
                            // takes the skill stone's level, otherwise the level is 1. Example:
                            // run ID 0 gives level 1 to every team member.
                            int nSkillLevel = Char.GetSkillRunID[i] > 0 ?
                                StaticData.Instance.GetSkillStoneItem[Char.GetSkillRunID[i]].SkillLvl : 1;
                            character.SetLeaderSkill(Char.ElementalType,skillInfo,nSkillLevel);
                        }
                    }
                }

                break;
            }

        }
    }

    /// <summary>
    /// Makes two passes over the team. The first rebuilds ListGuardSlot with one GuardInfo per
    /// passive, self-targeting Protect skill, so a character with two such skills appears twice.
    /// The second sets IsSkillGuard on each character: true when the list holds at least one entry
    /// from another slot, false otherwise.
    /// </summary>
    void SetSkillGuard(ref List<CharacterSlot> arrChar, ref List<GuardInfo> ListGuardSlot)
    {
        Dictionary<int, iSkillInfo> mapSkillInfo = StaticData.Instance.GetSkillInfo;

        int nCount = arrChar.Count;

        ListGuardSlot.Clear();
        // 해당 팀에 가드스킬을 얻는다. 가드스킬이 0이면 넘어가며 그것은 가드스킬을 가진 캐릭터가 없다.
        for (int j = 0; j < nCount; ++j)
        {
            CharacterSlot charSlot = arrChar[j];

            if (null != charSlot)
            {
                Character character = charSlot.GetCharacter;
                if (null != character)
                {
                    for (int i = 0; i < character.GetSkillID.Count; ++i)
                    {
                        iSkillInfo skillInfo = mapSkillInfo[character.GetSkillID[i]];

                        if(skillInfo.SkillType == (int)ESKILL_TYPE.eSkillType_passive
                        && skillInfo.AttributeTarget2 == (int)ESKILL_ATTR_EFFECT_TARGET.Self
                        && skillInfo.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_Protect )
                        {
                            GuardInfo info = new GuardInfo();
                            info.nSkillGuardValue = skillInfo.AttributeValue2;
                            info.nSkillGuardProb = skillInfo.AttributeProb2;
                            info.CharSlot = charSlot;
                            ListGuardSlot.Add(info);
                        }
                    }
                }
            }
        }
        // 가드스킬 대상자들을 해당 캐릭터 가드스킬 대신 맞게 할지한다.
        for (int i = 0; i < nCount; ++i)
        {
            CharacterSlot charSlot = arrChar[i];

            if (null != charSlot)
            {
                Character character = charSlot.GetCharacter;
                if (null != character)
                {
                    int nGuardCount = ListGuardSlot.Count;
                    character.IsSkillGuard = false;
                    // Example: with one guard at slot 2, the character at slot 2 ends false and
                    // every other character ends true. With guards at slots 2 and 3, all
                    // characters end true.
                    for (int j=0; j<nGuardCount; ++j)
                    {
                        if (character.SlotIndex == ListGuardSlot[j].CharSlot.IndexSlot)
                        {
                            continue;
                        }

                        character.IsSkillGuard = true;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks which guard on user's team takes a hit aimed at slot nSlotIndex. It returns the
    /// guard's roster position, as FindArrCharIndex gives it, or -1 when none qualifies. A guard is
    /// skipped if it is the target itself or is below 30 percent HP. fCheckHPProb must be at most
    /// the guard's value divided by 100, and then a random roll must pass. Among guards that pass
    /// both, the one with the most current HP wins.
    /// </summary>
    public int FindGuardCharIndex(InGameUser user, int nSlotIndex,  float fCheckHPProb)
    {
        List<GuardInfo> ListGuardSlot = new List<GuardInfo>();
        ListGuardSlot.Clear();

        if (user == InGameUser.Player)
        {
            // This assigns the member list itself rather than a copy, so the list built by
            // SetSkillGuard is read directly.
            ListGuardSlot = m_ListPlayGuardSlot;
        }
        else
        { 
            ListGuardSlot = m_ListNPCGuardSlot;
        }

        int nCount = ListGuardSlot.Count;
        int nResultIdx = -1;
        int nMinHPCharValue = 0;

        for(int i=0; i<nCount; ++i)
        {
            CharacterSlot charSlot = ListGuardSlot[i].CharSlot;
            if (null != charSlot)
            {
                Character character = charSlot.GetCharacter;

                // 이 캐릭터가 대상자를 보호 할거냐?
                if (character.SlotIndex == nSlotIndex)
                {
                    continue;
                }

                // HP as a percentage of total. Example: 45 of 150 HP gives 30, which is not below
                // 30, so that guard stays eligible.
                float fCharHP = (float)((float)character.m_iCurrentHP * 100f / (float)character.m_iTotalHeathPoint);

                if (fCharHP < 30)
                {
                    continue;
                }

                // 수비할 캐릭터의 피 비율보다 가드 스킬이 발동할 비율이 낮거나 같다면? 
                if (fCheckHPProb <= (ListGuardSlot[i].nSkillGuardValue / 100f))
                {
                    // Random.Range with int arguments excludes the upper bound, so this rolls 1 to
                    // 100.
                    int iGuardRandProb = UnityEngine.Random.Range(1, 100 + 1);
                    // 방어 해줄 캐릭터가 가장 체력이 많은 캐릭터를 선택 한다.
                    if (iGuardRandProb <= ListGuardSlot[i].nSkillGuardProb / 100 && nMinHPCharValue < character.m_iCurrentHP)
                    {
                        // The comparison is strict, so when current HP ties the earlier guard is
                        // kept.
                        nMinHPCharValue = character.m_iCurrentHP;
                        nResultIdx = FindArrCharIndex(character.SlotIndex, user);
                    }
                }
            }
        }
        return nResultIdx;
    }

    // List Index를 구한다.
    int FindArrCharIndex(int nSlotIndex, InGameUser eUser)
    {
        // Returns the roster position of the character at slot nSlotIndex, or -1. Positions change
        // whenever ChangeCharacter or ChangeNPCCharacter swaps entries, so a result holds only
        // until the next swap.
        int nCount = 0;
        if (eUser == InGameUser.Player)
        {
            nCount = m_arrPlayercharacter.Count;
        }
        else
        {
            nCount = m_arrNPCCharacter.Count;
        }

        for (int i = 0; i < nCount; ++i)
        {
            CharacterSlot charSlot = null;
            
            if (eUser == InGameUser.Player)
            {
                charSlot = m_arrPlayercharacter[i];
            }
            else
            {
                charSlot = m_arrNPCCharacter[i];
            }
            
            if (null != charSlot)
            {
                Character character = charSlot.GetCharacter;

                if (character.SlotIndex == nSlotIndex)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// 도망 캐릭터는 가장 체력이 많은 캐릭터가 도망간다.체력이 높다면 슬롯 Index가 낮은 넘이 도망간다. 
    /// </summary>
    /// <param name="nSlotIndex"></param>
    /// <param name="eUser"></param>
    /// <returns></returns>
    public int FindEscapeCharIndex(int nSlotIndex, InGameUser eUser)
    {
        // Chooses the roster position with the highest current HP, skipping slot nSlotIndex. A
        // replacement needs strictly more HP, so ties keep the earlier position, and a character
        // at zero HP is never chosen. Example: HP 80, 120, 120 with the first excluded returns
        // position 1; if all the others are at 0, the result is -1.
        int nCount = 0;
        if (eUser == InGameUser.Player)
        {
            nCount = m_arrPlayercharacter.Count;
        }
        else
        {
            nCount = m_arrNPCCharacter.Count;
        }

        int nIndex = -1; 
        int nMaxHPCharCount = 0;
        
        for (int i = 0; i < nCount; ++i)
        {
            CharacterSlot charSlot = null;

            if (eUser == InGameUser.Player)
            {
                charSlot = m_arrPlayercharacter[i];
            }
            else
            {
                charSlot = m_arrNPCCharacter[i];
            }

            if (null != charSlot)
            {
                Character character = charSlot.GetCharacter;

                if (character.SlotIndex == nSlotIndex)
                {
                    continue;
                }

                if( nMaxHPCharCount < character.m_iCurrentHP)
                {
                    nMaxHPCharCount = character.m_iCurrentHP;
                    nIndex = i;
                }
            }
        }
        return nIndex;
    }

    
    #region  슬롯 정렬

    /// <summary>
    /// Reorders the array in place into ascending IndexSlot, swapping whenever slot i is smaller
    /// than slot j over every j. Example: indexes 3, 1, 2 become 1, 3, 2 during i = 1, then 1, 2, 3
    /// during i = 2. Arrays shorter than two are left unchanged.
    /// </summary>
    void SortCharacter(ref CharacterSlot[] slot)
    {
        int size = slot.Length;

        for (int i = 1; i < size; i++)
        {
            for(int j = 0; j < size; j++)            
            {
                if (slot[i].IndexSlot < slot[j].IndexSlot)
                {
                    CharacterSlot temp = slot[i];
                    slot[i] = slot[j];
                    slot[j] = temp;
                }
            }
        }
    }
    #endregion

    #region NPC관련 로드 
    /// <summary>
    /// In BreakDownStressForNPC only the first NPC slot is used, whether or not it holds a
    /// character, and Peek keeps it at the front of the queue. Otherwise a target prefab is created
    /// under this object, and every BreakDownStressObjectSlot in it gets the NPC effect and is
    /// queued hidden. The front slot is then shown and all NPC slots are hidden.
    /// </summary>
    void LoadObject()
    {
        if (StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC)
        {
            // arrNPCSlot is not sorted on this path, so element 0 is the first slot in the array
            // as assigned.
            CharacterSlot Slot = arrNPCSlot[0];
            m_arrNPCCharacter.Add(Slot);
            m_arrNPCCharacterPvPSave.Add(Slot);
            m_qNPCCharacter.Enqueue(Slot);
            Slot.SetActive(false);

            Slot = m_qNPCCharacter.Peek();
            if (null != Slot)
            {
                Slot.SetActive(true);
                m_NPCSlot = Slot;
                if (false == InGameSystem.Instance.IsPvPMode())
                {
                    m_NPCSlot.CharacterLoad();
                    m_NPCSlot.GetCharacter.SetEffect(m_CharacterEffectManager.m_NPCEffect);
                }
                m_AnimatorNPC = Slot.GetAnimator;
                Slot.GetCharacter.SetFeverHandPosition();
                m_CharacterNPC = Slot.GetCharacter;
            }
        }
        else
        {
            // Placed one unit along local x and turned -90 degrees about y, relative to this
            // object.
            m_objObject = InstantiateMainPanelMember("Ingame/Object", transform, new Vector3(1, 0, 0), new Vector3(0, -90, 0));

            BreakDownStressObjectSlot[] StressSlot = m_objObject.transform.GetComponentsInChildren<BreakDownStressObjectSlot>();
            int Count = StressSlot.Length;
            CharacterEffect effect = m_CharacterEffectManager.m_NPCEffect;

            for (int i = 0; i < Count; ++i)
            {
                BreakDownStressObjectSlot slot = StressSlot[i];
                slot.StressObject.SetEffect(effect);
                m_qBreakDownStressObject.Enqueue(slot);
                slot.SetActive(false);
            }

            // Peek throws InvalidOperationException if the prefab has no
            // BreakDownStressObjectSlot; the shown slot stays queued.
            m_StressObjectSlot = m_qBreakDownStressObject.Peek();
            m_StressObjectSlot.SetActive(true);
            m_StressObject = m_StressObjectSlot.StressObject;

            for (int i = 0; i < arrNPCSlot.Length; i++)
            {
                arrNPCSlot[i].SetActive(false);
            }
        }
    }
    #endregion

    #region PvP 관련 캐릭터 로드

    /// <summary>
    /// Rebuilds both teams first; that rebuild ends with SetUI. The play timer, KO timer, KO flag
    /// and round UI are reset next, and the play state is set last.
    /// </summary>
    public void LoadPvPRound()
    {
        LoadCharacterPvPRound();

        InGameSystem.Instance.SetPlayTime(0f);
        InGameSystem.Instance.ReSetPvPBattleKOTime();
        InGameSystem.Instance.IsKO = false;

        InGameSystem.Instance.m_InGameUI.m_PanelInGame.SetPvPRound();
        InGameSystem.Instance.m_InGameUI.PlayPvPNextRound();

        InGameSystem.Instance.GameState = InGameState.Play;
    }

    /// <summary>
    /// Every slot that was in a roster is reactivated and healed to TotalHP, so characters knocked
    /// out last round start full. The rosters are then rebuilt from the sorted slot arrays as at
    /// load, with the NPC effect set on every NPC.
    /// </summary>
    void LoadCharacterPvPRound()
    {
        int Count = m_arrPlayercharacter.Count;
        for (int i = 0; i < Count; i++)
        {
            CharacterSlot slot = m_arrPlayercharacter[i];
            slot.SetActive(true);
            slot.GetCharacter.CurrentHP = slot.GetCharacter.TotalHP;
        }

        // The saved NPC list is used here because it still holds NPCs that ChangeNPCCharacter
        // removed from m_arrNPCCharacter.
        Count = m_arrNPCCharacterPvPSave.Count;
        for (int i = 0; i < Count; i++)
        {
            CharacterSlot slot = m_arrNPCCharacterPvPSave[i];

            slot.SetActive(true);

            slot.GetCharacter.CurrentHP = slot.GetCharacter.TotalHP;
        }

        // Clearing comes after the heal pass, since that pass walks these same lists.
        m_arrPlayercharacter.Clear();
        m_qPlayerCharacter.Clear();

        m_arrNPCCharacterPvPSave.Clear();
        m_arrNPCCharacter.Clear();
        m_qNPCCharacter.Clear();

        SortCharacter(ref arrPlayerSlot);
        SortCharacter(ref arrNPCSlot);

        Count = arrPlayerSlot.Length;
        for (int i = 0; i < Count; i++)
        {
            CharacterSlot slot = arrPlayerSlot[i];
            if (slot.IsCharacter)
            {
                slot.GetCharacter.SetEffect(m_CharacterEffectManager.m_PlayerEffect);

                m_arrPlayercharacter.Add(slot);
                m_qPlayerCharacter.Enqueue(slot);
            }
            slot.SetActive(false);
        }

        Count = arrNPCSlot.Length;
        for (int i = 0; i < Count; i++)
        {
            CharacterSlot slot = arrNPCSlot[i];
            if (slot.IsCharacter)
            {
                slot.GetCharacter.SetEffect(m_CharacterEffectManager.m_NPCEffect);
                m_arrNPCCharacter.Add(slot);
                m_arrNPCCharacterPvPSave.Add(slot);
                m_qNPCCharacter.Enqueue(slot);
            }
            slot.SetActive(false);
        }

        CharacterSlot firstSlot = m_qPlayerCharacter.Dequeue();
        firstSlot.SetActive(true);
        m_AnimatorPlayer = firstSlot.GetAnimator;
        m_PlayerSlot = firstSlot;
        firstSlot.GetCharacter.SetFeverHandPosition();
        m_CharacterPlayer = firstSlot.GetCharacter;
        
        InGameSystem.Instance.m_PlayerControl.GetAnimatorPlayer();

        CharacterSlot Slot = null;
        // The null check below cannot catch an empty NPC team, because Dequeue throws first.
        Slot = m_qNPCCharacter.Dequeue();

        if (null != Slot)
        {
            Slot.SetActive(true);
            m_NPCSlot = Slot;
            m_AnimatorNPC = Slot.GetAnimator;
            Slot.GetCharacter.SetFeverHandPosition();
            m_CharacterNPC = Slot.GetCharacter;
        }

        // Unlike the first load, guard skills are applied to both teams whatever the game type, as
        // long as this is not stress mode.
        if (StartGameInfo.IsStressMode() == false)
        {
            SetSkillLeader(ref m_arrPlayercharacter, ref m_CharacterPlayer, true);
            SetSkillGuard(ref m_arrPlayercharacter, ref m_ListPlayGuardSlot);
            SetSkillLeader(ref m_arrNPCCharacter, ref m_CharacterNPC, false);
            SetSkillGuard(ref m_arrNPCCharacter, ref m_ListNPCGuardSlot);
        }
        InGameSystem.Instance.SetUI();
    }
    #endregion

    // 친구확인 (0), 친구에게 변경하기(1,2) (3,4)
    public Animator ChangeCharacter(InGameUser isUser, int index)
    {

        // Makes a roster entry the active player fighter and returns its animator, swapping list
        // positions so that the new fighter sits at 0. If the branch below does not reassign
        // tempSlot, the entry at 0 becomes active.
        Animator rev = null;
        CharacterSlot tempSlot = m_arrPlayercharacter[0];   // 0번은 그냥 형식상 넣는것 다른 팟짝이 그대로 밑에 내려간다

        // 친구가 팟에서 뺏는지 체크
        if (m_PlayerSlot.m_IsFriend)
        {
            // Example: roster F, B, C, D with friend F active. Index 0 gives D, B, C, F, and index
            // 2 gives C, B, D, F; the friend ends last either way.
            if (index == 0)
            {
                //처음일때
                tempSlot = m_arrPlayercharacter[m_arrPlayercharacter.Count - 1];

                // 친구캐릭터를 4번째로 바꾸기
                m_arrPlayercharacter[m_arrPlayercharacter.Count - 1] = m_PlayerSlot;
                // 0번째에 요청한 캐릭터 바꾸기
                m_arrPlayercharacter[index] = tempSlot;
            }
            else
            {
                tempSlot = m_arrPlayercharacter[index];
                // 0번째에 요청한 캐릭터 바꾸기
                m_arrPlayercharacter[0] = tempSlot;
                m_arrPlayercharacter[index] = m_arrPlayercharacter[m_arrPlayercharacter.Count - 1];
                // 친구캐릭터를 4번째로 바꾸기
                m_arrPlayercharacter[m_arrPlayercharacter.Count - 1] = m_PlayerSlot;
            }

            m_arrPlayercharacter[m_arrPlayercharacter.Count - 1] = m_PlayerSlot;
            
        }
        else
        {
            // 선택이 3일때는 친구 목록에있는 마지막 넘을 긁어와야함
            if (index == 3)
            {
                // When a friend is found, it is written to position 0 and the current slot takes
                // its place. With no friend, tempSlot stays at position 0.
                for (int i = 0; i < m_arrPlayercharacter.Count; ++i)
                {
                    CharacterSlot FriendSlot = m_arrPlayercharacter[i];
                    if (FriendSlot.m_IsFriend)
                    {
                        tempSlot = FriendSlot;

                        m_arrPlayercharacter[0] = tempSlot;
                        m_arrPlayercharacter[i] = m_PlayerSlot;
                    }
                }
            }
            else
            {
                // Example: roster A, B, C, D with A active and index 2 becomes C, B, A, D, and C
                // is shown.
                tempSlot = m_arrPlayercharacter[index];
                m_arrPlayercharacter[0] = tempSlot;
                m_arrPlayercharacter[index] = m_PlayerSlot;
            }
        }

        // 전후 캐릭터 각각 꺼지게 하기
        m_PlayerSlot.SetActive(false);
        // The old fighter is hidden before the new one is shown, so if tempSlot is the current
        // slot, it still ends active.
        tempSlot.SetActive(true); 
        rev = tempSlot.GetAnimator;
        m_PlayerSlot = tempSlot;
        m_AnimatorPlayer = rev;
        tempSlot.GetCharacter.SetFeverHandPosition();
        m_CharacterPlayer = tempSlot.GetCharacter;

        // 바당감속 스킬로 인한 교체스킬
        m_CharacterPlayer.CharacterEffect.StopSkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Freezing, 0);

        // Knockout states are kept; any other state becomes Play.
        if  (InGameSystem.Instance.GameState != InGameState.KO &&
              InGameSystem.Instance.GameState != InGameState.KO_FEVER )
        {
            InGameSystem.Instance.GameState = InGameState.Play;
        }

        return rev;
    }

    /// <summary>
    /// Only index 3 looks for a friend, returning the first one in roster order; any other index,
    /// or no friend, gives null.
    /// </summary>
    public Character GetFriend(int index)
    {
        if (index == 3)
        {
            for (int i = 0; i < m_arrPlayercharacter.Count; ++i)
            {
                CharacterSlot FriendSlot = m_arrPlayercharacter[i];
                if (FriendSlot.m_IsFriend)
                {
                    return FriendSlot.GetCharacter;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Reads m_arrNPCCharacter[1] up front, so the roster needs at least two entries. If the
    /// current NPC is a guard, the entry at 0 is removed and index then counts in the shortened
    /// list; otherwise positions 0 and index swap. Example: roster N0 (guard), N1, N2 with index 1
    /// removes N0 and makes N2 active.
    /// </summary>
    public void ChangeNPCCharacter(int index)
    {
        Animator rev = null;
        CharacterSlot tempSlot = m_arrNPCCharacter[1];
    
        if (m_NPCSlot.IsGuard)
        {
            m_arrNPCCharacter.RemoveAt(0);
            tempSlot = m_arrNPCCharacter[index];
        }
        else
        {
            tempSlot = m_arrNPCCharacter[index];
            m_arrNPCCharacter[0] = tempSlot;
            m_arrNPCCharacter[index] = m_NPCSlot;
        }


        // 전후 캐릭터 각각 꺼지게 하기
        m_NPCSlot.SetActive(false);
        tempSlot.SetActive(true);
        rev = tempSlot.GetAnimator;
        m_NPCSlot = tempSlot;
        m_AnimatorNPC = rev; 
        tempSlot.GetCharacter.SetFeverHandPosition();
        m_CharacterNPC = tempSlot.GetCharacter;

        // 바당감속 스킬로 인한 교체스킬
        m_CharacterNPC.CharacterEffect.StopSkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Freezing, 0);

        if (InGameSystem.Instance.GameState != InGameState.KO &&
              InGameSystem.Instance.GameState != InGameState.KO_FEVER)
        {
            InGameSystem.Instance.GameState = InGameState.Play;
        }
    }

    /// <summary>
    /// Hides the current fighter of the given side, brings in the next queued one and returns its
    /// animator. The queue must not be empty, which IsNextCharacter checks for the player side.
    /// Only the NPC path reloads the character, sets the NPC effect and clears the KO flag.
    /// </summary>
    public Animator NextCharacter(InGameUser isUser)
    {
        Animator rev;

        if (isUser == InGameUser.Player)
        {
            m_PlayerSlot.SetActive(false);
            CharacterSlot SSlot = m_qPlayerCharacter.Dequeue();
            SSlot.SetActive(true);
            rev = SSlot.GetAnimator;
            m_AnimatorPlayer = rev;
            m_PlayerSlot = SSlot;
            SSlot.GetCharacter.SetFeverHandPosition();
            m_CharacterPlayer = SSlot.GetCharacter;
        }
        else
        {
            m_NPCSlot.SetActive(false);
            CharacterSlot SSlot = m_qNPCCharacter.Dequeue();

            SSlot.SetActive(true);
            m_NPCSlot = SSlot;
            // CharacterLoad runs before the animator and character are read, as in the first NPC
            // load.
            m_NPCSlot.CharacterLoad();
            rev = SSlot.GetAnimator;
            m_AnimatorNPC = rev;
            m_NPCSlot.GetCharacter.SetEffect(m_CharacterEffectManager.m_NPCEffect);
            m_NPCSlot.GetCharacter.SetFeverHandPosition();
            m_CharacterNPC = m_NPCSlot.GetCharacter;
            InGameSystem.Instance.IsKO = false;

            // 바당감속 스킬로 인한 교체스킬
            m_CharacterNPC.CharacterEffect.StopSkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Freezing, 0);
        }

        return rev;
    }

    /// <summary>
    /// True while the stage has more NPCs than BattleRoundCount + 1. Example: 3 stage NPCs with
    /// BattleRoundCount 1 gives 3 &lt;= 2, which is false, so the method returns true; with
    /// BattleRoundCount 2 it returns false.
    /// </summary>
    public bool IsNextNPCCharacterStoryMode ()
    {
        int iStageNPCCount = StaticData.Instance.get_stageNPCCount(GameMain.m_selectAct, GameMain.m_selectstage);
        int iBattleRoundCount = InGameSystem.Instance.InGameRule.BattleRoundCount + 1;

        if (iStageNPCCount <= iBattleRoundCount)
        { 
            return false; 
        }

        return true;
    }

    /// <summary>
    /// Same rule as the story check, with the NPC count taken from get_DeathMatchNPCCount.
    /// </summary>
    public bool IsNextNPCCharacterBuildingMode()
    {
        int iStageNPCCount = StaticData.Instance.get_DeathMatchNPCCount();
        int iBattleRoundCount = InGameSystem.Instance.InGameRule.BattleRoundCount + 1;

        if (iStageNPCCount <= iBattleRoundCount)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Player side: true while the queue holds anyone. NPC side ignores the queue and asks the
    /// stage data: NormalNPC must have an entry at BattleRoundCount + 1, and that entry must be
    /// nonzero. Example: NormalNPC of length 3 with BattleRoundCount 1 reads entry 2.
    /// </summary>
    public bool IsNextCharacter(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
        {
            if (m_qPlayerCharacter.Count > 0) { return true; }
        }
        else
        {
            iStageData _info = StaticData.Instance.get_stageinfo(GameMain.m_selectAct, GameMain.m_selectstage);
            int iBattleRoundCount = InGameSystem.Instance.InGameRule.BattleRoundCount + 1;

            if (_info.NormalNPC.Length <= iBattleRoundCount)
            {
                return false;
            }

            if (0 == _info.NormalNPC[iBattleRoundCount])
            {
                return false;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// For NPCs, each of iCount steps takes the front slot and shows it at the local origin with
    /// identity rotation. It wires the appearance and KO callbacks, effect and animator info,
    /// starts the appearance with IngamePosIndex i, and puts the slot back at the end. If iCount
    /// equals the queue length, the queue ends in its starting order. An empty queue makes Dequeue
    /// throw.
    /// </summary>
    public void CharacterApperance(bool isPlayer, int iCount, Func<float, float> funcAppearance, Action<BaseCharacter> KoDelegate)
    {
        if (isPlayer == true)      // 플레이어 등장
        {
            for (int i = 0; i < iCount; i++)
            {
            }
        }
        else // NPC 등장
        {
            for (int i = 0; i < iCount; i++)
            {
                CharacterSlot tempSlot = m_qNPCCharacter.Dequeue();
                tempSlot.SetActive(true);
                tempSlot.GetCharacter.APPEARANCE_NPC_DELEGATE = funcAppearance;
                tempSlot.GetCharacter.KO_DELEGATE = KoDelegate;
                tempSlot._transform.localPosition = Vector3.zero;
                tempSlot._transform.localRotation = Quaternion.identity;
                tempSlot.GetCharacter.SetEffect(m_CharacterEffectManager.m_NPCEffect);
                tempSlot.GetCharacter.SetFeverHandPosition();
                
                tempSlot.GetCharacter.AI_SetAnimatorInfo();
                tempSlot.GetCharacter.PlayAppearance();
                tempSlot.GetCharacter.IngamePosIndex = i;

                m_qNPCCharacter.Enqueue(tempSlot);
            }
        }
    }

    /// <summary>
    /// Searches the NPC queue without removing anything and makes the first slot with a matching
    /// IndexSlot the active NPC. No match leaves the current NPC unchanged. Unlike the other
    /// switches, no slot is shown or hidden here.
    /// </summary>
    public void SetFirstCharacter(bool isPlayer, int slotIdx)
    {
        if (isPlayer == true)      // 플레이어 등장
        {
        }
        else // NPC 등장
        {
            foreach (CharacterSlot tempSlot in m_qNPCCharacter)
            {
                if (tempSlot.IndexSlot == slotIdx)
                {
                    m_AnimatorNPC = tempSlot.GetAnimator;
                    tempSlot.GetCharacter.SetFeverHandPosition();
                    m_NPCSlot = tempSlot;
                    m_CharacterNPC = tempSlot.GetCharacter;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs ActionSlot on each queued NPC in queue order. ActionSlot must not add to or take from
    /// m_qNPCCharacter, since changing a Queue during foreach throws InvalidOperationException.
    /// </summary>
    public void IterationCharacterSlot(Action<CharacterSlot> ActionSlot)
    {
        foreach(CharacterSlot tempSlot in m_qNPCCharacter)
        {
            ActionSlot(tempSlot);
        }
    }

    /// <summary>
    /// Creates the effect prefab under this object only when no manager is set yet, so repeated
    /// calls reuse the first one. GetComponent gives null if the prefab has no
    /// CharacterEffectManager.
    /// </summary>
    void LoadCharacterEffectManager()
    {
        if (m_CharacterEffectManager == null)
        {
            GameObject obj = InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/Effect", _transform, Vector3.zero, Vector3.zero);
            m_CharacterEffectManager = obj.GetComponent<CharacterEffectManager>();
        }
        
    }
    #endregion
    
}
