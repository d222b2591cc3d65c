/*
 * Currency kinds 0 to 3; Num is 4 and 255 is invalid.
 */
namespace SytaLin
{
	public enum EMONEY_TYPE: int
	{
		eMoneyType_Invalid = 255,
		eMoneyType_Diamond = 0,
		eMoneyType_Gold,
		eMoneyType_SocialPoint,
		eMoneyType_EquipMaterialCnt,
		eMoneyType_Num
	}
}
