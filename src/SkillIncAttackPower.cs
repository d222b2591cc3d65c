/*
 * Declares a skill with no overrides, so all behaviour comes from BaseSkill.
 */
using UnityEngine; 

using SytaLin; 
using MuhanDefine;

public class SkillIncAttackPower : BaseSkill
{
	public SkillIncAttackPower()
	{
	
	}
	
}
