/*
 * Shop kinds 0 to 5; Num is 6 and 255 is invalid.
 */
namespace SytaLin
{
	public enum ESHOP_TYPE: int
	{
		eShopType_Invalid = 255,
		eShopType_DiamondShop = 0,
		eShopType_SpecialShop,
		eShopType_HiringShop,
		eShopType_EquipItemShop,
		eShopType_GoldShop,
		eShopType_StaminaShop,
		eShopType_Num
	}
}
