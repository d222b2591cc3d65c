/*
 * Skill level-up effect kinds 1 to 5; 0 is none, Num is 6 and 255 is invalid.
 */
namespace SytaLin
{
	public enum ESKILL_LVL_UP_TYPE: int
	{
		eSkillLvlUpType_Invalid = 255,
		eSkillLvlUpType_None = 0,
		eSkillLvlUpType_Value,
		eSkillLvlUpType_DecKeepTime,
		eSkillLvlUpType_DecCoolTime,
		eSkillLvlUpType_Prob,
		eSkillLvlUpType_IgnoreGuard,
		eSkillLvlUpType_Num
	}
}
