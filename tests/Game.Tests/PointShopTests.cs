/*
 * Enters the death-match point shop past the mode locks and buys the first cell's item with
 * points. The test checks that points drop to 0 and that one mail arrives, and then that a second
 * buy is refused with the NotEnoughPoints text.
 */
using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class PointShopTests
	{
		/// <summary>
		/// Full object path to the buy button of the first card in the point shop's scroll grid.
		/// </summary>
		const string Cell = "GameMain/m_baseCameraAnchor/PanelPointShop(Clone)/m_scrollView/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)/m_BtnBuy";

		[Fact]
		public void TheDeathMatchShopSpendsThePointsMailsTheCouponAndThenRefusesTheNextBuy()
		{
			VersusTests.LogInPastTheModeLocks();
			Session.Main();
			Session.Click("m_BtnDeathMatch");
			Session.Shown<UIPanelTower>();
			Session.Click("GameMain/m_baseCameraAnchor/PanelTower(Clone)/m_BtnShop");
			// The mail count is read before buying, so the arrival of the coupon can be counted.
			int mails = iLogin.Inst.MailCnt;
			Session.Click(Cell);
			// The buy button opens the result once the confirm popup has entered and its intro has played.
			Session.Pump(() => UnityEngine.Object.FindObjectOfType<UIPanelPointShopConfirm>().m_shopContents.m_strHead.text == "DeathMatchShop_1" && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("m_BtnBuyFinal");
			Session.Shown<UIPanelShopNormalResult>();
			Session.Pump(() => iLogin.Inst.MailCnt == mails + 1);
			Assert.Equal(0, iLogin.Inst.deathMatchInfo.i32DeathMatchPoint);

			Session.Click("m_BtnOK");
			Session.Click(Cell);
			Assert.Equal(KeyTextReader.Instance.Get("NotEnoughPoints"), ShopSteps.Message());
		}
	}
}
