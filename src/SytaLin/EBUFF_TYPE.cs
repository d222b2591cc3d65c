/*
 * Buff kinds with fixed codes 1 to 6; zero means no buff and is the default value.
 */
namespace SytaLin
{
	public enum EBUFF_TYPE: int
	{
		eBuffType_None = 0,
		eBuffType_IncAttackPower = 1,
		eBuffType_IncDefencePower = 2,
		eBuffType_IncAttackSpeed = 3,
		eBuffType_IncAcquireGoldRatio = 4,
		eBuffType_IncAcquirePlayerExpRatio = 5,
		eBuffType_IncAcquireCharExpRatio = 6
	}
}
