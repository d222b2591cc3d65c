/*
 * Motion kinds coded explicitly 0 to 22; Num is implicit at 23 and 255 marks invalid, so a new
 * kind placed before Num should take 23.
 */
namespace SytaLin
{
	public enum EMOTION_TYPE: int
	{
		eMotionType_Invalid = 255,
		eMotionType_MM = 0,
		eMotionType_MT = 1,
		eMotionType_MK = 2,
		eMotionType_MA = 3,
		eMotionType_MJ = 4,
		eMotionType_WM = 5,
		eMotionType_WT = 6,
		eMotionType_WK = 7,
		eMotionType_WA = 8,
		eMotionType_WJ = 9,
		eMotionType_LM = 10,
		eMotionType_LT = 11,
		eMotionType_LH = 12,
		eMotionType_SM = 13,
		eMotionType_SA = 14,
		eMotionType_SK = 15,
		eMotionType_SJ = 16,
		eMotionType_FM = 17,
		eMotinoType_FH = 18,
		eMotionType_FK = 19,
		eMotionType_LS = 20,
		eMotionType_MB = 21,
		eMotionType_MS = 22,
		eMotionType_Num
	}
}
