/*
 * Repeat kinds: 0 is none, 1 daily and 2 weekly.
 */
namespace SytaLin
{
	public enum EREPEAT_TYPE: int
	{
		None = 0,
		Daily,
		Weekly
	}
}
