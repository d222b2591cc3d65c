/*
 * Declares the rule members a game mode can override, each with a neutral default. The properties
 * report no winner, not ready, unit fever rates and zero counts and coin. Every method body is
 * empty, so a rule that overrides nothing reacts to no event. Because the members are virtual,
 * callers holding an InGameRule get whichever override the concrete rule supplies.
 */
using UnityEngine;
using SytaLin;
public class InGameRule
{
    /// <summary>
    /// This is the only property whose default is true; every other flag defaults to false.
    /// </summary>
    public virtual bool NextSetpRound
    {
        get { return true; }
    }
    public virtual bool StoryModeFinish
    {
        get { return false; }
    }
    public virtual bool IsReady
    {
        get { return false; }
    }
    public virtual bool IsIntroPlayerAppearace
    {
        get { return false; }
    }
    public virtual bool IsFriendCall
    {
        get { return false; }
    }

    public virtual bool IsFriendAutoBattle
    {
        get { return false; }
    }
    /// <summary>
    /// InGameUser.None by default, meaning the base rule names no winner.
    /// </summary>
    public virtual InGameUser Winner
    {
        get { return InGameUser.None; }

    }
    /// <summary>
    /// The fever rates default to 1.0, a multiplier that leaves a scaled value unchanged.
    /// </summary>
    public virtual float FeverAttackValueRate
    {
        get { return 1.0f; }
    }

    public virtual float FeverBlowValueRate
    {
        get { return 1.0f; }
    }

    public virtual float FeverDefenseValueRate
    {
        get { return 1.0f; }
    }

    /// <summary>
    /// The counts and coin below all default to zero.
    /// </summary>
    public virtual int InGameKOCount
    {
        get { return 0; }
    }

    public virtual float Coin
    {
        get { return 0.0f; }
    }

    public virtual int PvPBattlePlayerWinCount
    {
        get { return 0; }
    }

    public virtual int PvPBattleNPCWinCount
    {
        get { return 0; }
    }

    public virtual int BattleRoundCount
    {
        get { return 0; }
    }
    /// <summary>
    /// The setup, state, message and combat hooks from here down have empty bodies, so an override
    /// is needed for any of them to have an effect.
    /// </summary>
    public virtual void RuleInit()
    {

    }
    public virtual void SetSound()
    {

    }
    public virtual void SetDown(InGameUser isUser)
    {

    }
    public virtual void SetKO(InGameUser isUser)
    {

    }
    public virtual void PlayBossPhaseSkill(int iSkillID)
    {

    }
    public virtual void PlayVictoryAnimation()
    {

    }
    public virtual void NextCharacter(Character character)
    {

    }
    public virtual void ChangeCharacter(int index, InGameUser isUser = InGameUser.Player)
    {
        
    }
    public virtual void SetUI()
    {

    }
    public virtual void Half_Resume()
    {

    }
    public virtual void Half_Result()
    {

    }
    public virtual void CheckPlayTime(float fPlayTime)
    {

    }
    public virtual void Result()
    {

    }
    public virtual void SetNextStepRound()
    {

    }
    public virtual void MSG_SPEECH()
    {
    }
    public virtual void MSG_READY()
    {
    }
    public virtual void MSG_INTRO_EVENT()
    {
    }
    public virtual void MSG_NOTICE_BOSS_EVENT()
    {
    }
    public virtual void MSG_NEXTROUND_GO_EVENT()
    {

    }

    /// <summary>
    /// Receives the hit character, its animator with current state info, and the hit position; the
    /// base ignores all of them.
    /// </summary>
    public virtual void PlayBlow(Character BlowCharacter, AnimatorStateInfo StateInfo, Animator UserAnimator, MuhanDefine.HitPosition eHitPosition)
    {

    }
    public virtual void PlayAppearanceSpeech(InGameUser isUser)
    { 
    }
    public virtual void Damage(int iDamage)
    {
    }
    public virtual void OnFriendAutoBattle()
    {
    }


}
