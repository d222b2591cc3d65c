// Stands in for the game server's shops: point shops, rewarded videos, review rewards and the fixed gacha's draws (mailed), paid from the shop tables and the remote-config values into the player record.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GarmeLia.Common;
using SytaLin;

namespace Servers
{
	public static partial class GameServer
	{
		/// <summary>
		/// The last rewarded video was past the day's cap, so nothing was paid for it.
		/// </summary>
		private static bool s_videoRefused;

		static partial void ChangeShop(string command, object request)
		{
			switch (command)
			{
				case "RewardCPI":
					s_videoRefused = s_current.Login.i32CPICnt >= ExternValue("MaxUnityAdsCount");
					if (!s_videoRefused)
					{
						s_current.Mail(s_current.Login.i32CPICnt == 0 ? EPAYMENT_TYPE.ePaymentType_Diamond : EPAYMENT_TYPE.ePaymentType_Gold, 0,
							ExternValue(s_current.Login.i32CPICnt == 0 ? "UityAdsRewardCash" : "UityAdsRewardGold"));
						s_current.Login.i32CPICnt++;
					}
					break;
				case "RewardReview":
					CRewardReviewRequest review = (CRewardReviewRequest)request;
					if (review.eReviewType == EREVIEW_TYPE.eReviewType_Google && !s_current.Login.cPlayerInfo.bIsGoogleReview)
					{
						s_current.Login.cPlayerInfo.bIsGoogleReview = true;
						s_current.Mail(EPAYMENT_TYPE.ePaymentType_Diamond, 0, ExternValue("UityAdsRewardCash"));
					}
					else if (review.eReviewType == EREVIEW_TYPE.eReviewType_FaceBook && !s_current.Login.cPlayerInfo.bIsFaceBookReview)
					{
						s_current.Login.cPlayerInfo.bIsFaceBookReview = true;
						s_current.Mail(EPAYMENT_TYPE.ePaymentType_Diamond, 0, ExternValue("UityAdsRewardCash"));
					}
					break;
			}
		}

		/// <summary>
		/// The game server's Login counts the seconds left of the fixed gacha coupons and the monthly offers each time.
		/// </summary>
		static partial void AnswerShop(string command, object request, BaseNotify notify)
		{
			switch (command)
			{
				case "Login":
					CLoginNotify login = notify as CLoginNotify;
					if (login != null)
					{
						login.DicRemainFixedGachaOpenSec = PlayerRecord.Table("Muhan_BT_FixedGachaCoupon").ToDictionary(coupon => (int)coupon.Element("ID"), coupon => SecondsUntil((string)coupon.Element("CloseDate")));
						login.DicMonthlyLimitedCashShopOpenSec = PlayerRecord.Table("Muhan_BT_MonthlyLimitedCashShop").ToDictionary(offer => (int)offer.Element("ID"), offer => SecondsUntil((string)offer.Element("EndDate")));
					}
					break;
				case "RewardCPI":
					((CRewardCPINotify)notify).i16MailCnt = s_current.Login.i16MailCnt;
					if (s_videoRefused)
					{
						notify.Result = false;
						notify.ErrorCode = (int)eErrorCode.eErrorCode_Failed_Unknow;
					}
					break;
				case "RewardReview":
					((CRewardReviewNotify)notify).i16MailCnt = s_current.Login.i16MailCnt;
					break;
				case "SelectFixedGachaCouponForUser":
					CSelectFixedGachaCouponForUserNotify draw = (CSelectFixedGachaCouponForUserNotify)notify;
					XElement coupon = PlayerRecord.Row("Muhan_BT_Coupon", "CouponID", (int)PlayerRecord.Row("Muhan_BT_FixedGachaCoupon", "ID", draw.i32FixedGachaCouponID)
						.Element("FixedCouponID" + s_current.FixedGachaCard(draw.i32FixedGachaCouponID).Count));
					s_current.Mail((EPAYMENT_TYPE)(int)coupon.Element("PaymentType"), draw.i32ResultID, (int)coupon.Element("Value"));
					draw.i16MailCnt = s_current.Login.i16MailCnt;
					break;
				case "PurchaseProductFromRankingArenaShop":
					CPurchaseProductFromRankingArenaShopNotify arena = (CPurchaseProductFromRankingArenaShopNotify)notify;
					if (!BuyPointProduct("Muhan_BT_RankingArenaShop", ((CPurchaseProductFromRankingArenaShopRequest)request).i32ID, ref s_current.i32RankingArenaPoint, arena))
					{
						arena.ErrorCode = (int)eErrorCode.eErrorCode_Failed_RankingArena_NotEnoughArenaPoint;
					}
					arena.i32RemainRankingArenaPoint = s_current.i32RankingArenaPoint;
					arena.cResultInfo = PointProductResult(arena.Result);
					break;
				case "PurchaseProductFromDeathMatchShop":
					CPurchaseProductFromDeathMatchShopNotify tower = (CPurchaseProductFromDeathMatchShopNotify)notify;
					if (!BuyPointProduct("Muhan_BT_DeathMatchShop", ((CPurchaseProductFromDeathMatchShopRequest)request).i32ID, ref s_current.Login.cDeathMatchInfo.i32DeathMatchPoint, tower))
					{
						tower.ErrorCode = (int)eErrorCode.eErrorCode_Failed_DeathMatch_NotEnoughDeathMatchPoint;
					}
					tower.i32RemainDeathMatchPoint = s_current.Login.cDeathMatchInfo.i32DeathMatchPoint;
					tower.cResultInfo = PointProductResult(tower.Result);
					break;
			}
		}

