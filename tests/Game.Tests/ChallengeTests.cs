/*
 * Plays the stress-breaking and revenge modes through their screens and the server commands those
 * screens send. It checks which mode each entry starts, how the gauge is spent, the gold each
 * clear brings and the revenge win-streak cap. Most tests start from a new login. The sticker test
 * first fills the gauge with eight story starts and a 1010-10 clear, then logs in again so the
 * values arrive in the login reply. Result tests skip straight to a battle through
 * VersusTests.Battle. The static _SelectStickerID and _SelectCharacterID carry the screens'
 * choices into the battle and the asserts.
 */
using System.Linq;
using MuhanDefine;
using SytaLin;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public class ChallengeTests
	{
		/// <summary>
		/// A guest whose story battles have filled the stress gauge (eight starts) and who has cleared stage 1010-10,
		/// each sent as the story screens send it, then logged in again so that Login brings them.
		/// </summary>
		static void LogInWithAFullStressGauge()
		{
			Session.LogIn();
			// Both story delegates set the same flag, which is cleared before every send, so each
			// Pump waits for the reply to the request just sent.
			bool answered = false;
			WebClient.Instance.EventDelegate.OnStartGameForStoryMode = notify => answered = true;
			WebClient.Instance.EventDelegate.OnEndGameForStoryMode = notify => answered = true;
			// Eight starts are what the entry test expects to fill the gauge to its full 10000.
			for (int start = 0; start < 8; start++)
			{
				answered = false;
				WebClient.Instance.Command.StartGameForStoryMode(new CStartGameForStoryModeRequest { i32ActID = 1010, i32StageID = 1 });
				Session.Pump(() => answered);
			}
			answered = false;
			WebClient.Instance.Command.EndGameForStoryMode(new CEndGameForStoryModeRequest { i32ActID = 1010, i32StageID = 10, eStageClearType = ESTAGE_CLEAR_TYPE.eStageClearType_Clear });
			Session.Pump(() => answered);
			// Logging in again with the same uid makes the login reply carry the raised gauge and
			// the clear.
			Session.LogIn(iLogin.Inst.uid);
		}

		[Fact]
		public void FullStressGaugeOpensTheStickersOnEntryAndAnObjectStickerStartsTheObjectBreakLeftFromThePause()
		{
			LogInWithAFullStressGauge();
			Assert.Equal(10000, iLogin.Inst.StressPoint);
			// The day's popups seen, the lobby's entry queue opens the stickers first.
			Session.Main();
			UIPanelStress stress = Session.Shown<UIPanelStress>();
			Session.Pump(() => stress.IsPopupPanelEntered);
			Session.Click("m_BtnTop8Rank");
			// StageType 1 marks an object sticker; the wait runs until the list holds one, so
			// First after it cannot throw.
			Session.Pump(() => Object.FindObjectsOfType<UIPanelStressContents>().Any(sticker => sticker.getStressData().StageType == 1));
			Session.Click(Object.FindObjectsOfType<UIPanelStressContents>().First(sticker => sticker.getStressData().StageType == 1).name);
			Session.Pump(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Assert.IsType<ModeSystem.ObjectMatchlessModeSystem>(InGameSystem.Instance.InGameRule);
			// Entering the battle spends the whole gauge, 10000 down to 0.
			Assert.Equal(0, iLogin.Inst.StressPoint);
			Session.Click("m_BtnPause");
			Session.Click("m_butExitGame");
			Session.Pump(() => GameLoading._LoadingScene == "Main");
		}

		[Fact]
		public void StressClearSendsTheCoinsTakenAndBringsBackTheGold()
		{
			Session.LogIn();
			int gold = iLogin.Inst.GameMoney;
			// Sets the static state the stress screen would leave, an object sticker's row and its
			// ID, so the clear is sent for that sticker.
			StartGameInfo.BreakDownStress = StaticData.Instance.GetBreakDownStress.Values.First(sticker => sticker.StageType == 1);
			UIPanelStress._SelectStickerID = StartGameInfo.BreakDownStress.StickerID;
			// 300 is the gold taken in the clear, and it must come back as exactly +300 once the
			// server replies.
			VersusTests.Battle(EGAME_TYPE.eGameType_BreakDownStressForObject).m_InGameUI.BreakDownStressNPCModeClear(300, 5, 0);
			Session.Pump(() => iLogin.Inst.GameMoney != gold);
			Assert.Equal(gold + 300, iLogin.Inst.GameMoney);
			Session.Shown<UIPanelResultStress>();
		}

		[Fact]
		public void RevengeStartFromTheStressTextScreenSetsTheTargetAndTheLeaderAndLoadsTheTargetOnce()
		{
			Session.LogIn();
			Session.Main().find_UIPanelAnimScene("6StressCharacter").onBeginEvent();
			UIPanelStressCharacter characters = Session.Shown<UIPanelStressCharacter>();
			Session.Pump(() => characters.IsPopupPanelEntered);
			Session.Click("m_BtnStressCharacter0");
			Session.Shown<UIPanelStressText>();
			// Read before the start, so the later assert shows the revenge target went into its
			// own battle slot and the party's leader stayed in place.
			int leader = iLogin.Inst.ArrJoinChars[0].CharID;
			Session.Click("m_BtnStartGame");
			Session.Pump(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Assert.IsType<ModeSystem.NpcMatchlessModeSystem>(InGameSystem.Instance.InGameRule);
			Assert.Equal(UIPanelStressCharacter._SelectCharacterID, iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].CharID);
			Assert.Equal(leader, iLogin.Inst.ArrJoinChars[0].CharID);
			// The target is loaded once into its slot, the fighter the battle plays.
			Session.Pump(() => InGameSystem.Instance.NPCCharacter != null);
			// Assert.Single fails if the NPC slot holds more than one Character, which a second
			// load of the target would cause.
			Assert.Equal(InGameSystem.Instance.NPCCharacter, Assert.Single(InGameSystem.Instance.m_CharacterManager.NPCSlot.GetComponentsInChildren<Character>()));
		}

		[Fact]
		public void EachRevengeCharacterPickedBringsItsOwnSpeech()
		{
			Session.LogIn();
			Session.Main().find_UIPanelAnimScene("6StressCharacter").onBeginEvent();
			UIPanelStressCharacter characters = Session.Shown<UIPanelStressCharacter>();
			for (int slot = 0; slot < 5; ++slot)
			{
				// Each pass waits until the list has entered and no animated panel is playing, so
				// the click does not land in a transition.
				Session.Pump(() => characters.IsPopupPanelEntered && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
				Session.Click("m_BtnStressCharacter" + slot);
				Session.Shown<UIPanelStressText>();
				// Single also fails if two revenge rows share the picked character, so each
				// character needs exactly one speech row.
				string descKey = StaticData.Instance.GetRevengestress.Single(row => row.CharID == UIPanelStressCharacter._SelectCharacterID).DescKey;
				Assert.Equal(Localization.instance.Get(descKey), UIPanelStressCharacter._SpeechNPCMessage);
				// The back key goes back to the characters, drawn again.
				Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
				// Escape goes through the host's command line, and one frame is run so the key is
				// handled before the wait for the text screen to close.
				Host.Program.Command("key escape");
				EngineHost.RunFrame();
				Session.Pump(() => Object.FindObjectOfType<UIPanelStressText>() == null);
			}
		}

		[Fact]
		public void RevengeResultAddsTheWinStreakBonusUpToItsCap()
		{
			Session.LogIn();
			int gold = iLogin.Inst.GameMoney;
			// Puts a revenge row's character into the opponent's battle slot, as the character
			// screen would.
			StaticData.Instance.CreateCharacter(StaticData.Instance.GetRevengestress[0].CharID, out iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0]);
			// 1000 gold at no streak gives no bonus: the reply raises the win count to 1 and the
			// gold by exactly 1000.
			VersusTests.Battle(EGAME_TYPE.eGameType_BreakDownStressForNPC).m_InGameUI.BreakDownStressNPCModeClear(1000, 3, 0);
			UIPanelResultStressCharacter result = Session.Shown<UIPanelResultStressCharacter>();
			Session.Pump(() => iLogin.Inst.u8BattleforRevengeWinCnt == 1);
			Assert.Equal(gold + 1000, iLogin.Inst.GameMoney);

			// The second win in a row adds 10%, capped at 6,600.
			result.start_gameresult(7000, 3);
			Session.Pump(() => iLogin.Inst.u8BattleforRevengeWinCnt == 2);
			// 7000 plus 10 % is 7700, above the cap, so the screen shows 6,600 and the account
			// gains 6,600.
			Assert.Equal("6,600", result.m_strTakeGold.text);
			Assert.Equal(gold + 1000 + 6600, iLogin.Inst.GameMoney);
		}

		[Fact]
		public void InfinityRoundCheckGoesThroughTheServerAndClearsTheModifiedMark()
		{
			Session.LogIn();
			UIInfinityPVEBattleSystem infinity = VersusTests.Battle(EGAME_TYPE.eGameType_InfinityPvEBattle).m_InGameUI.GetInfinityPVEBattleSystem;
			Session.Pump(() => InGameSystem.Instance.PlayerCharacter != null);
			// Round 1's check must go to the server; the mark is cleared only by the reply, which
			// the wait below depends on.
			infinity.m_clientModified = true;
			infinity.checkUserDataValidation(1);
			Session.Pump(() => !infinity.m_clientModified);
		}
	}
}
