using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the character screens: team, growth, skills, legend crafting, book, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] CharacterScenes =
		{
			new[] { "Main", "UIPanelMain/m_collider_maindrag0::UISprite,BoxCollider,UIPanelAnimActivity:first,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"UIPanelMain/m_collider_maindrag1::UISprite,BoxCollider,UIPanelAnimActivity:first,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"UIPanelMain/m_collider_maindrag2::UISprite,BoxCollider,UIPanelAnimActivity:first,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo" },
		};

		/// <summary>
		/// A screen's prefab root: the screen's script with its panel, its open and close animation and the collider that blocks it
		/// while a request is out; the message box and loading panel are the lobby's, which the script takes in Awake.
		/// </summary>
		static string CharacterPanel(string name, string script)
		{
			return name + "::" + script + ",UIPanel,UIPanelAnimPlayer,Animation,BoxCollider:-m_panel_msgbox,-m_panel_loading";
		}

		/// <summary>
		/// A button that opens the named screen when its script passes the click on (onAnimActivityTriggerEvent); the script's own
		/// click handler is the one kept. An empty name: the script names the screen itself before it passes the click on.
		/// </summary>
		static string CharacterOpener(string path, string scene)
		{
			return path + "::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene" + (scene.Length > 0 ? ",m_animPanelSceneWithName=" + scene : "");
		}

		/// <summary>
		/// A button that goes back to the screen below when its script passes the click on.
		/// </summary>
		static string CharacterCloser(string path)
		{
			return path + "::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_isPreviousRestore=True";
		}

		/// <summary>
		/// The character screens' six tabs (TeamManageTab order), each opening its screen.
		/// </summary>
		static readonly string[] CharacterTeamTabs = { "11Team", "11CharacterLevelUp", "11CharacterSkill", "11CharacterEnchant", "11CharacterMix", "11CharacterOverEnchant" };

		static string[] CharacterTabs(string parent)
		{
			return CharacterTeamTabs.Select((scene, index) => CharacterOpener(parent + "/m_BtnTabs" + index, scene)).ToArray();
		}

		/// <summary>
		/// The objects NAME0..NAME(count-1) under the parent with the scripts named: an array field of that many.
		/// </summary>
		static string[] CharacterObjects(string parent, string name, int count, string scripts)
		{
			return Enumerable.Range(0, count).Select(index => parent + "/" + name + index + "::" + scripts).ToArray();
		}

		static readonly string[][] CharacterPrefabs =
		{
			new[] { "TestResources/Prefab/Popup/PanelTeam", CharacterPanel("PanelTeam", "UIPanelTeam"), CharacterCloser("PanelTeam/m_BtnClose"), CharacterOpener("PanelTeam/m_BtnMix", "11CharacterMix") }.Concat(CharacterTabs("PanelTeam")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelTeamList", CharacterPanel("PanelTeamList", "UIPanelTeamList"), "PanelTeamList/m_scrollViewTeam::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12",
				"PanelTeamList/m_scrollViewTeam/m_scrollGrid::UIGrid", "PanelTeamList/m_scrollViewTeam/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden",
				"PanelTeamList/m_scrollViewTeam/m_customCell::UIPanelTeamCharacterListContent,UIPanelAnimActivity:hidden,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"PanelTeamList/m_contentCharacter::UIPanelTeamCharacterListContent,UIPanelAnimActivity:hidden,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"PanelTeamList/m_panelLegendCharacter::UIPanelLegendCharacter:hidden,-m_panel_msgbox,-m_panel_loading",
				CharacterOpener("PanelTeamList/m_BtnDic", "16Dic"), CharacterOpener("PanelTeamList/m_BtnLegendCharacter", "100LegendCharacter") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterInfo", CharacterPanel("PanelCharacterInfo", "UIPanelCharacterInfo"), CharacterCloser("PanelCharacterInfo/m_BtnClose"),
				CharacterOpener("PanelCharacterInfo/m_BtnChangePos", "11Team"), CharacterCloser("PanelCharacterInfo/m_BtnTeamOut"), CharacterOpener("PanelCharacterInfo/m_BtnTeamEnter", "11Team"), CharacterOpener("PanelCharacterInfo/m_BtnSelect", ""),
				CharacterOpener("PanelCharacterInfo/m_BtnLevelUP", "11CharacterLevelUp"), CharacterOpener("PanelCharacterInfo/m_BtnEnchant", "11CharacterEnchant"),
				CharacterOpener("PanelCharacterInfo/m_BtnMixing", "11CharacterMix"), CharacterOpener("PanelCharacterInfo/m_BtnSkillUp", "11CharacterSkill") }
				.Concat(CharacterObjects("PanelCharacterInfo", "m_slot_equip", 6, "UIEquipSlot")).Concat(CharacterObjects("PanelCharacterInfo", "m_slot_equipEmpty", 6, "")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterLevelUp", CharacterPanel("PanelCharacterLevelUp", "UIPanelCharacterLevelUp") + CharacterCompletion("m_processAnim"), CharacterCloser("PanelCharacterLevelUp/m_BtnClose"),
				CharacterOpener("PanelCharacterLevelUp/m_BtnLevelUpOK", "12CharacterLeveulUpResult") }.Concat(CharacterTabs("PanelCharacterLevelUp")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterLevelUpResult", CharacterPanel("PanelCharacterLevelUpResult", "UIPanelCharacterLevelUpResult"), CharacterCloser("PanelCharacterLevelUpResult/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterEnchant", CharacterPanel("PanelCharacterEnchant", "UIPanelCharacterEnchant") + CharacterCompletion("m_animComplete"), CharacterCloser("PanelCharacterEnchant/m_BtnClose"),
				CharacterOpener("PanelCharacterEnchant/m_BtnEnchantOK", "12CharacterEnchantResult") }.Concat(CharacterTabs("PanelCharacterEnchant"))
				.Concat(CharacterObjects("PanelCharacterEnchant", "m_strCurrPoint", 8, "UILabel")).Concat(CharacterObjects("PanelCharacterEnchant", "m_strNextPoint", 8, "UILabel")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterEnchantResult", CharacterPanel("PanelCharacterEnchantResult", "UIPanelCharacterEnchantResult"), CharacterCloser("PanelCharacterEnchantResult/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelPowerupConfirm", CharacterPanel("PanelPowerupConfirm", "UIPanelPowerupConfirm"), CharacterCloser("PanelPowerupConfirm/m_BtnOK"), CharacterCloser("PanelPowerupConfirm/m_BtnCancle") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterSkill", CharacterPanel("PanelCharacterSkill", "UIPanelCharacterSkill"), CharacterCloser("PanelCharacterSkill/m_BtnClose"), CharacterOpener("PanelCharacterSkill/m_BtnUpgrade", ""),
				CharacterOpener("PanelCharacterSkill/m_BtnSellSkillStone", "100SkillBookList"), CharacterOpener("PanelCharacterSkill/m_BtnHelp", "100HelpSkill") }.Concat(CharacterTabs("PanelCharacterSkill"))
				.Concat(CharacterObjects("PanelCharacterSkill", "m_arrSkillBookList", 6, "UIPanelSkillStoneContent,BoxCollider")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelSkillUpgradeConfirm", CharacterPanel("PanelSkillUpgradeConfirm", "UIPanelCharSkillUpgradeConfirm"), CharacterCloser("PanelSkillUpgradeConfirm/m_BtnOK"), CharacterCloser("PanelSkillUpgradeConfirm/m_BtnCancle") },
			new[] { "TestResources/Prefab/Popup/PanelSkillbookList", CharacterPanel("PanelSkillbookList", "UIPanelSkillBookList"), "PanelSkillbookList/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12",
				"PanelSkillbookList/m_scrollView/m_scrollGrid::UIGrid", "PanelSkillbookList/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden",
				"PanelSkillbookList/m_scrollView/m_customCell::UIPanelSkillStoneContent:hidden", CharacterOpener("PanelSkillbookList/m_btnSellConfirm", ""), CharacterCloser("PanelSkillbookList/m_btnSellCancel") },
			new[] { "TestResources/Prefab/Popup/PanelSkillbookPopupSell", CharacterPanel("PanelSkillbookPopupSell", "UIPanelInventorySkillBookSell"), CharacterCloser("PanelSkillbookPopupSell/m_BtnClose") },
			new[] { "tutorialData.ab/PanelHelp*", CharacterPanel("PanelHelp", "UIPanelTutorialHelp"), CharacterCloser("PanelHelp/m_BtnExit"), "PanelHelp/m_dragPanel::UIDraggablePanel,UIPanel:clipRange=0 0 1280 720" },
			new[] { "TestResources/Prefab/Popup/PanelCharacterMix", CharacterPanel("PanelCharacterMix", "UIPanelCharacterMix") + CharacterCompletion("m_animComplete"), CharacterCloser("PanelCharacterMix/m_BtnClose"),
				CharacterOpener("PanelCharacterMix/m_BtnMixOK", "12CharacterMixResult"), CharacterOpener("PanelCharacterMix/m_BtnHelp", "100HelpPromotion") }.Concat(CharacterTabs("PanelCharacterMix")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterMixResult", CharacterPanel("PanelCharacterMixResult", "UIPanelCharacterMixResult"), CharacterCloser("PanelCharacterMixResult/m_BtnMixOK"),
				CharacterCloser("PanelCharacterMixResult/m_BtnBuyOK"), CharacterCloser("PanelCharacterMixResult/m_BtnBuyAgain") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterMixResultFailed", CharacterPanel("PanelCharacterMixResultFailed", "UIPanelCharacterMixResultFailed"), CharacterCloser("PanelCharacterMixResultFailed/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelLegendCharacter", CharacterPanel("PanelLegendCharacter", "UIPanelLegendCharacter"), CharacterCloser("PanelLegendCharacter/m_BtnClose"), CharacterOpener("PanelLegendCharacter/m_BtnMake", ""),
				"PanelLegendCharacter/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12", "PanelLegendCharacter/m_scrollView/m_scrollGrid::UIGrid",
				"PanelLegendCharacter/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden", "PanelLegendCharacter/m_scrollView/m_customCell::UILegendCharacterContent:hidden" }
				.Concat(CharacterObjects("PanelLegendCharacter", "m_arrResourceCharacters", 3, "UILegendCharacterIngredient")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelLegendCharacterConfirm", CharacterPanel("PanelLegendCharacterConfirm", "UIPanelLegendCharacterConfirm"), CharacterOpener("PanelLegendCharacterConfirm/m_btnOK", ""),
				CharacterCloser("PanelLegendCharacterConfirm/m_btnClose") },
			new[] { "TestResources/Prefab/Popup/PanelDic", CharacterPanel("PanelDic", "UIPanelCharacterBook"), CharacterCloser("PanelDic/m_BtnClose"),
				"PanelDic/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=24,m_showCustomCell=24", "PanelDic/m_scrollView/m_scrollGrid::UIGrid",
				"PanelDic/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden", "PanelDic/m_scrollView/m_customCell::UIPanelTeamCharacterListContent:hidden" }.Concat(CharacterObjects("PanelDic", "m_TabBtn", 6, "UITogglebox,BoxCollider")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelDicReward", CharacterPanel("PanelDicReward", "UIPanelDicReward"), CharacterCloser("PanelDicReward/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterOverEnchant", CharacterPanel("PanelCharacterOverEnchant", "UIPanelCharacterOverEnchant"), CharacterCloser("PanelCharacterOverEnchant/m_BtnClose"),
				CharacterOpener("PanelCharacterOverEnchant/m_BtnGoOverEnchant", "22AwakeProcess"), CharacterOpener("PanelCharacterOverEnchant/m_BtnMaterialMix", "12Awake"),
				CharacterOpener("PanelCharacterOverEnchant/m_BtnHelp", "100HelpAwaken") }.Concat(CharacterTabs("PanelCharacterOverEnchant")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelAwakeProcess", CharacterPanel("PanelAwakeProcess", "UIPanelAwakeProcess"), CharacterOpener("PanelAwakeProcess/m_BtnAutoClose", "12CharacterMixResult"),
				CharacterCloser("PanelAwakeProcess/m_BtnAutoPrevious") },
			new[] { "TestResources/Prefab/Popup/PanelAwake", CharacterPanel("PanelAwake", "UIPanelAwake"), CharacterCloser("PanelAwake/m_BtnClose") },
		};

		/// <summary>
		/// A growth screen's completion animation is its own (the field named holds the root's Animation, which does not start by itself);
		/// its end sends event 30 (CharacterAnimationEvents).
		/// </summary>
		static string CharacterCompletion(string field)
		{
			return "," + field + "=self,playAutomatically=False";
		}

		static readonly object[][] CharacterAnimationEvents =
		{
			new object[] { "PanelCharacterLevelUp", "onEventAnimation", 30 },
			new object[] { "PanelCharacterEnchant", "onEventAnimation", 30 },
			new object[] { "PanelCharacterMix", "onEventAnimation", 30 },
		};
	}
}