		/// <summary>
		/// Spends the product's cost from the points and mails what its coupon holds (the coupon's first gacha result); false,
		/// and nothing spent, when the points are short.
		/// </summary>
		static bool BuyPointProduct(string table, int productID, ref int points, BaseNotify notify)
		{
			XElement product = PlayerRecord.Row(table, "ID", productID);
			if (points < (int)product.Element("Cost"))
			{
				notify.Result = false;
				return false;
			}
			points -= (int)product.Element("Cost");
			XElement coupon = PlayerRecord.Row("Muhan_BT_Coupon", "CouponID", (int)product.Element("CouponID"));
			XElement gacha = PlayerRecord.Table("Muhan_BT_CouponGachaInfo").FirstOrDefault(row => (int)row.Element("GachaID") == (int)coupon.Element("GachaID"));
			s_current.Mail((EPAYMENT_TYPE)(int)coupon.Element("PaymentType"), gacha != null ? (int)gacha.Element("Data") : 0, (int)coupon.Element("Value"));
			return true;
		}

		static CResultPaymentInfo PointProductResult(bool bought)
		{
			CResultPaymentInfo result = new CResultPaymentInfo();
			result.i16MailCnt = bought ? s_current.Login.i16MailCnt : (short)-1;
			return result;
		}

		/// <summary>
		/// A remote-config value (data/Resources/ExternValue.txt, "NAME = VALUE" lines) the server shares with the client.
		/// </summary>
		static int ExternValue(string name)
		{
			string line = File.ReadLines(Path.Combine(UnityEngine.EngineHost.DataRoot, "Resources", "ExternValue.txt")).First(entry => entry.Split('=')[0].Trim() == name);
			return int.Parse(line.Split('=')[1].Trim());
		}

		static int SecondsUntil(string date)
		{
			return (int)Math.Min(int.MaxValue, (DateTime.Parse(date, CultureInfo.InvariantCulture) - DateTime.Now).TotalSeconds);
		}
	}

	public partial class PlayerRecord
	{
		/// <summary>
		/// The arena points the ranking arena's shop spends.
		/// </summary>
		public int i32RankingArenaPoint;

		/// <summary>
		/// Enough diamonds, arena and death-match points for each shop job to run once; the monthly offers (open until their table's end
		/// dates, as the login counts) each to be bought once this month; the cross promotion's banner and link.
		/// </summary>
		partial void StockShop()
		{
			Login.i16LimitCnt = (short)Login.DicMonthlyLimitedCashShopOpenSec.Count;
			Login.cPlayerInfo.i32Diamond += 200;
			i32RankingArenaPoint = (int)Table("Muhan_BT_RankingArenaShop").First().Element("Cost");
			Login.cDeathMatchInfo.i32DeathMatchPoint += (int)Table("Muhan_BT_DeathMatchShop").First().Element("Cost");
			Login.cProviderCheck = new CProviderCheck();
			Login.cProviderCheck.strBannerImgURL = ContentServer.BannerURL;
			Login.cProviderCheck.strBannerMarketLinkURL = ContentServer.PromotionURL;
		}
	}
}
