using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GemTests
	{
		[Fact]
		public void AGemSetIntoAnItemLeavesTheGemBagAndCostsItsGradePrice()
		{
			Session.LogIn();
			UIPanelInventoryAddGem panel = (UIPanelInventoryAddGem)Session.OpenMain(typeof(UIPanelInventoryAddGem))[0];
			int gold = iLogin.Inst.GameMoney;
			iEquip equip = iLogin.Inst.ArrEquip[0];
			iRuneInfo gem = iLogin.Inst.ArrRune[0];
			panel.Init();
			panel.SetItemInfo(ref equip, false);
			panel.SetGemInfo(ref gem, 0);
			Session.Click(panel.m_BtnAddGem);
			Session.Click(GameMain.GetGameMain().m_panel_msgbox.m_butOK);
			Session.Pump(() => iLogin.Inst.ArrRune.Count == 0 || iLogin.Inst.ArrRune[0].Slot != gem.Slot);
			Assert.Equal(gem.RuneID, iLogin.Inst.ArrEquip.Find(item => item.Slot == equip.Slot).arrRuneInfo[0].RuneID);
			Assert.Equal(gold - Mathf.Abs(SytaLin.CGameConfig.GetAttachRuneItemCost((byte)gem.Grade)), iLogin.Inst.GameMoney);
		}
	}
}
