using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of PvP, ranking arena, and tower battles, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] VersusScenes =
		{
			new[] { "Ingame", "CharacterManager/arrNPCSlot1::CharacterSlot,Animation:m_Index=1", "CharacterManager/arrNPCSlot2::CharacterSlot,Animation:m_Index=2",
				"CharacterManager/arrNPCSlot3::CharacterSlot,Animation:m_Index=3", "CharacterManager/arrNPCSlot4::CharacterSlot,Animation:m_Index=4",
				"CharacterManager/arrPlayerSlot3::CharacterSlot,Animation:m_IsPlayer=True,m_Index=3", "CharacterManager/arrPlayerSlot4::CharacterSlot,Animation:m_IsPlayer=True,m_Index=4" },
		};

		static readonly string[][] VersusPrefabs =
		{
			new[] { "TestResources/Prefab/Popup/PanelTower", "PanelTower::UIPanelTower,UIPanel,UIPanelAnimPlayer,Animation", "PanelTower/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=6",
				"PanelTower/m_scrollView/m_scrollGrid::UIGrid", "PanelTower/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider", "PanelTower/m_scrollView/m_customCell::UIPanelTowerContents",
				"PanelTower/m_scrollView/m_customCell/m_me::", "PanelTower/m_scrollView/m_customCell/m_me/m_texMe::UITexture",
				Opens("PanelTower/m_BtnShop", "20PointShop") }.Concat(Enumerable.Range(0, 11).SelectMany(i => new[] { "PanelTower/m_appearObj" + i + "::",
				"PanelTower/m_appearObj" + i + "/m_appearMobs" + i + "::UITexture", "PanelTower/m_appearObj" + i + "/m_stance" + i + "::UISprite", "PanelTower/m_appearObj" + i + "/m_stanceFrame" + i + "::UISprite" })).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelVS", "PanelVS::UIPanelVS,UIPanel,UIPanelAnimPlayer,Animation", "PanelVS/m_BtnVSStart::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=5VSMatch",
				"PanelVS/m_BtnTeam::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=4VSTeam", "PanelVS/m_BtnClose::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_isPreviousRestore=True",
				"PanelVS/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=6,m_showCustomCell=6", "PanelVS/m_scrollView/m_scrollGrid::UIGrid",
				"PanelVS/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents", "PanelVS/m_scrollView/m_customCell::UIPanelVSRecordContents",
				"PanelVS/m_scrollView/m_customCell/m_BtnRevenge::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=5VSMatch", "PanelVS/m_scrollView/m_customCell/m_BtnGetGold::BoxCollider" },
			new[] { "TestResources/Prefab/Popup/PanelVSSearch", "PanelVSSearch::UIPanelVSSearch,Animation" },
			new[] { "TestResources/Prefab/Popup/PanelVSMatch", "PanelVSMatch::UIPanelVSMatch,UIPanel,UIPanelAnimPlayer,Animation",
				"PanelVSMatch/m_BtnClose::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_isPreviousRestore=True", "PanelVSMatch/m_BtnStartCancel:::hidden", "PanelVSMatch/m_objEnemyWait:::hidden",
				"PanelVSMatch/m_objUserReady:::hidden" },
			new[] { "TestResources/Prefab/InGamePopup/PanelIngameVStInfo", "PanelIngameVStInfo::UIPanelIngameVSInfo,Animation,InGameAnimationEvent" },
			new[] { "Ingame/MsgReadyGoVS", "MsgReadyGoVS::Animation,InGameAnimationEvent,InGamePvPBattleRoundSoundEvent,InGameAnimationControl" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultVS", "PanelResultVS::UIPanelGameResultVS,Animation" },
			new[] { "Ingame/MsgSkillMessage0", "MsgSkillMessage0::Animation", "MsgSkillMessage0/SkillMessage::UILabel" },
			new[] { "Ingame/MsgSkillMessage1", "MsgSkillMessage1::Animation", "MsgSkillMessage1/SkillMessage::UILabel" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultBuilding", "PanelResultBuilding::UIPanelResultBuilding,Animation" },
			new[] { "TestResources/Prefab/InGamePopup/PanelIngameStageBuilding", "PanelIngameStageBuilding::InGamePanelStage,Animation,InGameAnimationEvent" },
		};

		static readonly object[][] VersusAnimationEvents =
		{
			new object[] { "PanelIngameStageBuilding", "MSG_STAGE_INTRO", "" },
			new object[] { "PanelResultBuilding", "onEventAnimation", 100 },
			new object[] { "PanelResultBuilding", "onEventAnimation", 300 },
			new object[] { "PanelVSSearch", "onEventAnimation", 900 },
			new object[] { "PanelVSSearch", "onEventAnimation", 1000 },
			new object[] { "PanelIngameVStInfo", "MSG_VS_INFO", "" },
			new object[] { "IngameMsgReadyGoVS", "MSG_READY", null },
			new object[] { "IngameMsgReadyGoVS", "MSG_GO", null },
			new object[] { "Skill1", "AttackSkillA", null },
			new object[] { "Skill1", "SkillAttackHit", 0 },
			new object[] { "Skill2", "AttackSkillA", null },
			new object[] { "Skill2", "SkillAttackHit", 0 },
			new object[] { "Skill3", "AttackSkillA", null },
			new object[] { "Skill3", "SkillAttackHit", 0 },
			new object[] { "Skill4", "AttackSkillA", null },
			new object[] { "Skill4", "SkillAttackHit", 0 },
			new object[] { "Skill5", "AttackSkillA", null },
			new object[] { "Skill5", "SkillAttackHit", 0 },
		};
	}
}
