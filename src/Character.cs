/// <summary>
/// Runs one fighter in the "Ingame" scene, frame by frame. Update checks KO, skill and appearance
/// timers, syncs position during attack and blow animations, and lets the AI act for NPCs or
/// auto-battle players. It also makes the shadow and aura follow, ends counter-attack stun after a
/// set time, restores the hit flash and sets the animator speed from attack-speed skills. AIPartten
/// waits until m_fAITimeCheck reaches m_fAICheckTime, then asks CharacterAI.Play_Pattern for a
/// pattern and turns it into Animator bools or a skill call. AI_SetAnimatorInfo must run before the
/// AI acts, because CharacterAI reads the animators it passes. OnBlow either starts a counter
/// attack or starts a red flash, which UpdateBlowColor clears later by swapping matcap textures on
/// the per-instance material.
/// </summary>
public class Character : BaseCharacter
{
  /// <summary>
  /// Length of the red hit flash in seconds; OnBlow writes the same 0.08 directly.
  /// </summary>
  private const float BLOW_COLOR_TIME = 0.08f;
  /// <summary>
  /// Time left on the hit flash. UpdateBlowColor counts it down while m_bBlowColor is set.
  /// </summary>
  private float m_fBlowColorTime;
  private bool m_bBlowColor;
  /// <summary>
  /// Per-instance material copy taken in Awake; every colour and texture change goes to it.
  /// </summary>
  private UnityEngine.Material m_mMaterial;
  private UnityEngine.Shader m_shVertexColor;
  /// <summary>
  /// Holds the matcap texture read from the material in Awake, or "Texture/MatCap_Grey" loaded on
  /// demand; it is put back when no effect is active.
  /// </summary>
  private UnityEngine.Texture2D m_CharacterEffectGreyTexture;
  /// <summary>
  /// Lazily loaded effect texture. Whichever loader runs first fills it, and later calls reuse it.
  /// </summary>
  private UnityEngine.Texture2D m_CharacterEffectToonTexture;
  /// <summary>
  /// Starts at 1 so the first AIPartten check already passes the 0.1 second interval.
  /// </summary>
  private float m_fAITimeCheck = 1f;
  /// <summary>
  /// Last pattern the AI applied; AIPartten compares it with Defense to keep a guard up.
  /// </summary>
  private PatternProbobabilityType m_ParttenState = PatternProbobabilityType.None;
  private CharacterAI AI = new CharacterAI();
  /// <summary>
  /// Seconds between AI decisions: 0.05 in the ranking arena, and 1, 0.7 or 0.4 in the early stages
  /// set by AI_SetAnimatorInfo.
  /// </summary>
  private float m_fAICheckTime = 0.1f;

  public override bool isInvincible
  {
    get
    {
      return false;
    }
  }

  /// <summary>
  /// Before base.Awake runs, sets the shared material to black, which touches every renderer using
  /// that material. After that, each character works on its own material copy.
  /// </summary>
  protected override void Awake()
  {
    ((UnityEngine.Component) this.transform).GetComponentInChildren<UnityEngine.Renderer>().sharedMaterial.color = UnityEngine.Color.black;
    base.Awake();
    // Passes the animator's controller to the event emitter so its animation events match the
    // animations being played.
    UnityEngine.Animator component = ((UnityEngine.Component) this).gameObject.GetComponent<UnityEngine.Animator>();
    ((UnityEngine.Component) this).gameObject.GetComponent<MecanimEventEmitterWithData>().animatorController = component.runtimeAnimatorController;
    this.SetCharacterFindObject();
    // Renderer.material returns an instance, so the changes below stay on this character only.
    this.m_mMaterial = ((UnityEngine.Component) this.transform).GetComponentInChildren<UnityEngine.Renderer>().material;
    // Outside the in-game scene the flag is cleared and the shader stays as it is. In game, the
    // matcap shader is put on and its current _MatCap texture is kept as the default grey texture.
    if (MuhanDefine.Define._currentScene != "Ingame")
    {
      this.CurrentInGameSceneCheck = false;
    }
    else
    {
      this.m_shVertexColor = UnityEngine.Shader.Find("MatCap/Vertex/Textured Add");
      this.m_mMaterial.shader = this.m_shVertexColor;
      this.m_mMaterial.color = UnityEngine.Color.black;
      this.m_CharacterEffectGreyTexture = (UnityEngine.Texture2D) this.m_mMaterial.GetTexture("_MatCap");
    }
    // Ranking arena checks the AI twice as often as the 0.1 default.
    if (MuhanDefine.StartGameInfo.GameType != SytaLin.EGAME_TYPE.eGameType_RankingArena)
      return;
    this.m_fAICheckTime = 0.05f;
  }

