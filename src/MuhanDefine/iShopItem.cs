/*
 * Describes one shop product: its type and list index, identifiers, flag fields, prices, up to
 * three payment entries, stamina and bonus counts, plus purchase and hiring state. The price
 * helpers work like the monthly item's: integer price, two-decimal string and a fixed icon name.
 */
namespace MuhanDefine
{
	using System;

	public struct iShopItem
	{
		public enum iType
		{
			Recommend	= 0,
			Character	= 1,
			Equipment	= 2,
			Diamond		= 3,
			Gold		= 4,
			Stamina		= 5,
			Special		= 6,
		}
		/// <summary>
		/// Takes one of the nested iType values, 0 to 6.
		/// </summary>
		public iType	Type;
		public int		Index;
		
		public int		ID;
		public string	ProductID;
		public string	CodeName;
		public int		Idx;
		public int		IsRecommend;
		public int		IsPresent;
		public int		IsHotDeal;
		public int		LabelType;
		public int		IsRune;
		public int		MoneyType;
		public int		EquipType;
		public int		ShopType;
		public int		ProductType;
		public int		Cost;
		public int		CostForWon;	// won
		public int		CostForDollor;	// dollor
		public int		PaymentType1;
		public int		PaymentCnt1;
		public int		PaymentType2;
		public int		PaymentCnt2;
		public int		PaymentType3;
		public int		PaymentCnt3;
		public int 		StaminaCnt;
		public int		BonusCnt;
		public int		BonusAmount;
		
		public string	DescKey;
		
		// Detail Data
		public bool isPurchased;
		
		public int HiringType;
		
		public int GetCostForWon ()
		{
			return CostForDollor;
		}
		
		public string GetCostForWonString ()
		{
			// Float division by 100 with F2 formatting; for example, 1299 gives "12.99".
			return ( CostForDollor / 100.0f ).ToString ("F2");
		}
		
		public string GetCostForWonIcon ()
		{
			return "IconCashDollar";
		}
	}
}
