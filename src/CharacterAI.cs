/// <summary>
/// Chooses a character's next action. It sorts the opponent's and its own current animator states
/// into action types, fetches a probability row for that pair and the grade from StaticData, and
/// rolls against it. Play_Pattern returns 0 for idle, 1 for defense, 2–11 for an attack whose
/// length comes from a per-grade hit table, and 12 for a skill; Character casts this to
/// PatternProbobabilityType. SetInfo must be called first, because both Check methods read the
/// stored animators. The enemy combo count and both action types are filled on each Play_Pattern
/// call and kept until the next one.
/// </summary>
public class CharacterAI
{
  private int m_iEnemyAttackCombo;
  private EnemyActionType m_EnemyActionType;
  private PlayerActionType m_OwnerActionType;
  private InGameUser m_eUser = InGameUser.None;
  private int m_iGrade;
  private UnityEngine.Animator m_TargetAnimatorStateInfo;
  private UnityEngine.Animator m_OwnerAnimatorStateInfo;
  private MuhanDefine.AI_ActionInfo m_ActionInfo;

  public EnemyActionType GetEnemyActionType
  {
    get
    {
      return this.m_EnemyActionType;
    }
  }

  public void SetInfo(
    UnityEngine.Animator targetInfo,
    UnityEngine.Animator ownerInfo,
    InGameUser isUser,
    int iGrade)
  {
    this.m_TargetAnimatorStateInfo = targetInfo;
    this.m_OwnerAnimatorStateInfo = ownerInfo;
    this.m_eUser = isUser;
    this.m_iGrade = iGrade;
    // Grades above 7 are capped at 7, which also bounds the GetAiHitInfos lookup.
    if (this.m_iGrade < 7)
      return;
    this.m_iGrade = 7;
  }

  /// <summary>
  /// Invincibility comes first and gives Unbeatable. After that, animator tags are tested in a
  /// fixed order, and states with no matching tag count as Idle.
  /// </summary>
  public void CheckOwnerPattern()
  {
    UnityEngine.AnimatorStateInfo stateInfo = this.m_OwnerAnimatorStateInfo.GetCurrentAnimatorStateInfo(0);
    if (this.m_eUser == InGameUser.Player)
    {
      if (InGameSystem.Instance.PlayerCharacter.isInvincible)
      {
        this.m_OwnerActionType = PlayerActionType.Unbeatable;
        return;
      }
    }
    else if (InGameSystem.Instance.NPCCharacter.isInvincible)
    {
      this.m_OwnerActionType = PlayerActionType.Unbeatable;
      return;
    }
    if (stateInfo.IsTag("Attack"))
      this.m_OwnerActionType = PlayerActionType.Attack;
    else if (stateInfo.IsTag("Defense"))
      this.m_OwnerActionType = PlayerActionType.Defense;
    else if (stateInfo.IsTag("Idle"))
      this.m_OwnerActionType = PlayerActionType.Idle;
    else if (stateInfo.IsTag("Fever"))
      this.m_OwnerActionType = PlayerActionType.Fever_Attack;
    else if (InGameDefine.IsBlow(stateInfo))
      this.m_OwnerActionType = PlayerActionType.Damage;
    else
      this.m_OwnerActionType = PlayerActionType.Idle;
  }

  public void CheckEnemyPattern()
  {
    // The combo is reset so it stays 0 unless the opponent is attacking now.
    this.m_iEnemyAttackCombo = 0;
    UnityEngine.AnimatorStateInfo stateInfo = this.m_TargetAnimatorStateInfo.GetCurrentAnimatorStateInfo(0);
    if (this.m_eUser == InGameUser.Player)
    {
      if (InGameSystem.Instance.NPCCharacter.isInvincible)
      {
        this.m_EnemyActionType = EnemyActionType.Unbeatable;
        return;
      }
    }
    else if (InGameSystem.Instance.PlayerCharacter.isInvincible)
    {
      this.m_EnemyActionType = EnemyActionType.Unbeatable;
      return;
    }
    if (stateInfo.IsTag("Attack"))
    {
      // Sorts the opponent's current attack count into bands: a combo of 0–3 gives Attack_1_3, 5
      // gives Attack_4_6, and 7 or more gives Attack_7_00.
      this.m_iEnemyAttackCombo = InGameSystem.Instance.GetAttackCount(this.m_eUser == InGameUser.Player ? InGameUser.NPC : InGameUser.Player);
      if (this.m_iEnemyAttackCombo <= 3)
        this.m_EnemyActionType = EnemyActionType.Attack_1_3;
      else if (this.m_iEnemyAttackCombo <= 6)
        this.m_EnemyActionType = EnemyActionType.Attack_4_6;
      else
        this.m_EnemyActionType = EnemyActionType.Attack_7_00;
    }
    else if (stateInfo.IsTag("Defense"))
      this.m_EnemyActionType = EnemyActionType.Defense;
    else if (stateInfo.IsTag("Idle"))
      this.m_EnemyActionType = EnemyActionType.Idle;
    else if (stateInfo.IsTag("Fever"))
      this.m_EnemyActionType = EnemyActionType.Fever_Attack;
    else if (stateInfo.IsTag("Down"))
      this.m_EnemyActionType = EnemyActionType.Down;
    else if (stateInfo.IsTag("Groggy"))
      this.m_EnemyActionType = EnemyActionType.Stun;
    else if (InGameDefine.IsBlow(stateInfo))
      this.m_EnemyActionType = EnemyActionType.Damage;
    else
      this.m_EnemyActionType = EnemyActionType.Idle;
  }

