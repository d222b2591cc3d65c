/*
 * Describes the inventory screen and its item and gem popups with three row builders. ScrollList
 * writes the four entries a scrolling list needs. Screen prefixes children with the prefab's own
 * name and gives the root the panel and animation components. Popup prefixes children the same way
 * but gives the root only its script. Sell, divide, result and message popups wrap Screen in
 * TaggedPopupWindow. InventoryPopups is spliced into the PanelInventory root's settings, and both
 * enchant result clips send onEventAnimation with 100.
 */
using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the inventory, equipment and gem screens, described as in Program.
	/// </summary>
	public static partial class Program
	{
		/// <summary>
		/// Empty, so the inventory adds nothing to any scene.
		/// </summary>
		static readonly string[][] InventoryScenes =
		{
		};

		/// <summary>
		/// A scroll list under PATH as UICustomScrollView fills it: its grid, the blank content each row is cloned from and
		/// named after (ROWNAME0000 …, touched to pick the row) and the cell script laid over the rows in sight.
		/// </summary>
		static string[] ScrollList(string path, string cell, string rowName = "m_dragableBlankContent")
		{
			// ScrollList("PanelInventory/m_pInventoryChar/m_scrollViewTeam",
			// "UIPanelTeamCharacterListContent") gives four entries in order. First the view, with
			// m_dragableBlankContent=m_dragableBlankContent; then m_scrollGrid with UIGrid; then
			// m_dragableBlankContent with UICustomDragPanelContents, BoxCollider and -m_cell; then
			// m_customCell with the cell script. Unlike the hand-written lists, neither the blank
			// row nor the cell is marked hidden, and both cell counts are fixed at 12.
			return new[] { path + "::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12,m_dragableBlankContent=" + rowName, path + "/m_scrollGrid::UIGrid",
				path + "/" + rowName + "::UICustomDragPanelContents,BoxCollider:-m_cell", path + "/m_customCell::" + cell };
		}

		/// <summary>
		/// The popups UIPanelInventoryMain loads the first time it shows them (the scene leaves their fields empty).
		/// </summary>
		const string InventoryPopups = ":-m_pInventoryItemMainLeft,-m_pInventoryItemMainRight,-m_pInventoryItemStrengthen,-m_pInventoryItemDevide,-m_pInventoryItemCombine,-m_pInventoryAddGem,-m_pInventoryCombineGem,-m_pInventoryGemInfo";

		/// <summary>
		/// A screen prefab UIPanelMain opens as a numbered screen: its script with the panel and intro player SetMainPanelMember takes.
		/// </summary>
		static string[] Screen(string path, string script, params string[] objects)
		{
			// The root name is the text after the last slash, so
			// "TestResources/Prefab/Popup/PanelInventoryPopupDevide" gives
			// "PanelInventoryPopupDevide". With no slash, LastIndexOf returns -1 and the whole
			// path is used.
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// Every child string is prefixed with the root name and a slash. Paths given to Closes
			// or Opens inside a Screen call must therefore be relative to the root, as in
			// Closes("m_BtnClose").
			return new[] { path, name + "::" + script + ",UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels }.Concat(objects.Select(item => name + "/" + item)).ToArray();
		}

		/// <summary>
		/// A popup prefab inside the inventory screen: its script only.
		/// </summary>
		static string[] Popup(string path, string script, params string[] objects)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// Uses the same name derivation and child prefixing as Screen, but the root gets only
			// the given script, with no UIPanel, UIPanelAnimPlayer or Animation.
			// PanelInventoryItemLeft and PanelInventoryItemRight share both script and children.
			return new[] { path, name + "::" + script + ":" + GameMainPanels }.Concat(objects.Select(item => name + "/" + item)).ToArray();
		}

		/// <summary>
		/// The PanelInventory root's component list ends at UIPanelAnimActivity because
		/// InventoryPopups begins with the colon that opens the settings part. GameMainPanels and
		/// the animation fields then follow after a comma, so that concatenation order matters. The
		/// equipment list uses CustomInvenContents as its row name. The item tabs are m_BtnTabs0 to
		/// m_BtnTabs3. The six equipment slots alternate m_equipN and m_equipEmptyN for N from 0 to
		/// 5.
		/// </summary>
		static readonly string[][] InventoryPrefabs =
		{
			new[] { "TestResources/Prefab/Popup/PanelInventory", "PanelInventory::UIPanelInventoryMain,UIPanel,UIPanelAnimPlayer,Animation,UIPanelAnimActivity" + InventoryPopups + "," + GameMainPanels + ",-m_animPanelScene,m_animPanelSceneWithName=100InventoryPopupResult",
				"PanelInventory/m_pInventoryItemList::UIPanelInventoryItemList:" + GameMainPanels, "PanelInventory/m_pInventoryItemList/BuySlot::", "PanelInventory/m_pInventoryItemList/BuySlot/m_BtnBuySlot::BoxCollider",
				Opens("PanelInventory/m_pInventoryItemList/m_BtnMaterialSell", "100InventoryPopupMaterialSell"), "PanelInventory/m_pInventoryItemList/m_SellGroup:::first", Opens("PanelInventory/m_pInventoryItemList/m_SellGroup/m_BtnSellEquipItem", "100InventoryPopupItemSell"),
				"PanelInventory/m_pInventoryItemList/m_SellGroup/m_BtnCancelSellEquipItem::BoxCollider", "PanelInventory/m_pInventoryItemList/m_SelectSellGroup::",
				"PanelInventory/m_pInventoryItemList/m_SelectSellGroup/m_BtnSelectSellEquipItem::BoxCollider", "PanelInventory/m_pInventoryItemList/m_MatTabObj::",
				"PanelInventory/m_pInventoryItemList/m_MatTabObj/m_strMatNum::UILabel", "PanelInventory/m_pInventoryChar::UIPanelInventoryChar:" + GameMainPanels, Back("PanelInventory/m_pInventoryChar/m_BtnClose"),
				Opens("PanelInventory/m_pInventoryChar/m_BtnLegend", "12LegendEquip") }
				.Concat(ScrollList("PanelInventory/m_pInventoryItemList/m_scrollViewEquip", "UIPanelInventoryEquipContents", "CustomInvenContents"))
				.Concat(ScrollList("PanelInventory/m_pInventoryChar/m_scrollViewTeam", "UIPanelTeamCharacterListContent"))
				.Concat(Enumerable.Range(0, 4).Select(i => "PanelInventory/m_pInventoryItemList/m_BtnTabs" + i + "::UITogglebox,BoxCollider"))
				.Concat(Enumerable.Range(0, 6).SelectMany(i => new[] { "PanelInventory/m_pInventoryChar/m_equip" + i + "::UIEquipSlot,BoxCollider", "PanelInventory/m_pInventoryChar/m_equipEmpty" + i + "::" })).ToArray(),
			Popup("TestResources/Prefab/Popup/PanelInventoryItemLeft", "UIPanelInventoryItemMain", Opens("m_BtnSell", "100InventoryPopupItemSell"), "m_GemEquipGroup::",
				"m_GemEquipGroup/m_BtnGemEquip::BoxCollider", "m_GemUnEquipGroup::", "m_GemUnEquipGroup/m_BtnGemUnEquip::BoxCollider"),
			Popup("TestResources/Prefab/Popup/PanelInventoryItemRight", "UIPanelInventoryItemMain", Opens("m_BtnSell", "100InventoryPopupItemSell"), "m_GemEquipGroup::",
				"m_GemEquipGroup/m_BtnGemEquip::BoxCollider", "m_GemUnEquipGroup::", "m_GemUnEquipGroup/m_BtnGemUnEquip::BoxCollider"),
			Popup("TestResources/Prefab/Popup/PanelInventoryItemEnchant", "UIPanelInventoryStrengthen", "m_BtnStrengthen::BoxCollider", "m_AniStrengthen::Animation,UIAnimationEventListener:m_object_hooking=PanelInventoryItemEnchant"),
			Popup("TestResources/Prefab/Popup/PanelInventoryItemDevide", "UIPanelInventoryDevide", Opens("m_BtnDevide", "100InventoryPopupDevide")),
			Popup("TestResources/Prefab/Popup/PanelInventoryItemCombine", "UIPanelInventoryCombine", Opens("m_BtnCombineEquip", "22InventoryCombineProcess"),
				"m_EquipContents0::UIPanelInventoryEquipContents,BoxCollider", "m_EquipContents1::UIPanelInventoryEquipContents,BoxCollider", "m_EmptyEquipSlot0::", "m_EmptyEquipSlot1::"),
			Popup("TestResources/Prefab/Popup/PanelInventoryJewelInsert", "UIPanelInventoryAddGem", "m_BtnAddGem::BoxCollider"),
			Popup("TestResources/Prefab/Popup/PanelInventoryJewelCombine", "UIPanelInventoryCombineGem", "m_BtnCombineGem::BoxCollider",
				"m_GemContents0::UIPanelInventoryGemContents,BoxCollider", "m_GemContents1::UIPanelInventoryGemContents,BoxCollider", "m_EmptyGemSlot0::", "m_EmptyGemSlot1::"),
			Popup("TestResources/Prefab/Popup/PanelInventoryItemJewelRight", "UIPanelInventoryGemInfo", "m_BtnCombineGem::BoxCollider"),
			TaggedPopupWindow(Screen("TestResources/Prefab/Popup/PanelInventoryPopupItemSell", "UIPanelInventoryPopupSellAll", new[] { Closes("m_BtnClose"), Closes("m_BtnSell"), "m_SingleItemSellObj::",
				"m_SingleItemSellObj/m_EquipSlot::UIEquipSlot", "m_MultiItemSellObj::" }.Concat(Enumerable.Range(0, 10).Select(i => "m_MultiItemSellObj/m_SellItemList" + i + "::UIPanelInventoryEquipContents")).ToArray())),
			TaggedPopupWindow(Screen("TestResources/Prefab/Popup/PanelInventoryPopupDevide", "UIPanelInventoryPopupDevide", Closes("m_BtnClose"), Closes("m_BtnDevide"))),
			TaggedPopupWindow(Screen("TestResources/Prefab/Popup/PanelInventoryPopupMaterialSell", "UIPanelInventoryPopupMaterialSell", Closes("m_BtnClose"), Closes("m_BtnSell"))),
			TaggedPopupWindow(Screen("TestResources/Prefab/Popup/PanelInventoryPopupResult", "UIPanelInventoryPopupResult", Closes("m_BtnClose"), Closes("m_BtnOK"), Closes("m_BtnCenterOK"), "m_AwakeMaterial::",
				"m_AwakeMaterial/m_strAwakeMaterialName::UILabel", "m_AwakeMaterial/m_AwakeMaterialTex::UITexture", "m_ItemCombineEquipSlot::UIEquipSlot",
				"m_StrengthEquipSlot::UIEquipSlot", "m_StrengthEquipSlot/m_strStrengthValue::UILabel", "m_addGemEquipSlot::UIEquipSlot")),
			Screen("TestResources/Prefab/Popup/PanelInventoryCombineProcess", "UIPanelInventoryCombineProcess", "m_BtnAutoClose::", Back("m_BtnAutoPrevious")),
			TaggedPopupWindow(Screen("TestResources/Prefab/Popup/PanelCharacterEquipMsgBox", "UIPanelCharacterEquipMsgBox", Closes("m_BtnOK"), Closes("m_BtnCancel"))),
		};

		/// <summary>
		/// Both EquipEnchant_Success and EquipEnchant_Fail send onEventAnimation with 100. Unlike
		/// the other tables, they are keyed by these names rather than by a prefab root.
		/// </summary>
		static readonly object[][] InventoryAnimationEvents =
		{
			new object[] { "EquipEnchant_Success", "onEventAnimation", 100 },
			new object[] { "EquipEnchant_Fail", "onEventAnimation", 100 },
		};
	}
}
