/*
 * Equipment slots 0 to 5; Num is 6 and 255 marks invalid.
 */
namespace SytaLin
{
	public enum EEQUIP_TYPE: int
	{
		eEquipType_Invalid = 0xff,
		eEquipType_Weapon = 0,
		eEquipType_Jacket,
		eEquipType_Accessary,
		eEquipType_Pants,
		eEquipType_Vehicle,
		eEquipType_NightSnack,
		eEquipType_Num
	}
}
