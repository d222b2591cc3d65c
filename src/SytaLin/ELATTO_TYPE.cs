/*
 * Latto kinds: Normal is 0 and Super is 1.
 */
namespace SytaLin
{
	public enum ELATTO_TYPE: int
	{
		eLattoType_Normal = 0,
		eLattoType_Super = 1
	}
}
