/*
 * Hiring kinds numbered 0 to 3, with no invalid or count member.
 */
namespace SytaLin
{
	public enum EHIRING_TYPE: int
	{
		eHiringType_Scout = 0,
		eHiringType_Special,
		eHiringType_Regular,
		eHiringType_Open
	}
}
