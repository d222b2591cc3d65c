namespace Host
{
	/// <summary>
	/// The Ingame scene's battle objects and the prefabs the battle loads (skills, character change, friend call, auto battle, pause, half result, boss notice), described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] BattleScenes =
		{
			new[] { "Ingame", "CharacterManager/arrPlayerSlot5::CharacterSlot,Animation:m_IsPlayer=True,m_IsFriend=True,m_Index=5", "InGameUI/m_PanelInGame/m_BtnFriendCall::Animation,BoxCollider" },
		};

		static readonly string[][] BattlePrefabs =
		{
			new[] { "TestResources/Prefab/InGamePopup/PanelPause", "PanelPause::UIPanelPause,Animation:" + GameMainPanels, "PanelPause/m_butResume::BoxCollider", "PanelPause/m_butExitGame::BoxCollider" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultHalf", "PanelResultHalf::UIPanelResultHalf,Animation" },
			new[] { "Ingame/MsgBoss", "MsgBoss::InGameAnimationControl", "MsgBoss/m_Animation::Animation,InGameAnimationEvent" },
		};

		static readonly object[][] BattleAnimationEvents =
		{
			new object[] { "IngameMsgBoss", "MSG_NOTICE_BOSS", "" },
		};
	}
}
