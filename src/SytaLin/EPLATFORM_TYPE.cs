/*
 * Platform kinds 1 and 2; 0 is none and Num is 3.
 */
namespace SytaLin
{
	public enum EPLATFORM_TYPE: int
	{
		ePaltformType_None = 0,
		ePlatformType_Guest,
		ePlatformType_FaceBook,
		ePlatformType_Num
	}
}
