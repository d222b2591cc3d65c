/*
 * Combination attribute kinds with fixed codes: 1 to 5 raise a stat and 6 and 7 cut a time, with 0
 * none and 255 invalid.
 */
namespace SytaLin
{
	public enum ECOMBIATION_ATTR_TYPE: int
	{
		eCombiAttrType_Invalid = 0xff,
		eCombiAttrType_None = 0,
		eCombiAttrType_IncAttackPower = 1,
		eCombiAttrType_IncDefencePower = 2,
		eCombiAttrType_IncCriticalRate = 3,
		eCombiAttrType_IncCounterAttackRate = 4,
		eCombiAttrType_IncHealthPoint = 5,
		eCombiAttrType_DecSkillCoolTime = 6,
		eCombiAttrType_DecChangeCharTime = 7,
	}
}
