/*
 * Payment kinds numbered 0 to 12 by position, with 0 none, Num 13 and 255 invalid; inserting a
 * member shifts every later code.
 */
namespace SytaLin
{
	public enum EPAYMENT_TYPE : int
	{
		ePaymentType_Invalid = 255,
		ePaymentType_None = 0,
		ePaymentType_Diamond,
		ePaymentType_Stamina,
		ePaymentType_Gold,
		ePaymentType_Char,
		ePaymentType_EquipItem,
		ePaymentType_SocialPoint,
		ePaymentType_Coupon,
		ePaymentType_Rune,
		ePaymentType_SkillStone,
		ePaymentType_Elemental,
		ePaymentType_RankingArenaPoint,
		ePaymentType_CouponCode,
		ePaymentType_Num
	}
}
