/*
 * Describes one monthly shop product: catalog identifiers, an open and close window, prices, up to
 * four payment entries each with a coupon, and asset and description keys for one main and three
 * sub displays. The helper methods expose the price as an integer, a two-decimal string and an
 * icon name.
 */
namespace MuhanDefine
{
	using System;

	public struct iMonthlyShopItem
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

		public int		ID;
		public string	ProductID;
		public string	CodeName;

        public string OpenDate;
        public string CloseDate;
        public int      Idx;
        public int      SaleType;
        public int      CostForWon;
        public int      CostForDollor;
        public int      VIPPoint;
        /// <summary>
        /// PaymentType, CouponID and PaymentCnt with the same suffix are read as one entry,
        /// numbered 1 to 4.
        /// </summary>
        public int      PaymentType1;
        public int      CouponID1;
        public int      PaymentCnt1;
        public int      PaymentType2;
        public int      CouponID2;
        public int      PaymentCnt2;
        public int      PaymentType3;
        public int      CouponID3;
        public int      PaymentCnt3;
        public int      PaymentType4;
        public int      CouponID4;
        public int      PaymentCnt4;
        public string   MainAsset;
        public string   MainDescKey;
        public string   SubAsset1;
        public string   SubDescKey1;
        public string   SubAsset2;
        public string   SubDescKey2;
        public string   SubAsset3;
        public string   SubDescKey3;

        public float RemainOpenSec;
        public System.DateTime RemainOpenSecStartup;

        /// <summary>
        /// Returns CostForDollor, the same stored integer that GetCostForWonString divides by 100.
        /// </summary>
        public int GetCostForWon()
        {
            return CostForDollor;
        }

        public string GetCostForWonString()
        {
            // The 100.0f literal makes this float division, formatted with two decimals in the
            // current culture; for example, 499 becomes "4.99".
            return (CostForDollor / 100.0f).ToString("F2");
        }

        public string GetCostForWonIcon()
        {
            // Fixed icon name, whatever the item's fields hold.
            return "IconCashDollar";
        }
	}
}
