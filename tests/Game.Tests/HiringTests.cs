/*
 * Buys from the hiring tab through ShopSteps and checks three things: the diamond price from
 * GetHiringShop, that the result shows the hired character, and that buying again with half that
 * price left opens the diamond purchase panel.
 */
using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class HiringTests
	{
		[Fact]
		public void HiringPaysTheTabPriceAndShowsTheNewCharacter()
		{
			ShopSteps.Buy(1);
			UIPanelCharacterMixResult result = Session.Shown<UIPanelCharacterMixResult>();
			Session.Pump(() => iLogin.Inst.Diamond == 300 - StaticData.Instance.GetHiringShop[0].Cost);
			Session.Pump(() => result.m_cinfo.get_info().CharID == UIPanelCharacterMixResult._cinfo.CharID);
		}

		[Fact]
		public void HiringAgainWithTooFewDiamondsOpensTheDiamondShortcut()
		{
			ShopSteps.Buy(1);
			Session.Shown<UIPanelCharacterMixResult>();
			Session.Pump(() => iLogin.Inst.Diamond == 300 - StaticData.Instance.GetHiringShop[0].Cost);
			// Half the price, by integer division, leaves too few diamonds for another hire.
			iLogin.Inst.Diamond = StaticData.Instance.GetHiringShop[0].Cost / 2;
			Session.Click("m_BtnBuyAgain");
			Session.Shown<UIPanelBuyCash>();
		}
	}
}
