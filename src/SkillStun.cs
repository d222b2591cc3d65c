/*
 * Stuns the character on the skill's own side unless it has an active Shield skill. PlaySkill sets
 * the animator to Groggy, clears the other combat flags, drops queued input and resets the AI
 * attack count. StopSkill clears the timers and saved value, returns the character to
 * CharacterState.None, turns Groggy off and stops the effect.
 */
using UnityEngine; 
using System.Collections.Generic;

using SytaLin; 
using MuhanDefine;

public class SkillStun : BaseSkill
{

	public SkillStun()
	{

	}
	
	public override void PlaySkill ()
	{
		// 바라이 있으면 기절하지 않는다
		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;

		System.Collections.Generic.Dictionary<int, BaseSkill> pDic = character.GetBaseSkill;

		BaseSkill pSkill;
		bool bStunShield = false;
		// An active Shield entry in the character's skill map blocks the stun entirely, before any
		// keep time is reset or effect is played.
		if (pDic.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_Shield, out pSkill))
		{
			if (pSkill.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_Shield)) 
			{
				bStunShield = true;
			}
		}

		// 기절방어스킬이 있으면
		if (bStunShield)
		{
			return;
		}

		OverlapSkillKeepTimeReset((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2);

		character.GetAnimator.SetBool("Defense", false);
		character.GetAnimator.SetBool("Groggy", true);
		character.GetAnimator.SetBool("Attack", false);
		character.GetAnimator.SetBool("Fever", false);
		character.GetAnimator.SetBool("Fever_Last", false);

		character.PrecedeInput = false;
		character.AI_AttackCount = 0;

		m_Effect.PlaySkillAttribute((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2, null, 0);
		
		m_bSkillOnOff = true;
	}

	public override void StopSkill ()
	{
		// StopSkill does not call the base stop, so it resets the on flag and both timers itself.
		m_bSkillOnOff = false;
		m_fKeepTime = 0;
		m_fMiddleKeepTime = 0;

		m_iSaveValue.Int = 0;

		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;
		character.SetCharacterState(CharacterState.None);

		character.GetAnimator.SetBool("Groggy", false);

		m_Effect.StopSkillAttribute((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2, 0);
	}
}
