/*
 * Skill level-up attribute slots 1 to 3; 0 is none, Num is 4 and 255 is invalid.
 */
namespace SytaLin
{
	public enum ESKILL_LVL_UP_ATTR_TYPE: int
	{
		eSkillLvlUpAttrType_Invalid = 255,
		eSkillLvlUpAttrType_None = 0,
		eSkillLvlUpAttrType_Attar1 = 1,
		eSkillLvlUpAttrType_Attar2 = 2,
		eSkillLvlUpAttrType_Attar3 = 3,
		eSkillLvlUpAttrType_Num
	}
}
