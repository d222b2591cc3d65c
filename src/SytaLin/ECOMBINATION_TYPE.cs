/*
 * Combination kinds numbered 0 to 3, with 255 as the invalid marker.
 */
namespace SytaLin
{
	public enum ECOMBINATION_TYPE: int
	{
		eCombiType_Invalid = 0xff,
		eCombiType_Special = 0,
		eCombiType_Job,
		eCombiType_Grade,
		eCombiType_Attack
	}
}
