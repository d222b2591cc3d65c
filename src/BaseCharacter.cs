/*
 * Drives one fighter in a two-sided battle: it builds the character's stats, skill components and
 * sounds from static data, turns hit calls into attack judgments, and resolves incoming damage
 * against HP. SetCharacterData is the entry point and needs the Animator that Awake caches. Hit,
 * FeverHit, SkillAttackHit and the other hit methods gather active buff and debuff infos into
 * m_SkillAttrInfo, compute a final attack power and pass it to InGameSystem. Damage and the
 * Play... methods apply effects on the receiving side. BaseSkill components sit in m_arrBaseSkill,
 * keyed by attribute type, and every shield, share or status check looks them up there.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SytaLin;

/// <summary>
/// Battle character base. Each instance is the Player or the NPC side according to m_eUser. Damage,
/// IsDefense, AttributeType2ApplyCheck and the sound code reach the opposing character through
/// InGameSystem.Instance.PlayerCharacter or NPCCharacter, chosen from that side value.
/// </summary>
public class BaseCharacter : MonoBehaviourObject
{
    /// <summary>
    /// Optional mapping from the position given to AppearancePlayer to the player's local z. When
    /// it is null the position is used unchanged.
    /// </summary>
    public Func<float, float> APPEARANCE_DELEGATE;
    /// <summary>
    /// NPC counterpart of APPEARANCE_DELEGATE, used by AppearanceNPC. When it is null the position
    /// is used unchanged.
    /// </summary>
    public Func<float, float> APPEARANCE_NPC_DELEGATE;
    /// <summary>
    /// KOEnd calls this with the KO'd character in the two stress-test game types instead of
    /// starting the victory animation. When it is null, KOEnd does nothing in those types.
    /// </summary>
    public Action<BaseCharacter> KO_DELEGATE;

    public AudioClip[] Audio_Fever_AttackHit;
    public AudioClip[] Audio_Skill_AttackHit;
    public AudioClip[] Audio_KO;
    public AudioClip[] Audio_Victory;
    public AudioClip[] Audio_Blow;

    /// <summary>
    /// Hand bones passed to CharacterEffect.SetFeverHandBurn so the fever hand effect follows both
    /// hands.
    /// </summary>
    public GameObject LHand;
    public GameObject RHand;

    /// <summary>
    /// Parents for weapon models. RObject takes the right-hand weapon for the player side and for
    /// out-of-game display, and LObject takes the left-hand weapon for the NPC side. A null parent
    /// makes the attach methods return without creating anything.
    /// </summary>
    public GameObject LObject;
    public GameObject RObject;

    public GameObject m_objFollowShadowPosition;
    /// <summary>
    /// Set by SetShadow, which also records the shadow's world position at that moment in
    /// m_vShadowPosition.
    /// </summary>
    protected GameObject m_objShadow;
    protected GameObject m_objBossAura;
    protected CharacterEffect m_CharacterEffect;

    /// <summary>
    /// Battle position index, -1 until something assigns it through IngamePosIndex.
    /// </summary>
    protected int m_iIngamePosIndex = -1;
    /// <summary>
    /// Roster slot given to SetCharacterData. On the player side slot 5 marks the friend (see
    /// isFriend). Slot 0 is tested in the PvP guard case at the end of SetCharacterData.
    /// </summary>
    protected int m_iSlotIndex;
    /// <summary>
    /// m_iCombo counts landed hits and is zeroed by Defense and the blow handlers. m_iHitSoundCombo
    /// rises with it but is also zeroed whenever a hurt voice plays, so Damage can play that voice
    /// on every third hit.
    /// </summary>
    protected int m_iCombo;
    protected int m_iHitSoundCombo;
    /// <summary>
    /// m_iAttackCount stores the count passed to Attack. m_iFeverHitCount counts FeverHit calls
    /// since Attack or FeverLastAttack last zeroed it, and reaching 18 arms the final fever blow.
    /// </summary>
    protected int m_iAttackCount;
    protected int m_iFeverHitCount;

    // using SecurityInt
    private sAntiHackInt m_iXOREquipItemAttackPower;
    /// <summary>
    /// These holders back the int properties m_iCurrentHP, m_iTotalHeathPoint, NormalAttackPower
    /// and the others at the end of the class. SetCharacterData calls Init on each before filling
    /// them. Other code reads and writes them through the properties, except SetFullHP, which
    /// assigns one holder to another.
    /// </summary>
    private sAntiHackInt m_iXOREquipItemDefensePower;
    private sAntiHackInt m_iXORCurrentHP;
    private sAntiHackInt m_iXORTotalHP;
    private sAntiHackInt m_iXORNormalAttackPower;
    private sAntiHackInt m_iXORNormalDefensePower;
    private sAntiHackInt m_XORCriticalRate;
    private sAntiHackInt m_XORCriticalAttackPower;
    private sAntiHackInt m_XORRealAttackPower;
    private sAntiHackInt m_XORAddEffectAttibuteType2Apply;
    private sAntiHackInt m_XORAddEffectAttibuteType2Resistance;

    /// <summary>
    /// Queued AI attacks. PrecedeInputAttack fires one Attack or Fever per call and decrements the
    /// count, and StopCurAni zeroes it.
    /// </summary>
    protected int           m_iAIAttack;
    protected int           m_iAIDefence;
    protected float         m_fCounterAttackStunTime;
    /// <summary>
    /// Stereo pan for this character's voice clips. SetCharacterData sets -0.5 for the player side
    /// and 0.5 for the NPC side.
    /// </summary>
    protected float         m_fUserSoundPanValue;
    protected float         m_fEnemyNormalAttackPower; //공격력
    /// <summary>
    /// Booster-slot result from SetCharacterData, read through EquipItemChangeCoolTime. The item
    /// and rune values with code 12 are summed and divided by 1000.
    /// </summary>
    protected float         m_fVehicleEquipItemChangeCoolTime;
    /// <summary>
    /// Sum of building IncAttackSpeed buffs divided by 10000. It is computed for the player side
    /// only and reset to 0 there on each SetCharacterData.
    /// </summary>
    protected float m_fBuildingAttackSpeedBuff;

    /// <summary>
    /// Attack-speed multiplier. SetCharacterData first resets it to 1, then sets it to
    /// AttSpeed/10000 plus accessory bonuses, and SetLeaderSkill may multiply it afterwards.
    /// </summary>
    protected float         m_fAccessoryEquipItemAttackSpeed = 1.0f;
    /// <summary>
    /// Deadline equal to the clip length plus one second, set when a skill or an appearance starts.
    /// It is exposed through SkillEndTime and AppearanceEndTime, together with the IsSkillEnd and
    /// IsAppearanceEnd flags.
    /// </summary>
    protected float         m_fSkillEndCheckTime;
    protected float         m_fAppearanceSpeechEndCheckTime;

    /// <summary>
    /// Parallel lists. Entry i of m_arrSkillRunID is the skill stone for skill i of m_arrSkillID,
    /// and boss phase skills get 0. SetSkill and IsIgnoreGuard index both lists by the same
    /// position.
    /// </summary>
    protected List<int>                      m_arrSkillID = new List<int>();
    protected List<int>                      m_arrSkillRunID = new List<int>();
    /// <summary>
    /// Copy of the data given to SetCharacterData. Its State field is the character's current
    /// state. Its CounterAttackRate is raised after the copy by accessory equipment and by
    /// SetLeaderSkill.
    /// </summary>
    protected MuhanDefine.iCharacterInfo     m_CharacterInfo;
    /// <summary>
    /// Local position the body returns to after attacks, blows, skills and downs. AppearancePlayer
    /// or AppearanceNPC sets it, with z overwritten after the body is placed.
    /// </summary>
    protected Vector3                        m_vStartPosition;
    protected Vector3                        m_vShadowPosition;
    protected Animator                       m_Animator;
    /// <summary>
    /// m_CurrentSkillAttrInfo is the skill in use, copied from InGameSystem.SkillInfo when
    /// AttackSkillA or BuffSkill starts. m_PassiveSkill is the last passive skill that targets
    /// Mine, with its level bonuses folded in by SetSkill.
    /// </summary>
    protected MuhanDefine.iSkillInfo          m_CurrentSkillAttrInfo;
    protected MuhanDefine.iSkillInfo          m_LeaderSkillAttrInfo;
    protected MuhanDefine.iSkillInfo          m_PassiveSkill;
    /// <summary>
    /// Scratch list rebuilt for every outgoing hit and every Damage call. It is cleared, then
    /// filled with the active buff and debuff infos the final power formulas read.
    /// </summary>
    protected List<MuhanDefine.iSkillInfo>    m_SkillAttrInfo = new List<MuhanDefine.iSkillInfo>();
    protected List<MuhanDefine.iSkillInfo>    m_PassiveSkillattriInfo = new List<MuhanDefine.iSkillInfo>();

    /// <summary>
    /// One BaseSkill component per attribute type. TryGetValue lookups tolerate a missing type, but
    /// SkilllAttributeCheck uses the indexer and throws when the type was never registered.
    /// </summary>
    protected Dictionary<int, BaseSkill>             m_arrBaseSkill = new Dictionary<int, BaseSkill>();
    protected Dictionary<int, MuhanDefine.iSkillInfo> m_arrSkillAttrInfo = new Dictionary<int, MuhanDefine.iSkillInfo>();

    /// <summary>
    /// Skill sounds keyed by skill ID, filled in SetCharacterData. GetCharacterSkillSound returns a
    /// default value for IDs that are not here.
    /// </summary>
    protected Dictionary<int, MuhanDefine.iSkillSound> m_SkillSoundInfo = new Dictionary<int, MuhanDefine.iSkillSound>();

    protected bool                          m_bFeverMode;
    protected bool                          m_bFeverKO;    // 피버모드 KO 유무.
    protected InGameUser                    m_eUser;
    protected bool                          m_bIntro;
    protected bool                          m_bPrecedeInput;
    /// <summary>
    /// Set by Damage when the incoming hit was a critical. It is cleared at the start of each
    /// Damage and by the blow and down handlers, and it selects the critical hit effect and hit
    /// indicator.
    /// </summary>
    protected bool                          m_bBlowCritical;
    protected bool                          m_bCounterAttackStun;  //카운터 스턴 체크
    protected bool                          m_bDecDefencePower;
    protected bool                          m_bShield;
    protected bool m_bExplosion;
    protected bool m_bShare;

    /// <summary>
    /// Result of the latest AttributeType2ApplyCheck roll, read through IsSkiilAttribute2Apply by
    /// hit, buff and skill-end code.
    /// </summary>
    protected bool                          m_bSkillAttribute2Apply; // Skill Attribute Type2
    /// <summary>
    /// Mirrors the animator's Invincible bool whenever SetCounterAttackState runs, and is exposed
    /// through isCounterAttackCheck.
    /// </summary>
    private bool                            m_bCounterAttackCheck;

    private bool                            m_bSkillEndCheck;
    private bool                            m_bAppearanceSpeechEndCheck;

    private GameObject m_objTranscendReinforce;
	
    /// <summary>
    /// Building buffs copied from the login data, for the player side only. When the login list is
    /// empty the field is set to null, and that null is passed into the final attack and defence
    /// formulas.
    /// </summary>
    protected List<SytaLin.CContentsFormular.SBuffInfo> m_ArrBuildingBuffInfo = new List<SytaLin.CContentsFormular.SBuffInfo>();

    protected MuhanDefine.iCharacterSound m_CharacterSoundInfo;
    protected AudioClip m_Audio_Fever_FinalHit;
    protected AudioClip m_Audio_Attack_Swing;
    protected AudioClip m_Audio_Defense;
    protected AudioClip m_Audio_Scream;
    protected AudioClip m_Audio_AppearanceEffect;
    protected AudioClip m_Audio_DownEffect;
    protected AudioClip m_Audio_Blow;
    protected AudioClip m_Audio_VictoryVoice;
    protected AudioClip m_Audio_ChangeAppearance;

    /// <summary>
    /// Two hit-sound slots. AudioPlay picks one at random and loads it lazily, and both slots load
    /// the same clip name.
    /// </summary>
    protected AudioClip[] m_Audio_AttackHit = new AudioClip[2];

    /// <summary>
    /// Straight-hit passive state used by CheckSkillRepeatedly. Start means a roll succeeded, end
    /// means the forced-critical window was just used, and the time marks when the streak began.
    /// </summary>
    protected bool m_bIsStartStraightHit;
    protected bool m_bIsEndStraightHit;
    protected float m_fStraightHitTime;

    /// <summary>
    /// m_bIsSkillGuard enables the guard swap in CheckSkillChangeChar. m_bIsFury latches once the
    /// Fury passive triggers and stays set until the bIsFury setter changes it.
    /// </summary>
    protected bool m_bIsSkillGuard;
    protected bool m_bIsFury;

    /// <summary>
    /// m_fPassiveAttackPower is the flat bonus passed to the final attack formula.
    /// m_fOldPassiveAttackPower holds the same bonus without Fury, so SetSkillFuryValue can add or
    /// remove Fury without the value drifting.
    /// </summary>
    protected float m_fPassiveAttackPower;
    protected float m_fOldPassiveAttackPower;
    protected float m_fPassiveDefencePower;
    protected int m_nAddAtrrProb;
    /// <summary>
    /// Critical rate saved when the straight-hit passive triggers, and restored once its window
    /// ends.
    /// </summary>
    protected int m_nOldCriticalRate;

    /// <summary>
    /// Position in m_arrSkillID of the last skill whose second attribute is ReuseColleague, or -1
    /// when there is none. SetSkill resets it.
    /// </summary>
    protected int m_nReuseColleagueIndex = -1;

    protected bool m_bIsUseReuseColleague;

    protected bool m_bIsForceAi;

    public virtual bool isInvincible
    {
        // Always false at this level. It is separate from IsInvincible, which reads the Invincible
        // skill component.
        get { return false; }
    }

    public virtual void SetAnimator()
    {
        // Puts the Animator into playback mode. PlayAppearance later calls StopPlayback to release
        // it.
        m_Animator.StartPlayback();
    }

    // Use this for initialization
    protected virtual void Awake()
    {
        // Caches the Animator that OnEnable and every other method use. Unity calls Awake before
        // the first OnEnable, so the cache is ready in time.
        m_Animator = GetComponent<Animator>();
    }

    public virtual void SetCharTexture(ref MuhanDefine.iCharacterInfo CharInfo)
    {
    }
    //재활을 보장하기 위해 기본 정보들을 빼자.
    void OnEnable()
    {
        // Runs on every enable. Out of game only layer 2 gets weight, while in game layer 0 is
        // used for the player and layer 1 for the NPC. The weights are changed only when the
        // controller has at least three layers.
        m_bIsForceAi = false;
        if (m_bCurrentInGameSceneCheck == false)
        {
            if (m_Animator.layerCount >= 3)
            {
                m_Animator.SetLayerWeight(0, 0.0f);
                m_Animator.SetLayerWeight(1, 0.0f);
                m_Animator.SetLayerWeight(2, 1.0f);
            }
            return;
        }

        // Normal speed is restored only in game, because the out-of-game branch returns earlier.
        m_Animator.speed = 1.0f;

        if (m_eUser == InGameUser.Player)
        {
            if (m_Animator.layerCount >= 3)
            {
                m_Animator.SetLayerWeight(0, 1.0f);
                m_Animator.SetLayerWeight(1, 0.0f);
                m_Animator.SetLayerWeight(2, 0.0f);
            }
        }
        else
        {
            if (m_Animator.layerCount >= 3)
            {
                m_Animator.SetLayerWeight(0, 0.0f);
                m_Animator.SetLayerWeight(1, 1.0f);
                m_Animator.SetLayerWeight(2, 0.0f);
            }
        }
    }

    /// <summary>
    /// Replaces the controller with one built from this character's AssetID and the current
    /// controller's name, then reapplies speed and the same layer weights as OnEnable. AssetID and
    /// m_eUser must already be set, so it belongs after SetCharacterData.
    /// </summary>
    public void RefereshAnimatorController()
    {
        Animator _animator;
        _animator = this.gameObject.GetComponent<Animator>();
        _animator.runtimeAnimatorController = MuhanDefine.Define.Instance.CreateCharacterAnimatorController(
            m_CharacterInfo.AssetID, _animator.runtimeAnimatorController.name);

        m_Animator.speed = 1.0f;

        if (m_bCurrentInGameSceneCheck == false)
        {
            if (m_Animator.layerCount >= 3)
            {
                m_Animator.SetLayerWeight(0, 0.0f);
                m_Animator.SetLayerWeight(1, 0.0f);
                m_Animator.SetLayerWeight(2, 1.0f);
            }
            return;
        }
        if (m_eUser == InGameUser.Player)
        {
            if (m_Animator.layerCount >= 3)
            {
                m_Animator.SetLayerWeight(0, 1.0f);
                m_Animator.SetLayerWeight(1, 0.0f);
                m_Animator.SetLayerWeight(2, 0.0f);
            }
        }
        else
        {
            if (m_Animator.layerCount >= 3)
            {
                m_Animator.SetLayerWeight(0, 0.0f);
                m_Animator.SetLayerWeight(1, 1.0f);
                m_Animator.SetLayerWeight(2, 0.0f);
            }
        }
    }

    /// <summary>
    /// Stores the data only, without the stat, skill and sound setup that SetCharacterData
    /// performs.
    /// </summary>
    public void SetCharacterInfo(MuhanDefine.iCharacterInfo CharInfo)
    {
        m_CharacterInfo = CharInfo;
    }

    /// <summary>
    /// Builds the skill ID lists and the BaseSkill components. arrSkillInfo is read by keys 0 to
    /// Count-1, so it must be keyed by position; any other key raises a lookup error.
    /// </summary>
    void SetSkillInfo(Dictionary<int, SytaLin.CSkillInfo> arrSkillInfo)
    {
        for (int i = 0; i < arrSkillInfo.Count; ++i)
        {
            m_arrSkillID.Add(arrSkillInfo[i].i32SkillID); // SkillID
            m_arrSkillRunID.Add(arrSkillInfo[i].i32SkillStoneID); // SkillRunID
        }

        // An NPC boss also gets its phase skills. The phase comes from the story stage, the
        // building floor chosen by SelectedMuhanBuildingFloor, the infinity round, or the special
        // stage for every other game type. Only IDs above 0 are added, each with stone ID 0.
        if (m_CharacterInfo.DirectingType == DirectingType.Boss && m_eUser == InGameUser.NPC)
        {
            MuhanDefine.AI_BossPhase _BossPhase;
            if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode)
            {
                MuhanDefine.iStageData data = StaticData.Instance.get_stageinfo(GameMain.m_selectAct, GameMain.m_selectstage);
                _BossPhase = StaticData.Instance.get_AIBossPhase(data.BossPhaseID);
            }
            else if (MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PenetrateBuilding)
            {
                MuhanDefine.iDeathMatch DeathMatchInfo = StaticData.Instance.GetDeathMatch[MuhanDefine.StartGameInfo.SelectedMuhanBuildingFloor];
                _BossPhase = StaticData.Instance.get_AIBossPhase(DeathMatchInfo.BossPhaseID);
            }
            else if (MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle)
            {
                 MuhanDefine.iInfinityPvEBattleRound iInfinityPvEBattleRound = StaticData.Instance.GetInfinityPvEBattleRound[InGameSystem.Instance.GetInfinityRound];
                _BossPhase = StaticData.Instance.get_AIBossPhase(iInfinityPvEBattleRound.BossPhaseID);
            }
            else //스토리 이외, 지옥의 문
            {
                MuhanDefine.iStageData stageInfo = new MuhanDefine.iStageData();
                StaticData.Instance.get_specialStageInfo(GameMain.m_selectAct, GameMain.m_selectstage, ref stageInfo);
                _BossPhase = StaticData.Instance.get_AIBossPhase(stageInfo.BossPhaseID);
            }
            if (_BossPhase.PhaseSkillID != null)
            {
                for (int i = 0; i < _BossPhase.PhaseSkillID.Length; ++i)
                {
                    if (_BossPhase.PhaseSkillID[i] > 0)
                    {
                        m_arrSkillID.Add(_BossPhase.PhaseSkillID[i]); // SkillID
                        m_arrSkillRunID.Add(0); // SkillRunID
                    }
                }
            }
        }

        // Each skill whose AttributeType2 passes IsDeBuffAddComponent gets a component, one per
        // type. A later skill with a type already present keeps the first skill's SetSkill data.
        Dictionary<int, MuhanDefine.iSkillInfo> arrSkillAttrInfo = StaticData.Instance.GetSkillInfo;

        for (int i = 0; i < m_arrSkillID.Count; ++i)
        {
            MuhanDefine.iSkillInfo szTemp = arrSkillAttrInfo[m_arrSkillID[i]];
            if (InGameDefine.IsDeBuffAddComponent((ESKILL_ATTR_TYPE)szTemp.AttributeType2) && !m_arrBaseSkill.ContainsKey(szTemp.AttributeType2))
            {
                BaseSkill SkillComopnents = SetSkillAttributeTypeAddComponent((ESKILL_ATTR_TYPE)szTemp.AttributeType2);
                SkillComopnents.SetSkill(szTemp, m_CharacterEffect, m_eUser);
                m_arrBaseSkill.Add(szTemp.AttributeType2, SkillComopnents);
            }
        }


        // The ten attribute types below get components regardless of the character's skills, so
        // SkilllAttributeCheck, IsStun, IsSeal and IsDisplSkill can find them on any character
        // that an opponent targets.
        BaseSkill SkillDecTargetAttackPowerComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower);
        BaseSkill SkillDecTargetAttackSpeedComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed);
        BaseSkill SkillDecTargetDefencePowerComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower);
        BaseSkill SkillDotComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege);
        BaseSkill SkillExplosionComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_Explosion);
        BaseSkill SkillDisPelComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_Dispel);
        BaseSkill SkillStunComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_Sturn);
        BaseSkill SkillSealComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_Seal);
        BaseSkill SkillFreezingComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_Freezing);
        BaseSkill SkillExhaustionTargetCoolTimeComponents = SetSkillAttributeTypeAddComponent(ESKILL_ATTR_TYPE.eSkillAttrType_ExhaustionTargetCoolTime);

        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower, SkillDecTargetAttackPowerComponents);
        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed, SkillDecTargetAttackSpeedComponents);
        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower, SkillDecTargetDefencePowerComponents);
        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege, SkillDotComponents);
        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_Explosion, SkillExplosionComponents);
        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_Dispel, SkillDisPelComponents);
        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_Sturn, SkillStunComponents);
        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_Seal, SkillSealComponents);
        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_Freezing, SkillFreezingComponents);
        m_arrBaseSkill.Add((int)ESKILL_ATTR_TYPE.eSkillAttrType_ExhaustionTargetCoolTime, SkillExhaustionTargetCoolTimeComponents);
    }

    /// <summary>
    /// Adds a new component on each call, so each call grows the GameObject. Types not listed get a
    /// plain BaseSkill.
    /// </summary>
    BaseSkill SetSkillAttributeTypeAddComponent(SytaLin.ESKILL_ATTR_TYPE eAttributeType)
    {
        switch (eAttributeType)
        {
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower: return gameObject.AddComponent<SkillIncAttackPower>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower: return gameObject.AddComponent<SkillIncDefencePower>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed: return gameObject.AddComponent<SkillIncAttackSpeed>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower: return gameObject.AddComponent<SkillDecTargetAttackPower>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower: return gameObject.AddComponent<SkillDecTargetDefencePower>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed: return gameObject.AddComponent<SkillDecTargetAttackSpeed>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint: return gameObject.AddComponent<SkillAmplificationHealthPoint>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery: return gameObject.AddComponent<SkillContinuousRecovery>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Counter: return gameObject.AddComponent<SkillCounter>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Dispel: return gameObject.AddComponent<SkillDispel>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege: return gameObject.AddComponent<SkillDotDamage>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_ExhaustionTargetCoolTime: return gameObject.AddComponent<SkillExhaustionTargetCoolTime>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Explosion: return gameObject.AddComponent<SkillExplosion>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Freezing: return gameObject.AddComponent<SkillFreezing>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Invincible: return gameObject.AddComponent<SkillInvincible>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Recovery: return gameObject.AddComponent<SkillRecovery>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_RecoveryCondition: return gameObject.AddComponent<SkillRecoveryCondition>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_RecoveryCoolTime: return gameObject.AddComponent<SkillRecoveryCoolTime>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Seal: return gameObject.AddComponent<SkillSeal>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Share: return gameObject.AddComponent<SkillShare>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Sturn: return gameObject.AddComponent<SkillStun>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_ThornsAura: return gameObject.AddComponent<SkillThornsAura>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Shield: return gameObject.AddComponent<SkillShield>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Splash: return gameObject.AddComponent<SkillSplash>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Kill: return gameObject.AddComponent<SkillKill>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Fever: return gameObject.AddComponent<SkillFever>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Reuse: return gameObject.AddComponent<SkillReuse>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Buserker: return gameObject.AddComponent<SkillBuserker>();
            case ESKILL_ATTR_TYPE.eSkillAttrType_Dead: return gameObject.AddComponent<SkillDead>();
            default: return gameObject.AddComponent<BaseSkill>();
        }
    }

    /// <summary>
    /// Setup for a fight, in this order: reset the holders, choose the side and building buffs,
    /// store the data, rebuild skills and their sounds, apply equipment, then compute HP, attack
    /// and defence. SetCharTexture runs first and may change CharInfo through the ref.
    /// </summary>
    public void SetCharacterData(MuhanDefine.iCharacterInfo CharInfo, bool isUser, int SlotIndex)
    {
        SetCharTexture(ref CharInfo);

        m_Animator.StartPlayback();

        m_iSlotIndex = SlotIndex;

        // init value
        m_fAccessoryEquipItemAttackSpeed = 1.0f;

        m_iXORNormalAttackPower.Init();
        m_iXORNormalDefensePower.Init();
        m_iXORCurrentHP.Init();
        m_iXORTotalHP.Init();
        m_XORCriticalRate.Init();
        m_iXOREquipItemAttackPower.Init();
        m_iXOREquipItemDefensePower.Init();
        m_XORCriticalAttackPower.Init();
        m_XORRealAttackPower.Init();
        m_XORAddEffectAttibuteType2Apply.Init();
        m_XORAddEffectAttibuteType2Resistance.Init();
        // Base critical multiplier. A stored 15000 means 1.5 times damage when Damage reads it,
        // and the night-snack slot can raise it.
        m_iCriticalAttackPower = 15000;

        // A character that is not awakened starts with a counter-attack rate of 0. Equipment and
        // the leader skill can still add to it later.
        if (CharInfo.bIsAwakening == false)
            CharInfo.CounterAttackRate = 0;

        if (isUser)
        {
            m_eUser = InGameUser.Player;
            m_fUserSoundPanValue = -0.5f;
            m_fBuildingAttackSpeedBuff = 0.0f;

            // Each login buff becomes an SBuffInfo. IncAttackSpeed values are summed as fractions,
            // so 1000 and 500 give 0.15.
            if (MuhanDefine.iLogin.Inst.ArriBuffInfo.Count > 0)
            {
                for (int i = 0, nLen = MuhanDefine.iLogin.Inst.ArriBuffInfo.Count; i < nLen; i++)
                {
                    MuhanDefine.iBuffInfo BuffInfo = MuhanDefine.iLogin.Inst.ArriBuffInfo[i];
                    SytaLin.CContentsFormular.SBuffInfo sBuffInfo = 
                        new SytaLin.CContentsFormular.SBuffInfo((SytaLin.EBUFF_TYPE)BuffInfo.BuffType, BuffInfo.Value);

                    m_ArrBuildingBuffInfo.Add(sBuffInfo);
                }
                foreach (SytaLin.CContentsFormular.SBuffInfo sBuffInfo in m_ArrBuildingBuffInfo)
                {
                    if (sBuffInfo.eBuffType == SytaLin.EBUFF_TYPE.eBuffType_IncAttackSpeed)
                    {
                        m_fBuildingAttackSpeedBuff += sBuffInfo.i32Value / 10000.0f;
                    }
                }
            }
            else
            {
                // With no login buffs the list becomes null instead of empty, and the formulas
                // receive that null.
                m_ArrBuildingBuffInfo = null;
            }
        }
        else 
        {
            m_eUser = InGameUser.NPC;
            m_fUserSoundPanValue = 0.5f;
        }

        m_CharacterInfo = CharInfo;

        // 내림차순 정렬이라 원래 상태로 바꿔줌
        Dictionary<int, SytaLin.CSkillInfo> Skillsort = new Dictionary<int, SytaLin.CSkillInfo>();
        // Snapshot of the original skills, so their stone IDs survive the re-sort below.
        foreach (KeyValuePair<int, SytaLin.CSkillInfo> SkillInfo in m_CharacterInfo.Skill)
        {
            Skillsort.Add(SkillInfo.Key, SkillInfo.Value);
        }
        StaticData.iMuhan_BT_Char Data;
        // When static data has a record for the character, CharacterSlot.SetSkillSort may supply a
        // new ordering. A null or empty result keeps the original skills.
        if (StaticData.Instance.GetMuhan_BT_Char(CharInfo.CharID, out Data) == true)
        {
            Dictionary<int, SytaLin.CSkillInfo> _skill = CharacterSlot.SetSkillSort(Data, CharInfo);
            if(_skill != null && _skill.Count > 0)
                CharInfo.Skill = _skill;
        }

        // Copies each original stone ID onto the re-sorted entry with the same key. The entry is
        // read, changed and written back as a whole. Keys found only in the new ordering keep what
        // SetSkillSort gave them.
        foreach (KeyValuePair<int, SytaLin.CSkillInfo> SkillInfo in Skillsort)
        {
            if (CharInfo.Skill.ContainsKey(SkillInfo.Key))
            {
                SytaLin.CSkillInfo tValue = CharInfo.Skill[SkillInfo.Key];
                tValue.i32SkillStoneID = Skillsort[SkillInfo.Key].i32SkillStoneID;
                CharInfo.Skill[SkillInfo.Key] = tValue;
            }
        }

        Skillsort = null;
        // SetSkillInfo's boss check needs m_eUser and m_CharacterInfo, and both were set above.
        SetSkillInfo(CharInfo.Skill);

        if (isUser)
        {
            if (m_Animator.layerCount >= 3)
            {
                m_Animator.SetLayerWeight(0, 1.0f);
                m_Animator.SetLayerWeight(1, 0.0f);
                m_Animator.SetLayerWeight(2, 0.0f);
            }
        }
        else
        {
            if (m_Animator.layerCount >= 3)
            {
                m_Animator.SetLayerWeight(0, 0.0f);
                m_Animator.SetLayerWeight(1, 1.0f);
                m_Animator.SetLayerWeight(2, 0.0f);
            }

            
        }

        // SetSkill reads the m_arrSkillID list that SetSkillInfo just filled.
        SetSkill();

        m_CharacterSoundInfo = StaticData.Instance.get_CharacterSound(m_CharacterInfo.CharID);

        // The i-th skill string in the static character record is parsed to an ID and paired with
        // the i-th skill sound. Only IDs present in m_arrSkillID are stored.
        StaticData.iMuhan_BT_Char iBtChar;
        StaticData.Instance.GetMuhan_BT_Char(m_CharacterInfo.CharID, out iBtChar);
        for( int i = 0; i < iBtChar.Skill.Length; ++i )
        {
            int SkillID = int.Parse(iBtChar.Skill[i]);
            for (int j = 0; j < m_arrSkillID.Count; ++j)
            {
                if (m_arrSkillID[j] == SkillID)
                    m_SkillSoundInfo.Add(SkillID, m_CharacterSoundInfo.listSkillSound[i]);
            }
        }

        int  AddAttackPower = 0;
        int  addDefencePower = 0;
        int  addCurrentHP = 0;
        int  addCriticalRate = 0;
        // Equipment IDs in the order weapon, jacket, accessory, pants, vehicle, night snack. An ID
        // of 0 or less means an empty slot and skips its block. The blocks below index
        // arrAttachEquipInfo by the same literal positions.
        int[] equipID = { CharInfo.arrAttachEquipInfo[(int)EEQUIP_TYPE.eEquipType_Weapon].ID, CharInfo.arrAttachEquipInfo[(int)EEQUIP_TYPE.eEquipType_Jacket].ID,
                          CharInfo.arrAttachEquipInfo[(int)EEQUIP_TYPE.eEquipType_Accessary].ID, CharInfo.arrAttachEquipInfo[(int)EEQUIP_TYPE.eEquipType_Pants].ID,
                          CharInfo.arrAttachEquipInfo[(int)EEQUIP_TYPE.eEquipType_Vehicle].ID, CharInfo.arrAttachEquipInfo[(int)EEQUIP_TYPE.eEquipType_NightSnack].ID };
        if (equipID[0] > 0)     // 무장
        {
            // 공격력
            MuhanDefine.iEquip curEquip = StaticData.Instance.get_equipment(equipID[0]);
            int equipAttackPower = 0;
            // Weapon attack comes from the item's base value, its reinforce level and the first
            // rune's data. It replaces any earlier equip attack instead of adding to it.
            equipAttackPower = CContentsFormular.GetEquipAttackPower(curEquip.EquipAttrValue, (byte)CharInfo.arrAttachEquipInfo[0].ReinforceLvl, CharInfo.arrAttachEquipInfo[0].arrRuneInfo[0].RuneData);

            AddAttackPower = equipAttackPower;
            m_iEquipItemAttackPower = AddAttackPower;
        }
                
        if (equipID[1] > 0)     // 갑옷
        {
            MuhanDefine.iEquip curEquip = StaticData.Instance.get_equipment(equipID[1]);

            int addPower = 0;
            // Jacket: the first rune's data is added as defence whatever its type code.
            addPower = CharInfo.arrAttachEquipInfo[1].arrRuneInfo[0].RuneData; // 방어력                            
            addDefencePower += CContentsFormular.GetEquipDefencePower(curEquip.EquipAttrValue, (byte)CharInfo.arrAttachEquipInfo[1].ReinforceLvl, addPower);
        }
              
        if (equipID[3] > 0)     // 방패
        {
            MuhanDefine.iEquip curEquip = StaticData.Instance.get_equipment(equipID[3]);

            int addPower = 0;
            // Pants: the rune counts only when its type code is 3, and the result raises HP.
            if (CharInfo.arrAttachEquipInfo[3].arrRuneInfo[0].AddEquipAttrType == 3)
                addPower = CharInfo.arrAttachEquipInfo[3].arrRuneInfo[0].RuneData; //체력

            addCurrentHP += CContentsFormular.GetEquipHealthPoint(curEquip.EquipAttrValue, (byte)CharInfo.arrAttachEquipInfo[3].ReinforceLvl, addPower);
        }

        // Attack speed starts from the character's own AttSpeed, so 10000 gives 1.0.
        m_fAccessoryEquipItemAttackSpeed = CharInfo.AttSpeed / 10000.0f;
        if (equipID[2] > 0)     // 장신구
        {
            MuhanDefine.iEquip curEquip = StaticData.Instance.get_equipment(equipID[2]);

            int Value = 0;
            int RuneValue = 0;
            int valueEffectApply = 0;

            // Accessory: the item and its first rune are tested separately against codes 5 (attack
            // speed), 4 (critical rate) and 6 (counter rate). For example AttSpeed 10000, item
            // speed 1000 and rune 500 give 1.0 + 0.1 + 0.05 = 1.15.
            if (CharInfo.arrAttachEquipInfo[2].EquipAttrType == 5)
            {
                float attackspeed = 0.0f;
                attackspeed = CContentsFormular.GetEquipAttackSpeed(curEquip.EquipAttrValue, (byte)CharInfo.arrAttachEquipInfo[2].ReinforceLvl, 0);

                m_fAccessoryEquipItemAttackSpeed += attackspeed / 10000.0f;
            }
            if (CharInfo.arrAttachEquipInfo[2].arrRuneInfo[0].AddEquipAttrType == 5)
            {
                Value = CharInfo.arrAttachEquipInfo[2].arrRuneInfo[0].RuneData;
                m_fAccessoryEquipItemAttackSpeed += Value / 10000.0f;
            }

            if (CharInfo.arrAttachEquipInfo[2].EquipAttrType == 4)
            {
                addCriticalRate = CContentsFormular.GetEquipCriticalRate(curEquip.EquipAttrValue, (byte)CharInfo.arrAttachEquipInfo[2].ReinforceLvl, 0);
            }
            if (CharInfo.arrAttachEquipInfo[2].arrRuneInfo[0].AddEquipAttrType == 4)
            {
                RuneValue = CharInfo.arrAttachEquipInfo[2].arrRuneInfo[0].RuneData;
                addCriticalRate += RuneValue;
            }

            if (CharInfo.arrAttachEquipInfo[2].EquipAttrType == 6)
            {
                int CounterAttackRate = 0;
                CounterAttackRate = CContentsFormular.GetEquipCounterAttackRate(curEquip.EquipAttrValue, (byte)CharInfo.arrAttachEquipInfo[2].ReinforceLvl, 0);
                // The counter rate goes into m_CharacterInfo directly, which was assigned above,
                // so the addition is kept.
                m_CharacterInfo.CounterAttackRate += CounterAttackRate;
            }
            if (CharInfo.arrAttachEquipInfo[2].arrRuneInfo[0].AddEquipAttrType == 6)
            {
                valueEffectApply = CharInfo.arrAttachEquipInfo[2].arrRuneInfo[0].RuneData;
                m_CharacterInfo.CounterAttackRate += valueEffectApply;
            }
        }

        if (equipID[4] > 0)     // 부스터
        {
            float fttExtSpeed = 0.0f;
            float fttBonusExtSpeed = 0.0f;
            float fttEquipExtSpeed = 0.0f;

            // Booster: rune and item values with code 12 are summed and divided by 1000, so 1500
            // and 500 give 2.0.
            if (CharInfo.arrAttachEquipInfo[4].arrRuneInfo[0].AddEquipAttrType == 12)
            {
                fttBonusExtSpeed = CharInfo.arrAttachEquipInfo[4].arrRuneInfo[0].RuneData;
            }
            if (CharInfo.arrAttachEquipInfo[4].EquipAttrType == 12)
            {
                fttEquipExtSpeed += CharInfo.arrAttachEquipInfo[4].EquipAttrValue;
            }

            fttExtSpeed = fttEquipExtSpeed + fttBonusExtSpeed;
            fttExtSpeed /= 1000.0f;

            m_fVehicleEquipItemChangeCoolTime = fttExtSpeed;
        }

        m_iEquipItemDefensePower = addDefencePower;
        // The critical rate is the character's own plus the accessory bonus. SetLeaderSkill may
        // add to it later.
        m_iCriticalRate = m_CharacterInfo.CriticalRate + addCriticalRate;

        if (equipID[5] > 0)     // 양산형비행기
        {
            MuhanDefine.iEquip curEquip = StaticData.Instance.get_equipment(equipID[5]);

            int Value = 0;
            int RuneValue = 0;
            int valueEffectApply = 0;

            // Night snack: codes 13, 14 and 15 raise the second-attribute apply chance, its
            // resistance and the critical multiplier. The item and rune values add up.
            if (CharInfo.arrAttachEquipInfo[5].EquipAttrType == 13)
            {
                int effectApply = 0;
                effectApply = CContentsFormular.GetEquipIncApplyEffect(curEquip.EquipAttrValue, (byte)CharInfo.arrAttachEquipInfo[5].ReinforceLvl, 0);

                m_iAddEffectAttibuteType2Apply += effectApply;
            }
            if (CharInfo.arrAttachEquipInfo[5].arrRuneInfo[0].AddEquipAttrType == 13)
            {
                Value = CharInfo.arrAttachEquipInfo[5].arrRuneInfo[0].RuneData;
                m_iAddEffectAttibuteType2Apply += Value;
            }

            if (CharInfo.arrAttachEquipInfo[5].EquipAttrType == 14)
            {
                int effecIncResist = 0;
                effecIncResist = CContentsFormular.GetEquipIncResistEffect(curEquip.EquipAttrValue, (byte)CharInfo.arrAttachEquipInfo[5].ReinforceLvl, 0);
                m_iAddEffectAttributeType2Resistance += effecIncResist;
            }
            if (CharInfo.arrAttachEquipInfo[5].arrRuneInfo[0].AddEquipAttrType == 14)
            {
                valueEffectApply = CharInfo.arrAttachEquipInfo[5].arrRuneInfo[0].RuneData;
                m_iAddEffectAttributeType2Resistance += valueEffectApply;
            }

            if (CharInfo.arrAttachEquipInfo[5].EquipAttrType == 15)
            {
                int criticalDmgValue = 0;
                criticalDmgValue = CContentsFormular.GetEquipIncCriticalDamage(curEquip.EquipAttrValue, (byte)CharInfo.arrAttachEquipInfo[5].ReinforceLvl, 0);
                m_iCriticalAttackPower += criticalDmgValue;
            }
            if (CharInfo.arrAttachEquipInfo[5].arrRuneInfo[0].AddEquipAttrType == 15)
            {
                valueEffectApply = CharInfo.arrAttachEquipInfo[5].arrRuneInfo[0].RuneData;
                m_iCriticalAttackPower += valueEffectApply;
            }
        }

        // HP comes from attack type, motion type, grades, level, reinforcement, awakening and the
        // pants bonus. Total HP is set equal to it.
        m_iCurrentHP = CContentsFormular.GetFinalCharHealthPoint((EATTACK_TYPE)CharInfo.AtkType, (EMOTION_TYPE)CharInfo.MotionType, (byte)CharInfo.BaseGrade, (byte)CharInfo.Grade, (byte)CharInfo.Lev, (byte)CharInfo.ReinforceLvl, CharInfo.bIsAwakening, addCurrentHP);
        m_iTotalHeathPoint = m_iCurrentHP;

        // A friend slot starts at 30% of total HP, rounded, so 1000 gives 300 while the total
        // stays 1000.
        if (isFriend() == true)
        {
            m_iCurrentHP = (int)Mathf.Round(m_iCurrentHP * 0.3f);
        }
        // Attack and defence use the same inputs without equipment. Equipment is added later by
        // the final formulas in Hit and Damage.
        NormalAttackPower = SytaLin.CContentsFormular.GetOverallCharAttackPower((EATTACK_TYPE)CharInfo.AtkType, (EMOTION_TYPE)CharInfo.MotionType, (byte)CharInfo.BaseGrade, (byte)CharInfo.Grade, (byte)CharInfo.Lev, (byte)CharInfo.ReinforceLvl, CharInfo.bIsAwakening);
        m_NormalDefensePower = SytaLin.CContentsFormular.GetOverallCharDefencePower((EATTACK_TYPE)CharInfo.AtkType, (EMOTION_TYPE)CharInfo.MotionType, (byte)CharInfo.BaseGrade, (byte)CharInfo.Grade, (byte)CharInfo.Lev, (byte)CharInfo.ReinforceLvl, CharInfo.bIsAwakening);

        if (MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC ||
            MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForObject)
        {
            return;
        }

        if (m_eUser == InGameUser.Player)
        {
            if (isFriend() == true)
            {
                return; //지원병은 패시브가 돌면 아니됨. 적용도 할 수 없음.
            }
        }
        else if (MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle)
        {
            if (m_iSlotIndex == 0 && MuhanDefine.iPvPBattleTeamInfo.guardInfo.CharID > 0)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Looks for a direct child named Bip001, then searches below it for Bip001 Spine. If Bip001 is
    /// missing, the reinforce target stays unset, and SetFeverHandPosition passes that unset value
    /// along for awakened characters.
    /// </summary>
    public void SetCharacterFindObject()
    {
        Transform RecoveryTranscendReinForceObject = transform.FindChild("Bip001");
        if (RecoveryTranscendReinForceObject != null)
        {
            m_objTranscendReinforce = FindObjectByName("Bip001 Spine", RecoveryTranscendReinForceObject.gameObject);
        }
    }

    public void SetEffect(CharacterEffect effect)
    {
        m_CharacterEffect = effect;
    }

    public void SetShadow(GameObject objShadow)
    {
        m_objShadow = objShadow;
        // Keeps the shadow's world position from the moment it is set.
        m_vShadowPosition = m_objShadow.transform.position;
    }

	public void SetObjectHandPosition()
	{
		// The player side attaches a right-hand weapon under RObject, and the NPC side a left-hand
		// weapon under LObject. The asset name is SubAssetID padded to four digits plus the side
		// suffix, so 7 becomes 0007_R. A null parent or a missing asset ends the call.
		if (m_eUser == InGameUser.Player)
        {
            if( RObject == null )
                return;

            GameObject attachObject = MuhanDefine.Define.Instance.CreateWeaponFromAssets(m_CharacterInfo.AssetID, m_CharacterInfo.SubAssetID.ToString("D4") + "_R");
            if (attachObject == null)
                return;
        
            attachObject.transform.parent = RObject.transform;
		}
        else
        {
            if (LObject == null)
                return;

            GameObject attachObject = MuhanDefine.Define.Instance.CreateWeaponFromAssets(m_CharacterInfo.AssetID, m_CharacterInfo.SubAssetID.ToString("D4") + "_L");
            if (attachObject == null)
                return;

            attachObject.transform.parent = LObject.transform;
		}
	}

    public void SetOutGameObjectHandPosition(string AssetID, int SubAssetID)
    {
        // Applies only outside the game scene and always uses the right hand.
        if (!m_bCurrentInGameSceneCheck)
        {
            if (RObject == null)
                return;

            GameObject attachObject = MuhanDefine.Define.Instance.CreateWeaponFromAssets(AssetID, SubAssetID.ToString("D4") + "_R");
            if (attachObject == null)
                return;

            attachObject.transform.parent = RObject.transform;
        }
    }

    public void SetBossAura(GameObject objAura)
    {
        m_objBossAura = objAura;
    }

    public void SetFeverHandPosition()
    {
        // Gives the fever hand effect both hand bones. Awakened characters also get the reinforce
        // effect on the spine object found by SetCharacterFindObject, together with their element.
        m_CharacterEffect.SetFeverHandBurn(LHand, RHand);

        if (m_CharacterInfo.bIsAwakening)
        {
            m_CharacterEffect.SetTranscendReinforceAndPlay(m_objTranscendReinforce, m_CharacterInfo.ElementalType);
        }
    }

    public void PlayFeverHandBurn( bool isFever )
    {
        m_CharacterEffect.PlayFeverHandBurn(isFever);
    }

    public void AppearanceSpeech()
    {
        // Works only in the Ingame scene. The Animator is fetched again if it is not cached yet,
        // and the appearance end flag and deadline are cleared before InGameSystem plays the
        // speech.
        if (MuhanDefine.Define._currentScene != "Ingame")
            return;

        if (m_Animator == null)
        {
            m_Animator = GetComponent<Animator>();
        }

        m_bAppearanceSpeechEndCheck = false;
        m_fAppearanceSpeechEndCheckTime = 0.0f;

        InGameSystem.Instance.PlayAppearanceSpeech(m_eUser);
    }

    private void AppearancePlayer(float PosX) 
    {
        // Places the player at its entry z and records the start position. The end deadline is the
        // current clip length plus one second. After placing the body, the stored start z is
        // forced to -1, so later SetPosition calls move the body to z -1 rather than to the entry
        // z. The state ends as Idle even for an NPC, which this method does not move.
        if (MuhanDefine.Define._currentScene != "Ingame")
            return;

        if( m_Animator == null )
        {
            m_Animator = GetComponent<Animator>();
        }

        Vector3 tVec = m_Animator.transform.localPosition;
        tVec.z = 0;
        AnimatorStateInfo tStateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
        m_bAppearanceSpeechEndCheck = true;
        m_fAppearanceSpeechEndCheckTime = tStateInfo.length + 1.0f;

        if (m_eUser == InGameUser.Player)
        {
            if (APPEARANCE_DELEGATE != null)
                tVec.z = APPEARANCE_DELEGATE(PosX);
            else
                tVec.z = PosX;
            m_Animator.transform.localPosition = tVec;
            m_vStartPosition = m_Animator.transform.localPosition;
            m_vStartPosition.z = -1;
        }

        m_CharacterInfo.State = MuhanDefine.CharacterState.Idle;
    }

    private void AppearanceNPC(float PosX)
    {
        // NPC mirror of AppearancePlayer. The position goes through APPEARANCE_NPC_DELEGATE, and
        // the stored start z is forced to 0.5.
        if (MuhanDefine.Define._currentScene != "Ingame")
            return;

        if (m_Animator == null)
        {
            m_Animator = GetComponent<Animator>();
        }

        Vector3 tVec = m_Animator.transform.localPosition;
        tVec.z = 0;
        AnimatorStateInfo tStateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
        m_bAppearanceSpeechEndCheck = true;
        m_fAppearanceSpeechEndCheckTime = tStateInfo.length + 1.0f;

        if (m_eUser == InGameUser.NPC)
        {
            if (APPEARANCE_NPC_DELEGATE != null)
                tVec.z = APPEARANCE_NPC_DELEGATE(PosX);
            else
                tVec.z = PosX;
            m_Animator.transform.localPosition = tVec;
            m_vStartPosition = m_Animator.transform.localPosition;
            m_vStartPosition.z = 0.5f;
        }

        m_CharacterInfo.State = MuhanDefine.CharacterState.Idle;
    }

    protected void Idle()
    {
        m_CharacterInfo.State = MuhanDefine.CharacterState.Idle;
    }

	protected void Attack(int iCount)
	{
        // Records the attack count and drops buffered input and the Attack bool, so the next
        // attack needs a new request. It also returns to the start position and zeroes the fever
        // counter.
        m_iAttackCount = iCount;
        m_bPrecedeInput = false;
        m_Animator.SetBool("Attack", false);
        m_Animator.transform.localPosition = m_vStartPosition;
        m_iFeverHitCount = 0;
        m_CharacterInfo.State = MuhanDefine.CharacterState.Attack;
	}

	protected void FeverAttack()
	{
        // Drops buffered input and the Fever bool. The fever hit counter keeps running so FeverHit
        // can reach 18.
        m_bPrecedeInput = false;
        m_Animator.SetBool("Fever", false);
        m_Animator.transform.localPosition = m_vStartPosition;
        m_CharacterInfo.State = MuhanDefine.CharacterState.FeverAttack;
	}

	protected void FeverLastAttack()
	{
        // Clears Fever_Last and the fever hit counter, so a new fever sequence counts from 0.
        m_Animator.SetBool("Fever_Last", false);
        m_iFeverHitCount = 0;
        m_Animator.transform.localPosition = m_vStartPosition;
        m_CharacterInfo.State = MuhanDefine.CharacterState.FeverLastAttack;
	}

    protected void Hit(int HitPosition)
    {
        // Outgoing normal hit. HitPosition above 0 means a lower hit and 0 or below an upper hit.
        // While the animator's Invincible bool is set, the hit becomes a counter-attack stun.
        InGameTutorialSystem.Instance.CheckHit(m_eUser);

        MuhanDefine.HitPosition _HitPosition = HitPosition > 0 ? MuhanDefine.HitPosition.Lower : MuhanDefine.HitPosition.Upper;

        if (m_Animator.GetBool("Invincible") == true)
        {
            _HitPosition = MuhanDefine.HitPosition.CounterAttackStun;
        }
        m_iCombo++;
        m_iHitSoundCombo++;

        // The passive checks run before the power is computed, so a straight-hit trigger changes
        // m_iCriticalRate in time for this judgment.
        CheckSkillRepeatedly();
        CheckSkillFeverCharge();
        CheckSkillFeverRob();
        m_SkillAttrInfo.Clear();
        // An event value of 2 means Down, and it overrides both the Lower/Upper choice and the
        // counter-stun choice above.
        if (HitPosition == 2)
        {
            _HitPosition = MuhanDefine.HitPosition.Down;
        }
        // Buff collection must come after the Clear above, or infos from the previous hit would
        // stack.
        AttackBuffandDeBuffCheck();
        // Only Hit refreshes the Fury bonus. The other hit methods use whatever bonus the last Hit
        // left.
        float fAttackPower = NormalAttackPowerRageCheckAndCalculation();
        SetSkillFuryValue();
        int iAttackPower = InGameFormular.GetFinalCharAttackPower(fAttackPower, m_iEquipItemAttackPower, m_eUser, m_fPassiveAttackPower, m_SkillAttrInfo, m_ArrBuildingBuffInfo);
        InGameSystem.Instance.Judgment(m_eUser, _HitPosition, iAttackPower, m_iCriticalRate,
                     MuhanDefine.CharacterSoundState.Attack);
        // Any landing hit ends the counter stance and its animator bool.
        SetCounterAttackState(false);
    }

    protected void FeverHit(int HitPosition)
    {
        InGameTutorialSystem.Instance.CheckHit(m_eUser);

        MuhanDefine.HitPosition _HitPosition = HitPosition > 0 ? MuhanDefine.HitPosition.Lower : MuhanDefine.HitPosition.Upper;

        m_iCombo++;
        m_iFeverHitCount++;
        m_iHitSoundCombo++;

        CheckSkillRepeatedly();
        CheckSkillFeverCharge();
        CheckSkillFeverRob();
        m_SkillAttrInfo.Clear();
        AttackBuffandDeBuffCheck();
        // The 18th fever hit since the counter was last zeroed arms the final fever blow.
        if (m_iFeverHitCount >= 18)
        {
            m_Animator.SetBool("Fever_Last", true);
        }
        m_Animator.transform.localPosition = m_vStartPosition;
        float fAttackPower = NormalAttackPowerRageCheckAndCalculation();
        // Fever hits use four times the base power, so 500 becomes 2000 before the final formula.
        var fFeverAttackPower = fAttackPower * 4;
        int iAttackPower = InGameFormular.GetFinalCharAttackPower(fFeverAttackPower, m_iEquipItemAttackPower, m_eUser, m_fPassiveAttackPower, m_SkillAttrInfo, m_ArrBuildingBuffInfo);

        InGameSystem.Instance.Judgment(m_eUser, _HitPosition, iAttackPower, m_iCriticalRate,
                     MuhanDefine.CharacterSoundState.FeverAttack);
        SetCounterAttackState(false);
    }

    protected void FeverLastHit()
    {
        // The final fever blow knocks down, unless the game is already in fever KO, where it lands
        // as an upper hit.
        MuhanDefine.HitPosition _HitPosition = MuhanDefine.HitPosition.Down;
        if (InGameSystem.Instance.GameState == InGameState.KO_FEVER)
        {
            _HitPosition = MuhanDefine.HitPosition.Upper;
        }
        m_iCombo++;
        m_iHitSoundCombo++;

        CheckSkillRepeatedly();
        CheckSkillFeverCharge();
        CheckSkillFeverRob();
        m_Animator.transform.localPosition = m_vStartPosition;
        m_SkillAttrInfo.Clear();
        AttackBuffandDeBuffCheck();
        // Fever mode ends here, before the judgment, and both attack bools are cleared so no
        // further attack follows.
        InGameSystem.Instance.ResetFeverMode(m_eUser);
        m_Animator.SetBool("Fever", false);
        m_Animator.SetBool("Attack", false);
        float fAttackPower = NormalAttackPowerRageCheckAndCalculation();
        int iAttackPower = InGameFormular.GetFinalCharAttackPower(fAttackPower, m_iEquipItemAttackPower, m_eUser, m_fPassiveAttackPower, m_SkillAttrInfo, m_ArrBuildingBuffInfo);

        InGameSystem.Instance.Judgment(m_eUser, _HitPosition, iAttackPower, m_iCriticalRate,
                     MuhanDefine.CharacterSoundState.FeverLastAttack);
        SetCounterAttackState(false);
    }

    protected void SkillAttackHit( int HitPosition )
    {
        // The caller passes the hit position enum value directly, unlike the 0/1/2 scheme of Hit.
        MuhanDefine.HitPosition _HitPosition = (MuhanDefine.HitPosition)HitPosition;

        MuhanDefine.iSkillInfo tSkillAttrInfo = InGameSystem.Instance.SkillInfo;
        // Unlike normal hits, the current skill's info goes in first, ahead of the active buffs.
        m_SkillAttrInfo.Clear();
        m_SkillAttrInfo.Add(tSkillAttrInfo);
        AttackBuffandDeBuffCheck();

        if (IsSkiilAttribute2Apply)
        {
            if (InGameSystem.Instance.SkillInfo.AttributeType2 == (int)SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_BloodSucking)
            {
                m_CharacterEffect.PlaySkillAttribute(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_BloodSucking, null, 0);
            }
        }

        float fAttackPower = NormalAttackPowerRageCheckAndCalculation();
        int iAttackPower = InGameFormular.GetFinalCharAttackPower(fAttackPower, m_iEquipItemAttackPower, m_eUser, m_fPassiveAttackPower, m_SkillAttrInfo, m_ArrBuildingBuffInfo);
        // Damage is spread over the skill's hit count, so 900 over 3 hits gives 300 each. HitCnt
        // must be at least 1, because the integer division by 0 throws.
        iAttackPower /= tSkillAttrInfo.HitCnt;
        InGameSystem.Instance.SkillJudgment(m_eUser, _HitPosition, iAttackPower, m_iCriticalRate,
                     MuhanDefine.CharacterSoundState.Attack);
        SetCounterAttackState(false);
    }

    protected void CounterHit(int HitPosition)
    {
        // Counter hits skip the passive checks and land as counter-attack stuns.
        MuhanDefine.HitPosition _HitPosition = MuhanDefine.HitPosition.CounterAttackStun;
        m_iCombo++;
        m_iHitSoundCombo++;
        m_SkillAttrInfo.Clear();
        AttackBuffandDeBuffCheck();
        float fAttackPower = NormalAttackPowerRageCheckAndCalculation();
        int iAttackPower = InGameFormular.GetFinalCharAttackPower(fAttackPower, m_iEquipItemAttackPower, m_eUser, m_fPassiveAttackPower, m_SkillAttrInfo, m_ArrBuildingBuffInfo);

        InGameSystem.Instance.Judgment(m_eUser, _HitPosition, iAttackPower, m_iCriticalRate,
                     MuhanDefine.CharacterSoundState.Attack);
        SetCounterAttackState(false);
    }

    private float NormalAttackPowerRageCheckAndCalculation()
    {
        // Rage bonus: at 30% of total HP or less, attack rises by 10%. With total 1000 and current
        // 300, 500 becomes 550. Any ReinforceLvl of 0 or above qualifies.
        float fAttackPower = NormalAttackPower;
        if (m_CharacterInfo.ReinforceLvl >= 0)
        {
            if (TotalHP * 0.30f >= m_iCurrentHP)
            {
                fAttackPower += fAttackPower * 0.1f;
            }
        }
        return fAttackPower;
    }

    IEnumerator SetBoolInvicible(bool bInvincible)
    {
        // Waits until the end of the frame before setting the Invincible bool.
        yield return new WaitForEndOfFrame();

        m_Animator.SetBool("Invincible", bInvincible);
    }

    protected void CounterEnd()
    {
        SetCounterAttackState(false);
    }

    protected void Swing()
    {
        AudioPlay(MuhanDefine.CharacterSoundState.Attack_Swing);
    }

    protected void Defense()
    {
        // Entering defence resets both combo counters.
        m_CharacterInfo.State = MuhanDefine.CharacterState.Defense;
        m_Animator.transform.localPosition = m_vStartPosition;
        m_iCombo = 0;
        HitSoundCombo = 0;
    }

    protected void LowerBlow()
    {
        // Clears every lower-blow and counter-stun bool plus Attack and Fever, so the blow does
        // not chain into an attack. Both combo counters and the critical flag reset too.
        m_Animator.SetBool("Blow_Bottom_A", false);
        m_Animator.SetBool("Blow_Bottom_B", false);
        m_Animator.SetBool("Blow_Bottom_C", false);
        m_Animator.SetBool("CAttackStun", false);
        m_Animator.SetBool("CAttackStuning", false);
        m_Animator.SetBool("Attack", false);
        m_Animator.SetBool("Fever", false);
        m_bPrecedeInput = false;
        m_Animator.transform.localPosition = m_vStartPosition;
        m_iCombo = 0;
        HitSoundCombo = 0;

        if (m_bBlowCritical == true)
            m_bBlowCritical = false;
    }

    protected void UpperBlow()
    {
        // Upper-blow counterpart of LowerBlow, clearing the upper blow bools instead.
        m_Animator.SetBool("Blow_A", false);
        m_Animator.SetBool("Blow_B", false);
        m_Animator.SetBool("Blow_C", false);
        m_Animator.SetBool("CAttackStun", false);
        m_Animator.SetBool("CAttackStuning", false);
        m_Animator.SetBool("Attack", false);
        m_Animator.SetBool("Fever", false);
        m_bPrecedeInput = false;
        m_Animator.transform.localPosition = m_vStartPosition;
        m_iCombo = 0;
        HitSoundCombo = 0;

        if (m_bBlowCritical == true)
            m_bBlowCritical = false;
    }
    protected void OnCharacterEffect(bool bCritical, MuhanDefine.HitPosition eHitPosition)
    {
        // Upper and counter-stun hits play the top effect and others the bottom effect. Criticals
        // use the critical variants.
        if (bCritical)
        {
            if (eHitPosition == MuhanDefine.HitPosition.Upper || eHitPosition == MuhanDefine.HitPosition.CounterAttackStun)
            {
                m_CharacterEffect.PlayHitcriticalTop();
            }
            else
            {
                m_CharacterEffect.PlayHitcriticalBottom();
            }

        }
        else
        {
            if (eHitPosition == MuhanDefine.HitPosition.Upper || eHitPosition == MuhanDefine.HitPosition.CounterAttackStun)
                m_CharacterEffect.PlayHitTop();
            else
                m_CharacterEffect.PlayHitBottom();
        }
    }

    protected void KO()
    {
        // Clears Groggy only when the current state is tagged Groggy, then clears KO so it does
        // not retrigger.
        AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(0);

        m_CharacterInfo.State = MuhanDefine.CharacterState.KO;

        if (state.IsTag("Groggy") == true)
        {
            m_Animator.SetBool("Groggy", false);
        }
        m_Animator.SetBool("KO", false);
    }

    protected void KOEnd()
	{
        // In the stress-test game types the KO goes to KO_DELEGATE instead of starting the victory
        // animation.
        if (MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC || 
            MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForObject)
        {
            if (KO_DELEGATE != null)
            {
                KO_DELEGATE(this);
            }
        }
        else
        {
            InGameSystem.Instance.PlayChaAniVictory();
        }
	}

	protected void Victory()
	{
        m_Animator.SetBool("Victory", false);
	}

    protected void PlayVictorySound()
    {
        AudioPlay(MuhanDefine.CharacterSoundState.Victory);
    }

    protected void VictoryEnd()
    {
        InGameSystem.Instance.PlayAniFinish();
    }

    protected void Chage()
    {

    }

    protected void Ready_Attack()
    {

    }

	protected void CounterAttackStun()
	{
        m_Animator.SetBool("CAttackStun", false);
	}

    protected void Down()
    {
        // Ends the counter stance, returns to the start position and marks the state Down before
        // InGameSystem is told.
        m_Animator.SetBool("Down", false);
        SetCounterAttackState(false);
        m_Animator.transform.localPosition = m_vStartPosition;
        m_CharacterInfo.State = MuhanDefine.CharacterState.Down;
        if (m_bBlowCritical == true)
            m_bBlowCritical = false;

        InGameSystem.Instance.Down(m_eUser);
    }

    /// <summary>
    /// Plays the fall sound and, like Down, ends any attack request and the counter stance.
    /// </summary>
    protected void DownEffectSound()
    {
        AudioPlay(MuhanDefine.CharacterSoundState.DownEffect);
        m_Animator.SetBool("Attack", false);
        SetCounterAttackState(false);
    }

    public bool Damage(int iFinalAttackPower, int iCriticalRate, MuhanDefine.HitPosition eHitPosition, bool isDefense = false, bool isSkillDamage = false)
    {
        // Resolves an incoming hit and returns false when it KOs this character. Defence comes
        // from the collected buffs. It is set to 0 for DefenceIgnore skills and fixed at 100 for
        // an NPC in the NPC stress test.
        bool bAlive = true;
        m_bBlowCritical = false;
        m_SkillAttrInfo.Clear();
        DefenseBuffandDeBuffCheck();
        int iDefencePower = 0;
        iDefencePower = InGameFormular.GetFinalCharDefencePower(m_NormalDefensePower, m_iEquipItemDefensePower, m_fPassiveDefencePower, m_SkillAttrInfo, m_ArrBuildingBuffInfo);
        if (isSkillDamage)
        {
            if (InGameSystem.Instance.SkillInfo.AttributeType1 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_DefenceIgnore)
            {
                iDefencePower = 0;
            }
        }

        if (m_eUser == InGameUser.NPC)
        {
            if( MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC )
                iDefencePower = 100;
        }

        MuhanDefine.iCharacterInfo _AttackerCharacterInfo;
        Character _AttackerCharacter;
        // The attacker is the other side's character. Its element and its critical multiplier feed
        // this damage.
        if (m_eUser == InGameUser.Player)
        {
            _AttackerCharacterInfo = InGameSystem.Instance.NPCCharacter.GetCharacterInfo;
            _AttackerCharacter = InGameSystem.Instance.NPCCharacter;
        }
        else
        {
            _AttackerCharacterInfo = InGameSystem.Instance.PlayerCharacter.GetCharacterInfo;
            _AttackerCharacter = InGameSystem.Instance.PlayerCharacter;
        }

        EELEMENTAL_TYPE _AttackerElementalType = (EELEMENTAL_TYPE) _AttackerCharacterInfo.ElementalType;
        EELEMENTAL_TYPE _ElementalType = (EELEMENTAL_TYPE)GetCharacterInfo.ElementalType;
        int iDamage = CContentsFormular.GetDamage(iFinalAttackPower, _AttackerElementalType, iDefencePower, _ElementalType);

        // Damage varies by half either way. 100 gives 50 to 149, because the integer Random.Range
        // excludes its upper bound.
        int uiDamageAmend = (int)System.Math.Round(iDamage * 0.5f);
        int iDamageMin = iDamage - uiDamageAmend;
        int iDamageMax = iDamage + uiDamageAmend;

        int iRandAttackPower = UnityEngine.Random.Range(iDamageMin, iDamageMax);   //Random 값 Min

        // The critical rate is in hundredths of a percent, so 2000 becomes 20 and a roll from 1 to
        // 101 at or below 20 is a critical. Guarded hits and skill hits cannot crit.
        float fRand = UnityEngine.Random.Range(1f, 101f);
        float fFinalCriticalRate = iCriticalRate / 100.0f;    // 카운터 20% = 0.2f
        if (fRand <= fFinalCriticalRate && isDefense == false && isSkillDamage == false) //Critical
        {
            // The multiplier comes from the attacker's stat, not this character's. A stored value
            // of 15000 scales the rolled damage by 1.5, rounded to the nearest integer.
            float fNewCritical = _AttackerCharacter.m_iCriticalAttackPower * 0.0001f;
            iRandAttackPower = (int)System.Math.Round(iRandAttackPower * fNewCritical);
            m_bBlowCritical = true;
            AudioPlay(MuhanDefine.CharacterSoundState.Critical_Blow); //크리티컬 사운드
        }

        else if (isDefense == false)
        {
            // A non-critical, unguarded hit plays the hurt voice when the attacker's hit-sound
            // combo is a multiple of 3, and on every skill hit. Playing the voice resets that
            // side's combo.
            int nHitSoundCombo;
            if (IsUser == InGameUser.Player)
                nHitSoundCombo = InGameSystem.Instance.NPCCharacter.HitSoundCombo;
            else
                nHitSoundCombo = InGameSystem.Instance.PlayerCharacter.HitSoundCombo;

            int nDivideSoundIndex = nHitSoundCombo%3;

            // 3타마다 블로우 소리
            if (nDivideSoundIndex == 0)
            {
                AudioPlay(MuhanDefine.CharacterSoundState.Blow);
            }
                // 스킬일때 소리
            else if (isSkillDamage)
            {
                AudioPlay(MuhanDefine.CharacterSoundState.Blow);
            }
        }

        if (isDefense == true)
        {
            // A guarded hit keeps 20%, truncated, so 149 becomes 29.
            float fAmend = iRandAttackPower;
            fAmend = fAmend * 0.2f;
            iRandAttackPower = (int)fAmend;
        }

        // Recorded before the shield and share reduce the damage.
        m_iRealAttackPower = iRandAttackPower;

        // On a skill hit, blood sucking returns AttributeValue2/10000 of the damage through
        // InGameSystem when the second attribute applied, so 3000 on 200 gives 60. Non-skill hits
        // go to the Hyena check instead.
        if (isSkillDamage)
        {
            bool bAdditionalSkillApplyCheck = InGameSystem.Instance.IsSkillAttribute2Apply(m_eUser);
            if (bAdditionalSkillApplyCheck)
            {
                if (InGameSystem.Instance.SkillInfo.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_BloodSucking)
                {
                    float fBloodSuckingAdd = InGameSystem.Instance.SkillInfo.AttributeValue2 / 10000.0f;
                    float fBloodSuckingValue = iRandAttackPower * fBloodSuckingAdd;
                    InGameSystem.Instance.SkillBloodSucking(m_eUser, (int)fBloodSuckingValue);
     
                }
            }
        }
        else
        {
            CheckSkillHyena(iRandAttackPower);
        }

        // No HP is lost while the Invincible component runs or while the animator's Invincible
        // bool is set.
        if (IsInvincible == false && m_Animator.GetBool("Invincible") == false)
        {
            //최대체력비례, 현재체력비례 공격은 null체크를 할 수 없음. 없으면 예외. (m_arrBaseSkill 베이스 스킬 클래스)
            if (isSkillDamage)
            {
                // Max-HP and current-HP skills only play the hit effect here and return alive.
                // PlayMaxHPSkillDamage and PlayCurrentHPSkillDamage take HP for those types.
                if (InGameSystem.Instance.SkillInfo.AttributeType1 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_TargetMaxHP)
                {
                    if (isDefense == false)
                        OnCharacterEffect(m_bBlowCritical, eHitPosition);
                    return bAlive;
                }
            }
            if (isSkillDamage)
            {
                if (InGameSystem.Instance.SkillInfo.AttributeType1 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_TargetNowHP)
                {
                    if (isDefense == false)
                        OnCharacterEffect(m_bBlowCritical, eHitPosition);
                    return bAlive;
                }
            }

            // The number shown is the amount before the shield and share reduce it.
            if (isDefense == false)
                InGameSystem.Instance.IndicateHit(m_eUser, m_bBlowCritical, iRandAttackPower);

            BaseSkill attr;
            // The shield absorbs first. With 300 stored, a 200 hit leaves 100 and deals 0, while a
            // 500 hit deals 200 and ends the shield. Guarded hits pass the shield untouched.
            if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Shield, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Shield))
            {
                if(!isDefense)
                {
                    //쉴드가 있으면 먼저 데미지를 받음.
                    SkillShield skillShield = (SkillShield)attr;
                    int nValue = skillShield.GetSaveValue - iRandAttackPower;
                    if (nValue >= 0)
                    {
                        skillShield.SetSaveValue = skillShield.GetSaveValue - iRandAttackPower;
                        iRandAttackPower = 0;
                    }
                    else
                    {
                        iRandAttackPower -= skillShield.GetSaveValue;
                        skillShield.StopSkill();
                    }
                }
            }

            // Share sends AttributeValue2/10000 of the remainder away. At 3000, 30% is sent and
            // about 70% is taken, after truncation.
            if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Share, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Share))
            {
                // 데미지 공유
                SkillShare skillShare = (SkillShare)attr;
                float fDamage = iRandAttackPower * (attr.GetSkillInfo.AttributeValue2 / 10000.0f);
                skillShare.ApplyShareDamage(fDamage);
                iRandAttackPower -= (int)fDamage;
            }

            m_iCurrentHP -= iRandAttackPower;

            // While Amplification runs, it keeps a running total of the damage taken.
            if( m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint) )
            {
                SkillAmplificationHealthPoint skill = (SkillAmplificationHealthPoint)attr; // 체력증폭 (스킬이 체력만 높일수있음)
                skill.SetDamageValue = skill.GetDamageValue + iRandAttackPower;
            }

            // Thorns return a share of the damage taken after shield and share. The local iDamage
            // is reused to hold it.
            if( m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_ThornsAura, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_ThornsAura) )
            {
                // 가시갑옷
                float fAttackPower = iRandAttackPower * (attr.GetSkillInfo.AttributeValue2 / 10000.0f);
                iDamage = (int)fAttackPower;
                InGameSystem.Instance.PlayThornsDamage(m_eUser, iDamage);
            }

            InGameSystemEvent.DamageEvent(this, iRandAttackPower);

        }
        // The tutorial reads the HP the hit left before the hold below lifts it back to 2.
        InGameTutorialSystem.Instance.CheckHp(m_eUser, m_iCurrentHP, m_iTotalHeathPoint );
        if (InGameTutorialSystem.Instance.IsDefaultTutorialGuide) // 일반 스토리 튜토는 Hp가 안떨어질 시 2를 대입 KO가 되지 않게 한다.
        {
            if (m_eUser == InGameUser.NPC)
            {
                if (m_iCurrentHP <= 2 && InGameSystem.Instance.GameState != InGameState.KO && InGameSystem.Instance.GameState != InGameState.KO_FEVER)
                {
                    m_iCurrentHP = 2;
                }
            }
            else
            {
                if (m_iCurrentHP <= 2 && InGameTutorialSystem.Instance.IsInvincible && InGameSystem.Instance.GameState != InGameState.KO && InGameSystem.Instance.GameState != InGameState.KO_FEVER)
                {
                    m_iCurrentHP = 2;
                }
            }
        }

        // At 0 HP or below the character is KO'd and HP is clamped to 0. Otherwise the guard swap,
        // escape and Fury checks run.
        if (m_iCurrentHP <= 0)
        {
		    bAlive = false;
            m_CharacterInfo.State = MuhanDefine.CharacterState.KO;
            m_iCurrentHP = 0;
            InGameSystem.Instance.KO(m_eUser, false);
        }
        else
        {
            CheckSkillChangeChar(isSkillDamage);
            CheckSkillFury();
        }

        InGameSystem.Instance.UpdateHP( m_eUser, true );

        if (isDefense == false)
        {
            OnCharacterEffect(m_bBlowCritical, eHitPosition);
        }

        return bAlive;
    }

    protected void AttributeType2ApplyCheck()
    {
        // Rolls whether the current skill's second attribute applies. For direct-attack skills the
        // chance rises by this character's apply bonus and falls by the opponent's resistance;
        // when this character is awakened, its EffectApplication and the opponent's
        // EffectResistance also count. With 5000 + 1000 - 500 the chance is 55, which applies on
        // rolls of 55 or less.
        int ExtraResist = 0;
        int ExtraAdd = 0;

        if (InGameSystem.Instance.SkillInfo.SkillType == (int)ESKILL_TYPE.eSkillType_DirectlyAttack)
        {
            if (m_CharacterInfo.bIsAwakening)
            {
                ExtraAdd += m_CharacterInfo.EffectApplication; // 부화에 의한 부가효과 적용 보정
                if (m_eUser == InGameUser.Player)
                    ExtraResist += InGameSystem.Instance.NPCCharacter.GetCharacterInfo.EffectResistance; // 적의 부화에 의한 부가효과 저항 보정
                else
                    ExtraResist += InGameSystem.Instance.PlayerCharacter.GetCharacterInfo.EffectResistance; // 적의 부화에 의한 부가효과 저항 보정
            }
            ExtraAdd += m_iAddEffectAttibuteType2Apply; // 장신구 아이템 부가효과 적용 + 보정 적용
            if (m_eUser == InGameUser.Player)
                ExtraResist += InGameSystem.Instance.NPCCharacter.GetAddEffectResistance; // 적의 장신구 아이템 부가효과 저항 + 보정 적용
            else
                ExtraResist += InGameSystem.Instance.PlayerCharacter.GetAddEffectResistance; // 적의 장신구 아이템 부가효과 저항 + 보정 적용
        }

        float fRand = m_CurrentSkillAttrInfo.AttributeProb2 + ExtraAdd - ExtraResist;
        fRand = fRand / 100.0f;
        float fRand2 = UnityEngine.Random.Range(1f, 101f);
        if (fRand >= fRand2)
        {
            m_bSkillAttribute2Apply = true;
        }
        else
        {
            m_bSkillAttribute2Apply = false;
        }
    }

    protected void AttackSkillA()
    {
        // 성공률 롤링
        // 성공 -> 스킬 공격력및 DOT 가 반영된 공격력 애니메이션
        // 실패 -> 일반 공격력 애니메이션
        AnimatorStateInfo tStateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
        // The skill end deadline is the clip length plus one second. m_CurrentSkillAttrInfo must
        // be set before the roll below, which reads its AttributeProb2.
        m_bSkillEndCheck = true;
        m_fSkillEndCheckTime = tStateInfo.length + 1.0f;

        m_Animator.SetBool(InGameSystem.Instance.SkillInfo.SkillAnimationID, false);
        SetPosition();
        // motion effect
        m_CharacterEffect.PlaySkillEffect();

        m_CurrentSkillAttrInfo = InGameSystem.Instance.SkillInfo;
        AttributeType2ApplyCheck();

        m_CharacterInfo.State = MuhanDefine.CharacterState.Skill;
    }

    public void BloodSuckingHpUpdate(int iBloodSuckingHealValue)
    {
        BaseSkill attr;
        bool bAmplificationHealthPointCheck = false;
        int nSaveValue = 0;
        // Healing is capped at total HP, or at the Amplification component's saved value while it
        // runs. With total 1000 and current 950, a heal of 100 gives 1000; with amplification
        // saving 1200 it gives 1050.
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint))
        {
            bAmplificationHealthPointCheck = true;
            nSaveValue = attr.GetSaveValue;
        }
        
        if (m_iCurrentHP + iBloodSuckingHealValue > m_iTotalHeathPoint && !bAmplificationHealthPointCheck)
        {
            m_iCurrentHP = m_iTotalHeathPoint;
        }
        else if (m_iCurrentHP + iBloodSuckingHealValue > nSaveValue && bAmplificationHealthPointCheck)
        {
            m_iCurrentHP = nSaveValue;
        }
        else
        {
            m_iCurrentHP += iBloodSuckingHealValue;
        }

        InGameSystem.Instance.UpdateHP(m_eUser, false);
    }

    public void HyenaHpUpdate(int iHyenaHealValue)
    {
        BaseSkill attr;
        bool bAmplificationHealthPointCheck = false;
        int nSaveValue = 0;
        // Same caps as BloodSuckingHpUpdate: total HP, or the Amplification saved value while it
        // runs.
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint))
        {
            bAmplificationHealthPointCheck = true;
            nSaveValue = attr.GetSaveValue;
        }

        if (m_iCurrentHP + iHyenaHealValue > m_iTotalHeathPoint && !bAmplificationHealthPointCheck)
        {
            m_iCurrentHP = m_iTotalHeathPoint;
        }
        else if (m_iCurrentHP + iHyenaHealValue > nSaveValue && bAmplificationHealthPointCheck)
        {
            m_iCurrentHP = nSaveValue;
        }
        else
        {
            m_iCurrentHP += iHyenaHealValue;
        }

        InGameSystem.Instance.UpdateHP(m_eUser, false);
    }

    // Skill Buff Attribute
    protected void BuffSkill()
    {
        // Starts a buff or debuff skill. The skill info is fixed first, the second attribute is
        // rolled, and only a success routes the attribute below.
        m_CurrentSkillAttrInfo = InGameSystem.Instance.SkillInfo;
        AnimatorStateInfo tStateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
        m_bSkillEndCheck = true;
        m_fSkillEndCheckTime = tStateInfo.length + 1.0f;
        AttributeType2ApplyCheck();

        SetPosition();

        m_Animator.SetBool(m_CurrentSkillAttrInfo.SkillAnimationID, false);
        // motion effect
        m_CharacterEffect.PlaySkillEffect();

        if (IsSkiilAttribute2Apply)
        {
            // Effects aimed at neither Target nor Enemy, and every Share, go through
            // DeBuffSkillCheck. Ordinary buffs then run on this character's own component, while
            // debuff types go to InGameSystem.DeBuff and stop there.
            if (m_CurrentSkillAttrInfo.AttributeTarget2 != (int)InGameSkillTarget.Target && m_CurrentSkillAttrInfo.AttributeTarget2 != (int)InGameSkillTarget.Enemy ||
                m_CurrentSkillAttrInfo.AttributeType2 == (int)SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Share)
            {
                if (DeBuffSkillCheck(m_CurrentSkillAttrInfo))
                {
                    SkilllAttributeCheck(m_CurrentSkillAttrInfo);
                }
            }
            else//디버프 공통인진
            {
                // A Target effect goes to the opposing side's common skill, and an Enemy effect to
                // this side's own common skill.
                if (m_eUser == InGameUser.Player)
                {
                    if (m_CurrentSkillAttrInfo.AttributeTarget2 == (int)InGameSkillTarget.Target)
                    {
                        InGameSystem.Instance.m_CommonNPCSkill.SetSkillData(m_CurrentSkillAttrInfo);
                    }
                    else
                    {
                        InGameSystem.Instance.m_CommonPlayerSkill.SetSkillData(m_CurrentSkillAttrInfo);
                    }

                }
                else
                {
                    if (m_CurrentSkillAttrInfo.AttributeTarget2 == (int)InGameSkillTarget.Target)
                    {
                        InGameSystem.Instance.m_CommonPlayerSkill.SetSkillData(m_CurrentSkillAttrInfo);
                    }
                    else
                    {
                        InGameSystem.Instance.m_CommonNPCSkill.SetSkillData(m_CurrentSkillAttrInfo);
                    }
                }
            }
        }

        m_CharacterInfo.State = MuhanDefine.CharacterState.Skill;
    }

    public void SkilllAttributeCheck( MuhanDefine.iSkillInfo skillinfo )
    {
        // Reconfigures the existing component with this skill and starts it. The type must already
        // be in m_arrBaseSkill.
        int nAttributeType = skillinfo.AttributeType2;
        m_arrBaseSkill[nAttributeType].SetSkill(skillinfo, this.CharacterEffect, m_eUser);
        m_arrBaseSkill[nAttributeType].PlaySkill();
    }

    public bool DeBuffSkillCheck( MuhanDefine.iSkillInfo skillinfo)
    {
        // For the eight debuff types below, forwards the skill to InGameSystem.DeBuff and returns
        // false. Every other type returns true and is run locally by the caller.
        bool bResult = true;

        ESKILL_ATTR_TYPE tAttrType = (ESKILL_ATTR_TYPE)skillinfo.AttributeType2;

        switch( tAttrType )
        {
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower:
            {
                bResult = false;
            }
                break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed:
            {
                bResult = false;
            }
                break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower:
            {
                bResult = false;
            }
                break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_ExhaustionTargetCoolTime:
            {
                bResult = false;
            }
                break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege:
            {
                bResult = false;
            }
                break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_Explosion:
            {
                bResult = false;
            }
                break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_Dispel:
            {
                    bResult = false;
            }
                break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_Freezing:
            {
                bResult = false;
            }
                break;
        }

        if (bResult == false)
        {
            InGameSystem.Instance.DeBuff(m_eUser, skillinfo);
        }

        return bResult;
    }

    protected void IsMissAttribute2Apply()
    {
        // Shows the miss indicator when the latest second-attribute roll failed.
        if (IsSkiilAttribute2Apply == false)
        {
            InGameSystem.Instance.m_InGameUI.PlayAttributeTypeSkillMiss(m_eUser);
        }
    }

    protected void CheckSkillDownandStun()
    {
        // Applies a skill's after-hit effects unless the opponent is guarding without an
        // ignore-guard skill. When IsDefense returns false, it has also cleared the opponent's
        // Defense and Attack bools.
        MuhanDefine.iSkillInfo skillinfo = InGameSystem.Instance.SkillInfo;

        if (IsDefense())
            return;

        if (IsSkiilAttribute2Apply)
        {
            switch ((SytaLin.ESKILL_ATTR_TYPE)skillinfo.AttributeType2)
            {
                case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Sturn:
                    InGameSystem.Instance.CheckSkillStun(m_eUser);
                    break;
                case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Dead:
                    InGameSystem.Instance.CheckSacrifice(m_eUser);
                    break;
                case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Dispel:
                    InGameSystem.Instance.CheckDispel(m_eUser);
                    break;
                case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Seal:
                    InGameSystem.Instance.CheckSeal(m_eUser);
                    break;
                case ESKILL_ATTR_TYPE.eSkillAttrType_Fever:
                    InGameSystem.Instance.SkillFeverCharge(m_eUser, InGameSystem.Instance.SkillInfo.AttributeValue2 / 10000.0f);
                    InGameSystem.Instance.m_InGameUI.FeverModeUpdate();
                    break;
                case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Splash:
                    this.SkilllAttributeCheck(InGameSystem.Instance.SkillInfo);
                    break;
                case ESKILL_ATTR_TYPE.eSkillAttrType_Kill:
                    this.SkilllAttributeCheck(InGameSystem.Instance.SkillInfo);
                    break;
                case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_FixedDamage:
                    InGameSystem.Instance.SkillFixedDamage(m_eUser);
                    break;
            }
        }

        // First-attribute HP damage runs whether or not the second attribute applied.
        if (skillinfo.AttributeType1 == (int)SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_TargetMaxHP)
        {
            InGameSystem.Instance.CheckMaxHPDamage(m_eUser);
        }
        else if (skillinfo.AttributeType1 == (int)SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_TargetNowHP)
        {
            InGameSystem.Instance.CheckCurrentHPDamage(m_eUser);
        }

        // The knockdown chance is AttributeProb3/100 in integer division, so 2550 becomes 25,
        // against a roll from 1 to 100.
        if (skillinfo.AttributeType3 == (int)SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_KnockDown)
        {
            int rand = m_CurrentSkillAttrInfo.AttributeProb3 / 100;
            int RandomRangeResult = UnityEngine.Random.Range(1, 101); // 0~100
            if (rand >= RandomRangeResult)
            {
                InGameSystem.Instance.CheckSkillDown(m_eUser);
            }
        }
    }

    public void PlaySkillDown()
    {
        // Does nothing until the next round has started. It also skips a guarding, KO'd or already
        // downed character; otherwise every blow bool is cleared and Down is set.
        if (!InGameSystem.Instance.IsNextRoundStart)
            return;

        AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(0);
        if (!state.IsTag("Defense") && m_iCurrentHP > 0 && !state.IsTag("Down"))
        {
            m_Animator.SetBool("Blow_A", false);
            m_Animator.SetBool("Blow_B", false);
            m_Animator.SetBool("Blow_C", false);
            m_Animator.SetBool("Blow_Bottom_A", false);
            m_Animator.SetBool("Blow_Bottom_B", false);
            m_Animator.SetBool("Blow_Bottom_C", false);
            AudioPlay(MuhanDefine.CharacterSoundState.DownVoice);
            m_Animator.SetBool("Down", true); 
        }
    }

    public void PlaySkillStun()
    {
        // Marks the character groggy, plays the hurt voice and starts the stun component with the
        // current skill.
        m_CharacterInfo.State = MuhanDefine.CharacterState.Groggy;
        AudioPlay(MuhanDefine.CharacterSoundState.Blow);
        SkilllAttributeCheck(InGameSystem.Instance.SkillInfo);
    }

    public void PlayAttackerSacrifice()
    {
        // The user pays AttributeValue2/10000 of current HP, truncated, so 1000 HP at 2000 loses
        // 200. The CurrentHP setter marks KO if HP reaches 0.
        float fAttackerSacrificeValue = CurrentHP * (InGameSystem.Instance.SkillInfo.AttributeValue2 / 10000.0f);
        CurrentHP -= (int)fAttackerSacrificeValue;

        InGameSystem.Instance.UpdateHP(m_eUser, false);
    }

    public void PlayVictimSacrifice()
    {
        // Plays only the effect. HP is handled in PlayAttackerSacrifice on the user's side.
        if (IsInvincible == false && m_Animator.GetBool("Invincible") == false)
        {
            m_CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Dead, null, 0);
        }
    }

    public void PlayThonrsDamage(int iDamage)
    {
        // Thorns damage is ignored during KO. It passes through a shield as in Damage but cannot
        // KO: a hit at or above current HP leaves 1. Share applies only to non-lethal hits, and
        // the indicator shows the amount after the shield.
        if (InGameSystem.Instance.GameState == InGameState.KO ||
            InGameSystem.Instance.GameState == InGameState.KO_FEVER)
        {
            return;
        }
        if (IsInvincible == false && m_Animator.GetBool("Invincible") == false)
        {
            BaseSkill attr;
            if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Shield, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Shield))
            {
                SkillShield skillShield = (SkillShield)attr;

                int nValue = skillShield.GetSaveValue - iDamage;
                if (nValue >= 0)
                {
                    skillShield.SetSaveValue = skillShield.GetSaveValue - iDamage;
                    iDamage = 0;
                }
                else
                {
                    iDamage -= skillShield.GetSaveValue;
                    skillShield.StopSkill();
                }
            }

            if (m_iCurrentHP <= iDamage)
            {
                m_iCurrentHP = 1;
            }
            else
            {
                if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Share, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Share))
                {
                    // 데미지 공유
                    SkillShare skillShare = (SkillShare)attr;
                    float fDamage = iDamage * (attr.GetSkillInfo.AttributeValue2 / 10000.0f);
                    skillShare.ApplyShareDamage(fDamage);
                    iDamage -= (int)fDamage;
                }
                m_iCurrentHP -= iDamage;
            }
            InGameSystem.Instance.IndicateHit(m_eUser, m_bBlowCritical, iDamage);
            InGameSystem.Instance.UpdateHP(m_eUser, true);
        }
        else
        {
            iDamage = 0;
            InGameSystem.Instance.IndicateHit(m_eUser, m_bBlowCritical, iDamage);
        }
    }

    public void PlayMaxHPSkillDamage(bool isIgnoreGuard)
    {
        AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(0);
        MuhanDefine.iSkillInfo tSkillAttrInfo = InGameSystem.Instance.SkillInfo;
        // Damage is AttributeValue1/10000 of total HP, so 1000 on 2000 gives 200.
        float fPower = (tSkillAttrInfo.AttributeValue1 / 10000.0f) * m_iTotalHeathPoint;

        // A guarding target takes nothing unless the skill ignores guard, in which case its
        // Defense and Attack bools are cleared first. The KO check and HP update below run in both
        // cases.
        if (state.IsTag("Defense") && !isIgnoreGuard)
        {
        }
        else
        {
            if (state.IsTag("Defense"))
            {
                GetAnimator.SetBool("Defense", false);
                GetAnimator.SetBool("Attack", false);
            }//결투장에서 필살기 날리면 방어가풀리는것

            if (IsInvincible == false && m_Animator.GetBool("Invincible") == false)
            {
                BaseSkill attr;
                if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Shield, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Shield))
                {
                    int nDamageValue = (int)fPower;
                    SkillShield skillShield = (SkillShield)attr;

                    int nValue = skillShield.GetSaveValue - nDamageValue;
                    if (nValue >= 0)
                    {
                        skillShield.SetSaveValue = skillShield.GetSaveValue - nDamageValue;
                        nDamageValue = 0;
                    }
                    else
                    {
                        nDamageValue -= skillShield.GetSaveValue;
                        skillShield.StopSkill();                        
                    }
                    fPower = nDamageValue;
                }

                // The minimum of 1 comes after the shield, so even a fully absorbed hit costs 1
                // HP.
                m_CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_TargetMaxHP, null, 0);

                if (fPower < 1)
                {
                    fPower = 1;
                }

                if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Share, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Share))
                {
                    // 데미지 공유
                    SkillShare skillShare = (SkillShare)attr;
                    float fDamage = fPower * (attr.GetSkillInfo.AttributeValue2 / 10000.0f);
                    skillShare.ApplyShareDamage(fDamage);
                    fPower -= (int)fDamage;
                }
                m_iCurrentHP -= (int)fPower;
            }
        }
        if (m_iCurrentHP <= 0)
        {
            m_CharacterInfo.State = MuhanDefine.CharacterState.KO;
            m_iCurrentHP = 0;
            InGameSystem.Instance.KO(m_eUser, false);
        }
        InGameSystem.Instance.UpdateHP(m_eUser, true);
    }

    public void PlayCurrentHPSkillDamage(bool isIgnoreGuard)
    {
        AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(0);
        MuhanDefine.iSkillInfo tSkillAttrInfo = InGameSystem.Instance.SkillInfo;
        // Damage is AttributeValue1/10000 of current HP, so 1000 on 800 gives 80.
        float fPower = (tSkillAttrInfo.AttributeValue1 / 10000.0f) * m_iCurrentHP;

        if (state.IsTag("Defense") && !isIgnoreGuard)
        {
        }
        else
        {
            if (state.IsTag("Defense"))
            {
                GetAnimator.SetBool("Defense", false);
                GetAnimator.SetBool("Attack", false);
            }
            if (IsInvincible == false && m_Animator.GetBool("Invincible") == false)
            {
                // Here the minimum of 1 comes before the shield, so a shield can still absorb the
                // whole amount.
                if (fPower < 1)
                {
                    fPower = 1;                     
                }
                m_CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_TargetNowHP, null, 0);

                BaseSkill attr;
                if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Shield, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Shield))
                {
                    int nDamageValue = (int)fPower;
                    SkillShield skillShield = (SkillShield)attr;

                    int nValue = skillShield.GetSaveValue - nDamageValue;
                    if (nValue >= 0)
                    {
                        skillShield.SetSaveValue = skillShield.GetSaveValue - nDamageValue;
                        nDamageValue = 0;
                    }
                    else
                    {
                        nDamageValue -= skillShield.GetSaveValue;
                        skillShield.StopSkill();
                    }
                    fPower = nDamageValue;
                }

                if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Share, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Share))
                {
                    // 데미지 공유
                    SkillShare skillShare = (SkillShare)attr;
                    float fDamage = fPower * (attr.GetSkillInfo.AttributeValue2 / 10000.0f);
                    skillShare.ApplyShareDamage(fDamage);
                    fPower -= (int)fDamage;
                }

                m_iCurrentHP -= (int)fPower;
            }
        }
        if (m_iCurrentHP <= 0)
        {
            m_CharacterInfo.State = MuhanDefine.CharacterState.KO;
            m_iCurrentHP = 0;
            InGameSystem.Instance.KO(m_eUser, false);
        }
        InGameSystem.Instance.UpdateHP(m_eUser, true);
    }

    public void PlaySkillDispel()
    {
        SkilllAttributeCheck(InGameSystem.Instance.SkillInfo);
    }

    public void PlaySkillSeal()
    {
        SkilllAttributeCheck(InGameSystem.Instance.SkillInfo);
    }

    public void PlayFreezing()
    {
        SkilllAttributeCheck(InGameSystem.Instance.SkillInfo);
    }

    public void PlayFixedDamage(int iFinalAttackPower)
    {
        // Fixed damage skips invincibility, shield and share, and is shown as non-critical.
        int iAttackPower = iFinalAttackPower;
        
        InGameSystem.Instance.IndicateHit(m_eUser, false, iAttackPower);
        m_iCurrentHP -= iAttackPower;
        if (m_iCurrentHP <= 0)
        {
            m_CharacterInfo.State = MuhanDefine.CharacterState.KO;
            m_iCurrentHP = 0;
            InGameSystem.Instance.KO(m_eUser, false);
        }
        InGameSystem.Instance.UpdateHP(m_eUser, true);
    }

    protected void SkillEnd()
    {
        // Clears the skill end deadline and the skill's animator bool. When the second attribute
        // applied, it starts the end-of-skill effects: shield, counter and reuse on this
        // character, explosion and DoT through InGameSystem.DeBuff, and freezing through
        // CheckFreezing.
        SetPosition();
        SkillEndTime = 0;
        SetSkillEndCheck = false;

        m_Animator.SetBool(InGameSystem.Instance.SkillInfo.SkillAnimationID, false);

        if(IsSkiilAttribute2Apply)
        {
            switch ((ESKILL_ATTR_TYPE)m_CurrentSkillAttrInfo.AttributeType2)
            {
                case ESKILL_ATTR_TYPE.eSkillAttrType_Shield:
                    {
                        SkilllAttributeCheck(m_CurrentSkillAttrInfo);                                
                    }
                    break;
                case ESKILL_ATTR_TYPE.eSkillAttrType_Counter: // 반격 태세
                    {
                        SkilllAttributeCheck(m_CurrentSkillAttrInfo);
                    }
                    break;
                case ESKILL_ATTR_TYPE.eSkillAttrType_Reuse: // 동료재사용
                    {
                        SkilllAttributeCheck(m_CurrentSkillAttrInfo);
                    }
                    break;
                case ESKILL_ATTR_TYPE.eSkillAttrType_Explosion:
                    {
                        InGameSystem.Instance.DeBuff(m_eUser, m_CurrentSkillAttrInfo);
                    }
                    break;
                case ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege:
                    {
                            InGameSystem.Instance.DeBuff(m_eUser, m_CurrentSkillAttrInfo);
                    }
                    break;
                case ESKILL_ATTR_TYPE.eSkillAttrType_Freezing:
                    {
                        InGameSystem.Instance.CheckFreezing(m_eUser);
                    }
                    break;
            }
        }

        InGameSystem.Instance.SkillAttackEnd(m_eUser);
    }

    protected void BuffandDeBuffSkillEnd()
    {
        // Same cleanup without end effects. It clears the stored skill's animation bool instead of
        // the one in InGameSystem.SkillInfo.
        SetPosition();
        SkillEndTime = 0;
        SetSkillEndCheck = false;
        m_Animator.SetBool(m_CurrentSkillAttrInfo.SkillAnimationID, false);
        InGameSystem.Instance.BuffandDeBuffSkillEnd();
    }

    protected void AttackBuffandDeBuffCheck()
    {
        // Appends attack modifiers from this side's common skill and from this character's own
        // components. Callers in this class clear or reset the list first. Berserker counts for
        // both attack and defence.
        CommonSkill CommonSkill;
        if (m_eUser == InGameUser.Player)
            CommonSkill = InGameSystem.Instance.m_CommonPlayerSkill;
        else
            CommonSkill = InGameSystem.Instance.m_CommonNPCSkill;

        if (CommonSkill.CommonActiveSkillCheck(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower))
        {
            MuhanDefine.iSkillInfo skillinfo = CommonSkill.GetCommonSkill(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower);
            m_SkillAttrInfo.Add(skillinfo);
        }
        if (CommonSkill.CommonActiveSkillCheck(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower))
        {
            MuhanDefine.iSkillInfo skillinfo = CommonSkill.GetCommonSkill(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower);
            m_SkillAttrInfo.Add(skillinfo);
        }

        BaseSkill attr;
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower))
        {
            m_SkillAttrInfo.Add(attr.GetSkillInfo);
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower))
        {
            m_SkillAttrInfo.Add(attr.GetSkillInfo);
        }

        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Buserker, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Buserker))
        {
            m_SkillAttrInfo.Add(attr.GetSkillInfo);
        }
    }

    protected void DefenseBuffandDeBuffCheck()
    {
        // Defence counterpart of AttackBuffandDeBuffCheck, used by Damage after it clears the
        // list.
        CommonSkill CommonSkill;
        if (m_eUser == InGameUser.Player)
            CommonSkill = InGameSystem.Instance.m_CommonPlayerSkill;
        else
            CommonSkill = InGameSystem.Instance.m_CommonNPCSkill;

        if (CommonSkill.CommonActiveSkillCheck(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower))
        {
            MuhanDefine.iSkillInfo skillinfo = CommonSkill.GetCommonSkill(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower);
            m_SkillAttrInfo.Add(skillinfo);
        }
        if (CommonSkill.CommonActiveSkillCheck(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower))
        {
            MuhanDefine.iSkillInfo skillinfo = CommonSkill.GetCommonSkill(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower);
            m_SkillAttrInfo.Add(skillinfo);
        }

        BaseSkill attr;
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower))
        {
            m_SkillAttrInfo.Add(attr.GetSkillInfo);
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower))
        {
            m_SkillAttrInfo.Add(attr.GetSkillInfo);
        }

        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Buserker, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Buserker))
        {
            m_SkillAttrInfo.Add(attr.GetSkillInfo);
        }
    }

    public void AttrRecoveryCondition()
    {
        // Stops every running harmful effect: DoT, the three Dec types, stun, dispel, seal,
        // explosion and freezing. Buffs keep running.
        BaseSkill attr;
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Sturn, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Sturn))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Dispel, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Dispel))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Seal, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Seal))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Explosion, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Explosion))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Freezing, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Freezing))
        {
            attr.StopSkill();
        }
    }

    public void StopSkillAttribute(ESKILL_ATTR_TYPE SkillAttribut )
    {
        BaseSkill attr;
        // Only Invincible and Shield can be stopped this way. Any other type does nothing.
        switch( SkillAttribut )
        {
            case ESKILL_ATTR_TYPE.eSkillAttrType_Invincible:
                {
                    if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Invincible, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Invincible))
                    {
                        attr.StopSkill();
                    }
                }
                break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_Shield:
                {
                    if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Shield, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Shield))
                    {
                        attr.StopSkill();
                    }
                }
                break;
        }
    }

    public void RestoreAllSkillBuffAttribute()
    {
        // Ends the counter stance and stops every listed buff and debuff that is running.
        SetCounterAttackState(false);

        BaseSkill attr;
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Invincible, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Invincible))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Counter, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Counter))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Dispel, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Dispel))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Explosion, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Explosion))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Freezing, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Freezing))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Seal, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Seal))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Sturn, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Sturn))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_ThornsAura, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_ThornsAura))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Shield, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Shield))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Buserker, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Buserker))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower))
        {
            attr.StopSkill();
        }
        if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed))
        {
            attr.StopSkill();
        }
    }

    protected void SetPosition()
    {
        // Returns the body to the start position set at appearance.
        m_Animator.transform.localPosition = m_vStartPosition;
    }

    public void MovePosition(float toPosZ, bool bOffset)
    {
        // With bOffset the z moves by toPosZ; otherwise it jumps to toPosZ.
        Vector3 tVec = m_Animator.transform.localPosition;
        if (bOffset)
            tVec.z += toPosZ;
        else
            tVec.z = toPosZ;
        m_Animator.transform.localPosition = tVec;
    }

    public void MovePositionAsync(float toPosZ, float moveTime, bool bOffset) 
    {
        // For an offset move, the target is fixed from the z at the time of the call.
        if (bOffset)
            StartCoroutine(MovePositionAsync(m_Animator.transform.localPosition.z + toPosZ, moveTime));
        else
            StartCoroutine(MovePositionAsync(toPosZ, moveTime));
    }

    private IEnumerator MovePositionAsync(float toPosZ, float fTime)
    {
        // Moves z linearly over fTime seconds: from 0 to 2 over 1 second, z is 0.5 after 0.25
        // seconds. The last step lands exactly on the target, and an fTime of 0 or less lands on
        // the first frame. The other axes keep the values captured at the start.
        float fromPosZ = m_Animator.transform.localPosition.z;
        float fCurrTime = fTime;
        Vector3 tVec = m_Animator.transform.localPosition;
        while (true)
        {
            fCurrTime -= Time.deltaTime;
            if (0.0f >= fCurrTime)
            {
                tVec.z = Mathf.Lerp(fromPosZ, toPosZ, 1.0f);
                m_Animator.transform.localPosition = tVec;
                break;
            }
            float rate = 1.0f - (fCurrTime / fTime);
            tVec.z = Mathf.Lerp(fromPosZ, toPosZ, rate);
            m_Animator.transform.localPosition = tVec;

            yield return 0;
        }
    }

    protected void PrecedeInputAttack()
    {
        // During KO or a skill, the pending attack bools are cleared while the buffered input and
        // the AI count stay for later.
        if (InGameSystem.Instance.GameState == InGameState.KO)
        {
            m_Animator.SetBool("Attack", false);
            m_Animator.SetBool("Fever", false);
            return;
        }
        else if (InGameSystem.Instance.GameState == InGameState.Skill)
        {
            m_Animator.SetBool("Attack", false);
            m_Animator.SetBool("Fever", false);
            return;
        } //추가로 Idle공격을 실시하면 Fever가 돌게 된다.

        // A buffered input fires once, and fever mode decides between Fever and Attack.
        if (m_bPrecedeInput)
        {
            bool isFeverMode = InGameSystem.Instance.UserFeverMode(m_eUser);
            if (isFeverMode)
                m_Animator.SetBool("Fever", true);
            else
                m_Animator.SetBool("Attack", true);
        }
        m_bPrecedeInput = false;

        // One queued AI attack fires per call and is counted down.
        if (m_iAIAttack > 0)
        {
            bool isFeverMode = InGameSystem.Instance.UserFeverMode(m_eUser);
            if (isFeverMode)
                m_Animator.SetBool("Fever", true);
            else
                m_Animator.SetBool("Attack", true);

            --m_iAIAttack;
        }
    }

    public void PlayDefenseEffect()
    {
        m_CharacterEffect.PlayDefense();
        AudioPlay( MuhanDefine.CharacterSoundState.Defense );
    }

    public void PlayChangeCharacterSomoke()
    {
        m_CharacterEffect.PlayChangCharacterSmoke();
        AudioPlay( MuhanDefine.CharacterSoundState.FeverAttack );
    }

    public void PlayAppearance()
    {
        // Marks the intro, releases the playback mode set earlier, and plays the appearance effect
        // at its table volume. The clip loads on first use and is reused afterwards.
        m_bIntro = true;
        m_Animator.StopPlayback();

        if (null == m_Audio_AppearanceEffect)
        {
            InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(m_CharacterSoundInfo.appearanceEffect, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_AppearanceEffect);
        }
        AudioManager.Instance.PlayAudioClip(m_Audio_AppearanceEffect, false, true, m_CharacterSoundInfo.appearanceEffectVolume);

    }

    public void AudioPlay(MuhanDefine.CharacterSoundState State)
    {
        // Plays the clip for a sound state, loading each clip lazily into its field on first use.
        // Appearance, Idle and Skill play nothing here.
        switch (State)
        {
            case MuhanDefine.CharacterSoundState.Appearance:   // 등장
                break;
            case MuhanDefine.CharacterSoundState.ChangeAppearance://교체 선임 등장
                {
                    if (null == m_Audio_ChangeAppearance)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(CharacterSound.appearanceVoice, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_ChangeAppearance);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_ChangeAppearance, false, true, CharacterSound.appearanceVoiceVolume);
                }
                break;
            case MuhanDefine.CharacterSoundState.Idle:   // 대기중 (idle)
                break;
            case MuhanDefine.CharacterSoundState.Attack: //정타 타격음
                {
                    // Picks one of the two hit slots at random; either slot loads Hit1.ogg the
                    // first time it is used.
                    int tRandIndex = UnityEngine.Random.Range(0, m_Audio_AttackHit.Length);
                    if (null == m_Audio_AttackHit[tRandIndex])
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Hit1.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_AttackHit[tRandIndex]);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_AttackHit[tRandIndex]);
                }
                break;
            case MuhanDefine.CharacterSoundState.Attack_Swing:   //스윙음
                {
                    if (null == m_Audio_Attack_Swing)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Swing.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Attack_Swing);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_Attack_Swing);
                }
                break;
            case MuhanDefine.CharacterSoundState.Blow:   // 워! (가드)
            case MuhanDefine.CharacterSoundState.Critical_Blow: // 워!!! (크리티컬)
                {
                    // No hurt voice during KO. Playing it resets the hit-sound combo of the
                    // character on this side, which Damage reads to time every third hit.
                    if (InGameSystem.Instance.GameState == InGameState.KO)
                        break;

                    if (null == m_Audio_Blow)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(m_CharacterSoundInfo.beHitVoice, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Blow);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_Blow, false, true, m_CharacterSoundInfo.beHitVolume, m_fUserSoundPanValue);

                    if (m_eUser == InGameUser.NPC)
                    {
                        InGameSystem.Instance.NPCCharacter.HitSoundCombo = 0;
                    }
                    else
                    {
                        InGameSystem.Instance.PlayerCharacter.HitSoundCombo = 0;
                    }
                }
                break;
            case MuhanDefine.CharacterSoundState.Defense:        // 방어막
                {
                    if (null == m_Audio_Defense)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Defense.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Defense);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_Defense);
                }
                break;
            case MuhanDefine.CharacterSoundState.FeverAttack: // 피버공격
                {
                    // Fever and final fever attacks share one clip field.
                    if (null == m_Audio_Fever_FinalHit)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Fever_FinalHit.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Fever_FinalHit);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_Fever_FinalHit);
                }
                break;
            case MuhanDefine.CharacterSoundState.FeverLastAttack: // 피버라스트 공격
                {
                    if (null == m_Audio_Fever_FinalHit)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Fever_FinalHit.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Fever_FinalHit);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_Fever_FinalHit);
                }
                break;
            case MuhanDefine.CharacterSoundState.KO:     // 죽음
                {
                    if (null == m_Audio_Scream)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(m_CharacterSoundInfo.deadVoice, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Scream);
                    }
                    AudioManager.Instance.PlayAudioClip( m_Audio_Scream, false, true, m_CharacterSoundInfo.deadVolume);

                }
                break;
            case MuhanDefine.CharacterSoundState.Skill: // 스킬 발동
                break;
            case MuhanDefine.CharacterSoundState.Victory: // 승리 포즈 (Idle보다 약간 더 꾸민)
                {
                    if (null == m_Audio_VictoryVoice)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(m_CharacterSoundInfo.victoryVoice, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_VictoryVoice);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_VictoryVoice, false, true, m_CharacterSoundInfo.victoryVolume);
                }
                break;
            case MuhanDefine.CharacterSoundState.DownEffect: // 큰 덩치가 쓰러짐
                {
                    if (null == m_Audio_DownEffect)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(m_CharacterSoundInfo.DownEffect, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_DownEffect);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_DownEffect, false, true, m_CharacterSoundInfo.downEffectVolume);
                }
                break;
            case MuhanDefine.CharacterSoundState.DownVoice: //넘어졌을 시 Blow사운드.
                {
                    if (InGameSystem.Instance.GameState == InGameState.KO)
                        break;
                    if (null == m_Audio_Blow)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(m_CharacterSoundInfo.beHitVoice, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Blow);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_Blow, false, true, m_CharacterSoundInfo.beHitVolume, m_fUserSoundPanValue);

                    if (m_eUser == InGameUser.NPC)
                    {
                        InGameSystem.Instance.NPCCharacter.HitSoundCombo = 0;
                    }
                    else
                    {
                        InGameSystem.Instance.PlayerCharacter.HitSoundCombo = 0;
                    }
                }
                break;
            case MuhanDefine.CharacterSoundState.Groggy: //Groggy 혹은 Blow 사운드를 일으키는 VOICE
                {
                    // Groggy plays the hurt voice without the KO check and without resetting the
                    // combo.
                    if (null == m_Audio_Blow)
                    {
                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(m_CharacterSoundInfo.beHitVoice, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Blow);
                    }
                    AudioManager.Instance.PlayAudioClip(m_Audio_Blow, false, true, m_CharacterSoundInfo.beHitVolume, m_fUserSoundPanValue);

                }
                break;
        }
    }

    IEnumerator AudioBlowPlay()
    {
        // Plays the hurt voice after half a second and then resets this side's hit-sound combo.
        yield return new WaitForSeconds(0.5f);
        if (null == m_Audio_Blow)
        {
            InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(m_CharacterSoundInfo.beHitVoice, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Blow);
        }
        AudioManager.Instance.PlayAudioClip(m_Audio_Blow, false, true, m_CharacterSoundInfo.beHitVolume, m_fUserSoundPanValue);

        if (m_eUser == InGameUser.NPC)
        {
            InGameSystem.Instance.NPCCharacter.HitSoundCombo = 0;
        }
        else
        {
            InGameSystem.Instance.PlayerCharacter.HitSoundCombo = 0;
        }
    }

    GameObject FindObjectByName(string objName, GameObject go)
    {
        // Depth-first search in child order that returns the first object with the exact name. It
        // checks the object itself before its children and returns null when nothing matches.
        if (go.name.CompareTo(objName) == 0)
            return go;

        for (int i = 0; i < go.transform.childCount; i++)
        {
            Transform trans = go.transform.GetChild(i);

            GameObject tGameObj = FindObjectByName(objName, trans.gameObject);
            if (null != tGameObj)
                return tGameObj;
        }

        return null;
    }

    public bool IsCurrStateInfoTag(string strTag)
    {
        // Checks the tag of the current state on layer 0.
        return m_Animator.GetCurrentAnimatorStateInfo(0).IsTag(strTag);
    }

    public bool isAniBlowTag()
    {
        AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(0);
        // True when any of the six blow tags is current.
        if (state.IsTag("Blow_A") == false &&
            state.IsTag("Blow_B") == false &&
            state.IsTag("Blow_C") == false &&
            state.IsTag("Blow_Bottom_A") == false &&
            state.IsTag("Blow_Bottom_B") == false &&
            state.IsTag("Blow_Bottom_C") == false)
        {
            return false;
        }
        return true;
    }

    public bool isFriend()
    {
        // Slot 5 on the player side is the friend; NPC slots never count as friends.
        if (m_eUser == InGameUser.Player && m_iSlotIndex == 5)
        {
            return true;
        }
        return false;
    }

    public int ElementalType { get { return m_CharacterInfo.ElementalType; } }
    public MuhanDefine.iSkillInfo LeaderSkillAttrInfo { get { return m_LeaderSkillAttrInfo; } set { m_LeaderSkillAttrInfo = value; } }

    private void SetSkill()
    {
        // Finds the passive skill and any ReuseColleague skill. When several passives target Mine,
        // the last one wins. With a stone ID above 0 the passive gains NormalLvlUpValue times
        // level minus 1 on value or chance, so 100 at level 3 adds 200; at the maximum level
        // LastLvlUpValue is added too.
        m_nReuseColleagueIndex = -1;
        m_bIsUseReuseColleague = false;
        Dictionary<int, MuhanDefine.iSkillInfo> arrSkillAttrInfo = StaticData.Instance.GetSkillInfo;

        for (int i = 0; i < m_arrSkillID.Count; ++i)
        {
            MuhanDefine.iSkillInfo info = arrSkillAttrInfo[m_arrSkillID[i]];
            if (info.SkillType == (int)ESKILL_TYPE.eSkillType_passive)
            {
                if (info.AttributeTarget2 == (int)InGameSkillTarget.Mine)
                {
                    m_PassiveSkill = info;
                    if (m_arrSkillRunID[i] > 0)
                    {
                        MuhanDefine.iSkillStoneItem SkillStoneItem = StaticData.Instance.GetSkillStoneItem[m_arrSkillRunID[i]];
                        int SkillLevel = SkillStoneItem.SkillLvl;

                        if (m_PassiveSkill.NormalLvlUpType == (byte)ESKILL_NORMAL_LEVEL_UP_TYPE.IncAttribute)
                            m_PassiveSkill.AttributeValue2 += m_PassiveSkill.NormalLvlUpValue * (SkillLevel - 1);
                        else if (m_PassiveSkill.NormalLvlUpType == (byte)ESKILL_NORMAL_LEVEL_UP_TYPE.IncAttributeProb)
                            m_PassiveSkill.AttributeProb2 += m_PassiveSkill.NormalLvlUpValue * (SkillLevel - 1);

                        if (SkillLevel == InGameDefine.MAX_SKILL_LEVEL && m_PassiveSkill.LastLvlUpType == (byte)ESKILL_LAST_LEVEL_UP_TYPE.IncAttribute)
                            m_PassiveSkill.AttributeValue2 += m_PassiveSkill.LastLvlUpValue;
                    }
                }
            }
            else if (info.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_ReuseColleague)
            {
                // The last matching index wins.
                m_nReuseColleagueIndex = i;
            }
        }
    }

    public MuhanDefine.iSkillInfo PassiveSkill { get { return m_PassiveSkill; } set { m_PassiveSkill = value; } }

    public void SetLeaderSkill(int LeaderElementalType, MuhanDefine.iSkillInfo LeaderSkillAttrInfo, int nSkillLevel)
    {
        // Folds the leader skill's level bonus into the stored copy, then applies the effect if it
        // targets Mine or the leader shares this character's element. The level multiplier is
        // level minus 1, except at the maximum level, where it is MAX_SKILL_LEVEL - 2, one less
        // than that rule gives, plus LastLvlUpValue.
        m_LeaderSkillAttrInfo = LeaderSkillAttrInfo;

        int SkillLevel = nSkillLevel;
        int newLeaderSkilllevel = SkillLevel == InGameDefine.MAX_SKILL_LEVEL? InGameDefine.MAX_SKILL_LEVEL - 2 : SkillLevel - 1;

        if(m_LeaderSkillAttrInfo.NormalLvlUpType == (byte)ESKILL_NORMAL_LEVEL_UP_TYPE.IncAttribute)
            m_LeaderSkillAttrInfo.AttributeValue2 += m_LeaderSkillAttrInfo.NormalLvlUpValue * newLeaderSkilllevel;
        else if(m_LeaderSkillAttrInfo.NormalLvlUpType == (byte)ESKILL_NORMAL_LEVEL_UP_TYPE.IncAttributeProb)
            m_LeaderSkillAttrInfo.AttributeProb2 += m_LeaderSkillAttrInfo.NormalLvlUpValue * newLeaderSkilllevel;
        
        if (SkillLevel == InGameDefine.MAX_SKILL_LEVEL)
        {
            if (m_LeaderSkillAttrInfo.LastLvlUpType == (byte)ESKILL_LAST_LEVEL_UP_TYPE.IncAttribute)
                m_LeaderSkillAttrInfo.AttributeValue2 += m_LeaderSkillAttrInfo.LastLvlUpValue;
        }
        else
        {
            // Nothing
        }

        bool bLeaderSkillorPassiveSkill = false;
        // The target and type checks read the parameter, while the amounts below come from the
        // leveled copy.
        if (LeaderSkillAttrInfo.AttributeTargetSub2 == (int)InGameSkillTarget.Mine)
        {
            bLeaderSkillorPassiveSkill = true;
        }
        else
        {
            if (LeaderElementalType == ElementalType)
            {
                bLeaderSkillorPassiveSkill = true;
            }
        }

        if (bLeaderSkillorPassiveSkill)
        {
            switch (LeaderSkillAttrInfo.AttributeType2)
            {
                case (int)ESKILL_ATTR_TYPE.eSkillAttrType_LeaderIncAttackPower:
                    // The attack bonus also updates the no-Fury baseline, so SetSkillFuryValue
                    // keeps it.
                    m_fPassiveAttackPower += m_LeaderSkillAttrInfo.AttributeValue2;
                    m_fOldPassiveAttackPower = m_fPassiveAttackPower;
                    break;
                case (int)ESKILL_ATTR_TYPE.eSkillAttrType_LeaderIncDefencePower:
                    m_fPassiveDefencePower += m_LeaderSkillAttrInfo.AttributeValue2;
                    break;
                case (int)ESKILL_ATTR_TYPE.eSkillAttrType_LeaderIncAttackSpeed:
                    // Attack speed is multiplied, so 11000 turns 1.2 into 1.32.
                    m_fAccessoryEquipItemAttackSpeed *= m_LeaderSkillAttrInfo.AttributeValue2 / 10000.0f;
                    break;
                case (int)ESKILL_ATTR_TYPE.eSkillAttrType_LeaderAmplificationHealthPoint:
                    {
                        // HP amplification raises the total by AttributeValue2/10000 minus 1 and
                        // refills current HP to it, so 12000 on 1000 gives 1200. HP must already
                        // be set by SetCharacterData.
                        float healthPercent = m_LeaderSkillAttrInfo.AttributeValue2 / 10000.0f - 1.0f;
                        float healthValue = m_iTotalHeathPoint * healthPercent;
                        m_iTotalHeathPoint += (int)healthValue;
                        m_iCurrentHP = m_iTotalHeathPoint;
                    }
                    break;
                case (int)ESKILL_ATTR_TYPE.eSkillAttrType_LeaderCritical:
                    m_iCriticalRate += m_LeaderSkillAttrInfo.AttributeValue2;
                    break;
                case (int)ESKILL_ATTR_TYPE.eSkillAttrType_LeaderCount:
                    m_CharacterInfo.CounterAttackRate += m_LeaderSkillAttrInfo.AttributeValue2;
                    break;
                case (int)ESKILL_ATTR_TYPE.eSkillAttrType_LeaderConcentrate:
                    m_iAddEffectAttibuteType2Apply += m_LeaderSkillAttrInfo.AttributeValue2;
                    break;
                case (int)ESKILL_ATTR_TYPE.eSkillAttrType_LeaderResist:
                    m_iAddEffectAttributeType2Resistance += m_LeaderSkillAttrInfo.AttributeValue2;
                    break;
            }
        }
    }

    private void CheckSkillRepeatedly()
    {
        // Straight-hit passive, one step per outgoing hit. A roll at or below AttributeProb2/100
        // starts it and saves the critical rate. If the next hit comes within KeepTime
        // milliseconds its rate is 10000, which Damage reads as 100 and so crits on every roll;
        // otherwise the rate is restored. The hit after that restores the rate and rolls again.
        if (m_PassiveSkill.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_Repeatedly)
        {
            if (m_bIsStartStraightHit)
            {
                float fTime = Time.time - m_fStraightHitTime;
                
                m_bIsStartStraightHit = false;
                m_bIsEndStraightHit = true;
                
                if(fTime > m_PassiveSkill.KeepTime / 1000.0f)
                {
                    m_iCriticalRate = m_nOldCriticalRate;
                } 
                else 
                {
                    m_iCriticalRate = 10000;
                    m_fStraightHitTime = Time.time;
                }
             } else 
             {
                 if (m_bIsEndStraightHit)
                 {
                     m_iCriticalRate = m_nOldCriticalRate;
                     m_bIsEndStraightHit = false;
                 }
                
                int nRand = UnityEngine.Random.Range(1, 101);
                if (nRand <= m_PassiveSkill.AttributeProb2 / 100)
                {
                    m_bIsStartStraightHit = true;
                    m_bIsEndStraightHit = false;
                    m_fStraightHitTime = Time.time;
                    m_nOldCriticalRate = m_iCriticalRate;
                }
            }
        }
    }

    private void CheckSkillChangeChar(bool isSkillDamage)
    {
        // Swaps the character out after damage. Player characters may swap except in stress tests,
        // and NPCs only in PvP; friends and skill damage do not trigger it.
        bool bSkillCharChange = false;
        if (m_eUser == InGameUser.Player)
        {
            if (MuhanDefine.StartGameInfo.GameType != EGAME_TYPE.eGameType_BreakDownStressForObject &&
                MuhanDefine.StartGameInfo.GameType != EGAME_TYPE.eGameType_BreakDownStressForNPC)
            {
                bSkillCharChange = true;
            }
        }
        else
        {
            if (MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle)
            {
                bSkillCharChange = true;
            }
        }

        if (bSkillCharChange && !isFriend() && !isSkillDamage)
        {
            if(m_bIsSkillGuard)
            {
                // The guard swap passes the HP percent to the character manager, which returns a
                // replacement index or a negative value for none.
                float fPercent = (float)m_iCurrentHP / m_iTotalHeathPoint * 100f;
                int nSelectIndex = InGameSystem.Instance.m_CharacterManager.FindGuardCharIndex(m_eUser, m_iSlotIndex, fPercent);
                if (nSelectIndex >= 0)
                {
                    InGameSystem.Instance.ChangeCharacter(nSelectIndex, m_eUser);
                    m_CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Protect, null, 0);
                }
            }

            if (m_PassiveSkill.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_Escape)
            {
                float fPercent = (float)m_iCurrentHP / m_iTotalHeathPoint * 100f;
                // Escape can trigger at or below AttributeValue2/100 percent HP, so 3000 means 30%
                // or less, and then rolls AttributeProb2/100.
                if (fPercent <= (m_PassiveSkill.AttributeValue2 / 100f))
                {
                    if (UnityEngine.Random.Range(1, 101) <= m_PassiveSkill.AttributeProb2 / 100)
                    {
                        int nSelectIndex = InGameSystem.Instance.m_CharacterManager.FindEscapeCharIndex(m_iSlotIndex, m_eUser);

                        if (nSelectIndex >= 0)
                        {
                            InGameSystem.Instance.ChangeCharacter(nSelectIndex, m_eUser);
                            m_CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Escape, null, 0);
                        }
                    }
                }
            }
        }
    }

    private void CheckSkillHyena(int iRnadAttackPower)
    {
        int nValue = 0;
        if (InGameSystem.Instance.IsSkillHyena(m_eUser, ref nValue))
        {
            // When InGameSystem reports an active Hyena effect for this side, nValue/10000 of the
            // damage goes to SkillHyena, so 2000 on 150 gives 30.
            float fHyenaValue = iRnadAttackPower * (nValue / 10000.0f);
            InGameSystem.Instance.SkillHyena(m_eUser, (int)fHyenaValue);
            m_CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_BloodSucking, null, 0);
        }
    }

    private void CheckSkillFeverRob()
    {
        // Rolls AttributeProb2/100 on each outgoing hit unless this side is already in fever, and
        // steals AttributeValue2/10000 of fever.
        if (m_PassiveSkill.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_FeverRob)
        {
            if (InGameSystem.Instance.IsFeverPlayerMode(m_eUser))
                return;

            if (UnityEngine.Random.Range(1, 101) <= m_PassiveSkill.AttributeProb2 / 100)
            {
                 InGameSystem.Instance.SkillFeverSteal(m_eUser, m_PassiveSkill.AttributeValue2 / 10000.0f);
            }
        }
    }

    private void CheckSkillFeverCharge()
    {
        // Same roll as Fever Rob, but it charges this side's fever by AttributeValue2/10000.
        if (m_PassiveSkill.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_FeverCharge)
        {
            if (InGameSystem.Instance.IsFeverPlayerMode(m_eUser))
                return;

            if (UnityEngine.Random.Range(1, 101) <= m_PassiveSkill.AttributeProb2 / 100)
            {
                InGameSystem.Instance.SkillFeverCharge(m_eUser, m_PassiveSkill.AttributeValue2 / 10000.0f);
            }
        }
    }

    private void CheckSkillFury()
    {
        // Fury can trigger once HP is at or below 30%, rolling AttributeProb2/100 after each
        // non-lethal damage, and then stays on.
        if (m_PassiveSkill.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_Fury)
        {
            if (m_bIsFury)
                return;

            float fPercent = (float)m_iCurrentHP / m_iTotalHeathPoint * 100f;
            if (fPercent <= 30f)
            {
                if (UnityEngine.Random.Range(1, 101) <= m_PassiveSkill.AttributeProb2 / 100)
                {
                    m_bIsFury = true;
                }
            }
        }
    }

    private void SetSkillFuryValue()
    {
        // Recomputes the bonus from the no-Fury baseline, so repeated calls never stack the Fury
        // value.
        if (m_PassiveSkill.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_Fury)
        {
            if (m_bIsFury)
                m_fPassiveAttackPower = m_fOldPassiveAttackPower + m_PassiveSkill.AttributeValue2;
            else
                m_fPassiveAttackPower = m_fOldPassiveAttackPower;
        }
    }

    public void StopCurAni()
    {
        // Clears every action bool, the buffered input and the queued AI attacks.
        m_Animator.SetBool("Blow_Bottom_A", false);
        m_Animator.SetBool("Blow_Bottom_B", false);
        m_Animator.SetBool("Blow_Bottom_C", false);
        m_Animator.SetBool("Blow_A", false);
        m_Animator.SetBool("Blow_B", false);
        m_Animator.SetBool("Blow_C", false);
        m_Animator.SetBool("CAttackStun", false);
        m_Animator.SetBool("CAttackStuning", false);
        m_Animator.SetBool("Attack", false);
        m_Animator.SetBool("Fever", false);
        m_Animator.SetBool("Defense", false);
        m_Animator.SetBool("Invincible", false);
        m_Animator.SetBool("Down", false);
        m_bPrecedeInput = false;
        m_iAIAttack = 0;
    }

    public void ForceAIPartten( string strForceAniTag, string strForceAniBool )
    {
        // The Idle tag stops every action unless the character is already idle. Any other tag sets
        // the given bool when its state is not current.
        if (strForceAniTag.Equals("Idle"))
        {
            if (m_Animator.GetCurrentAnimatorStateInfo(0).IsTag(strForceAniTag) == false)
                StopCurAni();
        }
        else
        {
            if (m_Animator.GetCurrentAnimatorStateInfo(0).IsTag(strForceAniTag) == false)
                m_Animator.SetBool(strForceAniBool, true);
        }
    }

    public void SetCharacterState(MuhanDefine.CharacterState _State)
    {
        // KO and Victory cannot be replaced here; every other state can.
        if (m_CharacterInfo.State != MuhanDefine.CharacterState.KO &&
            m_CharacterInfo.State != MuhanDefine.CharacterState.Victory)
            m_CharacterInfo.State = _State;
    }

    public Animator GetAnimator { get { return m_Animator; } }
    public InGameUser IsUser { get { return m_eUser; } }
    public bool IsFeverMode { get { return m_bFeverMode; } }
    public MuhanDefine.iCharacterInfo GetCharacterInfo { get { return m_CharacterInfo; } }

    public float AccessoryEquipItemAttackSpeed { get { return m_fAccessoryEquipItemAttackSpeed; } }
    public float EquipItemChangeCoolTime { get { return m_fVehicleEquipItemChangeCoolTime; } }
    public float SkillEndTime { get { return m_fSkillEndCheckTime; } set { m_fSkillEndCheckTime = value; } }
    public float AppearanceEndTime { get { return m_fAppearanceSpeechEndCheckTime; } set { m_fAppearanceSpeechEndCheckTime = value; } }
    public int TotalHP { get { return m_iTotalHeathPoint; } }
    public int Combo { get { return m_iCombo; } set { m_iCombo = value; } }
    public int HitSoundCombo { get { return m_iHitSoundCombo; } set { m_iHitSoundCombo = value; } }
    public int AttackCount { get { return m_iAttackCount; } }
    public int AI_AttackCount { get { return m_iAIAttack; } set { m_iAIAttack = value; } }
    public int SlotIndex { get { return m_iSlotIndex; } }
    public int CurrentHP
    {
        get
        {
            return m_iCurrentHP;
        }
        set
        {
            // Unlike writing m_iCurrentHP, this setter also marks KO at 0 or below. It does not
            // notify InGameSystem.
            if (value <= 0)
            {
                m_CharacterInfo.State = MuhanDefine.CharacterState.KO;
            }
            m_iCurrentHP = value;
        }
    }

    /// <summary>
    /// Each of these properties reads and writes the Int of its sAntiHackInt holder.
    /// </summary>
    public int m_iCurrentHP
    {
        get { return m_iXORCurrentHP.Int; }
        set { m_iXORCurrentHP.Int = value; }
    }
    public int m_iTotalHeathPoint
    {
        get { return m_iXORTotalHP.Int; }
        set { m_iXORTotalHP.Int = value; }
    }

    public int m_iEquipItemAttackPower
    {
        get { return m_iXOREquipItemAttackPower.Int; }
        set { m_iXOREquipItemAttackPower.Int = value; }
    }
    public int m_iEquipItemDefensePower
    {
        get { return m_iXOREquipItemDefensePower.Int; }
        set { m_iXOREquipItemDefensePower.Int = value; }
    }
    public int NormalAttackPower
    {
        get { return m_iXORNormalAttackPower.Int; }
        set { m_iXORNormalAttackPower.Int = value; }
    }
    public int m_NormalDefensePower
    {
        get { return m_iXORNormalDefensePower.Int; }
        set { m_iXORNormalDefensePower.Int = value; }
    }
    public int m_iCriticalRate
    {
        get { return m_XORCriticalRate.Int; }
        set { m_XORCriticalRate.Int = value; }
    }

    public int m_iCriticalAttackPower
    {
        get { return m_XORCriticalAttackPower.Int; }
        set { m_XORCriticalAttackPower.Int = value; }
    }
    public int m_iRealAttackPower
    {
        get { return m_XORRealAttackPower.Int; }
        set { m_XORRealAttackPower.Int = value; }
    }
    public int m_iAddEffectAttibuteType2Apply
    {
        get { return m_XORAddEffectAttibuteType2Apply.Int; }
        set { m_XORAddEffectAttibuteType2Apply.Int = value; }
    }
    public int m_iAddEffectAttributeType2Resistance
    {
        get { return m_XORAddEffectAttibuteType2Resistance.Int; }
        set { m_XORAddEffectAttibuteType2Resistance.Int = value; }
    }

    public bool SetCounterAttackStun { set { m_bCounterAttackStun = value; } }
    public bool GetCounterAttackStun { get { return m_bCounterAttackStun; } }

    public GameObject GetTranscendReinForceObjectPosition
    {
        get { return m_objTranscendReinforce; }
    }

    public List<int> GetSkillID
    {
        get { return m_arrSkillID; }
    }

    public List<int> GetSkillRunID
    {
        get { return m_arrSkillRunID; }
    }

    public int GetAddEffectResistance 
    {
        get
        {
            return m_iAddEffectAttributeType2Resistance;
        }
    }

    public CharacterEffect CharacterEffect
    {
        get { return m_CharacterEffect; }
    }

    /// <summary>
    /// Defaults to true. When false, OnEnable and RefereshAnimatorController use the out-of-game
    /// layer, and SetOutGameObjectHandPosition attaches weapons.
    /// </summary>
    public bool CurrentInGameSceneCheck { get { return m_bCurrentInGameSceneCheck; } set { m_bCurrentInGameSceneCheck = value; } }

    private bool m_bCurrentInGameSceneCheck = true;

    public bool PrecedeInput { get { return m_bPrecedeInput; } set { m_bPrecedeInput = value; } }
    public Dictionary<int, BaseSkill> GetBaseSkill { get { return m_arrBaseSkill; } }

    public void SetBlowDisable()
    {
        // Like StopCurAni, but it also clears the counter check flag through SetCounterAttackState
        // and leaves the queued AI attacks.
        m_Animator.SetBool("Blow_Bottom_A", false);
        m_Animator.SetBool("Blow_Bottom_B", false);
        m_Animator.SetBool("Blow_Bottom_C", false);
        m_Animator.SetBool("Blow_A", false);
        m_Animator.SetBool("Blow_B", false);
        m_Animator.SetBool("Blow_C", false);
        m_Animator.SetBool("CAttackStun", false);
        m_Animator.SetBool("CAttackStuning", false);
        m_Animator.SetBool("Attack", false);
        m_Animator.SetBool("Fever", false);
        m_Animator.SetBool("Defense", false);
        m_Animator.SetBool("Down", false);
        SetCounterAttackState(false);
        m_bPrecedeInput = false;
    }

    public void SetFullHP()
    {
        // Assigns the total-HP holder to the current-HP holder, so CurrentHP reads the total
        // afterwards.
        m_iXORCurrentHP = m_iXORTotalHP;
    }

    public bool IsPossiveSkill
    {
        get 
        {
            // True in the Attack, Defense, Idle and six blow states.
            AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(0);
            if (state.IsTag("Attack") || state.IsTag("Defense") || state.IsTag("Idle") || state.IsTag("Attack") ||
               state.IsTag("Blow_A") || state.IsTag("Blow_B") || state.IsTag("Blow_C") ||
               state.IsTag("Blow_Bottom_A") || state.IsTag("Blow_Bottom_B") || state.IsTag("Blow_Bottom_C"))
            {
                return true;
            }
            return false;
        }
    }

    private void SetCounterAttackState(bool bOn)
    {
        // The animator's Invincible bool is the counter stance. Hit turns hits into counter stuns
        // and Damage takes no HP while it is set.
        m_Animator.SetBool("Invincible", bOn );
        SetCounterAttackCheck = bOn;
    }

    public int IngamePosIndex
    {
        get { return m_iIngamePosIndex; }
        set { m_iIngamePosIndex = value; }
    }

    public MuhanDefine.iCharacterSound CharacterSound { get { return m_CharacterSoundInfo; } }

    public MuhanDefine.iSkillSound GetCharacterSkillSound( int _SkillID ) {
        // Returns the default value for an unknown ID.
        MuhanDefine.iSkillSound iSS;
        if( m_SkillSoundInfo.TryGetValue(_SkillID, out iSS) )
            return iSS;
        return iSS;
    }

    public bool IsFeverKO
    {
        get { return m_bFeverKO; }
    }

    public bool SetFeverKO
    {
        set { m_bFeverKO = value; }
    }

    public bool IsSkillEnd
    {
        get { return m_bSkillEndCheck; }
    }

    public bool IsAppearanceEnd
    {
        get { return m_bAppearanceSpeechEndCheck; }
    }

    public bool IsSkiilAttribute2Apply
    {
        get { return m_bSkillAttribute2Apply; }
    }

    public bool SetSkillEndCheck
    {
        set { m_bSkillEndCheck = value; }
    }

    public bool isCounterAttackCheck
    {
        get { return m_bCounterAttackCheck; }
    }

    public bool IsSkillGuard
    {
        set { m_bIsSkillGuard = value; }
    }

    public bool bIsFury
    {
        get { return m_bIsFury; }
        set { m_bIsFury = value; }
    }

    public bool IsDisplSkill
    {
        get
        {
            BaseSkill attr;
            bool bDispelAttribute = false;
            // These getters report whether the matching component exists and is currently running.
            if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Dispel, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Dispel))
            {
                bDispelAttribute = true;
            }
            return bDispelAttribute;
        }
    }

    public bool IsSeal
    {
        get
        {
            BaseSkill attr;
            if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Seal, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Seal))
            {
                return true;
            }
            return false;
        }
    }

    public bool IsInvincible
    {
        get
        {
            BaseSkill attr;
            if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Invincible, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Invincible))
            {
                return true;
            }
            return false;
        }
    }

    public bool IsStun
    {
        get 
        {
            BaseSkill attr;
            if (m_arrBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Sturn, out attr) && attr.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Sturn))
            {
                return true;
            }
            return false;
        }
    }

    private bool IsIgnoreGuard()
    {
        // Reads the stone for the skill at InGameSystem's current skill index from this
        // character's list; without a stone the level is the default. Only a max-level skill whose
        // last-level type is IgnoreGuard ignores guard.
        int nSkillRundID =GetSkillRunID[InGameSystem.Instance.GetSkillIndex];

        int SkillLevel = InGameDefine.DEFAULT_SKILL_LEVEL;
        if (nSkillRundID > 0)
        {
            MuhanDefine.iSkillStoneItem SkillStoneItem = StaticData.Instance.GetSkillStoneItem[nSkillRundID];
            SkillLevel = SkillStoneItem.SkillLvl;
        }

        // 마지막 레벨01 속성 정보
        ESKILL_LAST_LEVEL_UP_TYPE LastLevelUpType = (ESKILL_LAST_LEVEL_UP_TYPE)InGameSystem.Instance.SkillInfo.LastLvlUpType;
        bool bIsIgnoreGuard = false;
        if (SkillLevel == InGameDefine.MAX_SKILL_LEVEL && LastLevelUpType == ESKILL_LAST_LEVEL_UP_TYPE.IgnoreGuard)
        {
            bIsIgnoreGuard = true;
        }
        return bIsIgnoreGuard;
    }

    public bool IsDefense()
    {
        // Checks the opposing animator. Guarding counts unless the skill ignores guard, and when
        // it does not count, the opponent's Defense and Attack bools are cleared as a side effect.
        Animator animator = m_eUser == InGameUser.Player ?
            InGameSystem.Instance.NPCCharacter.GetAnimator : InGameSystem.Instance.PlayerCharacter.GetAnimator;

        if(IsIgnoreGuard() == false)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsTag("Defense"))
                return true;
        }

        animator.SetBool("Defense", false);
        animator.SetBool("Attack", false);
        return false;
    }

    public bool SetAppearanceEndCheck
    {
        set { m_bAppearanceSpeechEndCheck = value; }
    }

    public bool SetCounterAttackCheck
    {
        set { m_bCounterAttackCheck = value; }
    }

    public int ReuseColleagueIndex
    {
        get { return m_nReuseColleagueIndex; }
    }

    public bool IsUseReuseColleague
    {
        set { m_bIsUseReuseColleague = value; }
        get { return m_bIsUseReuseColleague; }
    }

    public bool IsForceAi { get { return m_bIsForceAi; } set { m_bIsForceAi = value; } }
}
