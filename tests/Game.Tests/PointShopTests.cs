using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class PointShopTests
	{
		[Fact]
		public void AProductDearerThanThePlayersDeathMatchPointsIsRefusedBeforeTheConfirmScreen()
		{
			Session.LogIn();
			UIPointShopContents cell = (UIPointShopContents)Session.OpenMain(typeof(UIPointShopContents))[0];
			iPointShop product = StaticData.Instance.GetDeathMatchPointShop[0];
			Assert.True(product.Cost > iLogin.Inst.deathMatchInfo.i32DeathMatchPoint);
			UIPanelPointShopConfirm._info = new iPointShop();
			cell.initialize(UIPanelPointShop.TYPE.DeathMatch, product);
			Session.Click(cell.m_BtnBuy);
			Assert.Equal(KeyTextReader.Instance.Get("NotEnoughPoints"), GameMain.GetGameMain().m_panel_msgbox.m_strMsg.text);
			Assert.Equal(0, UIPanelPointShopConfirm._info.ID);
		}
	}
}
