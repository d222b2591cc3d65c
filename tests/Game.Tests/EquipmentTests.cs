using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class EquipmentTests
	{
		/// <summary>
		/// The inventory screen (11InventoryMain) as the lobby builds it from its prefab, with the party leader chosen on its left.
		/// </summary>
		static UIPanelInventoryMain OpenInventory()
		{
			Session.LogIn();
			Session.Prefab("TestResources/Prefab/Popup/PanelInventory", typeof(UIPanelInventoryMain), typeof(UIPanel), typeof(UIPanelAnimPlayer));
			Session.OpenMain();
			GameMain.GetGameMain().m_panelMain.CreatePanelInventoryMain();
			UIPanelInventoryMain inventory = UIPanelInventoryMain.Instance();
			iCharacterInfo wearer = iLogin.Inst.ArrChars[0];
			// The screen's prefab holds six places to wear equipment.
			inventory.GetInvenChar().m_equip = Session.Cells<UIEquipSlot>(6);
			inventory.GetInvenChar().m_equipEmpty = Session.Objects(6);
			inventory.GetInvenChar().SetSelectedCharInfo(ref wearer);
			return inventory;
		}

		[Fact]
		public void AnItemPutOnLeavesTheBagForTheCharacterAndTakenOffComesBack()
		{
			UIPanelInventoryMain inventory = OpenInventory();
			iCharacterInfo wearer = iLogin.Inst.ArrChars[0];
			iEquip equip = iLogin.Inst.ArrEquip[0];
			UIPanelInventoryItemMain item = inventory.GetInvenItemMainLeft();
			item.gameObject.SetActive(true);
			item.SetItemInfo(ref equip);
			Session.Click(item.m_BtnEquip);
			Session.Pump(() => iLogin.Inst.ArrEquip.Count == 1);
			Assert.Equal(equip.ID, iLogin.Inst.get_character_slot(wearer.Slot).arrAttachEquipInfo[equip.EquipType].ID);

			iEquip worn = iLogin.Inst.get_character_slot(wearer.Slot).arrAttachEquipInfo[equip.EquipType];
			item.gameObject.SetActive(true);
			item.SetItemInfo(ref worn, true);
			Session.Click(item.m_BtnUnEquip);
			Session.Pump(() => iLogin.Inst.ArrEquip.Count == 2);
			Assert.Equal(0, iLogin.Inst.get_character_slot(wearer.Slot).arrAttachEquipInfo[equip.EquipType].ID);
			Assert.Contains(iLogin.Inst.ArrEquip, owned => owned.ItemDBID == equip.ItemDBID && owned.ID == equip.ID);
		}

		[Fact]
		public void BuyingEquipmentSlotsOnTheEquipmentTabRaisesTheBagLimitForDiamonds()
		{
			UIPanelInventoryItemList list = OpenInventory().GetInvenItemList();
			int slots = Define.Instance.MaxEquipmentCount;
			int diamond = iLogin.Inst.Diamond;
			Session.Click(list.m_BtnTabs[1].gameObject);
			Session.Click(list.m_BtnBuySlot);
			Session.Click(GameMain.GetGameMain().m_panel_msgbox.m_butOK);
			Session.Pump(() => Define.Instance.MaxEquipmentCount == slots + SytaLin.CGameConfig.cu8ExpandEquipInvCnt);
			Assert.Equal(diamond + SytaLin.CGameConfig.ci16ExpandEquipInvCost, iLogin.Inst.Diamond);
		}
	}
}
