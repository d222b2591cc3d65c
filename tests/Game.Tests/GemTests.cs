/*
 * Walks the inventory UI by object paths to set a gem into an item, take it out again, and combine
 * two gems. Each step checks the rune bag count, the rune ID in the item's first slot and the gold
 * change, using the CGameConfig cost for one gem.
 */
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GemTests
	{
		[Fact]
		public void AGemSetIntoAnItemLeavesTheGemBagAndTakenOutComesBack()
		{
			Inventory.Open();
			int gold = iLogin.Inst.GameMoney;
			Inventory.Pick(0, "Equip_10004");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_GemEquipGroup/m_BtnGemEquip");
			Inventory.Pick(0, "Rune_101");
			Inventory.Press(Inventory.Panel + "PanelInventoryJewelInsert(Clone)/m_BtnAddGem");
			Inventory.Press(Inventory.MessageOK);
			// The bag holds four runes at the start. Setting one gem takes the count to 3, and
			// taking it out brings it back to 4.
			Session.Pump(() => iLogin.Inst.ArrRune.Count == 3);
			Assert.Equal(101, iLogin.Inst.ArrEquip.Find(equip => equip.ID == 10004).arrRuneInfo[0].RuneID);
			// The expected balance is the starting gold plus what GetAttachRuneItemCost(1)
			// returns, so the sign of that value decides whether gold goes down.
			Assert.Equal(gold + SytaLin.CGameConfig.GetAttachRuneItemCost(1), iLogin.Inst.GameMoney);

			// Going back to the first tab shows the equipment list again before the item is picked
			// a second time.
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/m_BtnTabs0");
			Inventory.Pick(0, "Equip_10004");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_GemUnEquipGroup/m_BtnGemUnEquip");
			Inventory.Press(Inventory.MessageOK);
			Inventory.Shown("GameMain/m_panel_msgbox/m_strSysMsg", "OkDetachRune");
			Assert.Equal(4, iLogin.Inst.ArrRune.Count);
			Assert.Equal(0, iLogin.Inst.ArrEquip.Find(equip => equip.ID == 10004).arrRuneInfo[0].RuneID);
		}

		[Fact]
		public void TwoGemsOfAGradeCombineIntoOneAGradeHigher()
		{
			Inventory.Open();
			int gold = iLogin.Inst.GameMoney;
			// Rune_102 in slot 6 is picked only to open the combine panel. The two Rune_101 gems
			// in slots 0 and 2 are the inputs, and Rune_103 is the name expected on the result.
			Inventory.Pick(6, "Rune_102");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemJewelRight(Clone)/m_BtnCombineGem");
			Inventory.Pick(0, "Rune_101");
			Inventory.Pick(2, "Rune_101");
			Inventory.Press(Inventory.Panel + "PanelInventoryJewelCombine(Clone)/m_BtnCombineGem");
			Inventory.Press(Inventory.MessageOK);
			Inventory.Shown(Inventory.Popup + "PanelInventoryPopupResult(Clone)/m_GemCombineEquipSlot/m_strName", "Rune_103");
			Assert.Equal(3, iLogin.Inst.ArrRune.Count);
			Assert.Equal(gold + SytaLin.CGameConfig.GetCombineRuneItemCost(1), iLogin.Inst.GameMoney);
		}
	}
}
