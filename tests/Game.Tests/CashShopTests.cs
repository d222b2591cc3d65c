using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class CashShopTests
	{
		static UIShopContents OpenCashCell()
		{
			Session.LogIn();
			Session.Prefab("TestResources/Prefab/Popup/PanelShopNormalResult", typeof(UIPanelShopNormalResult), typeof(UIPanel), typeof(UIPanelAnimPlayer));
			UIShopContents cell = (UIShopContents)Session.OpenMain(typeof(UIShopContents))[0];
			UIPanelShopConfirm._Category = 3;
			UIPanelShopConfirm._Kind = 0;
			cell.initialize(UIPanelShopConfirm._Category, UIPanelShopConfirm._Kind);
			return cell;
		}

		[Fact]
		public void AnUnpaidPurchaseEndsInTheErrorBoxAndNothingIsGranted()
		{
			UIShopContents cell = OpenCashCell();
			int diamond = iLogin.Inst.Diamond;
			Session.Click(cell.m_BtnBuyConfirm);
			Session.Pump(() => GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
			Assert.Null(WebClient.Instance.EventDelegate.OnPurchaseProductFromCashShop);
			Assert.False(iLogin.Inst.IsPurchased);
			Assert.Equal(diamond, iLogin.Inst.Diamond);
		}

		[Fact]
		public void APaidPurchaseIsVerifiedByTheServerGrantedAndConsumed()
		{
			UIShopContents cell = OpenCashCell();
			int diamond = iLogin.Inst.Diamond;
			GoogleIAB.testPurchasesSucceed = true;
			try
			{
				Session.Click(cell.m_BtnBuyConfirm);
				Session.Pump(() => iLogin.Inst.IsPurchased);
			}
			finally
			{
				GoogleIAB.testPurchasesSucceed = false;
			}
			Assert.Equal(diamond + StaticData.Instance.GetCashShop[0].PaymentCnt1, iLogin.Inst.Diamond);
			InAppListener.RequestQueryInventory();
			Assert.Empty(InAppManager.Instance.m_listdictPruchaseData);
		}

		[Fact]
		public void APaidPurchaseLeftUnverifiedIsRestoredAtTheNextStart()
		{
			UIShopContents cell = OpenCashCell();
			GoogleIAB.testPurchasesSucceed = true;
			try
			{
				Session.Click(cell.m_BtnBuyConfirm);
				Session.Pump(() => WebClient.Instance.EventDelegate.OnPurchaseProductFromCashShop != null);
			}
			finally
			{
				GoogleIAB.testPurchasesSucceed = false;
			}

			Session.LogIn();
			Session.Prefab("TestResources/Prefab/Popup/PanelShopNormalResult", typeof(UIPanelShopNormalResult), typeof(UIPanel), typeof(UIPanelAnimPlayer));
			Session.OpenMain();
			int diamond = iLogin.Inst.Diamond;
			InAppManager.Instance.Init(null);
			Assert.Single(InAppManager.Instance.m_listdictPruchaseData);
			Assert.True(GameMain.GetGameMain().CheckInAppPurchaseRestore());
			Session.Pump(() => iLogin.Inst.IsPurchased);
			Assert.Equal(diamond + StaticData.Instance.GetCashShop[0].PaymentCnt1, iLogin.Inst.Diamond);
			Assert.Empty(InAppManager.Instance.m_listdictPruchaseData);
		}
	}
}
