/*
 * Heals the character on the skill's own side by a share of its total HP. The cap is total HP, or,
 * while an AmplificationHealthPoint skill is active on that character, that skill's saved value.
 * PlaySkill looks up the amplification skill, then uses two helper tests to choose between setting
 * HP to a cap and adding the heal.
 */
using UnityEngine; 
using System.Collections.Generic;

using SytaLin; 
using MuhanDefine;

public class SkillRecovery : BaseSkill
{

	public SkillRecovery()
	{

	}

	public override void PlaySkill ()
	{
		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;

		// For example, a total HP of 1000 and an AttributeValue2 of 1500 give a heal of 150.
		float fHealValue = ((float)character.TotalHP * ((float)m_SkillInfo.AttributeValue2 / 10000.0f));
	
		System.Collections.Generic.Dictionary<int, BaseSkill> pDic = character.GetBaseSkill;
		
		BaseSkill pSkill;
		bool bAmplificationHealthPoint = false;
		int amplificationValue = 0;
		if(pDic.TryGetValue((int)ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint, out pSkill) && pSkill.IsSkillOnOffState(ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint))
		{
			bAmplificationHealthPoint = true;
			amplificationValue = pSkill.GetSaveValue;
		}
		
		// Without amplification, 900 current HP plus a 150 heal reaches the 1000 total, so HP is
		// set to 1000 rather than 1050.
		if(IsMaxHP(fHealValue, bAmplificationHealthPoint))
		{
			character.CurrentHP = character.TotalHP;
		}
		else if(IsMaxHPandAmplificationHealthPoint(fHealValue,amplificationValue,bAmplificationHealthPoint))
		{
			// With amplification active, HP is set to the amplification value once current HP plus
			// the heal reaches it, whether that value is above or below total HP.
			character.CurrentHP = amplificationValue;
		}
		else 
		{
			character.CurrentHP += (int)fHealValue;
		}
		
		m_Effect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Recovery, null, 0);

		InGameSystem.Instance.UpdateHP(m_eUser, false, true);
	}
	
	private bool IsMaxHP(float _fHealValue, bool isAmplificationHealthPoint)
	{
		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;
		
		if (character.CurrentHP + (int)_fHealValue >= character.TotalHP && !isAmplificationHealthPoint)
		{
			return true;
		}
	
		return false;
	}

	private bool IsMaxHPandAmplificationHealthPoint(float _fHealValue, float _iAmplificationHealthPointValue, bool isAmplificationHealthPoint)
	{
		Character character = m_eUser == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;
		
		if (isAmplificationHealthPoint && character.CurrentHP + (int)_fHealValue >= _iAmplificationHealthPointValue)
		{
			return true;
		}
	
		return false;
	}	
}
