/*
 * Growth bonus grades: Good is 0, Great is 1 and Excellent is 2, with 255 invalid.
 */
namespace SytaLin
{
	public enum EGROW_CHAR_BONUS_TYPE: int
	{
		eGrowCharBonusType_Invalid = 255,
		eGrowCharBonusType_Good = 0,
		eGrowCharBonusType_Great,
		eGrowCharBonusType_Excellent
	}
}
