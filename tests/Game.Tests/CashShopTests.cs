/*
 * Drives the cash shop through its screens and the in-app purchase layer. A purchase the store did
 * not pay must grant nothing, and a paid one must be granted and consumed. Three unpaid paths
 * reach the store's message: the top bar's diamond shortcut, a gift through the friend confirm,
 * and the start pack. The paid tests switch testPurchasesSucceed on and always off again in
 * finally, so a failed test cannot leave paid purchases to the next. A new login is expected to
 * hold 300 diamonds, the base every grant is measured from.
 */
using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class CashShopTests
	{
		[Fact]
		public void AnUnpaidPurchaseFromTheTopBarsDiamondShortcutEndsInTheStoresMessageAndNothingIsGranted()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnCash");
			Session.Click("m_BtnBuy");
			ShopSteps.Confirm(3);
			Assert.Equal("The purchase was not paid", ShopSteps.Message());
			Assert.False(iLogin.Inst.IsPurchased);
			Assert.Equal(300, iLogin.Inst.Diamond);
		}

		[Fact]
		public void AnUnpaidGiftOfTheDiamondProductGoesThroughTheFriendConfirmToTheStoresMessageAndNothingIsGranted()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnShop");
			Session.Click("m_BtnTabs3");
			Session.Click("GameMain/m_baseCameraAnchor/PanelShop(Clone)/Scroll3/m_contentGrid3/Contents01/m_BtnBuy");
			Session.Click("GameMain/m_baseCameraAnchor/PanelShopConfirmFriend(Clone)/m_shopContents2/m_BtnBuyConfirm");
			Assert.Equal("The purchase was not paid", ShopSteps.Message());
			Assert.False(iLogin.Inst.IsPurchased);
			Assert.Equal(300, iLogin.Inst.Diamond);
		}

		[Fact]
		public void TheUnpaidStartPackGrantsNothing()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnStartPack");
			Session.Click("m_BtnPurchase");
			Assert.Equal("The purchase was not paid", ShopSteps.Message());
			Assert.False(iLogin.Inst.IsPurchased);
		}

		[Fact]
		public void APaidPurchaseIsVerifiedByTheServerGrantedAndConsumed()
		{
			GoogleIAB.testPurchasesSucceed = true;
			try
			{
				ShopSteps.Buy(3);
				Session.Pump(() => iLogin.Inst.IsPurchased);
			}
			finally
			{
				GoogleIAB.testPurchasesSucceed = false;
			}
			// The grant is the first cash shop row's PaymentCnt1 on top of the starting 300, and a
			// later inventory query finding nothing pending shows the purchase was consumed.
			Assert.Equal(300 + StaticData.Instance.GetCashShop[0].PaymentCnt1, iLogin.Inst.Diamond);
			InAppListener.RequestQueryInventory();
			Assert.Empty(InAppManager.Instance.m_listdictPruchaseData);
		}

		[Fact]
		public void APaidPurchaseLeftUnverifiedIsRestoredAtTheNextStart()
		{
			GoogleIAB.testPurchasesSucceed = true;
			try
			{
				ShopSteps.Buy(3);
				// Stops as soon as a handler for the cash-shop purchase reply is set, so the next
				// login comes before any grant and the paid purchase stays unconsumed.
				Session.Pump(() => WebClient.Instance.EventDelegate.OnPurchaseProductFromCashShop != null);
			}
			finally
			{
				GoogleIAB.testPurchasesSucceed = false;
			}

			Session.LogIn();
			Session.Main();
			// Init reads the store's pending purchases again; exactly one entry shows the earlier
			// purchase survived the restart.
			InAppManager.Instance.Init(null);
			Assert.Single(InAppManager.Instance.m_listdictPruchaseData);
			Session.Click("m_BtnShop");
			// The shop's refresh button sends the pending purchase again, and after its grant the
			// pending list must be empty.
			Session.Click("m_BtnReflashPurchase");
			Session.Pump(() => iLogin.Inst.IsPurchased);
			Assert.Equal(300 + StaticData.Instance.GetCashShop[0].PaymentCnt1, iLogin.Inst.Diamond);
			Assert.Empty(InAppManager.Instance.m_listdictPruchaseData);
		}
	}
}
