/*
 * Gives the skill's own side a shield of AttributeValue2 / 10000 of total HP and stores it as the
 * saved value; for example, 2000 on 1000 total HP gives 200. SetSaveValue lets other code
 * overwrite that stored amount.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillShield : BaseSkill
{

	public SkillShield()
	{

	}

	public override void PlaySkill ()
	{
		OverlapSkillKeepTimeReset((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2);

		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;

		float fShield = ((float)m_SkillInfo.AttributeValue2 / 10000.0f);
		float fShieldValue = fShield * character.TotalHP;
		
		m_iSaveValue.Int = (int)fShieldValue;

		m_bSkillOnOff = true;

		m_Effect.PlaySkillAttribute((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2, null, 0);
	}

	public int SetSaveValue
	{
		set
		{
			m_iSaveValue.Int = value;
		}
	}
}
