/*
 * Item attribute kinds coded 1 to 10, with 0 none, Num 11 and 255 invalid. Codes 1 to 4 match
 * EEQUIP_ATTR_TYPE, but later codes differ.
 */
namespace SytaLin
{
	public enum EITEM_ATTR_TYPE: int
	{
		eItemAttrType_Invalid = 0xff,
		eItemAttrType_None = 0,
		eItemAttrType_IncAttackPower = 1,
		eItemAttrType_IncDefencePower = 2,
		eItemAttrType_IncHealthPoint = 3,
		eItemAttrType_IncCriticalRate = 4,
		eItemAttrType_ExtendMercenaryRentTime = 5,
		eItemAttrType_AutoSkill = 6,
		eItemAttrType_IncAcquireGoldRatio = 7,
		eItemAttrType_IncAcquireExpRatio = 8,
		eItemAttrType_IncAcquireCharRatio = 9,
		eItemAttrType_IncAcquireEquipItemRatio = 10,
		eItemAttrType_Num
	}
}
