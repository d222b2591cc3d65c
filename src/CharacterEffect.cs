/*
 * Plays the visual and sound effects shown on one in-game character: hit and defense flashes,
 * fever hand flames, elemental auras, boss and finish particles, and a long set of skill-attribute
 * effects. The simple effects are Animation and ParticleSystem references set in the inspector,
 * and small public methods play or stop them directly with no null checks. Skill-attribute effects
 * go through PlaySkillAttribute and StopSkillAttribute, which switch on an ESKILL_ATTR_TYPE value.
 * On the first play of an attribute, its prefab is loaded from Resources and instantiated under
 * m_Parent or a given transform, and the Animation and ParticleSystem parts it needs are cached in
 * private fields that later play and stop calls reuse. Awake must run before the first attribute
 * play so that m_Parent is set, and m_eUser must already hold the character's side so that NPC
 * effects are mirrored when they are built.
 */
using System.Collections;
using UnityEngine;

public class CharacterEffect : MonoBehaviourObject
{
    /// <summary>
    /// Clip names passed to PlayQueued. Each Animation component below must hold a clip with the
    /// name it is given, and the top and bottom pairs, like the two critical entries, use the same
    /// name on different components.
    /// </summary>
    private const string HIT_TOP = "IngameEffectHit";
    private const string HIT_BOTTOM = "IngameEffectHit";
    private const string HIT_CRITICAL_TOP = "IngameEffectHitCritical";
    private const string HIT_CRITICAL_BOTTOM = "IngameEffectHitCritical";
    private const string DEFENSE = "IngameEffectDefense";

    /// <summary>
    /// Offset added to an ESKILL_ATTR_TYPE value to make an extra case in PlaySkillAttribute and
    /// StopSkillAttribute, such as DISPEL + cstAddEffectIndex.
    /// </summary>
    public const int cstAddEffectIndex = 900000;

    /// <summary>
    /// Flash animations for hits and defense, set in the inspector. PlayHit* and PlayDefense call
    /// them without null checks, so every one that is used must be assigned.
    /// </summary>
    public Animation m_HitTop = null;
    public Animation m_HitBottom = null;
    public Animation m_HitcriticalTop = null;
    public Animation m_HitcriticalBottom = null;
    public Animation m_Defense = null;

    /// <summary>
    /// Backdrop particles that PlaySkillBackground starts and stops together with the skill sound
    /// clip.
    /// </summary>
    public ParticleSystem m_SkillBackground = null;
    /// <summary>
    /// Fever hand flames. SetFeverHandBurn moves these two under the hand objects, and
    /// PlayFeverHandBurn starts and stops them as a pair.
    /// </summary>
    public ParticleSystem m_LHandBurn = null;
    public ParticleSystem m_RHandBurn = null;
    /// <summary>
    /// One aura per element. SetTranscendReinforceAndPlay reaches an entry through the element type
    /// minus one and walks the whole array, so every entry must be assigned.
    /// </summary>
    public ParticleSystem[] m_ElementalEffect = null;
    /// <summary>
    /// Particle bursts that PlayHitTop, PlayHitBottom and PlayHitcriticalTop start in the same call
    /// as their flash animation.
    /// </summary>
    public ParticleSystem m_ParHitTop = null;
    public ParticleSystem m_ParHitBottom = null;

    public ParticleSystem m_ParHitCriticalTop = null;
    public ParticleSystem m_ParHitCriticalBottom = null;

    public ParticleSystem m_ParDecAttackPower = null;
    public ParticleSystem m_ParIncAttackPower = null;
    public ParticleSystem m_ParDecAttackSpeed = null;
    public ParticleSystem m_ParIncAttackSpeed = null;
    public ParticleSystem m_ParStun = null;
    public ParticleSystem m_ParIncDefensePower = null;
    public ParticleSystem m_ParDecDefensPower = null;
    public ParticleSystem m_ParBloodSucking = null;
    public ParticleSystem m_ParDecDotHP = null;
    public ParticleSystem m_ParIncHeal = null;
    public ParticleSystem m_ParIncDotHp = null;
    public ParticleSystem m_ParSmoke = null;
    public ParticleSystem m_ParPosion = null;
    public ParticleSystem[] m_ParSizeUp = null;
    public ParticleSystem[] m_ParCoin = null;
    /// <summary>
    /// PlaySelfHarakiri plays this group in array order.
    /// </summary>
    public ParticleSystem[] m_ParSelfHarakiri = null;
    public ParticleSystem[] m_ParEnemyHarakirl = null;
    public ParticleSystem[] m_ParThornsAura = null;

    public InGameAnimationControl m_AniHeartBreaker;

    public Animation m_AniIncDefensePower = null;

    public Animation m_AniInvincible = null;
    public GameObject m_objInvincible = null;

    #region FeverSkill
    /// <summary>
    /// Fever skill particles driven by PlaySkillEffect and StopSkillEffect.
    /// </summary>
    public ParticleSystem m_ParSkillEffect = null;
    /// <summary>
    /// Boss aura, started by PlayBossAura and stopped by StopBossAura.
    /// </summary>
    public ParticleSystem m_ParBossAura = null;

    /// <summary>
    /// Finish KO group. PlayFinishKO and StopFinishKO walk it in index order.
    /// </summary>
    public ParticleSystem[] m_ParFinishKO = null;
    #endregion

    /// <summary>
    /// Filled through an out parameter by SoundLoad at the end of the first frame. Until then it is
    /// null, and PlaySkillBackground passes that null on to the audio manager.
    /// </summary>
    AudioClip m_audio_Skill_Motion = null;
    /// <summary>
    /// Default parent for every attribute effect that is not given its own parent. Awake sets it to
    /// this component's transform.
    /// </summary>
    Transform m_Parent = null;
    /// <summary>
    /// Caches for PlaySkillAttribute. A null field means the effect has not been built yet and the
    /// next play builds it. Unity reports a destroyed object as null, so an instance destroyed
    /// together with its parent is also rebuilt on the next play. StopSkillAttribute only reads
    /// these fields and never clears them.
    /// </summary>
    ParticleSystem m_PercentDamage = null;
    ParticleSystem m_FixedDamage = null;
    ParticleSystem m_DecAttackPower = null;
    ParticleSystem m_DecDefencePower = null;
    ParticleSystem m_DecDefencePower2 = null;
    ParticleSystem m_DecAttackSpeed = null;
    ParticleSystem m_Stun = null;
    ParticleSystem m_DotDamage = null;
    ParticleSystem m_IncDotHp = null;
    ParticleSystem m_BloodSucking = null;
    ParticleSystem m_Explosion = null;
    ParticleSystem m_IncAttackPower = null;
    ParticleSystem m_IncAttackPower2 = null;
    ParticleSystem m_IncAttackSpeed = null;
    ParticleSystem m_IncDefensePower = null;
    ParticleSystem m_RecoveryCoolTime = null;
    ParticleSystem m_Reuse = null;
    ParticleSystem m_Fever = null;
    ParticleSystem m_FeverCharge = null;
    ParticleSystem m_FeverRob = null;
    ParticleSystem m_Protect = null;
    ParticleSystem m_Snow = null;
    /// <summary>
    /// Fixed two-slot arrays. EffectIndex and the child-copy loops rely on a length of 2.
    /// </summary>
    ParticleSystem[] m_Dead = new ParticleSystem[2];
    ParticleSystem[] m_ThornsAura = new ParticleSystem[2];
    ParticleSystem[] m_RecoveryCondition = new ParticleSystem[2];
    ParticleSystem[] m_Kill = new ParticleSystem[2];
    ParticleSystem[] m_Share = new ParticleSystem[2];
    ParticleSystem[] m_Splash = new ParticleSystem[2];
    ParticleSystem[] m_ParSeal = new ParticleSystem[2];
    ParticleSystem[] m_ParShield = new ParticleSystem[2];
    ParticleSystem[] m_ParDispel = new ParticleSystem[2];
    ParticleSystem[] m_ParCounter = new ParticleSystem[2];
    /// <summary>
    /// Animation caches for the attribute effects. Where an effect also has particles, the matching
    /// ParticleSystem field above holds the particle child found inside the same instance.
    /// </summary>
    Animation m_AniDispel = null;
    /// <summary>
    /// Per-index instances of the extra dispel effect, paired by index with m_ParDispel. Slot 0 and
    /// slot 1 can sit under different parents.
    /// </summary>
    Animation[] m_AniDispel2 = new Animation[2];
    Animation m_AniParSeal = null;
    Animation m_AniStun = null;
    Animation m_AniShield = null;
    Animation m_AniCounter = null;
    /// <summary>
    /// Per-index SHARE and SPLASH instances, paired by index with m_Share and m_Splash. Both load
    /// the same prefab, but their slots never share an instance.
    /// </summary>
    Animation[] m_AniShare = new Animation[2];
    Animation[] m_AniSplash = new Animation[2];
    Animation m_AniFreezing = null;
    Animation m_AniReuse = null;
    Animation m_AniFixedDamage = null;
    Animation m_AniPercentDamage = null;
    Animation m_AniFever = null;
    Animation m_AniFeverCharge = null;
    Animation m_AnimInvincible = null;
    Animation m_AnimRecoveryCoolTime = null;
    Animation m_AnimExhaustionTargetCoolTime = null;
    Animation m_AnimIncHeal = null;
    Animation m_AnimSizeUp = null;
    Animation m_AniEscape = null;
    Animation m_AniFeverRob = null;
    /// <summary>
    /// m_eUser is read only when an effect is first created. NPC effects are turned 180 degrees
    /// around Y, and some have their Z offset mirrored so they sit on the other side. Changing this
    /// value later does not re-orient effects that are already cached.
    /// </summary>
    public InGameUser m_eUser = InGameUser.None;

