using System.Linq;

namespace Host
{
	/// <summary>
	/// The Ingame scene's battle objects and the prefabs the battle loads (skills, character change, friend call, auto battle, pause, half result, boss notice), described as in Program.
	/// </summary>
	public static partial class Program
	{
		/// <summary>
		/// The message panel (InGameUI.m_PanelIngameMSG, shown with each mode's UI, Set*ModeUI*) holds the scene's one InGamePanelMSG: the
		/// battle plays its messages on it (InGameUI.m_PanelMSG, the scene's script of that type) and the chat hands it the frames that come
		/// in a battle (UIMainChatSystem.LateUpdate, by GetComponent on the panel). Its chat box shows only with a notice
		/// (InGamePanelMSG.ReceivevSocketMessage, for 10 s).
		/// </summary>
		static readonly string[][] BattleScenes =
		{
			new[] { "Ingame", "CharacterManager/arrPlayerSlot5::CharacterSlot,Animation:m_IsPlayer=True,m_IsFriend=True,m_Index=5", "InGameUI/m_PanelInGame/m_BtnFriendCall::Animation,BoxCollider",
				"InGameUI/m_PanelIngameMSG::InGamePanelMSG", "InGameUI/m_PanelIngameMSG/m_chatContents:::hidden" },
		};

		/// <summary>
		/// The weapons a fighter holds (SetObjectHandPosition: each character's bundle, its sub-asset with _R for the player's
		/// hand and _L for the NPC's), a plain model each: the characters' own prefab ("character*") is no weapon, and under
		/// auto battle it would fight on its own.
		/// </summary>
		static readonly string[][] BattlePrefabs = Servers.PlayerRecord.Table("Muhan_BT_Char").SelectMany(character => new[] { "_R", "_L" }.Select(hand =>
			new[] { "character" + (string)character.Element("AssetID") + ".ab/" + ((int)character.Element("SubAssetID")).ToString("D4") + hand, "Weapon::Renderer" })).Concat(new[]
		{
			new[] { "TestResources/Prefab/InGamePopup/PanelPause", "PanelPause::UIPanelPause,Animation:" + GameMainPanels, "PanelPause/m_butResume::BoxCollider", "PanelPause/m_butExitGame::BoxCollider" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultHalf", "PanelResultHalf::UIPanelResultHalf,Animation", "PanelResultHalf/m_rewards::UIRewardContents", "PanelResultHalf/m_rewards/m_strName::UILabel",
				"PanelResultHalf/m_rewards/m_spriteicon::UISprite" },
			new[] { "Ingame/MsgBoss", "MsgBoss::InGameAnimationControl", "MsgBoss/m_Animation::Animation,InGameAnimationEvent" },
		}).ToArray();

		/// <summary>
		/// The boss notice's clip, and the fever attack's states (Fever, set by a tap, the AI or a fever KO while a side is in fever mode):
		/// FeverAttack, then the hits the state repeats while the mode lasts, here in one pass, each FeverHit at four times the attack, up to
		/// the 18th (InGameDefine.FeverLastCombo), which sets Fever_Last; that state's FeverLastAttack and FeverLastHit end the mode
		/// (BaseCharacter.cs:901-1018).
		/// </summary>
		static readonly object[][] BattleAnimationEvents = new[]
		{
			new object[] { "IngameMsgBoss", "MSG_NOTICE_BOSS", "" },
			new object[] { "Fever", "FeverAttack", null },
		}.Concat(Enumerable.Repeat(new object[] { "Fever", "FeverHit", 0 }, InGameDefine.FeverLastCombo)).Concat(new[]
		{
			new object[] { "Fever_Last", "FeverLastAttack", null },
			new object[] { "Fever_Last", "FeverLastHit", null },
		}).ToArray();
	}
}
