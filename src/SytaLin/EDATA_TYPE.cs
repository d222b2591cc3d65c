/*
 * Data field kinds 0 to 3; Num is 4 and -1 is invalid.
 */
namespace SytaLin
{
	public enum EDATA_TYPE: int
	{
		eDataType_Invalid = -1,
		eDataType_Grade = 0,
		eDataType_ID,
		eDataType_Type,
		eDataType_Cnt,
		eDataType_Num
	}
}
