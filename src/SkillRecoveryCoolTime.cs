/*
 * Asks the game system to recover skill cool times for the user's side.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillRecoveryCoolTime : BaseSkill
{

	public SkillRecoveryCoolTime()
	{

	}
	
	public override void PlaySkill ()
	{
		InGameSystem.Instance.SkillCoolTimeRecovery(m_eUser);
	}
}