  public int Play_Pattern()
  {
    this.CheckEnemyPattern();
    this.CheckOwnerPattern();
    // PvE infinity, ranking arena and PvP use the new PvP table for both sides. In other modes the
    // auto-battling player also uses it, and NPCs use get_AIInfo.
    if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle || MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_RankingArena || MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_PvPBattle)
    {
      if (this.m_eUser == InGameUser.Player)
        this.m_ActionInfo = StaticData.Instance.get_NewPvPAIInfo(this.m_iGrade, (int) this.m_EnemyActionType, (int) this.m_OwnerActionType, InGameSystem.Instance.NPC_AIType);
      else
        this.m_ActionInfo = StaticData.Instance.get_NewPvPAIInfo(this.m_iGrade, (int) this.m_EnemyActionType, (int) this.m_OwnerActionType, InGameSystem.Instance.NPC_AIType);
    }
    else if (this.m_eUser == InGameUser.Player)
      this.m_ActionInfo = StaticData.Instance.get_NewPvPAIInfo(this.m_iGrade, (int) this.m_EnemyActionType, (int) this.m_OwnerActionType, InGameSystem.Instance.NPC_AIType);
    else
      this.m_ActionInfo = StaticData.Instance.get_AIInfo(this.m_iGrade, (int) this.m_EnemyActionType, (int) this.m_OwnerActionType);
    // Cumulative roll over the row, skipping zero entries. With [0.2, 0, 0.5, 0.3] and a roll of
    // 0.6, the sum passes 0.2, then reaches 0.7 at index 2. If the entries never reach the roll,
    // pattern stays 0.
    float[] info = this.m_ActionInfo.GetInfo();
    float num1 = UnityEngine.Random.Range(0.0f, 1f);
    float num2 = 0.0f;
    int pattern = 0;
    for (int index = 0; index < info.Length; ++index)
    {
      if (!info[index].Equals(0.0f))
      {
        num2 += info[index];
        if ((double) num2 >= (double) num1)
        {
          pattern = index;
          break;
        }
      }
    }
    switch ((AiActionType) pattern)
    {
      case AiActionType.Idle:
        pattern = 0;
        break;
      case AiActionType.Attack:
        // Picks a hit index from 0 to 9 by the same cumulative roll over this grade's table, so
        // attacks return 2–11. If no entry is reached, the result is 2.
        MuhanDefine.AI_HitTypebyGrade aiHitInfos = StaticData.Instance.GetAiHitInfos[this.m_iGrade];
        float num3 = UnityEngine.Random.Range(0.0f, 1f);
        float num4 = 0.0f;
        int num5 = 0;
        for (int index = 0; index < 10; ++index)
        {
          num4 += aiHitInfos.arrHit[index];
          if ((double) num4 >= (double) num3)
          {
            num5 = index;
            break;
          }
        }
        int num6 = 2 + num5;
        // When both sides are defending, an attack pick becomes idle.
        if (this.m_EnemyActionType == EnemyActionType.Defense && this.m_OwnerActionType == PlayerActionType.Defense)
        {
          pattern = 0;
          break;
        }
        pattern = num6;
        break;
      case AiActionType.Defense:
        pattern = 1;
        break;
      case AiActionType.Skill:
        pattern = 12;
        break;
    }
    return pattern;
  }
}
