using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class InventoryTests
	{
		[Fact]
		public void SellingAnItemTakesItOutOfTheInventoryAndPaysItsGradePrice()
		{
			Session.LogIn();
			UIPanelInventoryPopupSellAll popup = (UIPanelInventoryPopupSellAll)Session.OpenMain(typeof(UIPanelInventoryPopupSellAll))[0];
			int gold = iLogin.Inst.GameMoney;
			int count = iLogin.Inst.ArrEquip.Count;
			UIPanelInventoryPopupSellAll.bIsSingleItem = true;
			UIPanelInventoryPopupSellAll._Equip = iLogin.Inst.ArrEquip[0];
			Session.Click(popup.m_BtnSell);
			Session.Pump(() => iLogin.Inst.ArrEquip.Count == count - 1);
			Assert.Equal(gold + SytaLin.CGameConfig.GetSellEquipItemPrice((byte)UIPanelInventoryPopupSellAll._Equip.EquipGrade), iLogin.Inst.GameMoney);
			Assert.DoesNotContain(iLogin.Inst.ArrEquip, equip => equip.Slot == UIPanelInventoryPopupSellAll._Equip.Slot);
		}
	}
}
