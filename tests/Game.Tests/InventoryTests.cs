using System.Linq;
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The inventory screen (11InventoryMain) as the lobby's m_BtnEquip opens it from the host's descriptions, and the paths
	/// its buttons and list cells are clicked by.
	/// </summary>
	static class Inventory
	{
		public const string Panel = "GameMain/m_baseCameraAnchor/PanelInventory(Clone)/";
		public const string Popup = "GameMain/m_foreCameraAnchor/";
		public const string MessageOK = "GameMain/m_panel_msgbox/m_butOK";

		/// <summary>
		/// A new guest's inventory, its list on the all-items tab: the stocked equipment by grade, then the gems.
		/// </summary>
		public static void Open()
		{
			Session.LogIn();
			Session.Main();
			Press("m_BtnEquip");
			Session.Pump(() => GameObject.Find(Cell(8)) != null);
		}

		public static string Cell(int index)
		{
			return Panel + "m_pInventoryItemList/m_scrollViewEquip/m_scrollGrid/CustomInvenContents" + index.ToString("D4");
		}

		/// <summary>
		/// Clicks the list cell once the list shows the named item there (lists are rebuilt after each change).
		/// </summary>
		public static void Pick(int index, string name)
		{
			Shown(Cell(index) + "/m_customCell(Clone)/m_strName", name);
			Press(Cell(index));
		}

		/// <summary>
		/// Clicks the named object as a player would: once it is there, and then gives the screen time to answer.
		/// </summary>
		public static void Press(string name)
		{
			Session.Click(name);
			for (int frame = 0; frame < 40; frame++)
				EngineHost.RunFrame();
		}

		/// <summary>
		/// Runs frames until the label at the path shows the text.
		/// </summary>
		public static void Shown(string path, string text)
		{
			Session.Pump(() => GameObject.Find(path) != null && Host.Program.Screen().Contains(path + " \"" + text + "\""));
		}
	}

	public class InventoryTests
	{
		[Fact]
		public void AnItemSoldFromItsInfoLeavesTheBagForItsGradePrice()
		{
			Inventory.Open();
			int gold = iLogin.Inst.GameMoney;
			Inventory.Pick(1, "Equip_10002");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_BtnSell");
			Inventory.Press(Inventory.Popup + "PanelInventoryPopupItemSell(Clone)/m_BtnSell");
			Session.Pump(() => iLogin.Inst.ArrEquip.Count == 4);
			Assert.Equal(gold + SytaLin.CGameConfig.GetSellEquipItemPrice(1), iLogin.Inst.GameMoney);
			Assert.DoesNotContain(iLogin.Inst.ArrEquip, equip => equip.ID == 10002);
		}

		[Fact]
		public void ItemsPickedInSellModeAreSoldTogether()
		{
			Inventory.Open();
			int gold = iLogin.Inst.GameMoney;
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/m_SelectSellGroup/m_BtnSelectSellEquipItem");
			Inventory.Pick(1, "Equip_10002");
			Inventory.Pick(5, "Rune_101");
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/m_SellGroup/m_BtnSellEquipItem");
			Inventory.Press(Inventory.Popup + "PanelInventoryPopupItemSell(Clone)/m_BtnSell");
			Session.Pump(() => iLogin.Inst.ArrRune.Count == 3);
			Assert.Equal(4, iLogin.Inst.ArrEquip.Count);
			Assert.Equal(gold + SytaLin.CGameConfig.GetSellEquipItemPrice(1) + SytaLin.CGameConfig.GetSellRuneItemPrice(1), iLogin.Inst.GameMoney);
		}

		[Fact]
		public void MaterialsSoldOnTheMaterialTabPayTenGoldEach()
		{
			Inventory.Open();
			int gold = iLogin.Inst.GameMoney;
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/m_BtnTabs3");
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/m_BtnMaterialSell");
			Inventory.Press(Inventory.Popup + "PanelInventoryPopupMaterialSell(Clone)/m_BtnPlus1");
			Inventory.Shown(Inventory.Popup + "PanelInventoryPopupMaterialSell(Clone)/m_strPrice", "50");
			Inventory.Press(Inventory.Popup + "PanelInventoryPopupMaterialSell(Clone)/m_BtnSell");
			Inventory.Shown(Inventory.Panel + "m_pInventoryItemList/m_MatTabObj/m_strMatNum", "15");
			Assert.Equal(gold + 50, iLogin.Inst.GameMoney);
		}

		[Fact]
		public void SlotsBoughtOnTheEquipmentAndGemTabsRaiseEachBagForDiamonds()
		{
			Inventory.Open();
			int diamond = iLogin.Inst.Diamond;
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/m_BtnTabs1");
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/BuySlot/m_BtnBuySlot");
			Inventory.Press(Inventory.MessageOK);
			Session.Pump(() => Define.Instance.MaxEquipmentCount == 34);
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/m_BtnTabs2");
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/BuySlot/m_BtnBuySlot");
			Inventory.Press(Inventory.MessageOK);
			Session.Pump(() => Define.Instance.MaxRuneInvCount == 34);
			Assert.Equal(diamond + 2 * SytaLin.CGameConfig.ci16ExpandEquipInvCost, iLogin.Inst.Diamond);
		}
	}
}
