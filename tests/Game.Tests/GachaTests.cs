using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GachaTests
	{
		[Fact]
		public void AFixedGachaDrawPaysTheFirstStepAndTheBoardShowsTheDrawnSlotAtTheNextStepsPrice()
		{
			Session.LogIn();
			MonoBehaviour[] screens = Session.OpenMain(typeof(UIPanelGachaProcess), typeof(UIPanelGacha9));
			UIPanelGachaProcess draw = (UIPanelGachaProcess)screens[0];
			// The draw animation the prefab plays while the server answers.
			_ = draw.gameObject.AddComponent<Animation>()["Gacha"];
			iFixedGachaCoupon coupon = StaticData.Instance.GetFixedGachaCoupon[0];
			int diamond = iLogin.Inst.Diamond;
			UIPanelCharacterMixResult._cinfo = new iCharacterInfo();
			UIPanelGachaProcess._CouponID = coupon.ID;
			UIPanelGachaProcess._GachaIDX = 3;
			draw.EnterPanel();
			Session.Pump(() => UIPanelCharacterMixResult._cinfo.CharID > 0);
			Assert.Equal(diamond - coupon.Cost[0], iLogin.Inst.Diamond);

			// The board's prefab holds nine slots of each kind.
			UIPanelGacha9 board = (UIPanelGacha9)screens[1];
			board.m_BtnGachaItem = Session.Objects(9);
			board.m_arrCharList = Session.Cells<UIPanelTeamCharacterListContent>(9);
			UIPanelGacha9._SelectedCoupon = coupon;
			board.EnterPanel();
			Session.Pump(() => !board.m_BtnGachaItem[2].activeSelf);
			Assert.Equal(UIPanelCharacterMixResult._cinfo.CharID, board.m_arrCharList[2].get_info().CharID);
			Assert.Equal(coupon.Cost[1].ToString(), board.m_strCost.text);
		}

		[Fact]
		public void TheEquipmentBoxChargesTheTabPriceAndHandsTheNewItemToTheResultScreen()
		{
			Session.LogIn();
			UIPanelShopEquipmentProcess panel = (UIPanelShopEquipmentProcess)Session.OpenMain(typeof(UIPanelShopEquipmentProcess))[0];
			// The opening animation the prefab plays while the server answers.
			_ = panel.gameObject.AddComponent<Animation>()["Gacha"];
			StaticData.Instance.read_EquipItemShop();
			iShopItem tab = StaticData.Instance.GetEquipShop[0];
			int diamond = iLogin.Inst.Diamond;
			UIPanelShopEquipmentResult._cinfo = new iEquip();
			UIPanelShopEquipmentProcess._selectBuyTab = tab.ID;
			panel.EnterPanel();
			Session.Pump(() => UIPanelShopEquipmentResult._cinfo.ID > 0);
			Assert.Equal(diamond - tab.Cost, iLogin.Inst.Diamond);
		}
	}
}
