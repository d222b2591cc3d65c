/*
 * Skill open kinds: A is 0 and B is 1, with Num 2.
 */
namespace SytaLin
{
	public enum ESKILL_OPEN_TYPE: int
	{
		eSkillOpenType_A = 0,
		eSkillOpenType_B,
		eSkillOpenType_Num
	}
}
