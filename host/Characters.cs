/*
 * Describes the character screens with small builders that all emit the same colon-separated
 * object strings. CharacterPanel gives each screen's root entry, and CharacterTabs adds the six
 * numbered tab buttons shared by the growth screens. CharacterObjects expands numbered array
 * slots, and CharacterCompletion appends settings that bind a root's own Animation to a field.
 * CharacterPrefabs joins these pieces with Back, Opens and Closes entries through LINQ Concat, so
 * a row's object order is the order of those calls. The three screens that get CharacterCompletion
 * are the same three listed in CharacterAnimationEvents with argument 30.
 */
using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the character screens: team, growth, skills, legend crafting, book, described as in Program.
	/// </summary>
	public static partial class Program
	{
		/// <summary>
		/// Adds three Main-scene drag colliders, m_collider_maindrag0 to m_collider_maindrag2, with
		/// identical components and settings. Each carries the first flag, clears m_animPanelScene
		/// and sets m_animPanelSceneWithName to 15CharacterInfo.
		/// </summary>
		static readonly string[][] CharacterScenes =
		{
			new[] { "Main", "UIPanelMain/m_collider_maindrag0::UISprite,BoxCollider,UIPanelAnimActivity:first,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"UIPanelMain/m_collider_maindrag1::UISprite,BoxCollider,UIPanelAnimActivity:first,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"UIPanelMain/m_collider_maindrag2::UISprite,BoxCollider,UIPanelAnimActivity:first,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo" },
		};

		/// <summary>
		/// A screen's prefab root: the screen's script with its panel, its open and close animation and the collider that blocks it
		/// while a request is out, and its tag if any; the message box and loading panel are the lobby's, which the script takes in Awake.
		/// </summary>
		static string CharacterPanel(string name, string script, string tag = "")
		{
			// The tag lands between the first two colons. With the default empty tag,
			// CharacterPanel("PanelTeam", "UIPanelTeam") gives
			// "PanelTeam::UIPanelTeam,UIPanel,UIPanelAnimPlayer,Animation,BoxCollider:" followed
			// by GameMainPanels. Callers that add settings, CharacterCompletion or ",hidden",
			// append after GameMainPanels, so their text must start with a comma.
			return name + ":" + tag + ":" + script + ",UIPanel,UIPanelAnimPlayer,Animation,BoxCollider:" + GameMainPanels;
		}

		/// <summary>
		/// The character screens' six tabs (TeamManageTab order), each opening its screen.
		/// </summary>
		static readonly string[] CharacterTeamTabs = { "11Team", "11CharacterLevelUp", "11CharacterSkill", "11CharacterEnchant", "11CharacterMix", "11CharacterOverEnchant" };

		/// <summary>
		/// Builds one Opens entry per CharacterTeamTabs item, numbering the button by its index.
		/// For parent "PanelTeam" the first is Opens("PanelTeam/m_BtnTabs0", "11Team") and the last
		/// is Opens("PanelTeam/m_BtnTabs5", "11CharacterOverEnchant"). Reordering CharacterTeamTabs
		/// changes which scene name each numbered tab gets on every screen that calls this.
		/// </summary>
		static string[] CharacterTabs(string parent)
		{
			return CharacterTeamTabs.Select((scene, index) => Opens(parent + "/m_BtnTabs" + index, scene)).ToArray();
		}

		/// <summary>
		/// The objects NAME0..NAME(count-1) under the parent with the scripts named: an array field of that many.
		/// </summary>
		static string[] CharacterObjects(string parent, string name, int count, string scripts)
		{
			// Indexes run from 0 to count minus 1. For example,
			// CharacterObjects("PanelCharacterInfo", "m_slot_equip", 6, "UIEquipSlot") yields
			// "PanelCharacterInfo/m_slot_equip0::UIEquipSlot" through m_slot_equip5. An empty
			// scripts string leaves the component list blank, and a count of 0 yields an empty
			// array.
			return Enumerable.Range(0, count).Select(index => parent + "/" + name + index + "::" + scripts).ToArray();
		}

		/// <summary>
		/// Every row is resource path, root entry from CharacterPanel, then children; rows that
		/// need generated children are finished with Concat and ToArray. Scroll lists here are
		/// written out by hand: 12 extra and shown cells (24 for PanelDic), with the blank row and
		/// cell marked hidden. PanelTeamList names CustomDragContent00 as its blank row. PanelHelp
		/// loads from "tutorialData.ab/PanelHelp*" instead of TestResources.
		/// PanelCharacterOverEnchant gets three entries for each of m_materials0 to m_materials3,
		/// twelve in all.
		/// </summary>
		static readonly string[][] CharacterPrefabs =
		{
			new[] { "TestResources/Prefab/Popup/PanelTeam", CharacterPanel("PanelTeam", "UIPanelTeam"), Back("PanelTeam/m_BtnClose"), Opens("PanelTeam/m_BtnMix", "11CharacterMix") }.Concat(CharacterTabs("PanelTeam")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelTeamList", CharacterPanel("PanelTeamList", "UIPanelTeamList"), "PanelTeamList/m_scrollViewTeam::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12,m_dragableBlankContent=CustomDragContent00",
				"PanelTeamList/m_scrollViewTeam/m_scrollGrid::UIGrid", "PanelTeamList/m_scrollViewTeam/CustomDragContent00::UICustomDragPanelContents,BoxCollider:hidden,-m_cell",
				"PanelTeamList/m_scrollViewTeam/m_customCell::UIPanelTeamCharacterListContent,UIPanelAnimActivity:hidden,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"PanelTeamList/m_contentCharacter::UIPanelTeamCharacterListContent,UIPanelAnimActivity:hidden,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"PanelTeamList/m_panelLegendCharacter::UIPanelLegendCharacter:hidden,-m_panel_msgbox,-m_panel_loading",
				Opens("PanelTeamList/m_BtnDic", "16Dic"), Opens("PanelTeamList/m_BtnLegendCharacter", "100LegendCharacter"), "PanelTeamList/m_ObjSellButtonGroup:::first",
				Opens("PanelTeamList/m_ObjSellButtonGroup/m_BtnConfirmToSell", "100InventoryPopupCharSell"), "PanelTeamList/m_ObjSellButtonGroup/m_BtnCancelToSell::BoxCollider" },
			new[] { "TestResources/Prefab/Popup/PanelCharacterInfo", CharacterPanel("PanelCharacterInfo", "UIPanelCharacterInfo"), Back("PanelCharacterInfo/m_BtnClose"),
				Opens("PanelCharacterInfo/m_BtnChangePos", "11Team"), Back("PanelCharacterInfo/m_BtnTeamOut"), Opens("PanelCharacterInfo/m_BtnTeamEnter", "11Team"), Opens("PanelCharacterInfo/m_BtnSelect", ""),
				Opens("PanelCharacterInfo/m_BtnLevelUP", "11CharacterLevelUp"), Opens("PanelCharacterInfo/m_BtnEnchant", "11CharacterEnchant"),
				Opens("PanelCharacterInfo/m_BtnMixing", "11CharacterMix"), Opens("PanelCharacterInfo/m_BtnSkillUp", "11CharacterSkill") }
				.Concat(CharacterObjects("PanelCharacterInfo", "m_slot_equip", 6, "UIEquipSlot")).Concat(CharacterObjects("PanelCharacterInfo", "m_slot_equipEmpty", 6, ""))
				.Concat(new[] { Opens("PanelCharacterInfo/m_BtnVSTeamEnter", ""), Opens("PanelCharacterInfo/m_BtnVSChangePos", ""), Back("PanelCharacterInfo/m_BtnVSTeamOut") }).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterLevelUp", CharacterPanel("PanelCharacterLevelUp", "UIPanelCharacterLevelUp") + CharacterCompletion("m_processAnim"), Back("PanelCharacterLevelUp/m_BtnClose"),
				Opens("PanelCharacterLevelUp/m_BtnLevelUpOK", "12CharacterLeveulUpResult") }.Concat(CharacterTabs("PanelCharacterLevelUp")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterLevelUpResult", CharacterPanel("PanelCharacterLevelUpResult", "UIPanelCharacterLevelUpResult"), Back("PanelCharacterLevelUpResult/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterEnchant", CharacterPanel("PanelCharacterEnchant", "UIPanelCharacterEnchant") + CharacterCompletion("m_animComplete"), Back("PanelCharacterEnchant/m_BtnClose"),
				Opens("PanelCharacterEnchant/m_BtnEnchantOK", "12CharacterEnchantResult") }.Concat(CharacterTabs("PanelCharacterEnchant"))
				.Concat(CharacterObjects("PanelCharacterEnchant", "m_strCurrPoint", 8, "UILabel")).Concat(CharacterObjects("PanelCharacterEnchant", "m_strNextPoint", 8, "UILabel")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterEnchantResult", CharacterPanel("PanelCharacterEnchantResult", "UIPanelCharacterEnchantResult"), Back("PanelCharacterEnchantResult/m_BtnOK"),
				"PanelCharacterEnchantResult/m_objCharStatFailed::" }.Concat(new[] { "m_strFailedCurEnchantLv", "m_strFailedIncreseBonusPer", "m_strFailedFinalBonusPer" }.Select(label =>
				"PanelCharacterEnchantResult/m_objCharStatFailed/" + label + "::UILabel")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelPowerupConfirm", CharacterPanel("PanelPowerupConfirm", "UIPanelPowerupConfirm", PopupWindow), Back("PanelPowerupConfirm/m_BtnOK"), Back("PanelPowerupConfirm/m_BtnCancle") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterSkill", CharacterPanel("PanelCharacterSkill", "UIPanelCharacterSkill"), Back("PanelCharacterSkill/m_BtnClose"), Opens("PanelCharacterSkill/m_BtnUpgrade", ""),
				Opens("PanelCharacterSkill/m_BtnSellSkillStone", "100SkillBookList"), Opens("PanelCharacterSkill/m_BtnHelp", "100HelpSkill") }.Concat(CharacterTabs("PanelCharacterSkill"))
				.Concat(CharacterObjects("PanelCharacterSkill", "m_arrSkillBookList", 6, "UIPanelSkillStoneContent,BoxCollider")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelSkillUpgradeConfirm", CharacterPanel("PanelSkillUpgradeConfirm", "UIPanelCharSkillUpgradeConfirm", PopupWindow), Back("PanelSkillUpgradeConfirm/m_BtnOK"), Back("PanelSkillUpgradeConfirm/m_BtnCancle") },
			new[] { "TestResources/Prefab/Popup/PanelSkillbookList", CharacterPanel("PanelSkillbookList", "UIPanelSkillBookList"), "PanelSkillbookList/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12",
				"PanelSkillbookList/m_scrollView/m_scrollGrid::UIGrid", "PanelSkillbookList/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden,-m_cell",
				"PanelSkillbookList/m_scrollView/m_customCell::UIPanelSkillStoneContent:hidden", Opens("PanelSkillbookList/m_btnSellConfirm", ""), Back("PanelSkillbookList/m_btnSellCancel") },
			new[] { "TestResources/Prefab/Popup/PanelInventoryPopupCharSell", CharacterPanel("PanelInventoryPopupCharSell", "UIPanelPopupCharSellConfirm", PopupWindow) + ",hidden", Closes("PanelInventoryPopupCharSell/m_BtnClose"),
				"PanelInventoryPopupCharSell/m_BtnSell::BoxCollider" }.Concat(CharacterObjects("PanelInventoryPopupCharSell", "m_objCharContents", 10, "UICharacterInfo"))
				.Concat(CharacterObjects("PanelInventoryPopupCharSell", "m_objListBackSprite", 10, "")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelSkillbookPopupSell", CharacterPanel("PanelSkillbookPopupSell", "UIPanelInventorySkillBookSell", PopupWindow), Back("PanelSkillbookPopupSell/m_BtnClose") },
			new[] { "tutorialData.ab/PanelHelp*", CharacterPanel("PanelHelp", "UIPanelTutorialHelp", PopupWindow), Back("PanelHelp/m_BtnExit"), "PanelHelp/m_dragPanel::UIDraggablePanel,UIPanel:clipRange=0 0 1280 720" },
			new[] { "TestResources/Prefab/Popup/PanelCharacterMix", CharacterPanel("PanelCharacterMix", "UIPanelCharacterMix") + CharacterCompletion("m_animComplete"), Back("PanelCharacterMix/m_BtnClose"),
				Opens("PanelCharacterMix/m_BtnMixOK", "12CharacterMixResult"), Opens("PanelCharacterMix/m_BtnHelp", "100HelpPromotion") }.Concat(CharacterTabs("PanelCharacterMix")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterMixResultFailed", CharacterPanel("PanelCharacterMixResultFailed", "UIPanelCharacterMixResultFailed"), Back("PanelCharacterMixResultFailed/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelLegendCharacter", CharacterPanel("PanelLegendCharacter", "UIPanelLegendCharacter"), Back("PanelLegendCharacter/m_BtnClose"), Opens("PanelLegendCharacter/m_BtnMake", ""),
				"PanelLegendCharacter/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12", "PanelLegendCharacter/m_scrollView/m_scrollGrid::UIGrid",
				"PanelLegendCharacter/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden,-m_cell", "PanelLegendCharacter/m_scrollView/m_customCell::UILegendCharacterContent:hidden" }
				.Concat(CharacterObjects("PanelLegendCharacter", "m_arrResourceCharacters", 3, "UILegendCharacterIngredient")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelLegendEquip", CharacterPanel("PanelLegendEquip", "UIPanelLegendEquip"), Back("PanelLegendEquip/m_BtnClose"),
				Opens("PanelLegendEquip/m_BtnMakeItem", "100LegendEquipConfirm"), "PanelLegendEquip/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12",
				"PanelLegendEquip/m_scrollView/m_scrollGrid::UIGrid", "PanelLegendEquip/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden,-m_cell",
				"PanelLegendEquip/m_scrollView/m_customCell::UIPanelLegendEquipListContent:hidden" },
			new[] { "TestResources/Prefab/Popup/PanelLegendEquipConfirm", CharacterPanel("PanelLegendEquipConfirm", "UIPanelLegendEquipConfirm", PopupWindow),
				Opens("PanelLegendEquipConfirm/m_BtnOK", "21ShopEquipmentResult"), Closes("PanelLegendEquipConfirm/m_BtnCancle") },
			new[] { "TestResources/Prefab/Popup/PanelLegendCharacterConfirm", CharacterPanel("PanelLegendCharacterConfirm", "UIPanelLegendCharacterConfirm", PopupWindow), Opens("PanelLegendCharacterConfirm/m_btnOK", ""),
				Opens("PanelLegendCharacterConfirm/m_btnClose", "") },
			new[] { "TestResources/Prefab/Popup/PanelDic", CharacterPanel("PanelDic", "UIPanelCharacterBook"), Back("PanelDic/m_BtnClose"),
				"PanelDic/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=24,m_showCustomCell=24", "PanelDic/m_scrollView/m_scrollGrid::UIGrid",
				"PanelDic/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden,-m_cell", "PanelDic/m_scrollView/m_customCell::UIPanelTeamCharacterListContent:hidden" }.Concat(CharacterObjects("PanelDic", "m_TabBtn", 6, "UITogglebox,BoxCollider")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelDicReward", CharacterPanel("PanelDicReward", "UIPanelDicReward"), Back("PanelDicReward/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterOverEnchant", CharacterPanel("PanelCharacterOverEnchant", "UIPanelCharacterOverEnchant"), Back("PanelCharacterOverEnchant/m_BtnClose"),
				Opens("PanelCharacterOverEnchant/m_BtnGoOverEnchant", "22AwakeProcess"), Opens("PanelCharacterOverEnchant/m_BtnMaterialMix", "12Awake"),
				Opens("PanelCharacterOverEnchant/m_BtnHelp", "100HelpAwaken") }.Concat(CharacterTabs("PanelCharacterOverEnchant"))
				.Concat(Enumerable.Range(0, 4).SelectMany(i => new[] { "PanelCharacterOverEnchant/m_materials" + i + "::", "PanelCharacterOverEnchant/m_materials" + i + "/m_texMaterials" + i + "::UITexture",
				"PanelCharacterOverEnchant/m_materials" + i + "/m_strMaterialsNum" + i + "::UILabel" })).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelAwakeProcess", CharacterPanel("PanelAwakeProcess", "UIPanelAwakeProcess"), Opens("PanelAwakeProcess/m_BtnAutoClose", "12CharacterMixResult"),
				Back("PanelAwakeProcess/m_BtnAutoPrevious") },
			new[] { "TestResources/Prefab/Popup/PanelAwake", CharacterPanel("PanelAwake", "UIPanelAwake"), Back("PanelAwake/m_BtnClose") },
		};

		/// <summary>
		/// A growth screen's completion animation is its own (the field named holds the root's Animation, which does not start by itself);
		/// its end sends event 30 (CharacterAnimationEvents).
		/// </summary>
		static string CharacterCompletion(string field)
		{
			// The result starts with a comma because it is only appended to CharacterPanel's
			// output, after GameMainPanels. CharacterCompletion("m_animComplete") yields
			// ",m_animComplete=self,playAutomatically=False". PanelCharacterLevelUp passes
			// m_processAnim instead.
			return "," + field + "=self,playAutomatically=False";
		}

		/// <summary>
		/// The object names match the roots CharacterPanel builds for the three screens given
		/// CharacterCompletion. Renaming one of those screens means changing its name both in
		/// CharacterPrefabs and here.
		/// </summary>
		static readonly object[][] CharacterAnimationEvents =
		{
			new object[] { "PanelCharacterLevelUp", "onEventAnimation", 30 },
			new object[] { "PanelCharacterEnchant", "onEventAnimation", 30 },
			new object[] { "PanelCharacterMix", "onEventAnimation", 30 },
		};
	}
}
