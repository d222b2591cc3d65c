using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ShopTests
	{
		[Fact]
		public void GoldAndStaminaPurchasesChargeTheWalletAndStaminaStopsAtTheDailyCap()
		{
			Session.LogIn();
			UIPanelShop shop = (UIPanelShop)Session.OpenMain(typeof(UIPanelShop))[0];
			int diamond = iLogin.Inst.Diamond;
			int stamina = iLogin.Inst.Stamina;
			UIPanelShopConfirm._Kind = 0;
			UIPanelShopConfirm._Category = 4;
			shop.onEventShopConfirm(new GameObject("Confirm"));
			Session.Pump(() => iLogin.Inst.Diamond == diamond - StaticData.Instance.GetGoldShop[0].Cost);

			UIPanelShopConfirm._Category = 5;
			shop.onEventShopConfirm(new GameObject("Confirm"));
			Session.Pump(() => iLogin.Inst.Stamina == stamina + StaticData.Instance.GetStaminaShop[0].StaminaCnt);
			Assert.Equal(diamond - StaticData.Instance.GetGoldShop[0].Cost - StaticData.Instance.GetStaminaShop[0].Cost, iLogin.Inst.Diamond);
			Assert.Equal(0, iLogin.Inst.DailyStaminaChargeCount);

			Assert.False(GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
			int chargedStamina = iLogin.Inst.Stamina;
			shop.onEventShopConfirm(new GameObject("Confirm"));
			Session.Pump(() => GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
			Session.Pump(() => WebClient.Instance.Command.Empty());
			Assert.Equal(chargedStamina, iLogin.Inst.Stamina);
		}
	}
}
