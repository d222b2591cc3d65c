/*
 * Deals damage over time every half second to the character on the skill's own side until the keep
 * time ends or a knockout occurs. PlaySkill stores the opposing character's normal attack power as
 * the saved value, and each tick in UpdateSkill scales it by AttributeValue2 / 10000. If the hit
 * character has an active ThornsAura, it loses no HP and thorns damage of 1.5 times the tick is
 * triggered instead.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillDotDamage : BaseSkill
{

	public SkillDotDamage()
	{

	}

	public override void PlaySkill ()
	{
		OverlapSkillKeepTimeReset(ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege);

		if (m_eUser == InGameUser.Player)
		{
			m_iSaveValue.Int = InGameSystem.Instance.NPCCharacter.NormalAttackPower;
		}
		else 
		{
			m_iSaveValue.Int = InGameSystem.Instance.PlayerCharacter.NormalAttackPower;
		}

		m_Effect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege, null, 0);

		m_bSkillOnOff = true;
	}

	public override void UpdateSkill ()
	{
		if (m_bSkillOnOff)
		{
			m_fKeepTime += Time.deltaTime;
			m_fMiddleKeepTime += Time.deltaTime;

			// Subtracting 0.5 instead of zeroing keeps the leftover time, so a long frame does not
			// push later ticks back.
			if (m_fMiddleKeepTime >= 0.5f)
			{
				m_fMiddleKeepTime -= 0.5f;

				// 카드 도트 데미지
				float fDotDamageValue = GetSaveValue;
				// For example, a saved power of 200 and an AttributeValue2 of 2500 give 50 damage
				// per tick.
				fDotDamageValue *= ((float)m_SkillInfo.AttributeValue2 / 10000.0f);
				
				Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter :  InGameSystem.Instance.NPCCharacter;

				BaseSkill skill;
				bool bIron = false;
				if (character.GetBaseSkill.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_ThornsAura, out skill))
				{
					if (skill.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_ThornsAura))
					{
						bIron = true;
					}
				}
				
				// A tick that would take HP to zero or below leaves the character at 1 HP instead,
				// so these ticks alone never knock it out.
				if (character.CurrentHP <= fDotDamageValue)
				{
					if (bIron)
					{
						// 아이언 스킬 있으면 체력이 깍이지 않고
						float fThornsDamage = fDotDamageValue * 1.5f;
						int iThornsDamage = (int)fThornsDamage;
						InGameSystem.Instance.PlayThornsDamage(m_eUser, iThornsDamage);
					}
					else 
					{
						character.CurrentHP = 1;
					}
				}
				else 
				{
					// 아이언스킬이 있으면
					if (bIron)
					{
						float fThornsDamage = fDotDamageValue * 1.5f;
						int iThornsDamage = (int)fThornsDamage;
						InGameSystem.Instance.PlayThornsDamage(m_eUser, iThornsDamage);
					}
					else 
					{
						character.CurrentHP -= (int)fDotDamageValue;
					}
				}

				// 아이언 스킬이 있다면 도트 데미지 텍스쳐가 나타나지 않는다
				if (!bIron)
				{
					InGameSystem.Instance.IndicateHit(m_eUser, false, (int)fDotDamageValue);
				}
				
				InGameSystem.Instance.UpdateHP(m_eUser, true, false);
			}

			if (IsKO())
			{
				m_fKeepTime = (m_SkillInfo.KeepTime * 0.001f); 
			}
			
			if (m_fKeepTime >= (m_SkillInfo.KeepTime * 0.001f))
			{
				m_bSkillOnOff = false;

				m_fKeepTime = 0;
				m_fMiddleKeepTime = 0;

				m_Effect.StopSkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege, 0);
			}
		}
	}

}
