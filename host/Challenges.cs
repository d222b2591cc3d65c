/*
 * Lists the prefabs of the stress break, revenge and infinity battles as string rows, plus their
 * clip events. Each row starts with a resource path. Each later string names an object by its path
 * from the prefab root, then, after colons, a tag, a comma-separated list of component types and a
 * settings part. No scene objects are added for these battles. The PanelStressCharacter row is
 * built from a literal array extended with LINQ, so its length depends on the range used there.
 */
using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the stress break, revenge and infinity battles, described as in Program.
	/// </summary>
	public static partial class Program
	{
		/// <summary>
		/// The array is empty, so these battles add only prefabs and clip events.
		/// </summary>
		static readonly string[][] ChallengeScenes =
		{
		};

		/// <summary>
		/// The tag field is blank in every row except PanelStressText, which carries PopupWindow.
		/// Settings include field assignments such as m_iTotalHP=10000 and m_arrAnimation=1 on CAR,
		/// and minus-prefixed fields such as -m_panelMissionReward on PanelResultStress.
		/// PanelStressCharacter gets five more buttons, m_BtnStressCharacter0 through
		/// m_BtnStressCharacter4, from Enumerable.Range(0, 5). Each is passed to Opens with the
		/// same scene name "100StressText".
		/// </summary>
		static readonly string[][] ChallengePrefabs =
		{
			new[] { "TestResources/Prefab/Popup/PanelStress", "PanelStress::UIPanelStress,UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels, Back("PanelStress/m_BtnClose"),
				"PanelStress/m_BtnRefresh::BoxCollider", "PanelStress/m_BtnTop8Rank::BoxCollider", "PanelStress/m_Grid::UIGrid", "PanelStress/m_stickerContents::UIPanelStressContents,BoxCollider" },
			new[] { "TestResources/Prefab/Popup/PanelStressCharacter", "PanelStressCharacter::UIPanelStressCharacter,UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels, Back("PanelStressCharacter/m_BtnClose"),
				"PanelStressCharacter/m_BtnRefresh::BoxCollider" }.Concat(Enumerable.Range(0, 5).Select(slot => Opens("PanelStressCharacter/m_BtnStressCharacter" + slot, "100StressText"))).ToArray(),
			new[] { "TestResources/Prefab/InGamePopup/PanelStressText", "PanelStressText:PopupWindow:UIPanelStressText,UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels, Closes("PanelStressText/m_BtnClose"),
				"PanelStressText/m_BtnStartGame::BoxCollider", "PanelStressText/m_BtnEditMessage::BoxCollider", "PanelStressText/m_BtnEditName::BoxCollider" },
			new[] { "TestResources/Prefab/InGamePopup/PanelIngameStress", "PanelIngameStress::InGamePanelStress", "PanelIngameStress/m_BtnPause::BoxCollider", "PanelIngameStress/m_BtnAuto::BoxCollider,Animation" },
			new[] { "TestResources/Prefab/InGamePopup/PanelIngameStressIntro", "PanelIngameStressIntro::UIPanelIngameStressIntro,Animation,InGameAnimationEvent", "PanelIngameStressIntro/m_contents::UIPanelStressContents" },
			new[] { "TestResources/Prefab/InGamePopup/PanelPauseStress", "PanelPauseStress::UIPanelPauseStress:" + GameMainPanels, "PanelPauseStress/m_butExitGame::BoxCollider", "PanelPauseStress/m_butResume::BoxCollider" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultStressCharacter", "PanelResultStressCharacter::UIPanelResultStressCharacter,Animation:" + GameMainPanels, "PanelResultStressCharacter/m_BtnGetGold::BoxCollider" },
			new[] { "TestResources/Prefab/InGamePopup/PanelIngameStressClear", "PanelIngameStressClear::UIPanelIngameStressClear,Animation:" + GameMainPanels, "PanelIngameStressClear/m_contents::UIPanelStressContents" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultStress", "PanelResultStress::UIPanelResultStress,Animation:-m_panelMissionReward," + GameMainPanels, "PanelResultStress/m_BtnGetGold::BoxCollider" },
			new[] { "Ingame/Object", "Object::", "Object/m_StressObjectSlot::BreakDownStressObjectSlot" },
			new[] { "TestResources/Prefab/Object/CAR", "CAR::BreakDownStressObject:m_material=CAR,m_iTotalHP=10000,m_arrAnimation=1", "CAR/m_arrAnimation0::Animation" },
			new[] { "Ingame/UIInfinityPVESystem", "UIInfinityPVESystem::UIInfinityPVEBattleSystem" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultGacha", "PanelResultGacha::UIPanelPvPGachaResult,Animation", "PanelResultGacha/m_BtnOK::BoxCollider" },
		};

		/// <summary>
		/// Each entry is object name, method name and argument: the intro sends MSG_INTRO with
		/// null, and the clear screen sends onEventAnimation with 1000.
		/// </summary>
		static readonly object[][] ChallengeAnimationEvents =
		{
			new object[] { "PanelIngameStressIntro", "MSG_INTRO", null },
			new object[] { "PanelIngameStressClear", "onEventAnimation", 1000 },
		};
	}
}
