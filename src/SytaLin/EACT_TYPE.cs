/*
 * Act kinds numbered 0 to 2, with None as the zero default.
 */
namespace SytaLin
{
	public enum EACT_TYPE
	{
		eActType_None,
		eActType_Normal,
		eActType_Special,
	}
}