  private void Start()
  {
  }

  private void Update()
  {
    // Nothing below runs outside the "Ingame" scene.
    if (!(MuhanDefine.Define._currentScene == "Ingame"))
      return;
    if ((UnityEngine.Object) this.m_Animator == (UnityEngine.Object) null && !this.CurrentInGameSceneCheck)
      return;
    // During KO states, defense is dropped. InGameSystem.KO is called only while the character is
    // in KO state, the CheckKO animator bool is still false and HP is at or below zero; HP is
    // clamped to 0 first.
    if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
    {
      this.m_Animator.SetBool("Defense", false);
      if (this.m_CharacterInfo.State == MuhanDefine.CharacterState.KO && !this.m_Animator.GetBool("CheckKO") && this.m_iCurrentHP <= 0)
      {
        this.m_Animator.SetBool("Attack", false);
        this.m_Animator.SetBool("Fever", false);
        this.m_Animator.SetBool("Fever_Last", false);
        this.m_iCurrentHP = 0;
        InGameSystem.Instance.KO(this.m_eUser, false);
      }
    }
    // Counts down the skill end delay. Buff and heal animations end through BuffandDeBuffSkillEnd,
    // and every other skill ends through SkillEnd.
    if (this.IsSkillEnd)
    {
      this.SkillEndTime -= UnityEngine.Time.deltaTime;
      if ((double) this.SkillEndTime <= 0.0)
      {
        if (InGameSystem.Instance.SkillInfo.SkillAnimationID == "buff" || InGameSystem.Instance.SkillInfo.SkillAnimationID == "heal")
          this.BuffandDeBuffSkillEnd();
        else
          this.SkillEnd();
      }
    }
    if (this.IsAppearanceEnd)
    {
      this.AppearanceEndTime -= UnityEngine.Time.deltaTime;
      if ((double) this.AppearanceEndTime <= 0.0)
        this.AppearanceSpeech();
    }
    // Position is synced whenever an attack is playing, and during blow animations only when the
    // state is not tagged KO.
    UnityEngine.AnimatorStateInfo stateInfo = this.m_Animator.GetCurrentAnimatorStateInfo(0);
    if (stateInfo.IsTag("Attack"))
      this.SetPosition();
    if (!stateInfo.IsTag("KO"))
    {
      if (stateInfo.IsTag("Blow_A") || stateInfo.IsTag("Blow_B") || stateInfo.IsTag("Blow_C"))
        this.SetPosition();
      if (stateInfo.IsTag("Blow_Bottom_A") || stateInfo.IsTag("Blow_Bottom_B") || stateInfo.IsTag("Blow_Bottom_C"))
        this.SetPosition();
    }
    // A fever KO keeps the fever animation forced on and defense off on every frame.
    if (this.IsFeverKO)
    {
      this.m_Animator.SetBool("Defense", false);
      this.m_Animator.SetBool("Fever", true);
    }
    // The AI acts only once the round is ready and the next round has started. For the player this
    // needs auto battle; NPCs act unless forced AI is set or the game is in stress mode.
    if (InGameSystem.Instance.IsReady && InGameSystem.Instance.IsNextRoundStart)
    {
      if (this.m_eUser == InGameUser.Player)
      {
        if (MuhanDefine.Define.Instance.InGamePlayerAutoBattle)
        {
          switch (MuhanDefine.StartGameInfo.GameType)
          {
            // Auto battle does not drive the player in the stress break modes.
            case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForNPC:
            case SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject:
              break;
            default:
              this.AIPartten();
              break;
          }
        }
      }
      else if (!this.m_bIsForceAi && !MuhanDefine.StartGameInfo.IsStressMode())
        this.AIPartten();
    }
    // Only x follows the tracked object; y and z keep their stored values, so the shadow stays at
    // its fixed height.
    if ((UnityEngine.Object) this.m_objShadow != (UnityEngine.Object) null)
    {
      this.m_vShadowPosition.x = this.m_objFollowShadowPosition.transform.position.x;
      this.m_objShadow.transform.position = this.m_vShadowPosition;
    }
    if ((UnityEngine.Object) this.m_objBossAura != (UnityEngine.Object) null)
      this.m_objBossAura.transform.position = this.m_objFollowShadowPosition.transform.position;
    // Counter-attack stun lasts 1.5 seconds. Then the animator flag and the stun effect are
    // cleared and the timer resets.
    if (this.m_bCounterAttackStun)
    {
      this.m_fCounterAttackStunTime += UnityEngine.Time.deltaTime;
      if ((double) this.m_fCounterAttackStunTime >= 1.5)
      {
        this.m_bCounterAttackStun = false;
        this.m_fCounterAttackStunTime = 0.0f;
        this.m_Animator.SetBool("CAttackStuning", false);
        this.m_CharacterEffect.StopSkillAttribute(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Sturn, 0);
      }
    }
    this.UpdateBlowColor();
    // While attacking, speed = accessory speed × (1 + increase − decrease + building buff). A
    // skill AttributeValue2 of 12000 gives an increase of 12000/10000 − 1 = 0.2; 8000 on a slow
    // skill gives a decrease of 1 − 0.8 = 0.2.
    if (stateInfo.IsTag("Attack") && InGameSystem.Instance.GameState != InGameState.KO)
    {
      float num1 = this.m_fAccessoryEquipItemAttackSpeed;
      float num2 = 0.0f;
      float num3 = 0.0f;
      // The common skill slot is picked by side. Owned skills 20010, 20013 and 20037 then add to
      // the same terms, so several slows stack.
      if (InGameSystem.Instance.CommonActiveSkillCheck(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed, this.m_eUser))
      {
        CommonSkill commonSkill = this.m_eUser == InGameUser.Player ? InGameSystem.Instance.m_CommonPlayerSkill : InGameSystem.Instance.m_CommonNPCSkill;
        num2 = (float) commonSkill.GetCommonSkill(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed).AttributeValue2 / 10000f - 1f;
      }
      if (InGameSystem.Instance.CommonActiveSkillCheck(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed, this.m_eUser))
      {
        CommonSkill commonSkill = this.m_eUser == InGameUser.Player ? InGameSystem.Instance.m_CommonPlayerSkill : InGameSystem.Instance.m_CommonNPCSkill;
        num3 = 1f - (float) commonSkill.GetCommonSkill(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed).AttributeValue2 / 10000f;
      }
      BaseSkill baseSkill;
      if (this.m_arrBaseSkill.TryGetValue(20010, out baseSkill) && baseSkill.IsSkillOnOffState(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackSpeed))
        num2 += (float) baseSkill.GetSkillInfo.AttributeValue2 / 10000f - 1f;
      if (this.m_arrBaseSkill.TryGetValue(20013, out baseSkill) && baseSkill.IsSkillOnOffState(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed))
        num3 += 1f - (float) baseSkill.GetSkillInfo.AttributeValue2 / 10000f;
      if (this.m_arrBaseSkill.TryGetValue(20037, out baseSkill) && baseSkill.IsSkillOnOffState(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Freezing))
        num3 += 1f - (float) baseSkill.GetSkillInfo.AttributeValue2 / 10000f;
      // Example: accessory speed 1, increase 0.2, no slow and no building buff give 1 × 1.2 = 1.2.
      this.m_Animator.speed = num1 * (1f + num2 - num3 + this.m_fBuildingAttackSpeedBuff);
    }
    else
    {
      // During KO the last speed is left as it was instead of being reset to 1.
      if (InGameSystem.Instance.GameState == InGameState.KO)
        return;
      this.m_Animator.speed = 1f;
    }
  }

