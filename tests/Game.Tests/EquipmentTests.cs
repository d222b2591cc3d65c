/*
 * Drives the inventory's equipment actions through the Inventory helpers: putting on and taking
 * off, strengthening, combining two top-level items, a combine refused for lack of materials, and
 * dismantling. Each action is a chain of presses by scene path. It ends by waiting for a shown
 * text and then checking the record in iLogin.Inst. The counts assume a new inventory of five
 * items and 20 equipment materials.
 */
using System.Linq;
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class EquipmentTests
	{
		[Fact]
		public void AnItemPutOnLeavesTheBagForTheCharacterAndTakenOffComesBack()
		{
			Inventory.Open();
			Inventory.Pick(2, "Equip_10001");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_BtnEquip");
			Inventory.Shown(Inventory.Panel + "m_pInventoryChar/m_equip0/m_strName", "Equip_10001");
			// Character slot 0's first equipment place now holds item 10001.
			Assert.Equal(10001, iLogin.Inst.get_character_slot(0).arrAttachEquipInfo[0].ID);

			Inventory.Press(Inventory.Panel + "m_pInventoryChar/m_equip0");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemLeft(Clone)/m_BtnUnEquip");
			// Five items again shows the item came back to the bag.
			Session.Pump(() => iLogin.Inst.ArrEquip.Count == 5);
			Assert.Equal(0, iLogin.Inst.get_character_slot(0).arrAttachEquipInfo[0].ID);
		}

		[Fact]
		public void StrengtheningRaisesTheItemALevelForGoldAndShowsTheResult()
		{
			Inventory.Open();
			int gold = iLogin.Inst.GameMoney;
			Inventory.Pick(1, "Equip_10002");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_BtnStrengthen");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemEnchant(Clone)/m_BtnStrengthen");
			Inventory.Shown(Inventory.Popup + "PanelInventoryPopupResult(Clone)/m_StrengthEquipSlot/m_strStrengthValue", "+1");
			Assert.Equal(1, iLogin.Inst.ArrEquip.Find(equip => equip.ID == 10002).ReinforceLvl);
			// The first strengthen of a grade 0 item costs GetReinforceEquipItemCost(0, 1), added
			// to the gold read beforehand.
			Assert.Equal(gold + SytaLin.CGameConfig.GetReinforceEquipItemCost(0, 1), iLogin.Inst.GameMoney);
		}

		[Fact]
		public void TwoItemsAtTheTopLevelCombineIntoOneAGradeHigherForMaterialsAndGold()
		{
			Inventory.Open();
			CombineTheTopLevelItems();
			Inventory.Press(Inventory.MessageOK);
			Inventory.Shown(Inventory.Popup + "PanelInventoryPopupResult(Clone)/m_ItemCombineEquipSlot/m_strName", "Equip_10005");
			// Materials end at the starting 20 plus the grade 1 combine's signed count, and the
			// two items become one, so five items drop to four.
			Assert.Equal(20 + SytaLin.CGameConfig.GetEquipMaterialCntForCombineEquipItem(1), iLogin.Inst.EquipMaterialCnt);
			Assert.Equal(4, iLogin.Inst.ArrEquip.Count);
		}

		[Fact]
		public void CombiningWithoutEnoughMaterialsShowsTheGamesMessageAndSendsNothing()
		{
			Inventory.Open();
			// 4 materials is below what the combine needs, so the game's own message must stop it.
			iLogin.Inst.EquipMaterialCnt = 4;
			CombineTheTopLevelItems();
			Inventory.Shown("GameMain/m_panel_msgbox/m_strSysMsg", "NotEnoughMaterial");
			// All five items remain, so nothing was combined.
			Assert.Equal(5, iLogin.Inst.ArrEquip.Count);
		}

		[Fact]
		public void ADismantledItemTurnsIntoMaterials()
		{
			Inventory.Open();
			Inventory.Pick(1, "Equip_10002");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_BtnDevide");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemDevide(Clone)/m_BtnDevide");
			Inventory.Press(Inventory.Popup + "PanelInventoryPopupDevide(Clone)/m_BtnDevide");
			Inventory.Shown(Inventory.Popup + "PanelInventoryPopupResult(Clone)/m_UIResultDevide/m_strSingleMatNum", "5");
			Assert.Equal(4, iLogin.Inst.ArrEquip.Count);
			// Dismantling changes the materials by the opposite of the grade 1 combine's count.
			Assert.Equal(20 - SytaLin.CGameConfig.GetEquipMaterialCntForCombineEquipItem(1), iLogin.Inst.EquipMaterialCnt);
		}

		/// <summary>
		/// A top-level item's strengthen button asks to combine; the other top-level item goes in beside it, and the combine button is pressed.
		/// </summary>
		static void CombineTheTopLevelItems()
		{
			// Slot 3 holds a top-level Equip_10001, so its strengthen button offers to combine
			// instead.
			Inventory.Pick(3, "Equip_10001");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_BtnStrengthen");
			Inventory.Press(Inventory.MessageOK);
			// The count must read 2/30 before the partner is picked.
			Inventory.Shown(Inventory.Panel + "m_pInventoryItemList/m_strItemCount", "2/30");
			// Cell 1 is the other top-level item.
			Inventory.Press(Inventory.Cell(1));
			// Waits for the second combine place to fill before the combine button is pressed.
			Session.Pump(() => GameObject.Find(Inventory.Panel + "PanelInventoryItemCombine(Clone)/m_EquipContents1") != null);
			Inventory.Press(Inventory.Panel + "PanelInventoryItemCombine(Clone)/m_BtnCombineEquip");
		}
	}
}
