/*
 * Playing this skill passes only the caster's own side to the game system's cool time exhaustion
 * call.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillExhaustionTargetCoolTime : BaseSkill
{

	public SkillExhaustionTargetCoolTime()
	{
		
	}
	
	public override void PlaySkill ()
	{
		InGameSystem.Instance.SkillCoolTimeExhaustion(m_eUser);
	}
}
