/*
 * Stage results 0 to 2; Num is 3 and 255 is invalid.
 */
namespace SytaLin
{
	public enum ESTAGE_CLEAR_TYPE: int
	{
		eStageClearType_Invalid = 255,
		eStageClearType_Clear = 0,
		eStageClearType_Failed,
		eStageClearType_GiveUp,
		eStageClearType_Num
	}
}
