/*
 * Payer kinds numbered 0 to 13 by position; 0 is none, and there is no invalid or count member.
 */
namespace SytaLin
{
	public enum EPAYER_TYPE: int
	{
		ePayerType_None = 0,
		ePayerType_GM,
		ePayerType_Shop,
		ePayerType_Stage,
		ePayerType_Mission,
		ePayerType_Coupon,
		ePayerType_PenetrateBuilding,
		ePayerType_Attendance,
		ePayerType_FixedGachaForChar,
		ePayerType_MonthlyProduct,
		ePayerType_RankingArena,
		ePayerType_FaceBookLogin,
		ePayerType_WeeklyInfinityPvEBattle,
		ePayerType_DailyRewardVIP
	}
}
