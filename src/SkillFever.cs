/*
 * Adds AttributeValue2 / 10000 of fever charge to the user's side (5000 gives 0.5) and refreshes
 * the fever UI.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillFever : BaseSkill
{

	public SkillFever()
	{
		
	}
	
	public override void PlaySkill ()
	{
		InGameSystem.Instance.SkillFeverCharge(m_eUser, (float)m_SkillInfo.AttributeValue2 / 10000.0f );

		InGameSystem.Instance.m_InGameUI.FeverModeUpdate();
	}
}
