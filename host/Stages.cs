/*
 * Describes the act and stage selection screens, drop and grade info popups, level up, in-battle
 * tutorial, stage result and battle effect prefabs, plus two Ingame scene objects. Most repeated
 * children are generated with Enumerable.Range and SelectMany, so a row's length follows from
 * those ranges. PanelTutorialIngame has hidden steps m_step0 to m_step8, and only steps 5, 7 and 8
 * get Arrow and Area children. PanelResultStage adds three experience sliders and ten slots for
 * each of three particle arrays, 30 particle systems. StageAnimationEvents is built the same way.
 */
using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of story and special stages and the battle: act, stage and team screens, the Ingame scene's battle objects, results and the popup lost stages queue, described as in Program.
	/// </summary>
	public static partial class Program
	{
		/// <summary>
		/// Adds m_Camera2D with a Camera, and its child m_objMainUIRootAnchor with
		/// MonoBehaviourObject, to the Ingame scene.
		/// </summary>
		static readonly string[][] StageScenes =
		{
			new[] { "Ingame", "InGameUI/m_Camera2D::Camera", "InGameUI/m_Camera2D/m_objMainUIRootAnchor::MonoBehaviourObject" },
		};

		/// <summary>
		/// PanelMainAct starts with seven fixed strings, resource path included, then two scroll
		/// views, list 0 and 1. Each view gets its four list entries, then for Normal, Hard and
		/// Hell at slots 0, 1 and 2: the toggle, its Check, Check/m_tfDiffCheckN, and
		/// m_tfDiffLockN, m_tfBGN and m_tfBoxN. That is 6 per difficulty and 22 per view, 51
		/// strings in all. PanelMainStage adds four objects for each of eight NPC slots, 32 more.
		/// </summary>
		static readonly string[][] StagePrefabs =
		{
			new[] { "TestResources/Prefab/Popup/PanelMainAct", "PanelMainAct::UIPanelMainAct,UIPanel,UIPanelAnimPlayer,Animation,BoxCollider:" + GameMainPanels, "PanelMainAct/m_BtnSpecialStory::UITogglebox,BoxCollider",
				"PanelMainAct/m_BtnBasicStory::UITogglebox,BoxCollider", Back("PanelMainAct/m_BtnClose"), Opens("PanelMainAct/m_BtnNewStressTapaEnter", "6StressCharacter"), Opens("PanelMainAct/m_BtnDropItemInfo", "100DropSPItemInfo") }.Concat(Enumerable.Range(0, 2).SelectMany(list => new[] { "PanelMainAct/m_scrollView" + list + "::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=4,m_showCustomCell=4,m_dragableBlankContent=CustomContents",
				"PanelMainAct/m_scrollView" + list + "/m_scrollGrid::UIGrid", "PanelMainAct/m_scrollView" + list + "/CustomContents::UICustomDragPanelContents,UIPanelAnimActivity,BoxCollider:hidden,-m_animPanelScene,m_animPanelSceneWithName=3MainStage,-m_cell",
				"PanelMainAct/m_scrollView" + list + "/m_customCell::UIPanelMainActContents:hidden" }.Concat(new[] { "Normal", "Hard", "Hell" }.SelectMany((difficulty, slot) => new[] {
				"PanelMainAct/m_scrollView" + list + "/m_customCell/m_Btn" + difficulty + "::UITogglebox,BoxCollider", "PanelMainAct/m_scrollView" + list + "/m_customCell/m_Btn" + difficulty + "/Check::",
				"PanelMainAct/m_scrollView" + list + "/m_customCell/m_Btn" + difficulty + "/Check/m_tfDiffCheck" + slot + "::" }.Concat(new[] { "m_tfDiffLock", "m_tfBG", "m_tfBox" }.Select(mark =>
				"PanelMainAct/m_scrollView" + list + "/m_customCell/m_Btn" + difficulty + "/" + mark + slot + "::")))))).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelMainStage", "PanelMainStage::UIPanelMainStage,UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels, Back("PanelMainStage/m_BtnClose"),
				"PanelMainStage/m_BtnDropDown::BoxCollider", "PanelMainStage/m_BtnNormal::UITogglebox,BoxCollider", "PanelMainStage/m_BtnHard::UITogglebox,BoxCollider", "PanelMainStage/m_BtnHell::UITogglebox,BoxCollider",
				"PanelMainStage/m_PopupDropDown:::hidden", Opens("PanelMainStage/m_BtnDropItemInfo", "100DropItemInfo"), "PanelMainStage/m_storyObject::", "PanelMainStage/m_storyObject/m_storyActNo::UILabel",
				"PanelMainStage/m_storyObject/m_storyTitle::UILabel", "PanelMainStage/m_storyObject/m_storyDifficultColor::UISprite", "PanelMainStage/m_specialObject::",
				"PanelMainStage/m_specialObject/m_specialTitle::UILabel", "PanelMainStage/m_specialObject/m_specialTimeInfo::UILabel", "PanelMainStage/m_specialObject/m_specialTimeInfoBack::UISprite",
				"PanelMainStage/m_specialObject/m_specialNew::",
				"PanelMainStage/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=10,m_showCustomCell=10,m_dragableBlankContent=CustomContents", "PanelMainStage/m_scrollView/m_scrollGrid::UIGrid",
				"PanelMainStage/m_scrollView/CustomContents::UICustomDragPanelContents,BoxCollider:hidden,-m_cell", "PanelMainStage/m_scrollView/m_customCell::UIPanelMainStageContents:hidden",
				Opens("PanelMainStage/m_scrollView/m_customCell/m_butEntry", "4MainTeam"), Opens("PanelMainStage/m_scrollView/m_customCell/m_objClickObject", "100ClearGradeInfo") }.Concat(Enumerable.Range(0, 8).SelectMany(i => new[] {
				"PanelMainStage/m_scrollView/m_customCell/m_objectNPC" + i + "::", "PanelMainStage/m_scrollView/m_customCell/m_objectNPC" + i + "/m_typicalNPC" + i + "::UITexture",
				"PanelMainStage/m_scrollView/m_customCell/m_objectNPC" + i + "/m_typicalNPCStance" + i + "::UISprite", "PanelMainStage/m_scrollView/m_customCell/m_objectNPC" + i + "/m_typicalNPCStanceFrame" + i + "::UISprite" })).ToArray(),
			TaggedPopupWindow(Screen("TestResources/Prefab/Popup/PanelItemInfo", "UIPanelDropItemInfo", Closes("m_BtnClose"), "m_listDropItemTable::UITable", "m_dummyObjectDropItem:::hidden",
				"m_dummyObjectDropItem/m_dropItemContents::UIPanelDropItemContents", "m_dummyObjectDropItem/m_dropItemContents/m_contents::UIPanelListDropItemInfoContents")),
			new[] { "TestResources/Prefab/Popup/PanelItemInfoSpecial", "PanelItemInfoSpecial:PopupWindow:UIPanelSPDropItemInfo,UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels + ",m_grid=m_scrollGrid",
				Closes("PanelItemInfoSpecial/m_BtnClose") }.Concat(ScrollList("PanelItemInfoSpecial/m_scrollView", "UIPanelSPDropItemInfoContents")).ToArray(),
			TaggedPopupWindow(Screen("TestResources/Prefab/Popup/PanelClearGradeInfo", "UIPanelClearGradeInfo", Closes("m_btnOK"))),
			TaggedPopupWindow(Screen("TestResources/Prefab/Popup/PanelUpgradeInfo", "UIPanelWayToStronger", Closes("m_btnClose"), "m_btnClose/m_strLaterBtnDesc::UILabel", Opens("m_BtnGo", ""),
				"m_BtnGo/m_strButtonDesc::UILabel", "m_Tutor::UISprite", "m_strTalkBox::UILabel")),
			new[] { "TestResources/Prefab/InGamePopup/PanelUserLevelUp", "PanelUserLevelUp::UIPanelUserLevelUp,Animation:" + GameMainPanels, "PanelUserLevelUp/m_BtnOK::BoxCollider" }.Concat(new[] { "Current", "Next" }.SelectMany(column => new[] {
				"PanelUserLevelUp/" + column + "Cash::", "PanelUserLevelUp/" + column + "Cash/m_str" + column + "Cash::UILabel", "PanelUserLevelUp/" + column + "Gold::", "PanelUserLevelUp/" + column + "Gold/m_str" + column + "Gold::UILabel" })).ToArray(),
			new[] { "TestResources/Prefab/Tutorials/PanelTutorialIngame", "PanelTutorialIngame::UIPanelTutorialIngame", "PanelTutorialIngame/m_step7Next::BoxCollider,Animation:hidden",
				"PanelTutorialIngame/m_TouchCollider:TutorialNext:BoxCollider:hidden",
				"PanelTutorialIngame/m_SkillCollider:TutorialEvent:BoxCollider:hidden", "PanelTutorialIngame/m_CharChangeCollider:TutorialEvent:BoxCollider:hidden",
				"PanelTutorialIngame/m_FriendCallCollider:TutorialEvent:BoxCollider:hidden" }.Concat(Enumerable.Range(0, 9).Select(step => "PanelTutorialIngame/m_step" + step + "::Animation:hidden"))
				.Concat(new[] { 5, 7, 8 }.SelectMany(step => new[] { "PanelTutorialIngame/m_step" + step + "/Arrow::Animation", "PanelTutorialIngame/m_step" + step + "/Area::Animation" }))
				.Concat(new[] { "PanelTutorialIngame/m_step0/m_step1TalkLabel::UILabel" }).ToArray(),
			new[] { "TestResources/Prefab/InGamePopup/PanelResultStage", "PanelResultStage::Animation,UIPanelGameResultStage:" + GameMainPanels + ",-m_panelMissionReward,-m_panelStageClearMsgBox", "PanelResultStage/m_btnGoMain::BoxCollider", "PanelResultStage/m_btnNextStage::BoxCollider",
				"PanelResultStage/m_btnRetry::BoxCollider", "PanelResultStage/m_particleWin::ParticleSystem", "PanelResultStage/StoryStage::", "PanelResultStage/StoryStage/m_labelStoryStageNum::UILabel",
				"PanelResultStage/SpecialStage::", "PanelResultStage/SpecialStage/m_labelSpecialStageNum::UILabel",
				"PanelResultStage/m_objRewardEquip::UIEquipSlot:hidden", "PanelResultStage/m_objRewardEliments::UIEquipSlot:hidden" }
				.Concat(Enumerable.Range(0, 3).Select(slot => "PanelResultStage/m_arrSliderCharExp" + slot + "::UISlider"))
				.Concat(new[] { "m_arrParticleEquipment", "m_arrParticleGameMoney", "m_arrParticleCharacter" }.SelectMany(particles => Enumerable.Range(0, 10).Select(slot => "PanelResultStage/" + particles + slot + "::ParticleSystem"))).ToArray(),
			new[] { "TestResources/Prefab/Tutorials/PanelTutorialIngameResult", "PanelTutorialIngameResult::UIPanel,UIPanelTutorialIngameResult,BoxCollider:" + GameMainPanels, "PanelTutorialIngameResult/m_step0::",
				"PanelTutorialIngameResult/m_step0/m_step1TalkLabel::UILabel", "PanelTutorialIngameResult/m_step1::", "PanelTutorialIngameResult/m_step1/m_step2Next::BoxCollider", "PanelTutorialIngameResult/m_step2::" },
			new[] { "Ingame/Skill_Effect/Skill_IncAttackPower", "Skill_IncAttackPower::", "Skill_IncAttackPower/Particle::ParticleSystem" },
			new[] { "Ingame/MsgMiss0", "MsgMiss0::InGameAnimationControl", "MsgMiss0/m_Animation::Animation", "MsgMiss0/Miss::", "MsgMiss0/Miss/LabelMissType::UILabel" },
			new[] { "Ingame/MsgMiss1", "MsgMiss1::InGameAnimationControl", "MsgMiss1/m_Animation::Animation", "MsgMiss1/Miss::", "MsgMiss1/Miss/LabelMissType::UILabel" },
		};

		/// <summary>
		/// Enumerable.Range(1, 5) covers Skill1 to Skill5, each with AttackSkillA and SkillEnd with
		/// null and SkillAttackHit with 0, 15 entries. The buff clip adds three null-argument
		/// events. PanelResultStage gets onEventAnimation with slot * 100 for slots 1 to 11, so
		/// 100, 200 and so on up to 1100. Concat keeps this order, giving 29 entries, skills first.
		/// The array is computed once, when Program's static fields are initialized.
		/// </summary>
		static readonly object[][] StageAnimationEvents = Enumerable.Range(1, 5).SelectMany(skill => new[]
		{
			new object[] { "Skill" + skill, "AttackSkillA", null },
			new object[] { "Skill" + skill, "SkillAttackHit", 0 },
			new object[] { "Skill" + skill, "SkillEnd", null },
		}).Concat(new[]
		{
			new object[] { "buff", "BuffSkill", null },
			new object[] { "buff", "IsMissAttribute2Apply", null },
			new object[] { "buff", "BuffandDeBuffSkillEnd", null },
		}).Concat(Enumerable.Range(1, 11).Select(slot => new object[] { "PanelResultStage", "onEventAnimation", slot * 100 })).ToArray();
	}
}
