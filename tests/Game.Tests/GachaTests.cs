/*
 * Drives the lobby through Session clicks to draw from the fixed-gacha coupon board and to buy
 * from the equipment tab. Each test checks the diamonds spent against the first price in the
 * static data and that a result panel holds a new card. Both tests expect a fresh guest to start
 * with 300 diamonds.
 */
using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class GachaTests
	{
		[Fact]
		public void ACardDrawnFromTheCouponBoardPaysTheFirstStepAndShowsTheCharacter()
		{
			Session.LogIn();
			Session.Main();
			// The static selected coupon is reset to a blank one so the pump below can wait for
			// the board to pick a real one, with an ID above zero.
			UIPanelGacha9._SelectedCoupon = new iFixedGachaCoupon();
			Session.Click("m_BtnUserGacha9");
			Session.Pump(() => UIPanelGacha9._SelectedCoupon.ID > 0);
			Session.Click("m_BtnGoGacha");
			UIPanelGacha9 board = Session.Shown<UIPanelGacha9>();
			iFixedGachaCoupon coupon = StaticData.Instance.GetFixedGachaCoupon[0];
			Session.Pump(() => board.m_strCost.text == coupon.Cost[0].ToString());
			// A blank character info is set first, so the CharID check at the end shows that the
			// draw filled it.
			UIPanelCharacterMixResult._cinfo = new iCharacterInfo();
			Session.Click("m_BtnGachaItem2");
			Assert.Equal("AskGacha9", ShopSteps.Message());
			Session.Click("m_butOK");
			Session.Shown<UIPanelCharacterMixResult>();
			Assert.Equal(300 - coupon.Cost[0], iLogin.Inst.Diamond);
			Assert.True(UIPanelCharacterMixResult._cinfo.CharID > 0);
		}

		[Fact]
		public void TheEquipmentBoxPaysTheTabPriceAndShowsTheNewItem()
		{
			ShopSteps.Buy(2);
			Session.Shown<UIPanelShopEquipmentResult>();
			Session.Pump(() => iLogin.Inst.Diamond == 300 - StaticData.Instance.GetEquipShop[0].Cost);
			Assert.True(UIPanelShopEquipmentResult._cinfo.ID > 0);
		}
	}
}
