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
		static string Panel(string name, string script)
		{
			return name + "::" + script + ",UIPanel,UIPanelAnimPlayer,Animation,BoxCollider:-m_panel_msgbox,-m_panel_loading";
		}

		/// <summary>
		/// A button that opens the named screen when its script passes the click on (onAnimActivityTriggerEvent); the script's own
		/// click handler is the one kept. An empty name: the script names the screen itself before it passes the click on.
		/// </summary>
		static string Opener(string path, string scene)
		{
			return path + "::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene" + (scene.Length > 0 ? ",m_animPanelSceneWithName=" + scene : "");
		}

		/// <summary>
		/// A button that goes back to the screen below when its script passes the click on.
		/// </summary>
		static string Closer(string path)
		{
			return path + "::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_isPreviousRestore=True";
		}

		/// <summary>
		/// The character screens' six tabs (TeamManageTab order), each opening its screen.
		/// </summary>
		static readonly string[] TeamTabs = { "11Team", "11CharacterLevelUp", "11CharacterSkill", "11CharacterEnchant", "11CharacterMix", "11CharacterOverEnchant" };

		static string[] Tabs(string parent)
		{
			return TeamTabs.Select((scene, index) => Opener(parent + "/m_BtnTabs" + index, scene)).ToArray();
		}

		/// <summary>
		/// The objects NAME0..NAME(count-1) under the parent with the scripts named: an array field of that many.
		/// </summary>
		static string[] Several(string parent, string name, int count, string scripts)
		{
			return Enumerable.Range(0, count).Select(index => parent + "/" + name + index + "::" + scripts).ToArray();
		}

		static readonly string[][] CharacterPrefabs =
		{
			new[] { "TestResources/Prefab/Popup/PanelTeam", Panel("PanelTeam", "UIPanelTeam"), Closer("PanelTeam/m_BtnClose"), Opener("PanelTeam/m_BtnMix", "11CharacterMix") }.Concat(Tabs("PanelTeam")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelTeamList", Panel("PanelTeamList", "UIPanelTeamList"), "PanelTeamList/m_scrollViewTeam::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12",
				"PanelTeamList/m_scrollViewTeam/m_scrollGrid::UIGrid", "PanelTeamList/m_scrollViewTeam/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden",
				"PanelTeamList/m_scrollViewTeam/m_customCell::UIPanelTeamCharacterListContent,UIPanelAnimActivity:hidden,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"PanelTeamList/m_contentCharacter::UIPanelTeamCharacterListContent,UIPanelAnimActivity:hidden,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo",
				"PanelTeamList/m_panelLegendCharacter::UIPanelLegendCharacter:hidden,-m_panel_msgbox,-m_panel_loading",
				Opener("PanelTeamList/m_BtnDic", "16Dic"), Opener("PanelTeamList/m_BtnLegendCharacter", "100LegendCharacter") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterInfo", Panel("PanelCharacterInfo", "UIPanelCharacterInfo"), Closer("PanelCharacterInfo/m_BtnClose"),
				Opener("PanelCharacterInfo/m_BtnChangePos", "11Team"), Closer("PanelCharacterInfo/m_BtnTeamOut"), Opener("PanelCharacterInfo/m_BtnTeamEnter", "11Team"), Opener("PanelCharacterInfo/m_BtnSelect", ""),
				Opener("PanelCharacterInfo/m_BtnLevelUP", "11CharacterLevelUp"), Opener("PanelCharacterInfo/m_BtnEnchant", "11CharacterEnchant"),
				Opener("PanelCharacterInfo/m_BtnMixing", "11CharacterMix"), Opener("PanelCharacterInfo/m_BtnSkillUp", "11CharacterSkill") }
				.Concat(Several("PanelCharacterInfo", "m_slot_equip", 6, "UIEquipSlot")).Concat(Several("PanelCharacterInfo", "m_slot_equipEmpty", 6, "")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterLevelUp", Panel("PanelCharacterLevelUp", "UIPanelCharacterLevelUp") + Completion("m_processAnim"), Closer("PanelCharacterLevelUp/m_BtnClose"),
				Opener("PanelCharacterLevelUp/m_BtnLevelUpOK", "12CharacterLeveulUpResult") }.Concat(Tabs("PanelCharacterLevelUp")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterLevelUpResult", Panel("PanelCharacterLevelUpResult", "UIPanelCharacterLevelUpResult"), Closer("PanelCharacterLevelUpResult/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterEnchant", Panel("PanelCharacterEnchant", "UIPanelCharacterEnchant") + Completion("m_animComplete"), Closer("PanelCharacterEnchant/m_BtnClose"),
				Opener("PanelCharacterEnchant/m_BtnEnchantOK", "12CharacterEnchantResult") }.Concat(Tabs("PanelCharacterEnchant"))
				.Concat(Several("PanelCharacterEnchant", "m_strCurrPoint", 8, "UILabel")).Concat(Several("PanelCharacterEnchant", "m_strNextPoint", 8, "UILabel")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterEnchantResult", Panel("PanelCharacterEnchantResult", "UIPanelCharacterEnchantResult"), Closer("PanelCharacterEnchantResult/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelPowerupConfirm", Panel("PanelPowerupConfirm", "UIPanelPowerupConfirm"), Closer("PanelPowerupConfirm/m_BtnOK"), Closer("PanelPowerupConfirm/m_BtnCancle") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterSkill", Panel("PanelCharacterSkill", "UIPanelCharacterSkill"), Closer("PanelCharacterSkill/m_BtnClose"), Opener("PanelCharacterSkill/m_BtnUpgrade", ""),
				Opener("PanelCharacterSkill/m_BtnSellSkillStone", "100SkillBookList"), Opener("PanelCharacterSkill/m_BtnHelp", "100HelpSkill") }.Concat(Tabs("PanelCharacterSkill"))
				.Concat(Several("PanelCharacterSkill", "m_arrSkillBookList", 6, "UIPanelSkillStoneContent,BoxCollider")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelSkillUpgradeConfirm", Panel("PanelSkillUpgradeConfirm", "UIPanelCharSkillUpgradeConfirm"), Closer("PanelSkillUpgradeConfirm/m_BtnOK"), Closer("PanelSkillUpgradeConfirm/m_BtnCancle") },
			new[] { "TestResources/Prefab/Popup/PanelSkillbookList", Panel("PanelSkillbookList", "UIPanelSkillBookList"), "PanelSkillbookList/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12",
				"PanelSkillbookList/m_scrollView/m_scrollGrid::UIGrid", "PanelSkillbookList/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden",
				"PanelSkillbookList/m_scrollView/m_customCell::UIPanelSkillStoneContent:hidden", Opener("PanelSkillbookList/m_btnSellConfirm", ""), Closer("PanelSkillbookList/m_btnSellCancel") },
			new[] { "TestResources/Prefab/Popup/PanelSkillbookPopupSell", Panel("PanelSkillbookPopupSell", "UIPanelInventorySkillBookSell"), Closer("PanelSkillbookPopupSell/m_BtnClose") },
			new[] { "tutorialData.ab/PanelHelp*", Panel("PanelHelp", "UIPanelTutorialHelp"), Closer("PanelHelp/m_BtnExit"), "PanelHelp/m_dragPanel::UIDraggablePanel,UIPanel:clipRange=0 0 1280 720" },
			new[] { "TestResources/Prefab/Popup/PanelCharacterMix", Panel("PanelCharacterMix", "UIPanelCharacterMix") + Completion("m_animComplete"), Closer("PanelCharacterMix/m_BtnClose"),
				Opener("PanelCharacterMix/m_BtnMixOK", "12CharacterMixResult"), Opener("PanelCharacterMix/m_BtnHelp", "100HelpPromotion") }.Concat(Tabs("PanelCharacterMix")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelCharacterMixResult", Panel("PanelCharacterMixResult", "UIPanelCharacterMixResult"), Closer("PanelCharacterMixResult/m_BtnMixOK"),
				Closer("PanelCharacterMixResult/m_BtnBuyOK"), Closer("PanelCharacterMixResult/m_BtnBuyAgain") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterMixResultFailed", Panel("PanelCharacterMixResultFailed", "UIPanelCharacterMixResultFailed"), Closer("PanelCharacterMixResultFailed/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelLegendCharacter", Panel("PanelLegendCharacter", "UIPanelLegendCharacter"), Closer("PanelLegendCharacter/m_BtnClose"), Opener("PanelLegendCharacter/m_BtnMake", ""),
				"PanelLegendCharacter/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=12,m_showCustomCell=12", "PanelLegendCharacter/m_scrollView/m_scrollGrid::UIGrid",
				"PanelLegendCharacter/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden", "PanelLegendCharacter/m_scrollView/m_customCell::UILegendCharacterContent:hidden" }
				.Concat(Several("PanelLegendCharacter", "m_arrResourceCharacters", 3, "UILegendCharacterIngredient")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelLegendCharacterConfirm", Panel("PanelLegendCharacterConfirm", "UIPanelLegendCharacterConfirm"), Opener("PanelLegendCharacterConfirm/m_btnOK", ""),
				Closer("PanelLegendCharacterConfirm/m_btnClose") },
			new[] { "TestResources/Prefab/Popup/PanelDic", Panel("PanelDic", "UIPanelCharacterBook"), Closer("PanelDic/m_BtnClose"),
				"PanelDic/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=24,m_showCustomCell=24", "PanelDic/m_scrollView/m_scrollGrid::UIGrid",
				"PanelDic/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:hidden", "PanelDic/m_scrollView/m_customCell::UIPanelTeamCharacterListContent:hidden" }.Concat(Several("PanelDic", "m_TabBtn", 6, "UITogglebox,BoxCollider")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelDicReward", Panel("PanelDicReward", "UIPanelDicReward"), Closer("PanelDicReward/m_BtnOK") },
			new[] { "TestResources/Prefab/Popup/PanelCharacterOverEnchant", Panel("PanelCharacterOverEnchant", "UIPanelCharacterOverEnchant"), Closer("PanelCharacterOverEnchant/m_BtnClose"),
				Opener("PanelCharacterOverEnchant/m_BtnGoOverEnchant", "22AwakeProcess"), Opener("PanelCharacterOverEnchant/m_BtnMaterialMix", "12Awake"),
				Opener("PanelCharacterOverEnchant/m_BtnHelp", "100HelpAwaken") }.Concat(Tabs("PanelCharacterOverEnchant")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelAwakeProcess", Panel("PanelAwakeProcess", "UIPanelAwakeProcess"), Opener("PanelAwakeProcess/m_BtnAutoClose", "12CharacterMixResult"),
				Closer("PanelAwakeProcess/m_BtnAutoPrevious") },
			new[] { "TestResources/Prefab/Popup/PanelAwake", Panel("PanelAwake", "UIPanelAwake"), Closer("PanelAwake/m_BtnClose") },
		};

		/// <summary>
		/// A growth screen's completion animation is its own (the field named holds the root's Animation, which does not start by itself);
		/// its end sends event 30 (CharacterAnimationEvents).
		/// </summary>
		static string Completion(string field)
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
