/*
 * Tables that describe, as plain strings, the scene objects, UI prefabs and clip events of the
 * versus, ranking arena, tower and building screens, for Program to read. Each scene or prefab row
 * starts with its scene name or resource path. Every entry after that gives an object path, then
 * its component types after "::", then flags and field values such as m_Index=3 after a further
 * ":". Rows mix literal entries with ones built by Opens, Back, CharacterPanel, CharacterObjects
 * and ScrollList. Linq Concat joins the generated runs onto a row, and ToArray turns it back into
 * the array the table holds.
 */
using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of PvP, ranking arena, and tower battles, described as in Program.
	/// </summary>
	public static partial class Program
	{
		/// <summary>
		/// The only scene row, for the Ingame scene. It lists six character slots, each carrying
		/// CharacterSlot and Animation. Four NPC slots have m_Index 1 to 4. Two player slots are
		/// marked m_IsPlayer=True and have m_Index 3 and 4, so a slot's side comes from that flag
		/// and not from its index alone.
		/// </summary>
		static readonly string[][] VersusScenes =
		{
			new[] { "Ingame", "CharacterManager/arrNPCSlot1::CharacterSlot,Animation:m_Index=1", "CharacterManager/arrNPCSlot2::CharacterSlot,Animation:m_Index=2",
				"CharacterManager/arrNPCSlot3::CharacterSlot,Animation:m_Index=3", "CharacterManager/arrNPCSlot4::CharacterSlot,Animation:m_Index=4",
				"CharacterManager/arrPlayerSlot3::CharacterSlot,Animation:m_IsPlayer=True,m_Index=3", "CharacterManager/arrPlayerSlot4::CharacterSlot,Animation:m_IsPlayer=True,m_Index=4" },
		};

		/// <summary>
		/// A team screen's member slot: its portrait, which opens the member's character info on a second tap.
		/// </summary>
		const string JoinedCharacter = "UIPanelTeamCharacterListContent,UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo";

		/// <summary>
		/// Prefab rows, one per panel or overlay. The tower row gets 44 generated entries after its
		/// literals: Enumerable.Range(0, 11) yields i from 0 to 10, and each i adds four paths, so
		/// i = 3 adds PanelTower/m_appearObj3 with its m_appearMobs3 texture and its m_stance3 and
		/// m_stanceFrame3 sprites. The team rows build 3 joined-member and 3 empty slots for
		/// PanelVSTeam, and 5 of each for PanelRankTeam, all joined slots using JoinedCharacter.
		/// These counts are literals that agree with MaxPvPBattleJoinCount and
		/// MaxCharacterJoinRankingArenaCount in Define, so a change of team size touches both.
		/// </summary>
		static readonly string[][] VersusPrefabs = new[]
		{
			new[] { "TestResources/Prefab/Popup/PanelTower", "PanelTower::UIPanelTower,UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels, "PanelTower/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=6",
				"PanelTower/m_scrollView/m_scrollGrid::UIGrid", "PanelTower/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents,BoxCollider:-m_cell", "PanelTower/m_scrollView/m_customCell::UIPanelTowerContents",
				"PanelTower/m_scrollView/m_customCell/m_me::", "PanelTower/m_scrollView/m_customCell/m_me/m_texMe::UITexture",
				Opens("PanelTower/m_BtnShop", "20PointShop"), Back("PanelTower/m_BtnClose"), "PanelTower/m_objRewardGold::", "PanelTower/m_objRewardGold/m_strRewardGoldNum::UILabel",
				"PanelTower/m_objRewardDeathMatchPoint::", "PanelTower/m_objRewardDeathMatchPoint/m_strRewardDeathMatchPointNum::UILabel" }.Concat(Enumerable.Range(0, 11).SelectMany(i => new[] { "PanelTower/m_appearObj" + i + "::",
				"PanelTower/m_appearObj" + i + "/m_appearMobs" + i + "::UITexture", "PanelTower/m_appearObj" + i + "/m_stance" + i + "::UISprite", "PanelTower/m_appearObj" + i + "/m_stanceFrame" + i + "::UISprite" })).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelVS", "PanelVS::UIPanelVS,UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels, "PanelVS/m_BtnVSStart::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=5VSMatch",
				"PanelVS/m_BtnTeam::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=4VSTeam", "PanelVS/m_BtnClose::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_isPreviousRestore=True",
				"PanelVS/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=6,m_showCustomCell=6", "PanelVS/m_scrollView/m_scrollGrid::UIGrid",
				"PanelVS/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents:-m_cell", "PanelVS/m_scrollView/m_customCell::UIPanelVSRecordContents",
				"PanelVS/m_scrollView/m_customCell/m_BtnRevenge::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=5VSMatch", "PanelVS/m_scrollView/m_customCell/m_BtnGetGold::BoxCollider" },
			new[] { "TestResources/Prefab/Popup/PanelVSTeam", CharacterPanel("PanelVSTeam", "UIPanelVSTeam"), Back("PanelVSTeam/m_BtnClose") }
				.Concat(CharacterObjects("PanelVSTeam", "m_joinedChar", 3, JoinedCharacter)).Concat(CharacterObjects("PanelVSTeam", "m_objCharEmpty", 3, "BoxCollider")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelRank", CharacterPanel("PanelRank", "UIPanelRank"), Back("PanelRank/m_BtnClose"), Opens("PanelRank/m_BtnShowPrize", "100RankRewardList"),
				Opens("PanelRank/m_BtnTop50", "100Top50"), "PanelRank/m_BtnChargeCount::BoxCollider", "PanelRank/m_BtnRemoveCooltime::BoxCollider", "PanelRank/m_BtnMatchOther::BoxCollider",
				Opens("PanelRank/m_BtnShowRecord", "3RankRecord"), Opens("PanelRank/m_BtnChangeDefenceTeam", "5RankTeam"), Opens("PanelRank/m_BtnArenaStore", "20PointShop"),
				"PanelRank/m_objNoticEditTeam::", "PanelRank/m_objNoticEditTeam/m_BtnTockEditTeam::BoxCollider" }
				.Concat(ScrollList("PanelRank/m_scrollView", "UIPanelRankListContents", new[] { Opens("m_BtnBattle", "5RankTeam") })).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelRankTeam", CharacterPanel("PanelRankTeam", "UIPanelRankTeam"), Back("PanelRankTeam/m_BtnClose"), "PanelRankTeam/m_BtnSaveTeamRankingArena::BoxCollider",
				"PanelRankTeam/m_BtnStartRankingArena::BoxCollider", "PanelRankTeam/m_BtnSortLv::BoxCollider", "PanelRankTeam/m_BtnSortGrade::BoxCollider", Opens("PanelRankTeam/m_BtnBuyCharacter", "20Shop") }
				.Concat(CharacterObjects("PanelRankTeam", "m_joinedChar", 5, JoinedCharacter)).Concat(CharacterObjects("PanelRankTeam", "m_objCharEmpty", 5, "BoxCollider"))
				.Concat(ScrollList("PanelRankTeam/m_scrollViewTeam", "UIPanelTeamCharacterListContent,UIPanelAnimActivity:hidden,-m_animPanelScene,m_animPanelSceneWithName=15CharacterInfo", "CustomDragContent00")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelRankRecord", CharacterPanel("PanelRankRecord", "UIPanelRankRecord"), Opens("PanelRankRecord/m_BtnClose", "3Rank") }
				.Concat(ScrollList("PanelRankRecord/m_scrollView", "UIPanelRankRecordContents", new[] { "m_BtnRemove::BoxCollider" })).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelTop50", CharacterPanel("PanelTop50", "UIPanelTop50", PopupWindow), Back("PanelTop50/m_BtnClose") }.Concat(ScrollList("PanelTop50/m_scrollView", "UIPanelTop50Contents")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelRankRewardList", CharacterPanel("PanelRankRewardList", "UIPanelRankRewardList", PopupWindow), Back("PanelRankRewardList/m_BtnClose") }
				.Concat(ScrollList("PanelRankRewardList/m_rankScrollView", "UIPanelRankRewardListContents")).ToArray(),
			new[] { "TestResources/Prefab/InGamePopup/PanelResultRank", "PanelResultRank::UIPanelNewPVPResult,Animation:-m_panelMissionReward," + GameMainPanels, "PanelResultRank/m_btnOK::BoxCollider", "PanelResultRank/m_BtnLoseOK::BoxCollider" },
			new[] { "TestResources/Prefab/Popup/PanelVSSearch", "PanelVSSearch::UIPanelVSSearch,Animation" },
			new[] { "TestResources/Prefab/Popup/PanelVSMatch", "PanelVSMatch::UIPanelVSMatch,UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels,
				"PanelVSMatch/m_BtnClose::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_isPreviousRestore=True", "PanelVSMatch/m_BtnStartCancel:::hidden", "PanelVSMatch/m_objEnemyWait:::hidden",
				"PanelVSMatch/m_objUserReady:::hidden" },
			new[] { "TestResources/Prefab/InGamePopup/PanelIngameVStInfo", "PanelIngameVStInfo::UIPanelIngameVSInfo,Animation,InGameAnimationEvent" },
			new[] { "Ingame/MsgReadyGoVS", "MsgReadyGoVS::Animation,InGameAnimationEvent,InGamePvPBattleRoundSoundEvent,InGameAnimationControl" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultVS", "PanelResultVS::UIPanelGameResultVS,Animation:-m_panelMissionReward," + GameMainPanels },
			new[] { "Ingame/MsgReadyGoNewPvP", "MsgReadyGoNewPvP::InGameNewPvPNoticeRound", "MsgReadyGoNewPvP/m_AniMainNewPvPBattle::InGameAnimationControl",
				"MsgReadyGoNewPvP/m_AniMainNewPvPBattle/m_Animation::Animation,InGameAnimationEvent" },
			new[] { "Ingame/MsgSkillMessage0", "MsgSkillMessage0::Animation", "MsgSkillMessage0/SkillMessage::UILabel" },
			new[] { "Ingame/MsgSkillMessage1", "MsgSkillMessage1::Animation", "MsgSkillMessage1/SkillMessage::UILabel" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultBuilding", "PanelResultBuilding::UIPanelResultBuilding,Animation:-m_panelMissionReward," + GameMainPanels },
			new[] { "TestResources/Prefab/InGamePopup/PanelPauseBuilding", "PanelPauseBuilding::UIPanelPauseBuilding:" + GameMainPanels, "PanelPauseBuilding/m_butExitGame::BoxCollider", "PanelPauseBuilding/m_butResume::BoxCollider" },
			new[] { "TestResources/Prefab/InGamePopup/PanelIngameStageBuilding", "PanelIngameStageBuilding::InGamePanelStage,Animation,InGameAnimationEvent" },
		};

		/// <summary>
		/// Clip events as object name, function name and argument. Where a function matches an
		/// InGameAnimationEvent method, the argument fits its signature. MSG_STAGE_INTRO and
		/// MSG_VS_INFO take a string and get an empty one, while MSG_READY and MSG_GO take none and
		/// get null. The onEventAnimation rows pass an int instead, such as 900 and 1000 for
		/// PanelVSSearch. Object names here carry no slash: IngameMsgReadyGoVS appears among the
		/// prefab rows as Ingame/MsgReadyGoVS.
		/// </summary>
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
			new object[] { "IngameMsgReadyGoRank", "MSG_READY", null },
			new object[] { "IngameMsgReadyGoRank", "MSG_GO", null },
		};
	}
}
