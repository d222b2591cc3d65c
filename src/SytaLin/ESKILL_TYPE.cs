/*
 * Skill kinds 0 to 3; Num is 4 and 0xFF is invalid.
 */
namespace SytaLin
{
	public enum ESKILL_TYPE: int
	{
		eSkillType_Invalid = 0xFF,
		eSkillType_DirectlyAttack = 0,
		eSkillType_Buff,
		eSkillType_special,
		eSkillType_passive,
		eSkillType_Num
	}
}
