/*
 * Fixed gacha kinds: characters are 0 and equipment is 1.
 */
namespace SytaLin
{
	public enum EFIXED_GACHA_TYPE: int
	{
		eFixedGachaType_Char = 0,
		eFixedGachaType_Equip = 1
	}
}