    /// <summary>
    /// Unity calls Awake once, before this component's Start. On a GameObject that starts inactive,
    /// Awake waits until the object is first activated. Attribute effects played before that get a
    /// null parent and are placed at the scene root.
    /// </summary>
    public void Awake()
    {
        // Every effect created later is parented here by default, so this must be set before
        // PlaySkillAttribute is first called.
        m_Parent = this.transform;
    }//Awake

    /// <summary>
    /// Start only launches the sound coroutine. None of the effects depend on it, except for the
    /// sound that PlaySkillBackground plays.
    /// </summary>
    void Start()
    {
        // The skill clip loads in a coroutine, so m_audio_Skill_Motion stays null until the end of
        // the first frame after Start.
        StartCoroutine(SoundLoad());
    }

    //사운드로딩
    IEnumerator SoundLoad()
    {
        // The asset bundle load is deferred to the end of the first frame.
        yield return new WaitForEndOfFrame();

        // 스킬 배경 관련 사운드 설정
        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_Skill_Motion.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audio_Skill_Motion);
    }

    /// <summary>
    /// Restarts the top hit flash and fires its particle burst in the same call. Both components
    /// must be assigned.
    /// </summary>
    public void PlayHitTop()
    {
        // PlayNow starts the clip immediately, so rapid hits restart the flash instead of waiting
        // for it to finish.
        m_HitTop.PlayQueued(HIT_TOP, QueueMode.PlayNow);
        m_ParHitTop.Play();
    }//PlayHitTop


    /// <summary>
    /// Counterpart of PlayHitTop for the bottom flash. It restarts on every hit in the same way,
    /// because it also uses QueueMode.PlayNow.
    /// </summary>
    public void PlayHitBottom()
    {
        m_HitBottom.PlayQueued(HIT_BOTTOM, QueueMode.PlayNow);
        m_ParHitBottom.Play();
    }//PlayHitBottom

    /// <summary>
    /// Critical version of the top hit: it restarts the critical flash clip and fires its particle
    /// burst.
    /// </summary>
    public void PlayHitcriticalTop()
    {
        m_HitcriticalTop.PlayQueued(HIT_CRITICAL_TOP, QueueMode.PlayNow);
        m_ParHitCriticalTop.Play();
    }//PlayHitcriticalTop


    /// <summary>
    /// Like the other hit methods, it calls the Animation without a null check, so
    /// m_HitcriticalBottom must be assigned.
    /// </summary>
    public void PlayHitcriticalBottom()
    {
        m_HitcriticalBottom.PlayQueued(HIT_CRITICAL_BOTTOM, QueueMode.PlayNow);
    }//PlayHitcriticalBottom

    /// <summary>
    /// Restarts the defense flash on m_Defense. The clip named by DEFENSE must exist on that
    /// Animation component.
    /// </summary>
    public void PlayDefense()
    {
        m_Defense.PlayQueued(DEFENSE, QueueMode.PlayNow);
    }

    /// <summary>
    /// Starts or stops the skill backdrop particles together with its sound clip.
    /// </summary>
    public void PlaySkillBackground(bool bOn)
    {
        // The same clip reference starts and stops the sound, so the stop call targets the clip
        // that this method started. If this runs before SoundLoad finishes, that reference is
        // still null.
        if (bOn)
        {
            // 사운드 재생
            AudioManager.Instance.PlayAudioClip(m_audio_Skill_Motion);
            // Particles start right after the sound call, so the backdrop and its audio begin in
            // the same frame.
            m_SkillBackground.Play();
        }
        else
        {
            // 사운드 재생 중지
            AudioManager.Instance.StopAudioClip(m_audio_Skill_Motion);
            // Stop halts emission of the backdrop.
            m_SkillBackground.Stop();
        }
    }

    /// <summary>
    /// Re-parents the fever hand flames onto the given hand objects so they follow them. Both
    /// objects must be non-null.
    /// </summary>
    public void SetFeverHandBurn(GameObject objL, GameObject objR)
    {
        // Setting Transform.parent keeps the world position by default, so the local position is
        // zeroed below to snap each flame onto its hand's origin.
        m_LHandBurn.transform.parent = objL.transform;
        m_RHandBurn.transform.parent = objR.transform;
        // Local rotation and scale are not reset here, so each flame keeps the values it already
        // had relative to its new hand.
        m_LHandBurn.transform.localPosition = Vector3.zero;
        m_RHandBurn.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Starts or stops both hand flames together. Call SetFeverHandBurn first if the flames should
    /// follow the hands rather than this object.
    /// </summary>
    public void PlayFeverHandBurn(bool isFever)
    {
        if (isFever) { m_LHandBurn.Play(); m_RHandBurn.Play(); }
        else
        {
            m_LHandBurn.Stop();
            m_RHandBurn.Stop();
        }
    }

    /// <summary>
    /// Plays the aura for one element and stops all the others. iElementalType is 1-based: type 2
    /// plays m_ElementalEffect[1]. A type of 0, or one above the array length, stops every aura.
    /// </summary>
    public void SetTranscendReinforceAndPlay(GameObject obj, int iElementalType)
    {
        // A null target returns before any aura is touched, so whichever aura was playing keeps
        // playing.
        if (obj == null)
            return;

        // Worked example: iElementalType 3 gives idx 2, so with a four-entry array the loop plays
        // entry 2 and stops entries 0, 1 and 3. Type 0 gives idx -1, which no i matches.
        int idx = iElementalType - 1;
        // Every entry is either played or stopped, so each one must be assigned. A null entry
        // throws and leaves the rest of the array unchanged.
        for (int i = 0; i < (int)m_ElementalEffect.Length; i++)
        {
            if (i == idx)
            {
                // 이펙트 연결
                m_ElementalEffect[i].transform.parent = obj.transform;
                // Only the chosen aura is moved. The others keep whatever parent they last had and
                // are only stopped.
                m_ElementalEffect[i].transform.localPosition = Vector3.zero;
                // Rotation is reset as well as position, so the aura lines up with the target's
                // own axes and not with its old parent's.
                m_ElementalEffect[i].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                m_ElementalEffect[i].Play();
            }
            else
                m_ElementalEffect[i].Stop();
        }
    }

    /// <summary>
    /// Plays the smoke burst set in the inspector. m_ParSmoke must be assigned.
    /// </summary>
    public void PlayChangCharacterSmoke()
    {
        m_ParSmoke.Play();
    }


    #region IngameBossMonsterSkillProto
    /// <summary>
    /// Starts the boss aura set in the inspector. StopBossAura is its only counterpart here.
    /// </summary>
    public void PlayBossAura()
    {
        m_ParBossAura.Play();
    }

    public void StopBossAura()
    {
        m_ParBossAura.Stop();
    }

    /// <summary>
    /// Plays every KO particle system in index order within one frame.
    /// </summary>
    public void PlayFinishKO()
    {
        // Every entry must be assigned in the inspector, or Play throws partway through the loop.
        for (int i = 0; i < (int)m_ParFinishKO.Length; i++)
            m_ParFinishKO[i].Play();
    }
    /// <summary>
    /// Stops the KO particles in index order. As in PlayFinishKO, every entry must be assigned.
    /// </summary>
    public void StopFinishKO()
    {
        for (int i = 0; i < (int)m_ParFinishKO.Length; i++)
            m_ParFinishKO[i].Stop();
    }
    #endregion

    #region FeverSkill
    /// <summary>
    /// Fever skill particles have one instance set in the inspector, so repeated calls restart that
    /// same system.
    /// </summary>
    public void PlaySkillEffect()
    {
        m_ParSkillEffect.Play();
    }
    public void StopSkillEffect()
    {
        m_ParSkillEffect.Stop();
    }
    #endregion


    /// <summary>
    /// Each attribute's effect is instantiated on first use, cached in a field and replayed after
    /// that. Position, rotation and parent are fixed at creation, except for REUSE, which is
    /// re-parented on every call. tfParent is used only by REUSE, FEVER, FEVER_CHARGE, SHARE,
    /// SPLASH, FEVER_ROB and the extra dispel case; the others attach to m_Parent. Attribute values
    /// with no case do nothing.
    /// </summary>
    public void PlaySkillAttribute(SytaLin.ESKILL_ATTR_TYPE SkillAttribute, Transform tfParent = null, int EffectIndex = 0 )
    {
        // Each case follows one pattern: if its cached field is null, it builds the effect with
        // fixed local position, rotation and scale, choosing some of them from m_eUser, and then
        // plays whatever parts were found. The build step runs once per cache, so a later change
        // to m_eUser or to the offsets affects only effects that are not built yet.
        switch (SkillAttribute)
        {
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_PercentDamage:
                {
                    if (null == m_AniPercentDamage)
                    {
                        // The scale of 0.005 per axis shrinks the prefab: something 200 units wide
                        // in the prefab comes out 1 unit wide under the parent.
                        Vector3 vPos = new Vector3(0f, 1.4f, 0f);
                        Vector3 vScale = new Vector3(0.005f, 0.005f, 0.005f);

                        m_AniPercentDamage = GetInGameAnimation("Ingame/Skill_Effect/Skill_PercentDamage", vPos, Vector3.zero, vScale);
                        // The particle child must be named "Particle System". If it is missing,
                        // the lookup gives null and GetComponent throws after m_AniPercentDamage
                        // is already set. Later calls then skip the build and play the animation
                        // alone.
                        m_PercentDamage = m_AniPercentDamage.transform.FindChild("Particle System").GetComponent<ParticleSystem>();
                    }
                    // The animation plays even when no particle child was cached. The particle
                    // plays only together with the animation.
                    if (null != m_AniPercentDamage)
                    {
						m_AniPercentDamage.Play();
						if (null != m_PercentDamage)
							m_PercentDamage.Play();
                    }
                    break;
                }
            // Built and played the same way as PercentDamage, from its own prefab and into its own
            // pair of fields.
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_FixedDamage:
                {
                    if (null == m_AniFixedDamage)
                    {
                        Vector3 vPos = new Vector3(0f, 1.4f, 0f);
                        Vector3 vScale = new Vector3(0.005f, 0.005f, 0.005f);

                        m_AniFixedDamage = GetInGameAnimation("Ingame/Skill_Effect/Skill_FixedDamage", vPos, Vector3.zero, vScale);
                        m_FixedDamage = m_AniFixedDamage.transform.FindChild("Particle System").GetComponent<ParticleSystem>();
                    }
                    if (null != m_AniFixedDamage)
                    {
						m_AniFixedDamage.Play();
						if (null != m_FixedDamage)
							m_FixedDamage.Play();
                    }
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_BloodSucking:
                {
                    if (null == m_BloodSucking)
                    {
                        // The X offset of -0.3 moves this effect along the parent's X axis. It is
                        // not mirrored for NPCs.
                        Vector3 vPos = new Vector3(-0.3f, 1.2f, 0f);
                        // GetInGameParticle caches the child named "Particle", not the prefab
                        // root, so the Stop call in StopSkillAttribute halts that child system.
                        m_BloodSucking = GetInGameParticle("Ingame/Skill_Effect/Skill_BloodSucking", vPos, Vector3.zero, Vector3.one);
                    }
                    if (null != m_BloodSucking)
                        m_BloodSucking.Play();

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Sturn:
                {
                    if (null == m_AniStun)
                    {
                        Vector3 vPos = new Vector3(-0.3f, 1.5f, 0f);
                        m_AniStun = GetInGameAnimation("Ingame/Skill_Effect/Skill_Stun", vPos, Vector3.zero, Vector3.one);
                        // The stun particle is the child named "Particle" inside the animation
                        // prefab. If it is missing, GetComponent throws after m_AniStun is set,
                        // and every later call skips both the build and the play.
                        m_Stun = m_AniStun.transform.FindChild("Particle").GetComponent<ParticleSystem>();
                    }
                    // The stun animation plays only when both the animation and its "Particle"
                    // child were found.
                    if (null != m_AniStun && null != m_Stun)
                    {
                        m_AniStun.Play();
                        m_Stun.Play();
                    }
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege:
                {
                    if (null == m_DotDamage)
                    {
                        Vector3 vPos = new Vector3(0f, 1.7f, 0f);
                        Vector3 rot = new Vector3(0f, 0f, 0f);
                        // For an NPC the effect is turned 180 degrees around Y so that it faces
                        // the other way. The 1.7 height stays the same.
                        if( m_eUser == InGameUser.NPC )
                        {
                            rot = new Vector3(0f, -180f, 0f);
                        }
                        m_DotDamage = GetInGameParticle("Ingame/Skill_Effect/Skill_DotDamage", vPos, rot, Vector3.one);
                    }
                    if (null != m_DotDamage)
                        m_DotDamage.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery:
                {
                    if (null == m_IncDotHp)
                    {
                        Vector3 vPos = new Vector3(-0.3f, 1.2f, 0f);
                        // Same low side offset as BloodSucking, with nothing changed for NPCs.
                        m_IncDotHp = GetInGameParticle("Ingame/Skill_Effect/Skill_ContinuousRecovery", vPos, Vector3.zero, Vector3.one);
                    }
                    if (null != m_IncDotHp)
                        m_IncDotHp.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Invincible:
                {
                    if( m_AnimInvincible == null )
                    {
                        // For an NPC, Z is negated (0.5 becomes -0.5) and the effect is turned
                        // -180 degrees around Y, so the offset and the facing are mirrored
                        // together.
                        Vector3 vPos = new Vector3(0f, 0.9f, 0.5f);
                        Vector3 vRot = new Vector3(0f, 0f, 0f);
                        if (m_eUser == InGameUser.NPC )
                        {
                            vPos = new Vector3(0f, 0.9f, -0.5f);
                            vRot = new Vector3(0f, -180f, 0f);
                        }
                        m_AnimInvincible = GetInGameAnimation("Ingame/Skill_Effect/Skill_Invincible", vPos, vRot, Vector3.zero);
                    }
                    if (null != m_AnimInvincible)
                    {
                        // Replays the cached instance. Position and rotation stay as they were
                        // built, even if m_eUser has changed since.
                        m_AnimInvincible.Play();
                    }
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Recovery:
                {
                    if( null == m_AnimIncHeal )
                    {
                        // Only Z and the Y rotation are mirrored for NPCs. The -0.3 X offset is
                        // kept on both sides.
                        Vector3 vPos = new Vector3(-0.3f, 0.9f, 0.5f);
                        Vector3 vRot = new Vector3(0f, 0f, 0f);
                        if( m_eUser == InGameUser.NPC)
                        {
                            vPos = new Vector3(-0.3f, 0.9f, -0.5f);
                            vRot = new Vector3(0f, -180f, 0f);							
                        }
                        m_AnimIncHeal = GetInGameAnimation("Ingame/Skill_Effect/Skill_Recovery", vPos, vRot, Vector3.zero);
                    }
                    if (null != m_AnimIncHeal)
                        m_AnimIncHeal.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower:
                {
                    if (null == m_IncAttackPower)
                    {
                        // Placed low, at a height of 0.2, with the same position and rotation for
                        // both sides.
                        Vector3 vPos = new Vector3(-0.3f, 0.2f, 0f);
                        // Has its own cache, apart from the Buserker copy of the same prefab, so
                        // the two can play and stop separately.
                        m_IncAttackPower = GetInGameParticle("Ingame/Skill_Effect/Skill_IncAttackPower", vPos, Vector3.zero, Vector3.one);
                    }
                    if (null != m_IncAttackPower)
                        m_IncAttackPower.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed:
                {
                    if (null == m_IncAttackSpeed)
                    {
                        // A height of 0.6 places it between the attack power effect at 0.2 and the
                        // defense effects at 1.3.
                        Vector3 vPos = new Vector3(-0.3f, 0.6f, 0f);
                        m_IncAttackSpeed = GetInGameParticle("Ingame/Skill_Effect/Skill_IncAttackSpeed", vPos, Vector3.zero, Vector3.one);        
                    }
                    if (null != m_IncAttackSpeed)
                        m_IncAttackSpeed.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower:
                {
                    if (null == m_IncDefensePower)
                    {
                        // An NPC only gets the Y turn. The position is the same for both sides.
                        Vector3 vPos = new Vector3(-0.3f, 1.3f, 0f);
                        Vector3 vRot = new Vector3(0f, 0f, 0f);

                        // 적군이 쓸 경우 방향 처리
                        if (m_eUser == InGameUser.NPC)
                            vRot = new Vector3(0f, -180f, 0);

                        m_IncDefensePower = GetInGameParticle("Ingame/Skill_Effect/Skill_IncDefencePower", vPos, vRot, Vector3.one);
                    }
                    if (null != m_IncDefensePower)
                        m_IncDefensePower.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower:
                {
                    if (null == m_DecAttackPower)
                    {
                        // Uses the same offset as IncAttackPower but its own prefab and cache, so
                        // a raise and a lowering of attack power can show at once.
                        Vector3 vPos = new Vector3(-0.3f, 0.2f, 0f);
                        m_DecAttackPower = GetInGameParticle("Ingame/Skill_Effect/Skill_DecAttackPower", vPos, Vector3.zero, Vector3.one);
                    }
                    if (null != m_DecAttackPower)
                        m_DecAttackPower.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed:
                {
                    if (null == m_DecAttackSpeed)
                    {
                        // Placed at a height of 0.4, with nothing changed for NPCs.
                        Vector3 vPos = new Vector3(-0.3f, 0.4f, 0f);
                        m_DecAttackSpeed = GetInGameParticle("Ingame/Skill_Effect/Skill_DecAttackSpeed", vPos, Vector3.zero, Vector3.one);
                    }
                    if (null != m_DecAttackSpeed)
                        m_DecAttackSpeed.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower:
                {
                    if( null == m_DecDefencePower )
                    {
                        Vector3 vPos = new Vector3(-0.3f, 1.3f, 0f);
                        Vector3 vRot = new Vector3(0f, 0f, 0f);
                                                
                        if( m_eUser == InGameUser.NPC)
                        {
                            // For an NPC the -0.3 X offset becomes 0, and the effect also gets the
                            // Y turn.
                            vPos = new Vector3(0f, 1.3f, 0f);
                            vRot = new Vector3(0f, -180f, 0f);							
                        }
                        m_DecDefencePower = GetInGameParticle("Ingame/Skill_Effect/Skill_DecDefencePower", vPos, vRot, Vector3.one);
                    }
                    if (null != m_DecDefencePower)
                        m_DecDefencePower.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_RecoveryCoolTime:
                {
                    // The prefab is instantiated again if either the animation or its
                    // "ParticleStar" child is missing.
                    if( null == m_AnimRecoveryCoolTime || null == m_RecoveryCoolTime )
                    {

                        Vector3 vPos = new Vector3(0f, 1f, 0f);
                        Vector3 vScale = new Vector3(0.004f, 0.004f, 0f);
                        // The Animation is read from the prefab root and the particle from the
                        // child named "ParticleStar". Neither GetInGameAnimation nor
                        // GetInGameParticle returns that pair, so the instance is built directly
                        // under m_Parent.
                        GameObject objAnim = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_RecoveryCoolTime", m_Parent, vPos, Vector3.zero, vScale);
                        m_AnimRecoveryCoolTime = objAnim.GetComponent<Animation>();
                        m_RecoveryCoolTime = objAnim.transform.FindChild("ParticleStar").GetComponent<ParticleSystem>();
                    }
                    // Both parts must be present for either one to play. Stopping, by contrast,
                    // handles each part on its own.
                    if (null != m_AnimRecoveryCoolTime && null != m_RecoveryCoolTime)
                    {
                        m_AnimRecoveryCoolTime.Play();
                        m_RecoveryCoolTime.Play();
                    }
                        
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_ExhaustionTargetCoolTime:
                {
                    if (null == m_AnimExhaustionTargetCoolTime)
                    {
                        // Sits at a height of 0.9 on both sides. An NPC gets only the Y turn.
                        Vector3 vPos = new Vector3(0f, 0.9f, 0f);
						Vector3 vRot = new Vector3(0f, 0f, 0f);

						if (m_eUser == InGameUser.NPC)
						{
							vRot = new Vector3(0f, -180f, 0f);
						}
                        m_AnimExhaustionTargetCoolTime = GetInGameAnimation("Ingame/Skill_Effect/Skill_ExhaustionTargetCoolTime", vPos, vRot, Vector3.zero);
                    }
                    if (null != m_AnimExhaustionTargetCoolTime)
                        m_AnimExhaustionTargetCoolTime.Play();
                        
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_RecoveryCondition:
                {
                    if( null == m_RecoveryCondition[0] )
                    {
                        Vector3 vRot = new Vector3(0f, 0f, 0f);
                        if (m_eUser == InGameUser.NPC)
                        {
                            vRot = new Vector3(0f, -180f, 0f);
                        }
                        // Placed at the parent's origin with no offset. Only the Y turn depends on
                        // m_eUser.
                        m_RecoveryCondition[0] = GetInGameParticle("Ingame/Skill_Effect/Skill_RecoveryCondition", Vector3.zero, vRot, Vector3.one);
                        // The second slot is the "Particle" child of the first, so both play and
                        // stop together.
                        if (null != m_RecoveryCondition[0])
                            m_RecoveryCondition[1] = m_RecoveryCondition[0].transform.FindChild("Particle").GetComponent<ParticleSystem>();

                    }
                    // Each slot is checked on its own, so slot 0 still plays when its child was
                    // not found.
                    for (int i = 0; i < (int)m_RecoveryCondition.Length; i++)
                        if (null != m_RecoveryCondition[i])
                            m_RecoveryCondition[i].Play();

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Dead:
                {
                    // The prefab is rebuilt when either slot is empty, and the new children
                    // overwrite both slots.
                    if (null == m_Dead[0] || null == m_Dead[1])
                    {
                        Vector3 vPos = new Vector3(-0.3f, 0.8f, 0f);
                        // For an NPC the -0.3 X offset becomes 0. The rotation is the same on both
                        // sides.
                        if (m_eUser == InGameUser.NPC)
                        {
                            vPos = new Vector3(0f, 0.8f, 0f);
                        }
                        GameObject objDead = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_Dead", m_Parent, vPos, Vector3.zero, Vector3.one);
                        // GetComponentsInChildren returns the root's own ParticleSystem first if
                        // it has one, then its descendants in hierarchy order, and by default
                        // skips inactive objects. The first two results fill the slots.
                        ParticleSystem[] aiChild = objDead.transform.GetComponentsInChildren<ParticleSystem>();
                        int iLength = m_Dead.Length;
                        // The prefab must hold at least as many ParticleSystems as there are
                        // slots. If it holds fewer, the whole method returns without playing
                        // anything and the slots stay null, so every later call instantiates the
                        // prefab again.
                        if (iLength > aiChild.Length)
                            return;

                        // With more than two systems in the prefab, only the first two are cached
                        // and played from here.
                        for (int i = 0; i < (int)m_Dead.Length; i++)
                            m_Dead[i] = aiChild[i];
                            
                    }
                    // Replays both cached systems. A slot that is still null is skipped.
                    for (int i = 0; i < (int)m_Dead.Length; i++)
                        if (null != m_Dead[i])
                            m_Dead[i].Play();
                            
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint:
                {
                    if (null == m_AnimSizeUp)
                    {
                        // Sits at a height of 0.9 on both sides. An NPC gets only the Y turn.
                        Vector3 vPos = new Vector3(0f, 0.9f, 0f);
						Vector3 vRot = new Vector3(0f, 0f, 0f);

						if (m_eUser == InGameUser.NPC)
						{
							vRot = new Vector3(0f, -180f, 0f);
						}
                        m_AnimSizeUp = GetInGameAnimation("Ingame/Skill_Effect/Skill_AmplificationHealthPoint", vPos, vRot, Vector3.zero);
                    }
                    if (null != m_AnimSizeUp)
                        m_AnimSizeUp.Play();
                        
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_ThornsAura:
                {
                    if (null == m_ThornsAura[0])
                    {
                        Vector3 vPos = new Vector3(-0.3f, 0.8f, 0f);
                        Vector3 vRot = new Vector3(0f, 0f, 0f);
                        if (m_eUser == InGameUser.NPC)
                        {
                            vRot = new Vector3(0f, -180f, 0f);
                        }
                        // Only the two loop systems are cached. The prefab root itself is kept in
                        // no field, so later calls reach it only through those children.
                        GameObject objThornsAura = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_ThornsAura", m_Parent, vPos, vRot, Vector3.one);
                        // The second loop is looked up under the first one, "ParticleLoop", rather
                        // than under the prefab root.
                        m_ThornsAura[0] = objThornsAura.transform.FindChild("ParticleLoop").GetComponent<ParticleSystem>();
                        if (null != m_ThornsAura[0])
                            m_ThornsAura[1] = m_ThornsAura[0].transform.FindChild("ParticleLoop2").GetComponent<ParticleSystem>();
                    }
                    // If "ParticleLoop2" is missing, the lookup throws after slot 0 is set. Later
                    // calls then see slot 0 filled, skip the build, and play slot 0 alone.
                    for (int i = 0; i < (int)m_ThornsAura.Length; i++)
                        if (null != m_ThornsAura[i])
                            m_ThornsAura[i].Play();

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Buserker:
                {
                    // This combined attribute keeps its own pair of instances, separate from
                    // m_DecDefencePower and m_IncAttackPower, so stopping one attribute does not
                    // stop the other.
                    if (null == m_DecDefencePower2)
                    {
                        Vector3 vPos = new Vector3(-0.3f, 1.3f, 0f);
                        Vector3 vRot = new Vector3(0f, 0f, 0f);

                        // 적군이 쓸 경우 방향 처리
                        if (m_eUser == InGameUser.NPC)
                            vRot = new Vector3(0f, -180f, 0);

                        // Same prefab as DecTargetDefencePower. Unlike that case, the NPC position
                        // keeps X at -0.3 and only the rotation changes.
                        m_DecDefencePower2 = GetInGameParticle("Ingame/Skill_Effect/Skill_DecDefencePower", vPos, vRot, Vector3.one);
                    }
                    if (null != m_DecDefencePower2)
                        m_DecDefencePower2.Play();
                    if (null == m_IncAttackPower2)
                    {
                        Vector3 vPos = new Vector3(-0.3f, 0.2f, 0f);
                        // Same prefab and offset as IncAttackPower, built into the Buserker's own
                        // field.
                        m_IncAttackPower2 = GetInGameParticle("Ingame/Skill_Effect/Skill_IncAttackPower", vPos, Vector3.zero, Vector3.one);
                    }
                    if (null != m_IncAttackPower2)
                        m_IncAttackPower2.Play();

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Shield:
                {
                    if (null == m_AniShield)
                    {
                        Vector3 vPos = new Vector3(-0.1f, 0.9f, 0.5f);
						Vector3 vRot = new Vector3(0f, 0f, 0f);
                        if (m_eUser == InGameUser.NPC)
                        {
							vPos = new Vector3(-0.1f, 0.9f, -0.5f);
							vRot = new Vector3(0f, -180f, 0f);
						}
                        // Mirrored for NPCs like Invincible: Z 0.5 becomes -0.5, together with a
                        // -180 degree turn around Y.
                        m_AniShield = GetInGameAnimation("Ingame/Skill_Effect/Skill_Shield", vPos, vRot, Vector3.zero);
                    }
                    // The shield is built from two prefabs: the animation above and a particle
                    // prefab whose first two ParticleSystems fill m_ParShield. Each part is
                    // checked and rebuilt on its own.
                    if (null == m_ParShield[0] || null == m_ParShield[1])
                    {
                        // The particle prefab sits at the parent's origin with no NPC offset or
                        // turn.
                        GameObject objShield = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_DefenseShield", m_Parent, Vector3.zero, Vector3.zero, Vector3.one);
                        ParticleSystem[] aiChild = objShield.transform.GetComponentsInChildren<ParticleSystem>();
                        int iLength = m_ParShield.Length;
                        // Same child-count rule as DEAD: too few ParticleSystems returns before
                        // m_AniShield is played.
                        if (iLength > aiChild.Length)
                            return;

                        for (int i = 0; i < (int)m_ParShield.Length; i++)
                            m_ParShield[i] = aiChild[i];
                    }
                    // Particles start before the animation. A return in the build step above skips
                    // both.
                    for (int i = 0; i < (int)m_ParShield.Length; i++)
                        if (null != m_ParShield[i])
                            m_ParShield[i].Play();
                    if (null != m_AniShield)
                        m_AniShield.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Counter:
                {
                    if (null == m_AniCounter)
                    {
                        // A player's counter sits at X -0.5 and Z 0.7. An NPC's Z becomes -0.7 and
                        // the effect gets the -180 degree turn.
                        Vector3 vPos = new Vector3(-0.5f, 0.9f, 0.7f);
						Vector3 vRot = new Vector3(0f, 0f, 0f);

						if (m_eUser == InGameUser.NPC)
						{
							vPos = new Vector3(-0.5f, 0.9f, -0.7f);
							vRot = new Vector3(0f, -180f, 0f);
						}
                        m_AniCounter = GetInGameAnimation("Ingame/Skill_Effect/Skill_Counter", vPos, vRot, Vector3.zero);
                    }
                    // Built apart from m_AniCounter, so either part can be rebuilt while the other
                    // stays cached.
                    if (null == m_ParCounter[0] || null == m_ParCounter[1])
                    {
                        // Like the shield particles, placed at the parent's origin with no NPC
                        // adjustment.
                        GameObject objCounter = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_CounterCoolEff", m_Parent, Vector3.zero, Vector3.zero, Vector3.one);
                        ParticleSystem[] aiChild = objCounter.transform.GetComponentsInChildren<ParticleSystem>();
                        int iLength = m_ParCounter.Length;
                        // Too few ParticleSystems returns here, so m_AniCounter is not played
                        // either.
                        if (iLength > aiChild.Length)
                            return;

                        for (int i = 0; i < (int)m_ParCounter.Length; i++)
                            m_ParCounter[i] = aiChild[i];
                    }
                    for (int i = 0; i < (int)m_ParCounter.Length; i++)
                        if (null != m_ParCounter[i])
                            m_ParCounter[i].Play();
                    if (null != m_AniCounter)
                        m_AniCounter.Play();
                        
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Dispel:
                {
                    if(null == m_AniDispel)
                    {
                        // Plain dispel has one cached instance under m_Parent. It is not linked to
                        // the indexed dispel slots below.
                        Vector3 vPos = new Vector3(0f, 0.9f, 0f);
						Vector3 vRot = new Vector3(0f, 0f, 0f);

						if (m_eUser == InGameUser.NPC)
						{
							vRot = new Vector3(0f, -180f, 0f);
						}
						m_AniDispel = GetInGameAnimation("Ingame/Skill_Effect/Skill_Dispel", vPos, vRot, Vector3.zero);
                    }
                    if (null != m_AniDispel)
                        m_AniDispel.Play();
                    break;
                }
            // A second dispel effect shares the enum with plain DISPEL by using DISPEL's value
            // plus cstAddEffectIndex, so it never collides with a real attribute. Callers must
            // cast the sum to ESKILL_ATTR_TYPE to reach this case.
            case (SytaLin.ESKILL_ATTR_TYPE)( SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Dispel + CharacterEffect.cstAddEffectIndex ):
                {
                    // EffectIndex indexes two-slot arrays, so it must be 0 or 1. Any other value
                    // throws IndexOutOfRangeException. Each slot gets its own instance under the
                    // tfParent given on its first call.
                    if( null == m_AniDispel2[EffectIndex] || null == m_ParDispel[EffectIndex] )
                    {
                        // The instance is parented to tfParent only when its slot is built. Later
                        // calls with another tfParent reuse the slot's first instance where it
                        // already sits. A null tfParent here puts the instance at the scene root,
                        // since this path has no fallback to m_Parent.
                        GameObject objAnim = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_Lockchange", tfParent, Vector3.zero, Vector3.zero, Vector3.one);
                        // The Animation must sit on the prefab root, and the particle on its child
                        // named "Particle".
                        m_AniDispel2[EffectIndex] = objAnim.GetComponent<Animation>();
                        m_ParDispel[EffectIndex] = objAnim.transform.FindChild("Particle").GetComponent<ParticleSystem>();
                    }
                    if( null != m_AniDispel2[EffectIndex] )
                    {
                        // StopSkillAttribute deactivates this object, so it has to be reactivated
                        // on every play.
                        m_AniDispel2[EffectIndex].gameObject.SetActive(true);
                        // Play starts the root's default clip from the beginning on each call.
                        m_AniDispel2[EffectIndex].Play();
                        if (null != m_ParDispel[EffectIndex])
                            m_ParDispel[EffectIndex].Play();
                    }
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Seal:
                {
                    if (null == m_AniParSeal)
                    {
                        Vector3 vPos = new Vector3(0f, 0.9f, 0f);
                        // Unlike most animation cases, no NPC rotation is applied, so both sides
                        // use the same pose.
                        m_AniParSeal = GetInGameAnimation("Ingame/Skill_Effect/Skill_Seal", vPos, Vector3.zero, Vector3.zero);
                    }
                    if (null == m_ParSeal[0] || null == m_ParSeal[1])
                    {
                        // The chain particles sit at the parent's origin. Their first two
                        // ParticleSystems fill m_ParSeal, in the same way as DEAD.
                        GameObject objSeal = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_LockChainParticle", m_Parent, Vector3.zero, Vector3.zero, Vector3.one);
                        ParticleSystem[] aiChild = objSeal.transform.GetComponentsInChildren<ParticleSystem>();
                        int iLength = m_ParSeal.Length;
                        // Too few ParticleSystems returns here, so m_AniParSeal is not played
                        // either.
                        if (iLength > aiChild.Length)
                            return;

                        for (int i = 0; i < (int)m_ParSeal.Length; i++)
                            m_ParSeal[i] = aiChild[i];
                    }
                    // Particles start before the seal animation.
                    for (int i = 0; i < (int)m_ParSeal.Length; i++)
                        if (null != m_ParSeal[i])
                            m_ParSeal[i].Play();
                    if (null != m_AniParSeal)
                        m_AniParSeal.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Reuse:
                {
                    if(null == m_AniReuse)
                    {
                        // A null tfParent on the first call creates the instance at the scene
                        // root, because this path has no fallback to m_Parent.
                        GameObject objAnim = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_Reuse", tfParent, Vector3.zero, Vector3.zero, Vector3.one);
                        m_AniReuse = objAnim.GetComponent<Animation>();
                        // The Animation sits on the root and the particle on the child named
                        // "ParticleStar".
                        m_Reuse = objAnim.transform.FindChild("ParticleStar").GetComponent<ParticleSystem>();

                    }
                    if (null != m_AniReuse) 
                    {
                        // Unlike the other effects, REUSE is moved under the current tfParent and
                        // its local transform is reset on every call, so it follows whichever
                        // parent the latest caller passes in.
                        m_AniReuse.transform.parent = tfParent;
                        m_AniReuse.transform.localPosition = Vector3.zero;
                        // Rotation and scale are reset along with position, so the effect takes
                        // the new parent's axes and unit scale each time.
                        m_AniReuse.transform.localEulerAngles = Vector3.zero;
                        m_AniReuse.transform.localScale = Vector3.one;
                        m_AniReuse.Play();
                    }
                    // Checked apart from the Animation, so the particle still plays when the
                    // Animation component was not found.
                    if (null != m_Reuse) m_Reuse.Play();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Freezing:
                {
                    if (null == m_AniFreezing)
                    {
                        Vector3 vPos = new Vector3(-0.3f, 0.9f, 0.5f);
                        Vector3 vRot = new Vector3(0f, 0f, 0f);
                        if( m_eUser == InGameUser.NPC)
                        {
                            vPos = new Vector3(-0.3f, 0.9f, -0.5f);
                            vRot = new Vector3(-0.3f, -180f, 0.5f);
                        }

                        // Scale is passed as given, and the instance is cached on the first call.
                        m_AniFreezing = GetInGameAnimation("Ingame/Skill_Effect/Skill_Freezing", vPos, vRot, Vector3.zero);
                    }
                    // The frost animation and the snow particle are cached and checked on their
                    // own, so each plays whenever it exists.
                    if (null != m_AniFreezing)
                        m_AniFreezing.Play();

                    if (null == m_Snow)
                    {
                        // The snow is placed far ahead along Z with a small scale, and Z is
                        // mirrored for NPCs (6 becomes -6).
                        Vector3 vPos = new Vector3(-0.8000005f, 0f, 6f);
                        // Every axis is multiplied by 0.003125, so 320 units in the prefab come
                        // out as 1 unit under the parent.
                        Vector3 vScale = new Vector3(0.003125f, 0.003125f, 0.003125f);

                        if (m_eUser == InGameUser.NPC)
                        {
                            vPos = new Vector3(-0.8f, 0f, -6f);
                        }

                        // GetInGameParticle caches the snow prefab's "Particle" child.
                        m_Snow = GetInGameParticle("Ingame/Skill_Effect/Skill_Snow", vPos, Vector3.zero, vScale);
                    }
                    if (null != m_Snow)
                        m_Snow.Play();
                        
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Explosion:
                {
                    if(null == m_Explosion)
                    {
                        Vector3 vPos = new Vector3(-0.3f, 1f, 0f);
                        // The 90 degree X tilt applies to both sides. Here a player gets the -180
                        // Y turn and an NPC none, the reverse of most other cases. An NPC's X
                        // offset also drops from -0.3 to 0.
                        Vector3 vRot = new Vector3(90f, -180, 0);
                        if( m_eUser == InGameUser.NPC)
                        {
                            vPos = new Vector3(0f, 1f, 0f);
                            vRot = new Vector3(90f, 0, 0);
                        }
                        
                        Vector3 vScale = new Vector3(0.005f, 0.005f, 0.005f);
                        GameObject objExplosion = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_Explosion", m_Parent, vPos, vRot, vScale);
                        // Only the "ParticleFireBoom" child is cached. The root object is kept in
                        // no field.
                        m_Explosion = objExplosion.transform.FindChild("ParticleFireBoom").GetComponent<ParticleSystem>();
                    }
                    if (null != m_Explosion)
                        m_Explosion.Play();

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Fever:
                {
                    if(null == m_AniFever)
                    {
                        Vector3 vPos = new Vector3(0f, 0f, 0f);
                        // An X scale of -1 mirrors the prefab across its local X axis. Y and Z
                        // stay at unit scale.
                        Vector3 vScale = new Vector3(-1f, 1f, 1f);

                        // FEVER and FEVER_CHARGE load the same prefab but keep separate instances,
                        // so both can play at once.
                        m_AniFever = GetInGameAnimation("Ingame/Skill_Effect/Skill_Fever", vPos, Vector3.zero, vScale,tfParent);
                        // A null tfParent means m_Parent, through the fallback in
                        // GetInGameAnimation. The particle is the child named "ParticleStar".
                        if( null != m_AniFever )
                        {
                            m_Fever = m_AniFever.transform.FindChild("ParticleStar").GetComponent<ParticleSystem>();
                        }
                    }
                    if (null != m_AniFever)
                    {
                        m_AniFever.Play();
                        if (null != m_Fever)
                            m_Fever.Play();
                    }

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_FeverCharge:
                {
                    if(null == m_AniFeverCharge)
                    {
                        Vector3 vPos = new Vector3(0f, 0f, 0f);
                        Vector3 vScale = new Vector3(-1f, 1f, 1f);

                        // Same prefab, position and mirroring as FEVER, built into the
                        // FEVER_CHARGE fields and placed under tfParent or m_Parent.
                        m_AniFeverCharge = GetInGameAnimation("Ingame/Skill_Effect/Skill_Fever", vPos, Vector3.zero, vScale,tfParent);
                        if (null != m_AniFeverCharge)
                        {
                            m_FeverCharge = m_AniFeverCharge.transform.FindChild("ParticleStar").GetComponent<ParticleSystem>();
                        }
                    }
                    if (null != m_AniFeverCharge)
                    {
                        m_AniFeverCharge.Play();
                        if (null != m_FeverCharge) m_FeverCharge.Play();
                    }

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Share:
                {
                    if(null == m_AniShare[EffectIndex])
                    {
                        // SHARE and SPLASH load the same prefab into separate per-index instances.
                        // EffectIndex must be 0 or 1.
                        m_AniShare[EffectIndex] = GetInGameAnimation("Ingame/Skill_Effect/Skill_Splash", Vector3.zero, Vector3.zero, Vector3.one, tfParent);
                        // The cached particle is the "ParticleFireBoom" child of that slot's
                        // instance.
                        if (null != m_AniShare[EffectIndex])
                            m_Share[EffectIndex] = m_AniShare[EffectIndex].transform.FindChild("ParticleFireBoom").GetComponent<ParticleSystem>();
                    }
                    // Each index plays only its own instance, so index 0 and index 1 can show
                    // under two parents at once.
                    if (null != m_AniShare[EffectIndex])
                    {
                        m_AniShare[EffectIndex].Play();
                        if (null != m_Share[EffectIndex])
                            m_Share[EffectIndex].Play();
                    }
                        
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Splash:
                {
                    if(null == m_AniSplash[EffectIndex])
                    {
                        // Same prefab and child lookup as SHARE, filling the SPLASH arrays
                        // instead.
                        m_AniSplash[EffectIndex] = GetInGameAnimation("Ingame/Skill_Effect/Skill_Splash", Vector3.zero, Vector3.zero, Vector3.one, tfParent);
                        if (null != m_AniSplash[EffectIndex])
                            m_Splash[EffectIndex] = m_AniSplash[EffectIndex].transform.FindChild("ParticleFireBoom").GetComponent<ParticleSystem>();
                    }
                    if (null != m_AniSplash[EffectIndex])
                    {
                        m_AniSplash[EffectIndex].Play();
                        if (null != m_Splash[EffectIndex])
                            m_Splash[EffectIndex].Play();
                    }
                    
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Protect:
                {
                    if(null == m_Protect)
                    {
                        Vector3 vPos = new Vector3(0f, 0.9f, 0f);
                        Vector3 vRot = new Vector3(0f, 0f, 0f);
                        if (m_eUser == InGameUser.NPC)
                        {
                            vRot = new Vector3(0f, -180f, 0f);
                        }

                        // Sits at a height of 0.9 on both sides. An NPC gets only the Y turn. The
                        // cached part is the "Particle" child.
                        m_Protect = GetInGameParticle("Ingame/Skill_Effect/Skill_Protect", vPos, vRot, Vector3.one);
                    }
                    if (null != m_Protect)
                        m_Protect.Play();
                        
                    break;
                } 
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Escape:
                {
                    if (null == m_AniEscape)
                    {
                        Vector3 vPos = new Vector3(0f, 0.9f, 0f);
                        Vector3 vRot = new Vector3(0f, 0f, 0f);
                        if (m_eUser == InGameUser.NPC)
                        {
                            vRot = new Vector3(0f, -180f, 0f);
                        }

                        // Sits at a height of 0.9 on both sides. An NPC gets only the Y turn. The
                        // Animation comes from the prefab root under m_Parent.
                        m_AniEscape = GetInGameAnimation("Ingame/Skill_Effect/Skill_Escape", vPos, vRot, Vector3.zero);
                    }
                    if (null != m_AniEscape)
                        m_AniEscape.Play();

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Kill:
                {
                    if(null == m_Kill[0] || null == m_Kill[1])
                    {
                        Vector3 vPos = new Vector3(0f, 0.8f, 0f);
                        // Here a player gets the -180 degree turn and an NPC none, the reverse of
                        // most other cases.
                        Vector3 vRot = new Vector3(0f, -180f, 0f);
                        if (m_eUser == InGameUser.NPC)
                        {
                            vRot = new Vector3(0f, 0f, 0f);
                        }

                        GameObject objKill = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_Kill", m_Parent, vPos, vRot, Vector3.one);
                        // As in DEAD, the first two ParticleSystems in hierarchy order fill the
                        // slots.
                        ParticleSystem[] aiChild = objKill.transform.GetComponentsInChildren<ParticleSystem>();
                        int iLength = m_Kill.Length;
                        // Too few ParticleSystems in the prefab returns from the whole method and
                        // leaves the slots empty.
                        if (iLength > aiChild.Length)
                            return;

                        for (int i = 0; i < (int)m_Kill.Length; i++)
                            m_Kill[i] = aiChild[i];
                            
                    }
                    // Replays both cached systems. A slot that is still null is skipped.
                    for (int i = 0; i < (int)m_Kill.Length; i++)
                        if( null != m_Kill[i] )
                            m_Kill[i].Play();

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_FeverRob:
                {
                    if (null == m_AniFeverRob)
                    {
                        Vector3 vPos = new Vector3(0f, 0f, 0f);
                        Vector3 vScale = new Vector3(1f, 1f, 1f);

                        // A null tfParent on the first call leaves the instance at the scene root,
                        // because this path has no fallback to m_Parent.
                        GameObject objAnim = InstantiateMainPanelMember("Ingame/Skill_Effect/Skill_FeverRob", tfParent, vPos, Vector3.zero, vScale);
                        m_AniFeverRob = objAnim.GetComponent<Animation>();
                        // The Animation sits on the root and the particle on the child named
                        // "ParticleStar".
                        m_FeverRob = objAnim.transform.FindChild("ParticleStar").GetComponent<ParticleSystem>();
                    }
                    if (null != m_AniFeverRob)
                    {
                        m_AniFeverRob.Play();
                        if (null != m_FeverRob)
                            m_FeverRob.Play();
                    }

                    break;
                }
        }
    }//PlaySkillAttribute

    /// <summary>
    /// Stops the effect cached for an attribute. Every case checks for null, so stopping an effect
    /// that was never played does nothing. Nothing is destroyed, so the next play reuses the same
    /// instance. EffectIndex follows the same 0 or 1 rule as PlaySkillAttribute.
    /// </summary>
    public void StopSkillAttribute(SytaLin.ESKILL_ATTR_TYPE SkillAttribut, int EffectIndex = 0 )
    {
        // The cases match those in PlaySkillAttribute, and attribute values with no case do
        // nothing. Only cached instances are touched, so stopping never loads or builds anything.
        switch (SkillAttribut)
        {
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_PercentDamage:
                {
                    if (null != m_AniPercentDamage)
                    {
                        // The particle is stopped only inside the animation check, which matches
                        // how PlaySkillAttribute starts it.
                        m_AniPercentDamage.Stop();
                        if (null != m_PercentDamage)
                            m_PercentDamage.Stop();
                    }
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_FixedDamage:
                {
                    if (null != m_AniFixedDamage)
                    {
                        m_AniFixedDamage.Stop();
                        if (null != m_FixedDamage)
                            m_FixedDamage.Stop();
                    }
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower:
                {
                    if (null != m_DecAttackPower)
                        m_DecAttackPower.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower:
                {
                    if( null != m_DecDefencePower )
                        m_DecDefencePower.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed:
                {
                    if (null != m_DecAttackSpeed)
                        m_DecAttackSpeed.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Sturn:
                {
                    // The animation and the particle are stopped on their own, so either one stops
                    // even when the other is missing.
                    if (null != m_AniStun)
                        m_AniStun.Stop();
                    if (null != m_Stun)
                        m_Stun.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege:
                {
                    if (null != m_DotDamage)
                        m_DotDamage.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery:
                {
                    if (null != m_IncDotHp)
                        m_IncDotHp.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower:
                {
                    if (null != m_IncAttackPower)
                        m_IncAttackPower.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed:
                {
                    if (null != m_IncAttackSpeed)
                        m_IncAttackSpeed.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower:
                {
                    if (null != m_IncDefensePower)
                        m_IncDefensePower.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_RecoveryCoolTime:
                {
                    // Each part is stopped on its own, although PlaySkillAttribute starts them
                    // only as a pair.
                    if (null != m_AnimRecoveryCoolTime)
                        m_AnimRecoveryCoolTime.Stop();
                    if (null != m_RecoveryCoolTime)
                        m_RecoveryCoolTime.Stop();

                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_ExhaustionTargetCoolTime:
                {
                    if (null != m_AnimExhaustionTargetCoolTime)
                        m_AnimExhaustionTargetCoolTime.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_RecoveryCondition:
                {
                    // Stops both the root system and its "Particle" child that PlaySkillAttribute
                    // cached.
                    for (int i = 0; i < (int)m_RecoveryCondition.Length; i++)
                        if (null != m_RecoveryCondition[i])
                            m_RecoveryCondition[i].Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Invincible:
                {
                    if (null != m_AnimInvincible)
                        m_AnimInvincible.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_BloodSucking:
                {
                    if (null != m_BloodSucking)
                        m_BloodSucking.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Recovery:
                {
                    if (null != m_AnimIncHeal)
                        m_AnimIncHeal.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Dead:
                {
                    // Stops the two cached systems taken from the DEAD prefab. The prefab instance
                    // itself stays in place.
                    for (int i = 0; i < (int)m_Dead.Length; i++)
                        if (null != m_Dead[i])
                            m_Dead[i].Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint:
                {
                    if (null != m_AnimSizeUp)
                        m_AnimSizeUp.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_ThornsAura:
                {
                    // Stops both aura loops. The second one sits under the first in the hierarchy.
                    for (int i = 0; i < (int)m_ThornsAura.Length; i++)
                        if (null != m_ThornsAura[i])
                            m_ThornsAura[i].Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Buserker:
                {
                    // Stops only the Buserker pair. The DecTargetDefencePower and IncAttackPower
                    // instances keep playing.
                    if (null != m_DecDefencePower2)
                        m_DecDefencePower2.Stop();
                    if (null != m_IncAttackPower2)
                        m_IncAttackPower2.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Seal:
                {
                    // Stops the seal animation and both chain particle slots. Each one is checked
                    // on its own.
                    if( null != m_AniParSeal)
                        m_AniParSeal.Stop();
                    for (int i = 0; i < (int)m_ParSeal.Length; i++)
                        if (null != m_ParSeal[i])
                            m_ParSeal[i].Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Dispel:
                {
                    // Touches only the plain dispel instance. The indexed dispel slots have their
                    // own case below.
                    if (null != m_AniDispel)
                        m_AniDispel.Stop();
                    break;
                }
            // Matches the extra dispel case in PlaySkillAttribute.
            case (SytaLin.ESKILL_ATTR_TYPE)( SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Dispel + CharacterEffect.cstAddEffectIndex ):
                {
                    // Only the slot picked by EffectIndex is stopped and hidden. The other slot
                    // keeps playing.
                    if (null != m_AniDispel2[EffectIndex] )
                    {
                        m_AniDispel2[EffectIndex].Stop();
                        if (null != m_ParDispel[EffectIndex])
                            m_ParDispel[EffectIndex].Stop();
                        // The object is hidden here and made active again when the effect is next
                        // played.
                        m_AniDispel2[EffectIndex].gameObject.SetActive(false);
                    }
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Shield:
                {
                    // Stops the shield animation, then both particle slots taken from the
                    // DefenseShield prefab.
                    if (null != m_AniShield)
                        m_AniShield.Stop();
                    for (int i = 0; i < (int)m_ParShield.Length; i++)
                        if (null != m_ParShield[i])
                            m_ParShield[i].Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Counter:
                {
                    // Stops the counter animation, then both particle slots taken from the
                    // CounterCoolEff prefab.
                    if (null != m_AniCounter)
                        m_AniCounter.Stop();
                    for (int i = 0; i < (int)m_ParCounter.Length; i++)
                        if (null != m_ParCounter[i])
                            m_ParCounter[i].Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Reuse:
                {
                    // Stopping leaves the instance under the last tfParent it was moved to. The
                    // next play moves it again.
                    if (null != m_AniReuse)
                        m_AniReuse.Stop();
                    if (null != m_Reuse)
                        m_Reuse.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Freezing:
                {
                    // Stops both parts of FREEZING: the frost animation and the snow particle.
                    if (null != m_AniFreezing)
                        m_AniFreezing.Stop();
                    if (null != m_Snow)
                        m_Snow.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Explosion:
                {
                    if (null != m_Explosion)
                        m_Explosion.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Fever:
                {
                    if (null != m_AniFever)
                    {
						// The particle is stopped only inside the animation check, which matches
						// how PlaySkillAttribute starts it.
						m_AniFever.Stop();
						if (null != m_Fever)
							m_Fever.Stop();
                    }
                        
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_FeverCharge:
                {
                    if (null != m_AniFeverCharge)
                    {
						// Handled like FEVER, but with its own instance, so FEVER keeps playing.
						m_AniFeverCharge.Stop();
						if (null != m_FeverCharge)
							m_FeverCharge.Stop();
                    }
                        
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Share:
                {
                    // Each part of the slot is checked on its own. EffectIndex must be 0 or 1, or
                    // the array access throws.
                    if (null != m_AniShare[EffectIndex])
                        m_AniShare[EffectIndex].Stop();
                    if (null != m_Share[EffectIndex])
                        m_Share[EffectIndex].Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Splash:
                {
                    // Same per-slot rule as SHARE, using the SPLASH arrays.
                    if (null != m_AniSplash[EffectIndex])
                        m_AniSplash[EffectIndex].Stop();
                    if (null != m_Splash[EffectIndex])
                        m_Splash[EffectIndex].Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Protect:
                {
                    if (null != m_Protect)
                        m_Protect.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Escape:
                {
                    if (null != m_AniEscape)
                        m_AniEscape.Stop();
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Kill:
                {
                    // Stops both cached systems taken from the KILL prefab.
                    for (int i = 0; i < (int)m_Kill.Length; i++)
                        if (null != m_Kill[i])
                            m_Kill[i].Stop();
              
                    break;
                }
            case SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_FeverRob:
                {
                    if (null != m_AniFeverRob)
                    {
                        // The particle is stopped only inside the animation check, which matches
                        // how PlaySkillAttribute starts it.
                        m_AniFeverRob.Stop();
                        if (null != m_FeverRob)
                            m_FeverRob.Stop();
                    }

                    break;
                }
        }
    }//StopSkillAttribute

    /// <summary>
    /// Plays every entry. All array elements must be assigned in the inspector.
    /// </summary>
    public void PlaySelfHarakiri()
    {
        // Plays in index order. If an entry is null, the call throws at that entry and the later
        // ones are not played.
        for( int i = 0; i < (int)m_ParSelfHarakiri.Length; i++)
        m_ParSelfHarakiri[i].Play();
    }

    /// <summary>
    /// path is relative to a Resources folder. The parent is set before the local values, so pos,
    /// scale and rot are relative to that parent.
    /// </summary>
    private GameObject InstantiateMainPanelMember(string path, Transform parent, Vector3 pos, Vector3 rot, Vector3 scale)
    {
        // Resources.Load returns null when nothing exists at path, and Instantiate then throws.
        // The cast requires the loaded asset to be a GameObject.
        GameObject obj = (GameObject)Instantiate(Resources.Load(path));
        // Setting parent keeps the world pose by default, so the local values written afterwards
        // place the object relative to its new parent. A null parent leaves the object at the
        // scene root.
        obj.transform.parent = parent;
        obj.transform.localPosition = pos;
        obj.transform.localScale = scale;
        // Euler angles are in degrees. A Y of -180 turns the object half a turn around the
        // parent's up axis.
        obj.transform.localEulerAngles = rot;
        return obj;
    }

    /// <summary>
    /// Places the instance under m_Parent only, with no parent override.
    /// </summary>
    private InGameAnimationControl GetInGameAnimationControl(string path, Vector3 pos, Vector3 rot, Vector3 scale)
    {
        // Returns the InGameAnimationControl on the instance root, or null if the root has none.
        GameObject objAnim = InstantiateMainPanelMember(path, m_Parent, pos, rot, scale);
        if (null != objAnim)
            return objAnim.GetComponent<InGameAnimationControl>();
        else
            return null;
    }

    /// <summary>
    /// The prefab must have a child named "Particle". That child's ParticleSystem is returned, not
    /// one on the root.
    /// </summary>
    private ParticleSystem GetInGameParticle(string path, Vector3 pos, Vector3 rot, Vector3 scale)
    {
        // Always parents to m_Parent. This helper takes no parent override.
        GameObject objAnim = InstantiateMainPanelMember(path, m_Parent, pos, rot, scale);
        if (null != objAnim)
        {
            // If the prefab has no child named "Particle", the lookup gives null and GetComponent
            // throws, and the new instance stays in the scene under m_Parent.
            ParticleSystem ParticleAnim = objAnim.transform.FindChild("Particle").GetComponent<ParticleSystem>();
            return ParticleAnim;
        }
        else
            return null;
    }

    /// <summary>
    /// A null tfParent falls back to m_Parent. The Animation must sit on the prefab root.
    /// </summary>
    private Animation GetInGameAnimation(string path, Vector3 pos, Vector3 rot, Vector3 scale,Transform tfParent = null )
    {
        // Effects created with no parent of their own go under this component's transform.
        if( null == tfParent )
            tfParent = m_Parent;

        GameObject objAnim = InstantiateMainPanelMember(path, tfParent, pos, rot, scale);
        if (null != objAnim)
        {
            // GetComponent gives null when the root has no Animation. Every caller checks the
            // cached field for null before it plays.
            Animation ParticleAnim = objAnim.GetComponent<Animation>();
            return ParticleAnim;
        }
        else
            return null;
    }
}//CharacterEffect
