/*
 * Attack kinds 0 to 3; Num equals 4, and Invalid sits apart at 255.
 */
namespace SytaLin
{
	public enum EATTACK_TYPE: int
	{
		eAttackType_Invalid = 255,
		eAttackType_Offense = 0,
		eAttackType_Defence,
		eAtackType_Combine,
		eAtackType_Leader,
		eAttackType_Num
	}
}
