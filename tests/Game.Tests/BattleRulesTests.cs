using System.Linq;
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The jobs inside a story battle, started from the lobby as a player does and played by the typed lines host/ takes.
	/// </summary>
	public class BattleRulesTests
	{
		/// <summary>
		/// Runs frames until done holds, for the battle's longer waits (loading, intro, the fight), at most ~40 s.
		/// </summary>
		static void RunUntil(System.Func<bool> done)
		{
			for (int frame = 0; frame < 4000 && !done(); ++frame)
			{
				EngineHost.RunFrame();
				System.Threading.Thread.Sleep(10);
			}
			Assert.True(done());
		}

		/// <summary>
		/// From a logged-in player's lobby into act 1010's stage (its row on the stage screen) and on until the fight begins;
		/// the party is kept standing (the stage's NPC beats the new party while the test looks around).
		/// </summary>
		static void PlayStage(int stage)
		{
			Session.Main();
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Pump(() => Object.FindObjectsOfType<UIPanelMainStageContents>().Any(row => row.m_idnr == stage));
			Session.Click(Object.FindObjectsOfType<UIPanelMainStageContents>().First(row => row.m_idnr == stage).m_butEntry);
			Session.Shown<UIPanelMainTeam>();
			Session.Click("m_BtnStart");
			RunUntil(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null && InGameSystem.Instance.IsReady);
			foreach (CharacterSlot slot in InGameSystem.Instance.m_CharacterManager.PlayerChange)
				slot.GetCharacter.CurrentHP = 100000;
		}

		/// <summary>
		/// The label of the skill message the last played skill showed.
		/// </summary>
		static string SkillMessage()
		{
			GameObject message = GameObject.Find("SkillMessage");
			return message != null ? message.GetComponentInChildren<UILabel>().text : null;
		}

		/// <summary>
		/// The change buttons bring in the party's second and third members; each member's skill button plays that member's skill
		/// (InGameSystem.PlaySkill with the skill table's row).
		/// </summary>
		[Fact]
		public void TheChangeButtonsBringInTheNextMembersAndEachMembersSkillButtonPlaysItsSkill()
		{
			Session.LogIn();
			PlayStage(1);
			string[] change = { null, "click m_BtnChangeCharacter0", "click m_BtnChangeCharacter1" };
			for (int member = 0; member < 3; ++member)
			{
				int charID = iLogin.Inst.ArrJoinChars.First(character => character.PartyIdx == member + 1).CharID;
				if (change[member] != null)
				{
					RunUntil(() => !InGameSystem.Instance.IsAction());
					Host.Program.Command(change[member]);
					Assert.Equal(charID, InGameSystem.Instance.PlayerCharacter.GetCharacterInfo.CharID);
				}
				RunUntil(() => !InGameSystem.Instance.IsAction());
				Host.Program.Command("click m_BtnSkill0");
				RunUntil(() => SkillMessage() == "Skill_" + charID + "001");
			}
		}

		/// <summary>
		/// The pause button stops the battle under UIPanelPause; resume plays on, exit reports the stage as the code does (a clear with
		/// the NPCs beaten so far) and goes back to Main.
		/// </summary>
		[Fact]
		public void PauseStopsTheBattleResumePlaysOnAndExitReportsTheStageAndGoesToMain()
		{
			Session.LogIn();
			PlayStage(1);
			int gold = iLogin.Inst.GameMoney;
			Host.Program.Command("click m_BtnSkill0");
			RunUntil(() => InGameSystem.Instance.GameState == InGameState.Play);
			Host.Program.Command("click m_BtnPause");
			UIPanelPause pause = Session.Shown<UIPanelPause>();
			Assert.Equal(0f, Time.timeScale);
			Assert.True(InGameSystem.Instance.isPause);
			Session.Click("m_butResume");
			Assert.False(pause.gameObject.activeSelf);
			Assert.Equal(1f, Time.timeScale);
			Host.Program.Command("click m_BtnPause");
			Session.Click("m_butExitGame");
			RunUntil(() => EngineHost.LoadedLevelName == "Main");
			Assert.Equal(gold + 100, iLogin.Inst.GameMoney);
		}

		/// <summary>
		/// Auto battle's button turns the player's own fighting on (the character attacks with no finger down) and off again.
		/// </summary>
		[Fact]
		public void AutoBattleFightsForThePlayerUntilItsButtonTurnsItOff()
		{
			Session.LogIn();
			PlayStage(1);
			Host.Program.Command("click m_BtnSkill0");
			RunUntil(() => InGameSystem.Instance.GameState == InGameState.Play);
			int hp = InGameSystem.Instance.NPCCharacter.CurrentHP;
			Host.Program.Command("click m_BtnAutoBattle");
			Assert.True(Define.Instance.InGamePlayerAutoBattle);
			RunUntil(() => InGameSystem.Instance.NPCCharacter.CurrentHP < hp);
			Host.Program.Command("click m_BtnAutoBattle");
			Assert.False(Define.Instance.InGamePlayerAutoBattle);
		}

		/// <summary>
		/// After the NPC's appearance has ended, the player's hit plays its blow (Blow_A), and the blow's end (UpperBlow) clears it;
		/// the NPC's AI is held so that only the blow's end can clear it.
		/// </summary>
		[Fact]
		public void AHitOnTheNPCAfterItsAppearancePlaysItsBlowAndTheBlowsEndClearsIt()
		{
			Session.LogIn();
			PlayStage(1);
			InGameSystem.Instance.NPCCharacter.IsForceAi = true;
			Animator npc = InGameSystem.Instance.NPCCharacter.GetAnimator;
			Host.Program.Command("hold 1000 360");
			RunUntil(() => npc.GetBool("Blow_A"));
			Host.Program.Command("release");
			RunUntil(() => !npc.GetBool("Blow_A"));
		}

		/// <summary>
		/// On a stage of two NPCs (1010-3: an NPC, then its boss) the first KO goes through the half result to the next NPC
		/// ("2/2"); the boss comes in behind its notice and the fight goes on.
		/// </summary>
		[Fact]
		public void AKOdNPCGoesThroughTheHalfResultToTheNextAndTheBossComesInBehindItsNotice()
		{
			Session.LogIn();
			for (int stage = 1; stage <= 2; ++stage)
				iLogin.Inst.add_clearstageinfo(1010, stage, 60, 1, 0, 0, 0);
			PlayStage(3);
			Assert.Equal("1/2", GameObject.Find("m_LabelNPCCount0").GetComponent<UILabel>().text);
			InGameSystem.Instance.NPCCharacter.CurrentHP = 30;
			Host.Program.Command("hold 1000 360");
			RunUntil(() => InGameSystem.Instance.NPCCount == 1);
			Host.Program.Command("release");
			Assert.NotNull(InGameSystem.Instance.m_InGameUI.GetComponentsInChildren<UIPanelResultHalf>(true).SingleOrDefault());
			Assert.Equal("2/2", GameObject.Find("m_LabelNPCCount0").GetComponent<UILabel>().text);
			Assert.Equal(DirectingType.Boss, InGameSystem.Instance.NPCCharacter.GetCharacterInfo.DirectingType);
			Assert.NotNull(InGameSystem.Instance.m_InGameUI.m_PanelMSG.GetComponentsInChildren<InGameAnimationControl>(true).SingleOrDefault(message => message.name == "MsgBoss(Clone)" && message.gameObject.activeSelf));
			RunUntil(() => InGameSystem.Instance.GameState == InGameState.Play);
		}

		/// <summary>
		/// With a helper taken on the team screen (its character as TakeFriend's answer leaves it), the friend call button brings
		/// the helper into the fight.
		/// </summary>
		[Fact]
		public void TheFriendCallBringsTheTakenHelperIntoTheFight()
		{
			Session.LogIn();
			StaticData.Instance.CreateCharacter(1101, out StartGameInfo.FriendChar, 1);
			PlayStage(1);
			Assert.True(InGameSystem.Instance.IsFriend);
			Host.Program.Command("click m_BtnSkill0");
			RunUntil(() => InGameSystem.Instance.GameState == InGameState.Play);
			Host.Program.Command("click m_BtnFriendCall");
			Assert.Equal(1101, InGameSystem.Instance.PlayerCharacter.GetCharacterInfo.CharID);
			Assert.True(InGameSystem.Instance.InGameRule.IsFriendCall);
			StartGameInfo.FriendChar.CharID = 0;
		}

		/// <summary>
		/// A buff skill (1100002, SkillType 1: IncAttackPower on the fighter itself), on the second skill button of a grade 3 helper
		/// (its skills as GameMain.SetSkillSort opens them; the server stand-in sends a member only its first), plays its buff state:
		/// BuffSkill turns the helper's attack buff on (the roll, missed once in a hundred, made sure) and nothing hits the NPC.
		/// </summary>
		[Fact]
		public void ABuffSkillsButtonBuffsTheFightersAttackAndHitsNothing()
		{
			Session.LogIn();
			StaticData.Instance.CreateCharacter(1101, out StartGameInfo.FriendChar, 3);
			iSkillInfo buff = StaticData.Instance.GetSkillInfo[1100002];
			buff.AttributeProb2 = 10100;
			StaticData.Instance.GetSkillInfo[1100002] = buff;
			PlayStage(1);
			Host.Program.Command("click m_BtnSkill0");
			RunUntil(() => InGameSystem.Instance.GameState == InGameState.Play);
			// The NPC is held idle, so that no blow or skill of its own holds the skill button back (InGamePanel.IsSkill).
			InGameSystem.Instance.SetForceAi(true, InGameUser.NPC, "Idle");
			Host.Program.Command("click m_BtnFriendCall");
			RunUntil(() => !InGameSystem.Instance.IsAction());
			SkillIncAttackPower attackBuff = InGameSystem.Instance.PlayerCharacter.GetComponent<SkillIncAttackPower>();
			int hp = InGameSystem.Instance.NPCCharacter.CurrentHP;
			Host.Program.Command("click m_BtnSkill1");
			Assert.Equal(1100002, InGameSystem.Instance.SkillInfo.ID);
			RunUntil(() => attackBuff.GetSkillOnOffState);
			Assert.Equal(hp, InGameSystem.Instance.NPCCharacter.CurrentHP);
			StartGameInfo.FriendChar.CharID = 0;
		}

		/// <summary>
		/// An attack skill (the leader's 1001001, Skill1, one hit) hits the NPC and its state's end (SkillEnd) ends it, each of
		/// the state's events sent once: the fighter is left out of its skill rather than started on it (and hitting) again.
		/// </summary>
		[Fact]
		public void AnAttackSkillHitsTheNPCOnceAndItsStatesEndEndsIt()
		{
			Session.LogIn();
			PlayStage(1);
			RunUntil(() => !InGameSystem.Instance.IsAction());
			InGameSystem.Instance.NPCCharacter.IsForceAi = true;
			int hp = InGameSystem.Instance.NPCCharacter.CurrentHP;
			Host.Program.Command("click m_BtnSkill0");
			RunUntil(() => InGameSystem.Instance.NPCCharacter.CurrentHP < hp);
			Assert.False(InGameSystem.Instance.PlayerCharacter.IsSkillEnd);
		}
	}
}
