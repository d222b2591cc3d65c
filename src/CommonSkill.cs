/*
 * Tracks timed buffs, debuffs and a heal-over-time for one battle side, shows them as icons in
 * four slots mirrored across two icon sets, and ends them when their time runs out. SetSkillData
 * and SetLeaderSkillData start effects; each takes the first slot whose first-set icon is hidden,
 * and every started effect's info is stored in a dictionary keyed by attribute type. Update calls
 * ApplyAttributeSkill once per frame, which adds elapsed time, fills each icon's cover, heals
 * every half second for the heal-over-time, and calls StopAttriButeSkill once the duration is
 * reached or this side is knocked out during a KO state. Leader effects get a slot and an entry
 * but no flag or timer, so nothing here ends them one by one. SetUserData picks the side; until it
 * is called, the side is Player.
 */
using SytaLin;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every slot loop reads the public arrays at indices 0 through 3, so each array must hold at least
/// four elements. Index i in every array belongs to the same slot.
/// </summary>
public class CommonSkill : MonoBehaviour
{
    /// <summary>
    /// Sprite names for the seven timed effects. The matching SetSkillData case writes the same
    /// name to both icon sets of the slot it takes.
    /// </summary>
    private const string m_IncAttackPowerIconSpriteName = "Skill_20009";
    private const string m_IncAttackSpeedSpriteName = "Skill_20010";
    private const string m_IncDefensePowerSpriteName = "Skill_20011";
    private const string m_DotHPSpriteName = "Skill_20006";
    private const string m_DecAttackPowerSpriteName = "Skill_20012";
    private const string m_DecAttackSpeedSpriteName = "Skill_20013";
    private const string m_DecDefencePowerSpriteName = "Skill_20014";

    /// <summary>
    /// Sprite names for the eight leader effects. Only SetLeaderSkillData uses them.
    /// </summary>
    private const string m_LeaderIncAttackPower = "Skill_20026";
    private const string m_LeaderIncDefencePower = "Skill_20027";
    private const string m_LeaderIncAttackSpeed = "Skill_20028";
    private const string m_LeaderAmplificationHealthPoint = "Skill_20029";
    private const string m_LeaderCritical = "Skill_20030";
    private const string m_LeaderCount = "Skill_20031";
    private const string m_LeaderConcentrate = "Skill_20032";
    private const string m_LeaderResist = "Skill_20033";

    // 여러개의 이펙트를 콘티뉴어스로 받을 수 있는 갯수
    private const int MAX_CONTINUOUS_COMMONSKILL_VALUE = 4;

    // 아이콘 Object
    public GameObject[] m_objSkillIcon_1 = null;
    /// <summary>
    /// Second icon set. Every change to a slot in the first set is repeated here at the same index.
    /// Only the first set's activeSelf decides whether a slot is free.
    /// </summary>
    public GameObject[] m_objSkillIcon_2 = null;

    // 스킬 아이콘
    public UISprite[] m_SkillIconTexture_1 = null;
    /// <summary>
    /// Sprites whose spriteName selects the icon image for a slot, one per set.
    /// </summary>
    public UISprite[] m_SkillIconTexture_2 = null;

    // 스킬 아이콘 커버
    public UISprite[] m_SkillIconCover_1 = null;
    /// <summary>
    /// Overlays whose fillAmount ApplyAttributeSkill drives from 0 toward 1 while a timed effect
    /// runs. Leader effects switch them off.
    /// </summary>
    public UISprite[] m_SkillIconCover_2 = null;

    // 스킬 아이콘 백 
    public GameObject[] m_SkillIconBack_1 = null;
    /// <summary>
    /// Background objects shown and hidden together with the icon in the same slot.
    /// </summary>
    public GameObject[] m_SkillIconBack_2 = null;

    /// <summary>
    /// Skill info for each started effect, keyed by AttributeType2. Timed entries hold KeepTime in
    /// seconds, and a timed effect only advances while both its flag is set and its entry is
    /// present.
    /// </summary>
    private Dictionary<int, MuhanDefine.iSkillInfo> m_arrSkillAttrInfo = new Dictionary<int, MuhanDefine.iSkillInfo>();

    /// <summary>
    /// Slot chosen for each timed effect when it started. StopAttriButeSkill and
    /// ApplyAttributeSkill use it to reach that effect's icon, back and cover.
    /// </summary>
    private int m_iAttackPowerIconIndex = 0;
    private int m_iAttackSpeedIconIndex = 0;
    private int m_iDefensePowerIconIndex = 0;
    private int m_iDotHPIconIndex = 0;
    private int m_iDecAttackPowerIconIndex = 0;
    private int m_iDecAttackSpeedIconIndex = 0;
    private int m_iDecDefencePowerIconIndex = 0;

    // 공격력 증가 상태 체크
    private bool m_bIncAttackPower = false;
    // 공격속도 증가상태 체크
    private bool m_bIncAttackSpeed = false;
    // 방어력 증가 상태 체크
    private bool m_bIncDefensePower = false;
    // 도트 HP 상태 체크
    private bool m_bDotHP = false;
    // 공격력 감소 상태 체크
    private bool m_bDecAttackPower = false;
    // 공격속도 감소상태 체크
    private bool m_bDecAttackSpeed = false;
    // 방어력 감소 상태 체크
    private bool m_bDecDefencePower = false;

