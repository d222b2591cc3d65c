/*
 * Free parameter kinds coded 1 to 4; 0 is none, -1 is invalid and Num is 5.
 */
namespace SytaLin
{
	public enum EFREE_PARAM_TYPE: int
	{
		eFreeParamType_Invalid = -1,
		eFreeParamType_None = 0,
		eFreeParamType_GradeProb = 1,
		eFreeParamType_FixedGrade = 2,
		eFreeParamType_CntProb = 3,
		eFreeParamType_FixedCnt = 4,
		eFreeParamType_Num
	}
}
