using UnityEngine; 

using SytaLin; 
using TelvatiaFunction; 
using TelvatiaDefine;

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