    // 각 컨디션의 KeepTime을 계산해줄 변수
    private float m_fIncAttackPowerKeepTime = 0.0f;
    /// <summary>
    /// Seconds elapsed since each timed effect started. They count up toward the entry's KeepTime
    /// rather than down, and are reset to 0 when the effect stops.
    /// </summary>
    private float m_fIncAttackSpeedKeepTime = 0.0f;
    private float m_fIncDefensePowerKeepTime = 0.0f;
    private float m_fDotHPKeepTime = 0.0f;
    private float m_fDecAttackPowerKeepTime = 0.0f;
    private float m_fDecAttackSpeedKeepTime = 0.0f;
    private float m_fDecDefencePowerKeepTime = 0.0f;
    /// <summary>
    /// Seconds since the last heal tick of the heal-over-time. A tick fires once it reaches 0.5,
    /// and the remainder is carried into the next interval.
    /// </summary>
    private float m_fDotHPHealTimeCheck = 0.0f;

    // 유저 정보
    private InGameUser m_eUser = InGameUser.Player;

    ///////////////////////////////////////////////////////////////////////////////////////////////////////////

    private void Awake()
    {
    }

    void Start()
    {
    }

    /// <summary>
    /// Drives the countdown of every running timed effect once per frame. Nothing else in this
    /// component advances time.
    /// </summary>
    void Update()
    {
        ApplyAttributeSkill();
    }

    /// <summary>
    /// Chooses whose characters this component heals, whose KO state it checks and which side it
    /// names to InGameSystem.
    /// </summary>
    public void SetUserData(InGameUser isUser)
    {
        m_eUser = isUser;
    }

    // 스킬 데이터 넣어주기
    // 스킬 버틀 효과 미리 체크
    // 중복되는 스킬의 경우 예전 스킬을 없앤다.
    public void SetSkillData(MuhanDefine.iSkillInfo info)
    {
        // Targets 1 and 2 are dropped entirely. They get no start notice, no icon and no entry.
        if (info.AttributeTarget2 == 1 || info.AttributeTarget2 == 2)
            return;

        // When the same attribute type arrives again, the old entry is dropped, its icon slot
        // freed and its elapsed time goes back to zero, so the new duration counts from the start.
        if (m_arrSkillAttrInfo.ContainsKey(info.AttributeType2) == true)
        {
            // Only the seven timed types have a stop case, so for any other type nothing is
            // removed here.
            StopAttriButeSkill((ESKILL_ATTR_TYPE)info.AttributeType2);
        }

        ESKILL_ATTR_TYPE eType = (ESKILL_ATTR_TYPE)info.AttributeType2;
      
        InGameUser tEtarget = m_eUser;
        // Every type that passes the target check is announced here, including the instant heals
        // and types with no case below.
        InGameSystem.Instance.PlaySkillAtrribute(tEtarget, eType);

        // Types without a case are announced above but otherwise left alone. Only the timed cases
        // add an entry and set a flag.
        switch (eType)
        {
            // 공격력 증가 아이콘
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower: // 공격력 증가
                {
                    // Takes the lowest slot whose first-set icon is hidden. If all four are shown,
                    // no icon is drawn and m_iAttackPowerIconIndex keeps its earlier value, while
                    // the effect still starts below.
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_IncAttackPowerIconSpriteName;

                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_IncAttackPowerIconSpriteName;

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            // Stored so the countdown and the stop code can reach this slot later.
                            m_iAttackPowerIconIndex = i;

                            break;
                        }
                    }

                   
                    // Scaled by 0.001 so it compares with the seconds summed from Time.deltaTime.
                    // A KeepTime of 5000 gives a 5 second effect.
                    info.KeepTime = info.KeepTime * 0.001f;
                    // StopAttriButeSkill above has removed an old entry, so this Add cannot throw
                    // for a duplicate.
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);