  /// <summary>
  /// Gives CharacterAI its target and owner animators and its grade, and sets the early-stage
  /// decision interval. It must be called before AIPartten, which reads those animators through
  /// Play_Pattern.
  /// </summary>
  public void AI_SetAnimatorInfo()
  {
    int num1;
    // whatPlayer is the side whose animator becomes the target: value 1 when this character is the
    // Player, 0 otherwise.
    if (this.m_eUser == InGameUser.Player)
      num1 = 1;
    else
      num1 = 0;
    InGameUser whatPlayer = (InGameUser) num1;
    int grade = this.m_CharacterInfo.Grade;
    // Boss NPCs play one grade higher; SetInfo caps the grade at 7.
    if (this.m_eUser == InGameUser.NPC && this.m_CharacterInfo.DirectingType == DirectingType.Boss)
      ++grade;
    // In the early easy stages the NPC decides less often: every 1 s on stage 1, 0.7 s on stage 2
    // and 0.4 s on stage 3. Other stage numbers keep the current interval.
    if (InGameDefine.IsAct1Difficult0Stage3Below() && this.m_eUser == InGameUser.NPC)
    {
      switch (GameMain.m_selectstage)
      {
        case 1:
          this.m_fAICheckTime = 1f;
          break;
        case 2:
          this.m_fAICheckTime = 0.7f;
          break;
        case 3:
          this.m_fAICheckTime = 0.4f;
          break;
      }
    }
    this.AI.SetInfo(InGameSystem.Instance.GetAnimatorStateInfo(whatPlayer), InGameSystem.Instance.GetAnimatorStateInfo(this.m_eUser), this.m_eUser, grade);
  }

