/*
 * Difficulty levels numbered 0 to 3; Num equals their count, 4.
 */
namespace SytaLin
{
	public enum EDIFFICULTY_TYPE: int
	{
		eDifficultyType_Normal,
		eDifficultyType_Hard,
		eDifficultyType_Hell,
		eDiffcultyType_SuperHell,
		eDifficultyType_Num
	}
}
