/*
 * Restores health in half-second ticks for the skill's KeepTime, which is given in milliseconds,
 * and UpdateSkill advances it each frame. Two timers run together: m_fKeepTime measures the whole
 * duration and m_fMiddleKeepTime measures the ticks. Each tick caps health at TotalHP. While
 * health amplification is on for the target, the cap is instead the amplified value that skill
 * saved, and the two helper checks decide which cap applies.
 */
using UnityEngine;
using System.Collections.Generic;
using SytaLin;

/// <summary>
/// Heals a share of TotalHP every 0.5 seconds while active.
/// </summary>
public class SkillContinuousRecovery : BaseSkill
{
	public override void UpdateSkill()
	{
		if( m_bSkillOnOff )
		{
			m_fKeepTime += Time.deltaTime;
            m_fMiddleKeepTime += Time.deltaTime;

            if (IsKO() == true)
            {
                // On a KO the duration jumps to its end, so the skill stops this frame, after any
                // tick that is already due.
                m_fKeepTime = m_SkillInfo.KeepTime * 0.001f;
            }
			
			if( m_fMiddleKeepTime >= 0.5f )
			{
                // Subtracting keeps leftover time, so a long frame does not lose part of a tick.
                m_fMiddleKeepTime -= 0.5f;
				Character Target = ( m_eUser == InGameUser.Player ) ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;
				// AttributeValue2 is in 1/10000 of TotalHP; 500 on 2000 HP heals 100 per tick.
				float HealValue = (Target.TotalHP * (m_SkillInfo.AttributeValue2/10000f));
                Dictionary<int, BaseSkill> skillList = Target.GetBaseSkill;
                BaseSkill Skill;
                bool AmplificationHealthPointCheck = false;
                int iAmplificationHealthPointValue = 0;

                // While health amplification is active, healing may go past TotalHP up to the
                // doubled value it saved.
                if (skillList.TryGetValue(20019, out Skill)) 
                {
                    if (Skill.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint) == true)
                    {
                        AmplificationHealthPointCheck = true;
                        iAmplificationHealthPointValue = Skill.GetSaveValue;
                    }
                }

                // The checks run in order, and health is only added when no cap is reached. For
                // example, with TotalHP 2000, current health 1950 and a heal of 100, health is set
                // to 2000. With amplification on and a saved value of 3000, current health 2950 is
                // set to 3000.
                if (IsMaxHP(HealValue, AmplificationHealthPointCheck) == true)
                    Target.CurrentHP = Target.TotalHP;
                else if (IsMaxHPandAmplificationHealthPoint(HealValue, iAmplificationHealthPointValue, AmplificationHealthPointCheck) == true)
                    Target.CurrentHP = iAmplificationHealthPointValue;
                else
                    Target.CurrentHP += (int)HealValue;

                InGameSystem.Instance.UpdateHP(m_eUser, false, true);
			}
			
			// Both timers reset here so the next activation starts fresh.
			if( m_fKeepTime >= m_SkillInfo.KeepTime*0.001f )
			{
				m_bSkillOnOff = false;
				m_fKeepTime = 0;
                m_fMiddleKeepTime = 0;
			    m_Effect.StopSkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_ContinuousRecovery);
			}
		}
    }

    private bool IsMaxHP(float _fHealValue, bool isAmplificationHealthPoint)
    {
        Character Target = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;

        // The heal is truncated to an int before the comparison, matching the amount that is
        // actually added.
        if (Target.CurrentHP + (int)_fHealValue >= Target.TotalHP && isAmplificationHealthPoint == false)
            return true;

        return false;
    }

    private bool IsMaxHPandAmplificationHealthPoint(float _fHealValue, float _iAmplificationHealthPointValue, bool isAmplificationHealthPoint)
    {
        Character Target = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;

        if ( isAmplificationHealthPoint == true && Target.CurrentHP + (int)_fHealValue >= _iAmplificationHealthPointValue)
            return true;

        return false;
    }
}