  /// <summary>
  /// Maps a grade to an AI table index from 4 to 7. With num fixed at 1 the first branch decides:
  /// grade 3 gives 4, grade 4 gives 5, grade 5 gives 6, and grade 6 or more gives 7.
  /// </summary>
  private int SetPvPBattleAIGrade(int grade)
  {
    int num = 0 + 1;
    int index = 4;
    if (num < 6)
    {
      if (grade < 4)
        index = 4;
      else if (grade < 5)
        index = 5;
      else if (grade < 6)
        index = 6;
      else if (grade >= 6)
        index = 7;
    }
    else if (num < 11)
    {
      if (grade < 4)
        index = 5;
      else if (grade < 5)
        index = 6;
      else if (grade < 6)
        index = 7;
      else if (grade >= 6)
        index = 7;
    }
    else if (num < 16)
    {
      if (grade < 4)
        index = 6;
      else if (grade < 5)
        index = 7;
      else if (grade < 6)
        index = 7;
      else if (grade >= 6)
        index = 7;
    }
    else
      index = 7;
    return index;
  }

  /// <summary>
  /// Runs one AI decision once the interval has passed. It clears or keeps running attacks, asks
  /// CharacterAI for a pattern and applies it to the animator.
  /// </summary>
  private void AIPartten()
  {
    // No decision is made during KO, skill cut-ins, groggy, KO state or stun; the timer also does
    // not advance then.
    if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER || (InGameSystem.Instance.GameState == InGameState.Skill || this.m_CharacterInfo.State == MuhanDefine.CharacterState.Groggy) || (this.m_CharacterInfo.State == MuhanDefine.CharacterState.KO || this.IsStun))
      return;
    // Time builds up until it reaches m_fAICheckTime. Paths that return early without clearing it
    // let the next frame check again at once.
    this.m_fAITimeCheck += UnityEngine.Time.deltaTime;
    if ((double) this.m_fAITimeCheck < (double) this.m_fAICheckTime)
      return;
    UnityEngine.AnimatorStateInfo stateInfo = this.m_Animator.GetCurrentAnimatorStateInfo(0);
    bool flag = this.m_eUser == InGameUser.Player ? InGameSystem.Instance.FeverPlayerMode : InGameSystem.Instance.FeverNPCMode;
    if (flag)
      this.m_Animator.SetBool("Fever", true);
    // When an AI attack run has ended, its counter and the Attack bool are cleared. The code then
    // goes straight on to choose a new pattern.
    if (!stateInfo.IsTag("Attack") && this.m_iAIAttack > 0)
    {
      this.m_iAIAttack = 0;
      this.m_Animator.SetBool("Attack", false);
    }
    else
    {
      // While still attacking nothing new is chosen. Early story NPCs (act 1, difficulty 0, stage
      // 4 or lower) restart the timer each frame, so after the attack ends they wait a full
      // interval.
      if (stateInfo.IsTag("Attack"))
      {
        if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_StoryMode)
        {
          int gameAct = MuhanDefine.Define.Instance.GetGameAct(GameMain.m_selectAct);
          int selectDifficultyInAct = GameMain.m_selectDifficulty[gameAct];
          if (gameAct == 1 && selectDifficultyInAct == 0 && (GameMain.m_selectstage <= 4 && this.m_eUser == InGameUser.NPC))
            this.m_fAITimeCheck = 0.0f;
        }
        return;
      }
      // While in fever, only the fever bool is kept in line with UserFeverMode.
      if (stateInfo.IsTag("Fever"))
      {
        if (InGameSystem.Instance.UserFeverMode(this.m_eUser))
          this.m_Animator.SetBool("Fever", true);
        else
          this.m_Animator.SetBool("Fever", false);
        return;
      }
    }
    PatternProbobabilityType probobabilityType = (PatternProbobabilityType) this.AI.Play_Pattern();
    // Skill is kept only when IsPossiveSkill is set, and then the timer is also restarted.
    // Otherwise Play_Pattern is rolled again until it returns something else.
    if (probobabilityType == PatternProbobabilityType.Skill)
    {
      if (this.IsPossiveSkill)
      {
        this.m_fAITimeCheck = 0.0f;
      }
      else
      {
        do
        {
          probobabilityType = (PatternProbobabilityType) this.AI.Play_Pattern();
        }
        while (probobabilityType == PatternProbobabilityType.Skill);
      }
    }
    // After a Defense pick, later non-skill picks are ignored while the decremented m_iAIDefence
    // stays above 0. With 2, one decision holds the guard (2→1) and the next one is applied (1→0).
    // With 1, nothing is held.
    if (this.m_ParttenState == PatternProbobabilityType.Defense && probobabilityType != PatternProbobabilityType.Skill && 0 < (this.m_iAIDefence = this.m_iAIDefence - 1))
    {
      this.m_fAITimeCheck = 0.0f;
    }
    else
    {
      switch (probobabilityType)
      {
        case PatternProbobabilityType.Idle:
          this.m_Animator.SetBool("Defense", false);
          this.m_Animator.SetBool("Attack", false);
          break;
        case PatternProbobabilityType.Defense:
          this.m_Animator.SetBool("Defense", true);
          // Random.Range with int bounds leaves out the maximum, so this gives 1 or 2.
          this.m_iAIDefence = UnityEngine.Random.Range(1, 3);
          break;
        case PatternProbobabilityType.Attack_1:
        case PatternProbobabilityType.Attack_2:
        case PatternProbobabilityType.Attack_3:
        case PatternProbobabilityType.Attack_4:
        case PatternProbobabilityType.Attack_5:
        case PatternProbobabilityType.Attack_6:
        case PatternProbobabilityType.Attack_7:
        case PatternProbobabilityType.Attack_8:
        case PatternProbobabilityType.Attack_9:
        case PatternProbobabilityType.Attack_10:
          // Early easy stages cap long attack patterns at Attack_5.
          if (InGameDefine.IsAct1Difficult0Stage3Below() && (int) probobabilityType > 6)
            probobabilityType = PatternProbobabilityType.Attack_5;
          this.m_Animator.SetBool("Defense", false);
          this.m_iAIAttack = 0;
          // The attack count is the pattern's enum value minus one; Attack_10 uses the character's
          // MaxAttackCount instead.
          this.m_iAIAttack = (int) (probobabilityType - 1);
          if (probobabilityType == PatternProbobabilityType.Attack_10)
            this.m_iAIAttack = (int) this.m_CharacterInfo.MaxAttackCount;
          // When the side is in fever mode, the fever animation plays instead of a normal attack.
          if (InGameSystem.Instance.UserFeverMode(this.m_eUser))
          {
            this.m_Animator.SetBool("Fever", true);
            break;
          }
          this.m_Animator.SetBool("Attack", true);
          break;
        case PatternProbobabilityType.Skill:
          // Sealed characters and early-stage NPCs return here without recording the pattern or
          // restarting the timer, so the next frame decides again.
          if (this.IsSeal || InGameDefine.IsAct1Difficult0Stage3Below() && this.m_eUser == InGameUser.NPC)
            return;
          int index = 0;
          System.Collections.Generic.List<int> skillCanAttackList = new System.Collections.Generic.List<int>();
          skillCanAttackList.Clear();
          // The index counts skill slots in dictionary order. Only slots for which IsCoolTimeSkill
          // reports true can be chosen, and with none the skill is skipped.
          foreach (System.Collections.Generic.KeyValuePair<int, SytaLin.CSkillInfo> skill in this.m_CharacterInfo.Skill)
          {
            if (InGameSystem.Instance.IsCoolTimeSkill(index, this.m_eUser))
              skillCanAttackList.Add(index);
            ++index;
          }
          int count = skillCanAttackList.Count;
          if (count <= 0)
            break;
          // The int Range leaves out count, so each ready slot has the same chance.
          int index1 = UnityEngine.Random.Range(0, count);
          InGameSystem.Instance.PlaySkill(skillCanAttackList[index1], this.m_eUser);
          break;
        case PatternProbobabilityType.None:
          break;
      }
      // Stores the applied pattern for the Defense hold and starts the next interval.
      this.m_ParttenState = probobabilityType;
      this.m_fAITimeCheck = 0.0f;
    }
  }

  /// <summary>
  /// When the hit flash runs out, puts back the material for the active effect. Freezing from skill
  /// 20037 shows the toon texture in blue, freezing from 20007 shows the hit texture in black, and
  /// anything else goes back to the default grey.
  /// </summary>
  private void UpdateBlowColor()
  {
    if (!this.m_bBlowColor)
      return;
    this.m_fBlowColorTime -= UnityEngine.Time.deltaTime;
    if ((double) this.m_fBlowColorTime > 0.0)
      return;
    this.m_bBlowColor = false;
    BaseSkill baseSkill;
    bool flag1 = this.m_arrBaseSkill.TryGetValue(20037, out baseSkill) && baseSkill.IsSkillOnOffState(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Freezing);
    bool flag2 = this.m_arrBaseSkill.TryGetValue(20007, out baseSkill) && baseSkill.IsSkillOnOffState(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Freezing);
    if (flag1)
    {
      if ((UnityEngine.Object) this.m_CharacterEffectToonTexture == (UnityEngine.Object) null)
        this.m_CharacterEffectToonTexture = UnityEngine.Resources.Load("Texture/MatCap_Toon2") as UnityEngine.Texture2D;
      // If the texture cannot be loaded the method returns and the material keeps the flash
      // colour.
      if (!((UnityEngine.Object) this.m_CharacterEffectToonTexture != (UnityEngine.Object) null))
        return;
      this.m_mMaterial.SetTexture("_MatCap", (UnityEngine.Texture) this.m_CharacterEffectToonTexture);
      this.m_mMaterial.SetColor("_Color", UnityEngine.Color.blue);
    }
    else if (flag2)
    {
      if ((UnityEngine.Object) this.m_CharacterEffectToonTexture == (UnityEngine.Object) null)
        this.m_CharacterEffectToonTexture = UnityEngine.Resources.Load("Texture/Character_Hit") as UnityEngine.Texture2D;
      if (!((UnityEngine.Object) this.m_CharacterEffectToonTexture != (UnityEngine.Object) null))
        return;
      this.m_mMaterial.SetTexture("_MatCap", (UnityEngine.Texture) this.m_CharacterEffectToonTexture);
      this.m_mMaterial.SetColor("_Color", UnityEngine.Color.black);
    }
    else
      this.SetCharacterEffectTextureDefault();
  }

  /// <summary>
  /// Clears every blow flag and starts an attack with Invincible set, so OnBlow returns false until
  /// Invincible is turned off.
  /// </summary>
  public void StartCounterAttack()
  {
    this.m_Animator.SetBool("Blow_Bottom_A", false);
    this.m_Animator.SetBool("Blow_Bottom_B", false);
    this.m_Animator.SetBool("Blow_Bottom_C", false);
    this.m_Animator.SetBool("Blow_A", false);
    this.m_Animator.SetBool("Blow_B", false);
    this.m_Animator.SetBool("Blow_C", false);
    this.m_Animator.SetBool("Attack", true);
    this.m_Animator.SetBool("Invincible", true);
    this.SetCounterAttackCheck = true;
  }

  /// <summary>
  /// Returns false when the hit is ignored, either because the character is invincible or because a
  /// counter attack starts. Otherwise it starts the red flash and returns true.
  /// </summary>
  public bool OnBlow()
  {
    if (this.m_Animator.GetBool("Invincible"))
      return false;
    // A counter is only tried outside stress mode, with HP above 0, without stun, outside skill
    // and KO game states, and when the animation is not Down, Skill or KO.
    if (!MuhanDefine.StartGameInfo.IsStressMode() && 0 < this.m_iCurrentHP && (!this.m_bCounterAttackStun && !this.IsStun) && (InGameSystem.Instance.GameState != InGameState.Skill && InGameSystem.Instance.GameState != InGameState.KO && InGameSystem.Instance.GameState != InGameState.KO_FEVER))
    {
      UnityEngine.AnimatorStateInfo stateInfo = this.m_Animator.GetCurrentAnimatorStateInfo(0);
      if (!this.m_Animator.GetBool("Invincible") && !stateInfo.IsTag("Down") && (this.m_CharacterInfo.State != MuhanDefine.CharacterState.KO && !stateInfo.IsTag("Skill")))
      {
        BaseSkill baseSkill;
        // Skill 20023 adds its saved value to the counter chance while its Counter attribute is
        // on.
        int num1 = this.m_arrBaseSkill.TryGetValue(20023, out baseSkill) && baseSkill.IsSkillOnOffState(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Counter) ? baseSkill.GetSaveValue : 0;
        // The float roll is in [1, 101). Example: a rate of 5000 with no bonus gives 50, so rolls
        // up to 50 counter, about half the time.
        float num2 = UnityEngine.Random.Range(1f, 101f);
        float num3 = (float) ((double) this.m_CharacterInfo.CounterAttackRate + (double) num1) / 100f;
        if ((double) num3 >= (double) num2)
        {
          this.StartCounterAttack();
          return false;
        }
      }
    }
    this.m_bBlowColor = true;
    this.m_fBlowColorTime = 0.08f;
    // Starts the red tint; UpdateBlowColor replaces it after 0.08 seconds.
    this.m_mMaterial.color = new UnityEngine.Color(150f, 0.0f, 0.0f, 1f);
    return true;
  }

  /// <summary>
  /// Sets both current and total HP, so the character starts full.
  /// </summary>
  public void SetHp(int iHp)
  {
    this.m_iCurrentHP = iHp;
    this.m_iTotalHeathPoint = iHp;
  }

  public UnityEngine.Vector3 GetShadowPosition()
  {
    return this.m_objFollowShadowPosition.transform.position;
  }

  /// <summary>
  /// Grade 4–5 loads "&lt;SubAssetID as 4 digits&gt;_1.png" and grade 6 or more loads "_2.png" from
  /// "character&lt;AssetID&gt;.ab". For example, SubAssetID 12 at grade 5 gives "0012_1.png". Lower
  /// grades, or a failed load, fall back to the plain "0012" name; if that also fails, the material
  /// keeps its current texture.
  /// </summary>
  public override void SetCharTexture(ref MuhanDefine.iCharacterInfo CharInfo)
  {
    UnityEngine.Texture texture = (UnityEngine.Texture) null;
    if (CharInfo.Grade >= 4 && CharInfo.Grade < 6)
      texture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(CharInfo.SubAssetID.ToString("D4") + "_1.png", "character" + CharInfo.AssetID + ".ab");
    else if (CharInfo.Grade >= 6)
      texture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(CharInfo.SubAssetID.ToString("D4") + "_2.png", "character" + CharInfo.AssetID + ".ab");
    if ((UnityEngine.Object) null != (UnityEngine.Object) texture)
    {
      this.m_mMaterial.mainTexture = texture;
    }
    else
    {
      UnityEngine.Texture mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(CharInfo.SubAssetID.ToString("D4"), "character" + CharInfo.AssetID + ".ab");
      if (!((UnityEngine.Object) null != (UnityEngine.Object) mainTexture))
        return;
      this.m_mMaterial.mainTexture = mainTexture;
    }
  }

  /// <summary>
  /// Loads the grey matcap only if Awake did not store one. If loading fails, the material is left
  /// unchanged.
  /// </summary>
  public void SetCharacterEffectTextureDefault()
  {
    if ((UnityEngine.Object) this.m_CharacterEffectGreyTexture == (UnityEngine.Object) null)
      this.m_CharacterEffectGreyTexture = UnityEngine.Resources.Load("Texture/MatCap_Grey") as UnityEngine.Texture2D;
    if (!((UnityEngine.Object) this.m_CharacterEffectGreyTexture != (UnityEngine.Object) null))
      return;
    this.m_mMaterial.SetTexture("_MatCap", (UnityEngine.Texture) this.m_CharacterEffectGreyTexture);
    this.m_mMaterial.SetColor("_Color", UnityEngine.Color.black);
  }

  /// <summary>
  /// Same freezing look that UpdateBlowColor gives for skill 20037.
  /// </summary>
  public void SetCharacterFreezingTexture()
  {
    if ((UnityEngine.Object) this.m_CharacterEffectToonTexture == (UnityEngine.Object) null)
      this.m_CharacterEffectToonTexture = UnityEngine.Resources.Load("Texture/MatCap_Toon2") as UnityEngine.Texture2D;
    if (!((UnityEngine.Object) this.m_CharacterEffectToonTexture != (UnityEngine.Object) null))
      return;
    this.m_mMaterial.SetTexture("_MatCap", (UnityEngine.Texture) this.m_CharacterEffectToonTexture);
    this.m_mMaterial.SetColor("_Color", UnityEngine.Color.blue);
  }

  /// <summary>
  /// Uses the shared toon texture field. If "MatCap_Toon2" was loaded into it first, that texture
  /// is shown instead of the hit texture.
  /// </summary>
  public void SetCharacterInvincibleTexture()
  {
    if ((UnityEngine.Object) this.m_CharacterEffectToonTexture == (UnityEngine.Object) null)
      this.m_CharacterEffectToonTexture = UnityEngine.Resources.Load("Texture/Character_Hit") as UnityEngine.Texture2D;
    if (!((UnityEngine.Object) this.m_CharacterEffectToonTexture != (UnityEngine.Object) null))
      return;
    this.m_mMaterial.SetTexture("_MatCap", (UnityEngine.Texture) this.m_CharacterEffectToonTexture);
    this.m_mMaterial.SetColor("_Color", UnityEngine.Color.black);
  }
}
