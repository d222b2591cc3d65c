using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shop as a new guest reaches it from the lobby: the shop button, a tab, the first card's buy button and the
	/// confirm popup's button.
	/// </summary>
	static class ShopSteps
	{
		public static void Buy(int tab)
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnShop");
			Session.Click("m_BtnTabs" + tab);
			Session.Click("m_BtnBuy");
			Confirm(tab);
		}

		/// <summary>
		/// The confirm popup's button on the card of the tab's category.
		/// </summary>
		public static void Confirm(int tab)
		{
			Session.Click("GameMain/m_foreCameraAnchor/PanelShopConfirm(Clone)/m_shopContents" + (tab - 1) + "/m_BtnBuyConfirm");
		}

		public static string Message()
		{
			Session.Pump(() => GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
			return GameMain.GetGameMain().m_panel_msgbox.m_strSysMsg.Text;
		}
	}

	public class ShopTests
	{
		[Fact]
		public void GoldIsBoughtWithDiamondsFromTheGoldTab()
		{
			ShopSteps.Buy(4);
			UIPanelShopNormalResult result = Session.Shown<UIPanelShopNormalResult>();
			Session.Pump(() => result.m_strComment.text == "SuccessBuyShop");
			Assert.Equal(300 - StaticData.Instance.GetGoldShop[0].Cost, iLogin.Inst.Diamond);
		}

		[Fact]
		public void StaminaIsBoughtOnceADayAndTheSecondBuyIsRefusedWithTheVIPLimit()
		{
			ShopSteps.Buy(5);
			Session.Shown<UIPanelShopNormalResult>();
			Session.Pump(() => iLogin.Inst.DailyStaminaChargeCount == 0);
			int stamina = iLogin.Inst.Stamina;
			Session.Click("m_BtnOK");
			Session.Click("m_BtnBuy");
			ShopSteps.Confirm(5);
			Assert.Equal("VIPLimit", ShopSteps.Message());
			Assert.Equal(stamina, iLogin.Inst.Stamina);
		}

		[Fact]
		public void TheLottoGoldCardOpensTheLottoWithTheGoldWon()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnShop");
			Session.Click("m_BtnTabs4");
			Session.Click("GameMain/m_baseCameraAnchor/PanelShop(Clone)/Scroll4/m_contentGrid4/Contents01/m_BtnBuy");
			ShopSteps.Confirm(4);
			UIPanelLatto lotto = Session.Shown<UIPanelLatto>();
			Session.Pump(() => lotto.m_strGold.text == "1,000");
		}

		[Fact]
		public void RestoringPurchasesFindsNothingOwned()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnShop");
			Session.Click("m_BtnReflashPurchase");
			Assert.Equal("NotFoundPurchase", ShopSteps.Message());
		}
	}
}