                    // This flag is what makes ApplyAttributeSkill count the effect. It is set
                    // after the entry exists, so the countdown finds both.
                    m_bIncAttackPower = true;
                }
                break;

            // 공격속도 증가 아이콘
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed: // 공속
                {
                    // Same slot search as for attack power. The chosen slot is kept in
                    // m_iAttackSpeedIconIndex.
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_IncAttackSpeedSpriteName;

                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_IncAttackSpeedSpriteName;

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            m_iAttackSpeedIconIndex = i;
    

                            break;
                        }
                    }

                    // Same 0.001 scaling to seconds as the other timed effects.
                    info.KeepTime = info.KeepTime * 0.001f;
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);

                    // Turns on the attack speed countdown in ApplyAttributeSkill and makes
                    // CommonActiveSkillCheck report this effect.
                    m_bIncAttackSpeed = true;
                }
                break;

            // 방어력 증가 아이콘
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower: // 방어력
                {
                    // Same slot search. The chosen slot is kept in m_iDefensePowerIconIndex.
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_IncDefensePowerSpriteName;

                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_IncDefensePowerSpriteName;

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            m_iDefensePowerIconIndex = i;

                            break;
                        }
                    }
                       
                    // Stored in seconds. The entry replaces one removed by the stop call above.
                    info.KeepTime = info.KeepTime * 0.001f;
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);

                    m_bIncDefensePower = true;
                }
                break;

            // 도트힐 HP
            case ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery: // 도트 HP
                {
                    // The heal-over-time takes a slot like the buffs do. The heals themselves
                    // happen in ApplyAttributeSkill every half second.
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_DotHPSpriteName;

                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_DotHPSpriteName;

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            m_iDotHPIconIndex = i;
                            break;
                        }
                    }

              

                    // KeepTime sets how long the heals continue. With 0.5 s ticks, a 5 second
                    // effect heals about ten times.
                    info.KeepTime = info.KeepTime * 0.001f;
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);

                    // From here on, ApplyAttributeSkill both counts this effect down and heals
                    // every 0.5 s.
                    m_bDotHP = true;
                }
                break;

            // 힐 HP.
            case ESKILL_ATTR_TYPE.eSkillAttrType_Recovery: // 힐 HP
                {
                    // Instant heal applied once to every slot in this side's list, with no icon,
                    // entry or flag. The list is PlayerChange or NPCChange depending on m_eUser.
                    List<CharacterSlot> arrSlot = m_eUser == InGameUser.Player ? InGameSystem.Instance.m_CharacterManager.PlayerChange : InGameSystem.Instance.m_CharacterManager.NPCChange;
                    for (int i = 0; i < arrSlot.Count; ++i)
                    {
                        CharacterSlot tSlot = arrSlot[i];
                        // Empty slots are skipped and get no HP update.
                        if (tSlot.GetCharacter == null)
                            continue;

                        // AttributeValue2 is a ratio in ten-thousandths of TotalHP. With TotalHP
                        // 2000 and a value of 1500, the heal is 2000 × 0.15 = 300 HP, truncated to
                        // an int when applied.
                        float fHealHP = tSlot.GetCharacter.TotalHP * (info.AttributeValue2 / 10000f);

                        bool bSpecialHPCheck = false;
                        int iSpecialHPValue = 0;
                        Dictionary<int, BaseSkill> PlayerSkill = tSlot.GetCharacter.GetBaseSkill;

                        BaseSkill sSkillInfo;
                        // If the character holds an amplification skill that is switched on, its
                        // GetSaveValue replaces TotalHP as the cap for this heal.
                        if (PlayerSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint, out sSkillInfo) == true)
                        {
                            if (sSkillInfo.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint) == true)
                            {
                                bSpecialHPCheck = true;
                                iSpecialHPValue = sSkillInfo.GetSaveValue;
                            }
                        }

                        // Trace with TotalHP 2000 and a heal of 300: at 1800 HP the sum 2100
                        // reaches the cap, so HP becomes 2000; at 1000 HP it falls to the last
                        // branch and becomes 1300. With amplification saved as 2500, 2400 HP
                        // becomes 2500. Both capping branches run before the friend check.
                        if ((tSlot.GetCharacter.CurrentHP + (int)fHealHP) >= tSlot.GetCharacter.TotalHP && bSpecialHPCheck == false)
                            tSlot.GetCharacter.CurrentHP = tSlot.GetCharacter.TotalHP;
                        else if (bSpecialHPCheck == true && ((tSlot.GetCharacter.CurrentHP + (int)fHealHP) >= iSpecialHPValue))
                            tSlot.GetCharacter.CurrentHP = iSpecialHPValue;
                        else
                        {
                            // Below the cap, a non-friend slot always gets the heal. A friend slot
                            // gets it only when the game rule turns on friend auto battle.
                            if (tSlot.m_IsFriend == false)
                            {
                                tSlot.GetCharacter.CurrentHP += (int)fHealHP;
                            }
                            else
                            {
                                if (InGameSystem.Instance.InGameRule.IsFriendAutoBattle)
                                {
                                    tSlot.GetCharacter.CurrentHP += (int)fHealHP;
                                }
                            }
                        }

                        // Refreshes this side's HP display. It runs once for every non-empty slot,
                        // whether or not that slot's HP changed.
                        InGameSystem.Instance.UpdateHP(m_eUser, false, true);

                    }
                }
                break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_RecoveryCondition:
                {
                    // Clears conditions through the side's Character rather than through this
                    // component. Nothing is stored or shown for this type.
                    Character PlayerCharacter = (m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter);
                    PlayerCharacter.AttrRecoveryCondition();
                }
                break;

            // 공격력 감소 아이콘
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower: // 공격력 감소
            {
                    // Same slot search for the attack power debuff. The chosen slot is kept in
                    // m_iDecAttackPowerIconIndex.
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_DecAttackPowerSpriteName;

                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_DecAttackPowerSpriteName;

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            m_iDecAttackPowerIconIndex = i;

                            break;
                        }
                    }

                    // Stored in seconds like the buffs. The debuff also ends early if this side is
                    // knocked out in a KO state.
                    info.KeepTime = info.KeepTime * 0.001f;
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);

                    m_bDecAttackPower = true;
                }
            break;

            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed: // 공속
            {
                    // Same slot search for the attack speed debuff. The chosen slot is kept in
                    // m_iDecAttackSpeedIconIndex.
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_DecAttackSpeedSpriteName;

                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_DecAttackSpeedSpriteName;

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            m_iDecAttackSpeedIconIndex = i;

                            break;
                        }
                    }

                    // Same 0.001 scaling to seconds.
                    info.KeepTime = info.KeepTime * 0.001f;
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);

                    m_bDecAttackSpeed = true;
                }
            break;

            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower: // 방어력
            {
                    // Same slot search for the defence debuff. The chosen slot is kept in
                    // m_iDecDefencePowerIconIndex.
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_DecDefencePowerSpriteName;

                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_DecDefencePowerSpriteName;

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            m_iDecDefencePowerIconIndex = i;

                            break;
                        }
                    }

                    info.KeepTime = info.KeepTime * 0.001f;
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);

                    // Makes the defence debuff visible to ApplyAttributeSkill,
                    // CommonActiveSkillCheck and AttriRecoveryCondition.
                    m_bDecDefencePower = true;
                }
                break;

        }
    }

    /// <summary>
    /// Starts a leader effect: shows its icon with the cover off and stores its info. It sets no
    /// flag, timer or index and sends no start notice, so the icon stays up until SetAllActive
    /// hides every slot. Targets 1 and 2 are dropped as in SetSkillData.
    /// </summary>
    public void SetLeaderSkillData(MuhanDefine.iSkillInfo info)
    {
        if (info.AttributeTarget2 == 1 || info.AttributeTarget2 == 2)
            return;

        // For a repeated type only the entry is removed, which keeps the Add at the end of each
        // case from throwing.
        if (m_arrSkillAttrInfo.ContainsKey(info.AttributeType2) == true)
            m_arrSkillAttrInfo.Remove(info.AttributeType2);

     
        ESKILL_ATTR_TYPE eType = (ESKILL_ATTR_TYPE)info.AttributeType2;

        // Types without a leader case add nothing, not even an entry.
        switch (eType)
        {
            case ESKILL_ATTR_TYPE.eSkillAttrType_LeaderIncAttackPower: //나는, 생명을 거두는 사자가 되리. 물리 공격력 증가.
                {
                    // Same lowest-free-slot search as the timed effects. If no slot is free, no
                    // icon is drawn but the entry is still added.
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_LeaderIncAttackPower;
                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_LeaderIncAttackPower;

                            // Covers are hidden because leader effects have no countdown to show.
                            m_SkillIconCover_1[i].gameObject.SetActive(false);
                            m_SkillIconCover_2[i].gameObject.SetActive(false);

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            break;
                        }
                    }

                    // Readable through GetCommonSkill and SkillAttrInfo. ApplyAttributeSkill never
                    // reads leader entries.
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);
                }
                break;

            case ESKILL_ATTR_TYPE.eSkillAttrType_LeaderIncDefencePower: //칼슘 섭취!. 물리 방어력 증가.
                {
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_LeaderIncDefencePower;
                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_LeaderIncDefencePower;

                            m_SkillIconCover_1[i].gameObject.SetActive(false);
                            m_SkillIconCover_2[i].gameObject.SetActive(false);

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            break;
                        }
                    }

                    // Same pattern for every leader case: one free slot, covers off, one entry.
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);
                }
                break;

            case ESKILL_ATTR_TYPE.eSkillAttrType_LeaderIncAttackSpeed: //프로 게이머! 공격 속도 증가.
                {
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_LeaderIncAttackSpeed;
                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_LeaderIncAttackSpeed;

                            m_SkillIconCover_1[i].gameObject.SetActive(false);
                            m_SkillIconCover_2[i].gameObject.SetActive(false);

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            break;
                        }
                    }

                    // No slot index is kept, so no code here can later hide this slot on its own.
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);
                }
                break;

            case ESKILL_ATTR_TYPE.eSkillAttrType_LeaderAmplificationHealthPoint: //퐈퐈퐈이팅!, 최대 HP 증가.
                {
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_LeaderAmplificationHealthPoint;
                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_LeaderAmplificationHealthPoint;

                            m_SkillIconCover_1[i].gameObject.SetActive(false);
                            m_SkillIconCover_2[i].gameObject.SetActive(false);

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            break;
                        }
                    }

                    // The entry is the only record of this effect apart from the icon.
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);
                }
                break;

            case ESKILL_ATTR_TYPE.eSkillAttrType_LeaderCritical: //어둠이여, 잔인한 본성에 다가와라. 플레이어의 치명타 확률 증가.
                {
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_LeaderCritical;
                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_LeaderCritical;

                            m_SkillIconCover_1[i].gameObject.SetActive(false);
                            m_SkillIconCover_2[i].gameObject.SetActive(false);

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            break;
                        }
                    }

                    // As with the other leader cases, nothing in this component ends or times this
                    // effect.
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);
                }
                break;

            case ESKILL_ATTR_TYPE.eSkillAttrType_LeaderCount: //반격기. 플레이어가 죽을 때까지만 카운터.
                {
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_LeaderCount;
                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_LeaderCount;

                            m_SkillIconCover_1[i].gameObject.SetActive(false);
                            m_SkillIconCover_2[i].gameObject.SetActive(false);

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            break;
                        }
                    }

                    // Stored for outside readers. There is no flag for CommonActiveSkillCheck.
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);
                }
                break;

            case ESKILL_ATTR_TYPE.eSkillAttrType_LeaderConcentrate: //몰입! Combat! Cutie! 캐릭터들이 더 높은 확률로 방어력 방해 면역.
                {
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_LeaderConcentrate;
                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_LeaderConcentrate;

                            m_SkillIconCover_1[i].gameObject.SetActive(false);
                            m_SkillIconCover_2[i].gameObject.SetActive(false);

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            break;
                        }
                    }

                    // Stored the same way as the other leader effects.
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);
                }
                break;

            case ESKILL_ATTR_TYPE.eSkillAttrType_LeaderResist: //저항! 캐릭터들의 상태 이상 부착 관련 저항력 증가.
                {
                    for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
                    {
                        if (m_objSkillIcon_1[i].activeSelf == false)
                        {
                            m_objSkillIcon_1[i].SetActive(true);
                            m_SkillIconTexture_1[i].spriteName = m_LeaderResist;
                            m_objSkillIcon_2[i].SetActive(true);
                            m_SkillIconTexture_2[i].spriteName = m_LeaderResist;

                            m_SkillIconCover_1[i].gameObject.SetActive(false);
                            m_SkillIconCover_2[i].gameObject.SetActive(false);

                            m_SkillIconBack_1[i].SetActive(true);
                            m_SkillIconBack_2[i].SetActive(true);

                            break;
                        }
                    }

                    // The entry stays until a later call with the same type replaces it.
                    m_arrSkillAttrInfo.Add(info.AttributeType2, info);
                }
                break;
        }
    }

    /// <summary>
    /// Reports whether one of the seven timed effects is running. Leader, instant and unknown types
    /// give false.
    /// </summary>
    public bool CommonActiveSkillCheck(ESKILL_ATTR_TYPE eSkillAttrType)
    {
        switch (eSkillAttrType)
        {
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower: // 공격력 증가
                return m_bIncAttackPower;
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed: // 공속
                return m_bIncAttackSpeed;
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower: // 방어력
                return m_bIncDefensePower;
            case ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery: // 도트 HP
                return m_bDotHP;
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower: // 공격력
                return m_bDecAttackPower;
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed: // 공속
                return m_bDecAttackSpeed;
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower: // 방어력
                return m_bDecDefencePower;
        }

        return false;
    }

    /// <summary>
    /// Returns the stored info for a type, including leader entries. Timed entries carry KeepTime
    /// already in seconds.
    /// </summary>
    public MuhanDefine.iSkillInfo GetCommonSkill(ESKILL_ATTR_TYPE eAttrType)
    {
        MuhanDefine.iSkillInfo tInfo = new MuhanDefine.iSkillInfo();

        // On a miss, TryGetValue writes the type's default into tInfo, so the instance made above
        // is not what comes back. Callers get that default on both return paths.
        if (m_arrSkillAttrInfo.TryGetValue((int)eAttrType, out tInfo) == true)
            return tInfo;

        return tInfo;
    }

    // Active 스킬 끄기
    private void StopAttriButeSkill(ESKILL_ATTR_TYPE eSkillAttrType)
    {
        // Each case undoes one timed effect: it clears the flag and elapsed time, hides the icon
        // and back in both sets at the stored slot, drops the entry and tells InGameSystem. Covers
        // are not touched. Types without a case, including leader and instant ones, change
        // nothing.
        switch (eSkillAttrType)
        {
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower: // 공격력 증가
            { 
                m_bIncAttackPower = false;
                m_fIncAttackPowerKeepTime = 0.0f;
                m_objSkillIcon_1[m_iAttackPowerIconIndex].SetActive(false);
                m_objSkillIcon_2[m_iAttackPowerIconIndex].SetActive(false);

                m_SkillIconBack_1[m_iAttackPowerIconIndex].SetActive(false);
                m_SkillIconBack_2[m_iAttackPowerIconIndex].SetActive(false);

                m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower);

                // InGameSystem is told only after local state is cleared, so the flag already
                // reads false by then.
                InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower);
            }
            break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed: // 공속
            { 
                m_bIncAttackSpeed = false;
                m_fIncAttackSpeedKeepTime = 0.0f;
                m_objSkillIcon_1[m_iAttackSpeedIconIndex].SetActive(false);
                m_objSkillIcon_2[m_iAttackSpeedIconIndex].SetActive(false);

                m_SkillIconBack_1[m_iAttackSpeedIconIndex].SetActive(false);
                m_SkillIconBack_2[m_iAttackSpeedIconIndex].SetActive(false);

                m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed);

                InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed);
            }
            break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower: // 방어력
            {
                m_bIncDefensePower = false;
                m_fIncDefensePowerKeepTime = 0.0f;
                m_objSkillIcon_1[m_iDefensePowerIconIndex].SetActive(false);
                m_objSkillIcon_2[m_iDefensePowerIconIndex].SetActive(false);

                m_SkillIconBack_1[m_iDefensePowerIconIndex].SetActive(false);
                m_SkillIconBack_2[m_iDefensePowerIconIndex].SetActive(false);

                m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower);

                InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower);
            }
            break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery: // 도트 HP
            {
                m_bDotHP = false;
                m_fDotHPKeepTime = 0.0f;
                // The heal tick clock resets too, so a restarted heal-over-time waits a full 0.5 s
                // before its first heal.
                m_fDotHPHealTimeCheck = 0.0f;
                m_objSkillIcon_1[m_iDotHPIconIndex].SetActive(false);
                m_objSkillIcon_2[m_iDotHPIconIndex].SetActive(false);

                m_SkillIconBack_1[m_iDotHPIconIndex].SetActive(false);
                m_SkillIconBack_2[m_iDotHPIconIndex].SetActive(false);

                m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery);

                // Same stop notice as the buffs, naming this side and the heal-over-time type.
                InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery);
            }
            break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower: // 공격력
            {
                m_bDecAttackPower = false;
                m_fDecAttackPowerKeepTime = 0.0f;
                m_objSkillIcon_1[m_iDecAttackPowerIconIndex].SetActive(false);
                m_objSkillIcon_2[m_iDecAttackPowerIconIndex].SetActive(false);

                m_SkillIconBack_1[m_iDecAttackPowerIconIndex].SetActive(false);
                m_SkillIconBack_2[m_iDecAttackPowerIconIndex].SetActive(false);

                m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower);

                // Debuffs stop the same way as buffs, freeing their slot for the next effect.
                InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower);
            }
            break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed: // 공속
            {
                m_bDecAttackSpeed = false;
                m_fDecAttackSpeedKeepTime = 0.0f;
                m_objSkillIcon_1[m_iDecAttackSpeedIconIndex].SetActive(false);
                m_objSkillIcon_2[m_iDecAttackSpeedIconIndex].SetActive(false);

                m_SkillIconBack_1[m_iDecAttackSpeedIconIndex].SetActive(false);
                m_SkillIconBack_2[m_iDecAttackSpeedIconIndex].SetActive(false);

                m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed);

                InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed);
            }
            break;
            case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower: // 방어력
            {
                m_bDecDefencePower = false;
                m_fDecDefencePowerKeepTime = 0.0f;
                m_objSkillIcon_1[m_iDecDefencePowerIconIndex].SetActive(false);
                m_objSkillIcon_2[m_iDecDefencePowerIconIndex].SetActive(false);

                m_SkillIconBack_1[m_iDecDefencePowerIconIndex].SetActive(false);
                m_SkillIconBack_2[m_iDecDefencePowerIconIndex].SetActive(false);

                m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower);

                // Last stop case. Any later type falls through the switch with no effect.
                InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower);
            }
            break;
        }
    }

    // 실제 스킬에 적용
    // 여기서 스킬을 끄고 컨트롤하자
    private void ApplyAttributeSkill()
    {
        // Shared out variable. Each block below refills it for its own type.
        MuhanDefine.iSkillInfo tSkillinfo;

        // Each timed block runs only with its flag set and its entry present. A flag without an
        // entry does nothing this frame.
        if (m_bIncAttackPower == true)
        {
            if (m_arrSkillAttrInfo.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower, out tSkillinfo) == true)
            {
                m_fIncAttackPowerKeepTime += Time.deltaTime;
                // Cover fill is elapsed time over duration. At 1.5 s into a 5 s effect it is 0.3.
                // The second set copies the first.
                m_SkillIconCover_1[m_iAttackPowerIconIndex].fillAmount = m_fIncAttackPowerKeepTime / tSkillinfo.KeepTime;
                m_SkillIconCover_2[m_iAttackPowerIconIndex].fillAmount = m_SkillIconCover_1[m_iAttackPowerIconIndex].fillAmount;


                // During KO or KO_FEVER, if this side's current character is knocked out, elapsed
                // time jumps to KeepTime so the check below stops the effect in this same frame.
                if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
                {
                    Character tCharacter = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.CharacterPlayer : InGameSystem.Instance.m_CharacterManager.CharacterNPC;
                    if (tCharacter.GetCharacterInfo.State == MuhanDefine.CharacterState.KO)
                    {
                        m_fIncAttackPowerKeepTime = tSkillinfo.KeepTime;
                    }

                }

                // The check uses >=, so a KeepTime of 0 ends the effect on its first frame.
                if (m_fIncAttackPowerKeepTime >= tSkillinfo.KeepTime)
                    StopAttriButeSkill(ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower);
            }
        }

        // Same countdown as attack power, using the attack speed timer and slot.
        if (m_bIncAttackSpeed)
        {
            if (m_arrSkillAttrInfo.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed, out tSkillinfo) == true)
            {
                m_fIncAttackSpeedKeepTime += Time.deltaTime;
                m_SkillIconCover_1[m_iAttackSpeedIconIndex].fillAmount = m_fIncAttackSpeedKeepTime / tSkillinfo.KeepTime;
                m_SkillIconCover_2[m_iAttackSpeedIconIndex].fillAmount = m_SkillIconCover_1[m_iAttackSpeedIconIndex].fillAmount;


                if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
                {
                    Character tCharacter = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.CharacterPlayer : InGameSystem.Instance.m_CharacterManager.CharacterNPC;
                    if (tCharacter.GetCharacterInfo.State == MuhanDefine.CharacterState.KO)
                    {
                        m_fIncAttackSpeedKeepTime = tSkillinfo.KeepTime;
                    }

                }

                if (m_fIncAttackSpeedKeepTime >= tSkillinfo.KeepTime)
                    StopAttriButeSkill(ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed);
            }
        }

        // Same countdown, using the defence timer and slot.
        if (m_bIncDefensePower)
        {
            if (m_arrSkillAttrInfo.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower, out tSkillinfo) == true)
            {
                m_fIncDefensePowerKeepTime += Time.deltaTime;
                m_SkillIconCover_1[m_iDefensePowerIconIndex].fillAmount = m_fIncDefensePowerKeepTime / tSkillinfo.KeepTime;
                m_SkillIconCover_2[m_iDefensePowerIconIndex].fillAmount = m_SkillIconCover_1[m_iDefensePowerIconIndex].fillAmount;


                if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
                {
                    Character tCharacter = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.CharacterPlayer : InGameSystem.Instance.m_CharacterManager.CharacterNPC;
                    if (tCharacter.GetCharacterInfo.State == MuhanDefine.CharacterState.KO)
                    {
                        m_fIncDefensePowerKeepTime = tSkillinfo.KeepTime;
                    }

                }

                if (m_fIncDefensePowerKeepTime >= tSkillinfo.KeepTime)
                    StopAttriButeSkill(ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower);
            }
        }

        if (m_bDotHP)
        {
            if (m_arrSkillAttrInfo.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery, out tSkillinfo) == true)
            {
                m_fDotHPKeepTime += Time.deltaTime;
                // The heal tick clock and the duration clock advance by the same deltaTime.
                m_fDotHPHealTimeCheck += Time.deltaTime;
                m_SkillIconCover_1[m_iDotHPIconIndex].fillAmount = m_fDotHPKeepTime / tSkillinfo.KeepTime;
                m_SkillIconCover_2[m_iDotHPIconIndex].fillAmount = m_SkillIconCover_1[m_iDotHPIconIndex].fillAmount;

                // 0.5초마다 체력을 회복시켜주자
                if (m_fDotHPHealTimeCheck >= 0.5f)
                {
                    // Subtracting 0.5 instead of zeroing keeps the remainder: 0.45 plus a 0.1 s
                    // frame gives 0.55, so one heal fires and 0.05 carries over. Only one heal
                    // fires per frame, even when more than 0.5 s has built up.
                    m_fDotHPHealTimeCheck = m_fDotHPHealTimeCheck - 0.5f;
                    List<CharacterSlot> arrSlot = m_eUser == InGameUser.Player ? InGameSystem.Instance.m_CharacterManager.PlayerChange : InGameSystem.Instance.m_CharacterManager.NPCChange;
                    for (int i = 0; i < arrSlot.Count; ++i)
                    {
                        CharacterSlot tSlot = arrSlot[i];
                        if (tSlot.GetCharacter == null)
                            continue;

                        // Same ten-thousandths ratio as the instant heal, read from the stored
                        // entry on every tick.
                        float fHealHP = tSlot.GetCharacter.TotalHP * (tSkillinfo.AttributeValue2 / 10000f);

                        bool bSpecialHPCheck = false;
                        int iSpecialHPValue = 0;
                        Dictionary<int, BaseSkill> PlayerSkill = tSlot.GetCharacter.GetBaseSkill;

                        BaseSkill sSkillInfo;
                        if (PlayerSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint, out sSkillInfo) == true)
                        {
                            if (sSkillInfo.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint) == true)
                            {
                                bSpecialHPCheck = true;
                                iSpecialHPValue = sSkillInfo.GetSaveValue;
                            }
                        }

                        // Same capping as the instant heal. The capping branches run for any
                        // character, knocked out or not.
                        if ((tSlot.GetCharacter.CurrentHP + (int)fHealHP) >= tSlot.GetCharacter.TotalHP && bSpecialHPCheck == false)
                            tSlot.GetCharacter.CurrentHP = tSlot.GetCharacter.TotalHP;
                        else if (bSpecialHPCheck == true && ((tSlot.GetCharacter.CurrentHP + (int)fHealHP) >= iSpecialHPValue))
                            tSlot.GetCharacter.CurrentHP = iSpecialHPValue;
                        else
                        {
                            if (tSlot.m_IsFriend == false)
                            {
                                // Below the cap, knocked out characters get no heal here, unlike
                                // in the instant heal.
                                if (tSlot.GetCharacter.GetCharacterInfo.State != MuhanDefine.CharacterState.KO)
                                    tSlot.GetCharacter.CurrentHP += (int)fHealHP;
                            }
                            else
                            {
                                if (InGameSystem.Instance.InGameRule.IsFriendAutoBattle)
                                {
                                    if (tSlot.GetCharacter.GetCharacterInfo.State != MuhanDefine.CharacterState.KO)
                                        tSlot.GetCharacter.CurrentHP += (int)fHealHP;
                                }
                            }
                        }

                        // Refreshes this side's HP display for every non-empty slot on every tick.
                        InGameSystem.Instance.UpdateHP(m_eUser, false, true);

                    }
                }

                // The KO check comes after the heal, so a tick due on the frame of a knockout
                // still heals before the effect ends.
                if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
                {
                    Character tCharacter = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.CharacterPlayer : InGameSystem.Instance.m_CharacterManager.CharacterNPC;
                    if (tCharacter.GetCharacterInfo.State == MuhanDefine.CharacterState.KO)
                    {
                        m_fDotHPKeepTime = tSkillinfo.KeepTime;
                    }

                }

                // Ends the heal-over-time after its last tick. That tick can land in the same
                // frame when both clocks reach their limits together.
                if (m_fDotHPKeepTime >= tSkillinfo.KeepTime)
                    StopAttriButeSkill(ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery);

            }
        }

        // Same countdown for the attack power debuff, using its own timer and slot.
        if (m_bDecAttackPower)
        {
            if (m_arrSkillAttrInfo.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower, out tSkillinfo) == true)
            {
                m_fDecAttackPowerKeepTime += Time.deltaTime;
                m_SkillIconCover_1[m_iDecAttackPowerIconIndex].fillAmount = m_fDecAttackPowerKeepTime / tSkillinfo.KeepTime;
                m_SkillIconCover_2[m_iDecAttackPowerIconIndex].fillAmount = m_SkillIconCover_1[m_iDecAttackPowerIconIndex].fillAmount;


                if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
                {
                    Character tCharacter = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.CharacterPlayer : InGameSystem.Instance.m_CharacterManager.CharacterNPC;
                    if (tCharacter.GetCharacterInfo.State == MuhanDefine.CharacterState.KO)
                    {
                        m_fDecAttackPowerKeepTime = tSkillinfo.KeepTime;
                    }

                }

                if (m_fDecAttackPowerKeepTime >= tSkillinfo.KeepTime)
                    StopAttriButeSkill(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower);
            }
        }

        // Same countdown for the attack speed debuff.
        if (m_bDecAttackSpeed)
        {

            if (m_arrSkillAttrInfo.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed, out tSkillinfo) == true)
            {
                m_fDecAttackSpeedKeepTime += Time.deltaTime;
                m_SkillIconCover_1[m_iDecAttackSpeedIconIndex].fillAmount = m_fDecAttackSpeedKeepTime / tSkillinfo.KeepTime;
                m_SkillIconCover_2[m_iDecAttackSpeedIconIndex].fillAmount = m_SkillIconCover_1[m_iDecAttackSpeedIconIndex].fillAmount;


                if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
                {
                    Character tCharacter = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.CharacterPlayer : InGameSystem.Instance.m_CharacterManager.CharacterNPC;
                    if (tCharacter.GetCharacterInfo.State == MuhanDefine.CharacterState.KO)
                    {
                        m_fDecAttackSpeedKeepTime = tSkillinfo.KeepTime;
                    }

                }

                if (m_fDecAttackSpeedKeepTime >= tSkillinfo.KeepTime)
                    StopAttriButeSkill(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed);
            }
        }

        // Same countdown for the defence debuff, the last timed effect checked each frame.
        if (m_bDecDefencePower)
        {
            if (m_arrSkillAttrInfo.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower, out tSkillinfo) == true)
            {
                m_fDecDefencePowerKeepTime += Time.deltaTime;
                m_SkillIconCover_1[m_iDecDefencePowerIconIndex].fillAmount = m_fDecDefencePowerKeepTime / tSkillinfo.KeepTime;
                m_SkillIconCover_2[m_iDecDefencePowerIconIndex].fillAmount = m_SkillIconCover_1[m_iDecDefencePowerIconIndex].fillAmount;


                if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
                {
                    Character tCharacter = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.m_CharacterManager.CharacterPlayer : InGameSystem.Instance.m_CharacterManager.CharacterNPC;
                    if (tCharacter.GetCharacterInfo.State == MuhanDefine.CharacterState.KO)
                    {
                        m_fDecDefencePowerKeepTime = tSkillinfo.KeepTime;
                    }

                }

                if (m_fDecDefencePowerKeepTime >= tSkillinfo.KeepTime)
                    StopAttriButeSkill(ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower);
            }
        }
    }

    // 먹고 있는 어트리뷰트를 지우자
    private void AttriRecoveryCondition()
    {
        // Ends the three debuffs early. It clears their flags, timers and entries and tells
        // InGameSystem, but touches no icon, back or cover, unlike StopAttriButeSkill.
        if (m_bDecAttackPower == true)
        {
            m_bDecAttackPower = false;
            m_fDecAttackPowerKeepTime = 0.0f;
            m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower);
            InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower);
        }

        // Each debuff is checked on its own, so any mix of the three is cleared in one call.
        if (m_bDecDefencePower == true)
        {
            m_bDecDefencePower = false;
            m_fDecDefencePowerKeepTime = 0.0f;
            m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower);
            InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower);
        }

        if (m_bDecAttackSpeed == true)
        {
            m_bDecAttackSpeed = false;
            m_fDecAttackSpeedKeepTime = 0.0f;
            m_arrSkillAttrInfo.Remove((int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed);
            InGameSystem.Instance.StopSkillAtrribut(m_eUser, ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed);
        }
    }

    // 리더 스킬과 컨디션 스킬을 같이 흘려주는것.
    public void SetAllActive(bool bActive)
    {
        // Shows or hides icons and backs in all four slots of both sets. Flags, timers and entries
        // stay as they are. Free slots are found through the first set's activeSelf, so after true
        // no slot is free for new effects, and after false every slot looks free while timed
        // effects keep running.
        for (int i = 0; i < MAX_CONTINUOUS_COMMONSKILL_VALUE; ++i)
        {
            m_objSkillIcon_1[i].SetActive(bActive);
            m_objSkillIcon_2[i].SetActive(bActive);
            m_SkillIconBack_1[i].SetActive(bActive);
            m_SkillIconBack_2[i].SetActive(bActive);
        }
    }

    /// <summary>
    /// Read-only views of the running flags. They match CommonActiveSkillCheck for these four
    /// types.
    /// </summary>
    public bool IncAttackPower { get { return m_bIncAttackPower; } }
    public bool IncAttackSpeed { get { return m_bIncAttackSpeed; } }
    public bool IncDefensePower { get { return m_bIncDefensePower; } }
    public bool DotHP { get { return m_bDotHP; } }
    /// <summary>
    /// Exposes the live dictionary itself, so a caller that changes it changes what this component
    /// counts and reports.
    /// </summary>
    public Dictionary<int, MuhanDefine.iSkillInfo> SkillAttrInfo { get { return m_arrSkillAttrInfo; } }
    /// <summary>
    /// The side set by SetUserData, Player by default.
    /// </summary>
    public InGameUser User { get { return m_eUser; } }
}
