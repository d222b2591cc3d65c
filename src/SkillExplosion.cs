/*
 * Hits the character on the skill's own side once a second until the keep time ends or a knockout
 * occurs, replaying the explosion effect on every tick. PlaySkill stores the opposing character's
 * normal attack power, and UpdateSkill scales it by AttributeValue2 / 10000 for each tick. An
 * active ThornsAura on the hit character replaces the HP loss with thorns damage of 1.5 times the
 * tick and suppresses the hit number.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillExplosion : BaseSkill
{

	public SkillExplosion()
	{

	}

	public override void PlaySkill ()
	{
		OverlapSkillKeepTimeReset(ESKILL_ATTR_TYPE.eSkillAttrType_Explosion);

		if (m_eUser == InGameUser.Player)
		{
			m_iSaveValue.Int = InGameSystem.Instance.NPCCharacter.NormalAttackPower;
		}
		else 
		{
			m_iSaveValue.Int = InGameSystem.Instance.PlayerCharacter.NormalAttackPower;
		}

		m_bSkillOnOff = true;
	}

	public override void UpdateSkill ()
	{
		if (m_bSkillOnOff)
		{
			m_fKeepTime += Time.deltaTime;
			m_fMiddleKeepTime += Time.deltaTime;

			// 폭발 도트 데미지
			if (m_fMiddleKeepTime >= 1.0f)
			{
				// Keeps the remainder past one second so tick spacing holds across uneven frames.
				m_fMiddleKeepTime -= 1.0f;
				
				// 카드 도트 데미지
				float fDotDamageValue = GetSaveValue;
				fDotDamageValue *= ((float)m_SkillInfo.AttributeValue2 / 10000.0f);

                m_Effect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Explosion, null, 0);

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
				
				// HP at or below the tick damage is set to 1 instead. For example, 40 HP against a
				// 50 tick leaves 1 HP.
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

			// On a knockout, the keep time (stored in milliseconds and converted to seconds) is
			// forced to its limit, so the check below ends the effect in this same frame.
			if (IsKO())
			{
				m_fKeepTime = (m_SkillInfo.KeepTime * 0.001f); 
			}
			
			if (m_fKeepTime >= (m_SkillInfo.KeepTime * 0.001f))
			{
				m_bSkillOnOff = false;
				
				m_fKeepTime = 0;
				m_fMiddleKeepTime = 0;
				
				m_Effect.StopSkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Explosion, 0);
			}
		}
	}

}
