using System.Collections.Generic;
using System.Linq;
using MuhanDefine;
using SytaLin;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleTests
	{
		/// <summary>
		/// A logged-in player with no battle started yet.
		/// </summary>
		static void LogInBeforeBattle()
		{
			Session.LogIn();
			StartGameInfo.GameToken = 0;
			GameLoading._LoadingScene = null;
		}

		/// <summary>
		/// The lobby's story button opens the act screen (2MainAct) as the host describes it, on the story list with a
		/// row for each act of the chosen difficulty after the special act's row.
		/// </summary>
		[Fact]
		public void TheStoryButtonOpensTheActScreenWithTheActs()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnStartStory");
			UIPanelMainAct acts = Session.Shown<UIPanelMainAct>();
			Session.Pump(() => acts.m_scrollView[0].GetScrollCustomCellList() != null);
			Assert.True(acts.m_BtnBasicStory.isChecked);
			Assert.True(acts.m_scrollView[0].gameObject.activeSelf);
			Assert.Equal(StaticData.Instance.GetActs[0].Count + 1, acts.m_scrollView[0].totolCellCount);
		}

		/// <summary>
		/// From the lobby an act's row opens its stages, a stage's entry the team screen, and its start spends the stage's
		/// stamina and loads the stage's battle.
		/// </summary>
		[Fact]
		public void TheStoryGoesFromTheActThroughTheStageAndTeamScreensIntoTheStagesBattle()
		{
			LogInBeforeBattle();
			Session.Main();
			int stamina = iLogin.Inst.Stamina;
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Shown<UIPanelMainStage>();
			Assert.Equal(1010, GameMain.m_selectAct);
			Session.Click("m_butEntry");
			Session.Shown<UIPanelMainTeam>();
			Session.Click("m_BtnStart");
			Session.Pump(() => GameLoading._LoadingScene == "Ingame");
			Assert.Equal(EGAME_TYPE.eGameType_StoryMode, StartGameInfo.GameType);
			Assert.Equal(1, GameMain.m_selectstage);
			Assert.Equal(stamina - 5, iLogin.Inst.Stamina);
		}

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
		/// The lobby's way into the first stage of act 1010, up to the fight.
		/// </summary>
		static void PlayFirstStage()
		{
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Click("m_butEntry");
			Session.Click("m_BtnStart");
			int frame = 0;
			RunUntil(() => ++frame > 1200);
			Assert.Equal("Ingame", EngineHost.LoadedLevelName);
			Host.Program.Command("click m_BtnSkill0");
			RunUntil(() => InGameSystem.Instance.GameState == InGameState.Play);
		}

		/// <summary>
		/// A won stage (its NPC brought low, then held attacks) shows the stage result with the gold the stage pays; the
		/// skill button plays the leader's skill on the way. Next stage, past the popup of the mission the win completed (Mission_2), goes back
		/// to the stage screen with the next stage open.
		/// </summary>
		[Fact]
		public void AWonStageShowsItsRewardAndNextStageOpensTheStageScreenOnTheNextStage()
		{
			LogInBeforeBattle();
			Session.Main();
			int gold = iLogin.Inst.GameMoney;
			PlayFirstStage();
			RunUntil(() => GameObject.Find("SkillMessage") != null);
			InGameSystem.Instance.NPCCharacter.CurrentHP = 60;
			Host.Program.Command("hold 1000 360");
			RunUntil(() => GameObject.Find("m_labelAcquiredGold") != null && iLogin.Inst.GameMoney != gold);
			Host.Program.Command("release");
			Assert.Equal("100", GameObject.Find("m_labelAcquiredGold").GetComponent<UILabel>().text);
			Assert.Equal(gold + 100, iLogin.Inst.GameMoney);
			Assert.Equal(1, iLogin.Inst.isClearStage(1010, 1));
			Session.Click("m_btnNextStage");
			Session.Click("m_BtnGetReward");
			RunUntil(() => EngineHost.LoadedLevelName == "Main" && Object.FindObjectsOfType<UIPanelMainStageContents>().Any(stage => stage.m_idnr == 2 && stage.m_butEntry.activeInHierarchy));
		}

		/// <summary>
		/// Retry on the stage result (past the popup of the mission the win completed) spends the stage's stamina again and starts the same stage.
		/// </summary>
		[Fact]
		public void RetryOnTheStageResultSpendsTheStaminaAgainAndStartsTheSameStage()
		{
			LogInBeforeBattle();
			Session.Main();
			PlayFirstStage();
			InGameSystem.Instance.NPCCharacter.CurrentHP = 60;
			Host.Program.Command("hold 1000 360");
			RunUntil(() => GameObject.Find("m_btnRetry") != null && iLogin.Inst.isClearStage(1010, 1) > 0);
			Host.Program.Command("release");
			int stamina = iLogin.Inst.Stamina;
			Session.Click("m_btnRetry");
			Session.Click("m_BtnGetReward");
			RunUntil(() => iLogin.Inst.Stamina == stamina - 5 && EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Assert.Equal(1, GameMain.m_selectstage);
		}

		/// <summary>
		/// With less stamina than the stage takes, the team screen's start opens the stamina screen (100Heart) and starts nothing.
		/// </summary>
		[Fact]
		public void TooLittleStaminaOpensTheStaminaScreenInsteadOfTheBattle()
		{
			LogInBeforeBattle();
			Session.Main();
			iLogin.Inst.Stamina = 4;
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Click("m_butEntry");
			Session.Shown<UIPanelMainTeam>();
			Session.Click("m_BtnStart");
			Session.Shown<UIPanelHeart>();
			Assert.Equal(0, StartGameInfo.GameToken);
			Assert.Equal(4, iLogin.Inst.Stamina);
		}

		[Fact]
		public void TheBattleSceneTakesItsRulesFromTheStartedGameType()
		{
			Session.LogIn();
			var rules = new Dictionary<EGAME_TYPE, System.Type>
			{
				{ EGAME_TYPE.eGameType_StoryMode, typeof(ModeSystem.StoryModeSystem) },
				{ EGAME_TYPE.eGameType_SpecialMode, typeof(ModeSystem.StoryModeSystem) },
				{ EGAME_TYPE.eGameType_PvPBattle, typeof(ModeSystem.PvPModeSystem) },
				{ EGAME_TYPE.eGameType_BreakDownStressForNPC, typeof(ModeSystem.NpcMatchlessModeSystem) },
				{ EGAME_TYPE.eGameType_BreakDownStressForObject, typeof(ModeSystem.ObjectMatchlessModeSystem) },
				{ EGAME_TYPE.eGameType_PenetrateBuilding, typeof(ModeSystem.BuildingModeSystem) },
				{ EGAME_TYPE.eGameType_RankingArena, typeof(ModeSystem.NewPvPModeSystem) },
				{ EGAME_TYPE.eGameType_InfinityPvEBattle, typeof(ModeSystem.InfinityPvEBattleModeSystem) },
			};
			iLogin.Inst.InfinityPvEInGameRoundContinued = 7;
			foreach (var rule in rules)
			{
				VersusTests.Battle(rule.Key);
				Assert.IsType(rule.Value, InGameSystem.Instance.InGameRule);
			}
			Assert.Equal(7, InGameSystem.Instance.GetInfinityRound);
		}

		[Fact]
		public void AttackAndDefenceFormulasApplyPassivesSkillsAndBuffsInTenThousandths()
		{
			Session.LogIn();
			GameMain.m_selectAct = 1010;
			GameMain.m_selectstage = 1;
			VersusTests.Battle(EGAME_TYPE.eGameType_StoryMode);
			Session.Pump(() => InGameSystem.Instance.IsReady);
			var baseAttack = new iSkillInfo { AttributeType1 = (int)ESKILL_ATTR_TYPE.eSkillAttrType_BaseAttack, AttributeValue1 = 15000 };
			var feverUp = new iSkillInfo { AttributeType2 = (int)ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower, AttributeValue2 = 12000 };
			var attackBuff = new CContentsFormular.SBuffInfo(EBUFF_TYPE.eBuffType_IncAttackPower, 1000);
			Assert.Equal(1200, InGameFormular.GetFinalCharAttackPower(1000, 200));
			Assert.Equal(1440, InGameFormular.GetFinalCharAttackPower(1000, 200, InGameUser.Player, 12000));
			Assert.Equal(2340, InGameFormular.GetFinalCharAttackPower(1000, 200, InGameUser.Player, 0,
				new List<iSkillInfo> { baseAttack, feverUp }, new List<CContentsFormular.SBuffInfo> { attackBuff }));

			var defenceDown = new iSkillInfo { AttributeType2 = (int)ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower, AttributeValue2 = 8000 };
			var berserker = new iSkillInfo { AttributeType2 = (int)ESKILL_ATTR_TYPE.eSkillAttrType_Buserker, AttributeValue2 = 5000 };
			var defenceBuff = new CContentsFormular.SBuffInfo(EBUFF_TYPE.eBuffType_IncDefencePower, 1000);
			Assert.Equal(500, InGameFormular.GetFinalCharDefencePower(1000, 0, 5000));
			Assert.Equal(400, InGameFormular.GetFinalCharDefencePower(1000, 0, 0,
				new List<iSkillInfo> { defenceDown, berserker }, new List<CContentsFormular.SBuffInfo> { defenceBuff }));
		}

		[Fact]
		public void StoryRulesBringOnTheStagesNextNPCAndEndOnTheLastKO()
		{
			Session.LogIn();
			GameMain.m_selectAct = 1010;
			GameMain.m_selectstage = 2;
			VersusTests.Battle(EGAME_TYPE.eGameType_StoryMode);
			InGameRule rule = InGameSystem.Instance.InGameRule;
			rule.SetKO(InGameUser.NPC);
			Assert.False(rule.StoryModeFinish);
			Assert.Equal(1, rule.BattleRoundCount);
			InGameSystem.Instance.GameState = InGameState.Play;
			rule.SetKO(InGameUser.NPC);
			Assert.True(rule.StoryModeFinish);
			Assert.Equal(InGameUser.Player, rule.Winner);

			VersusTests.Battle(EGAME_TYPE.eGameType_StoryMode);
			InGameSystem.Instance.InGameRule.SetKO(InGameUser.Player);
			Assert.True(InGameSystem.Instance.InGameRule.StoryModeFinish);
			Assert.Equal(InGameUser.NPC, InGameSystem.Instance.InGameRule.Winner);
		}

		[Fact]
		public void AIPatternTurnsAnAttackIntoIdleWhenBothFightersDefend()
		{
			Session.LogIn();
			GameMain.m_selectAct = 1010;
			GameMain.m_selectstage = 1;
			VersusTests.Battle(EGAME_TYPE.eGameType_StoryMode);
			Session.Pump(() => InGameSystem.Instance.IsReady);
			Animator player = InGameSystem.Instance.PlayerCharacter.GetAnimator;
			Animator npc = InGameSystem.Instance.NPCCharacter.GetAnimator;
			CharacterAI ai = new CharacterAI();
			ai.SetInfo(player, npc, InGameUser.NPC, 3);
			player.SetBool("Defense", true);
			npc.SetBool("Defense", true);
			int[] bothDefending = Enumerable.Range(0, 300).Select(draw => ai.Play_Pattern()).Distinct().ToArray();
			Assert.Equal(EnemyActionType.Defense, ai.GetEnemyActionType);
			Assert.All(bothDefending, pattern => Assert.Contains(pattern, new[] { 0, 1, 12 }));

			npc.SetBool("Defense", false);
			int[] ownerIdle = Enumerable.Range(0, 300).Select(draw => ai.Play_Pattern()).Distinct().ToArray();
			Assert.Contains(ownerIdle, pattern => pattern >= 2 && pattern <= 11);
			Assert.All(ownerIdle, pattern => Assert.InRange(pattern, 0, 12));
		}

		/// <summary>
		/// A full fever gauge (InGameSystem.SetFullFever) puts the player's side in fever mode at its next hit; a tap then plays the fever
		/// attack, whose 18 hits each take the NPC's HP down by the damage of four times the attack's power (BaseCharacter.FeverHit,
		/// the damage's roll of half either way), and the last hit (Fever_Last's FeverLastHit) ends the mode. The NPC is held idle as the
		/// tutorial holds it, so that no hit is guarded.
		/// </summary>
		[Fact]
		public void ATapInFeverModeLandsFeverHitsAtFourTimesTheAttacksPowerUntilTheLastHitEndsTheMode()
		{
			LogInBeforeBattle();
			Session.Main();
			PlayFirstStage();
			Character player = InGameSystem.Instance.PlayerCharacter;
			Character npc = InGameSystem.Instance.NPCCharacter;
			player.CurrentHP = npc.CurrentHP = 100000;
			player.m_iCriticalRate = 0;
			InGameSystem.Instance.SetForceAi(true, InGameUser.NPC, "Idle");
			int attack = InGameFormular.GetFinalCharAttackPower(player.NormalAttackPower * 4, player.m_iEquipItemAttackPower);
			int damage = CContentsFormular.GetDamage(attack, (EELEMENTAL_TYPE)player.GetCharacterInfo.ElementalType,
				InGameFormular.GetFinalCharDefencePower(npc.m_NormalDefensePower, npc.m_iEquipItemDefensePower), (EELEMENTAL_TYPE)npc.GetCharacterInfo.ElementalType);
			int spread = (int)System.Math.Round(damage * 0.5f);
			int hp = npc.CurrentHP;
			var falls = new List<int>();
			System.Action<BaseCharacter, int> hit = (character, taken) =>
			{
				if (player.GetCharacterInfo.State == CharacterState.FeverAttack)
					falls.Add(hp - npc.CurrentHP);
				hp = npc.CurrentHP;
			};
			InGameSystemEvent.DAMAGE_EVENT += hit;
			try
			{
				InGameSystem.Instance.SetFullFever(InGameUser.Player);
				Host.Program.Command("hold 1000 360");
				RunUntil(() => InGameSystem.Instance.FeverPlayerMode);
				RunUntil(() => !InGameSystem.Instance.FeverPlayerMode);
				Host.Program.Command("release");
			}
			finally
			{
				InGameSystemEvent.DAMAGE_EVENT -= hit;
			}
			Assert.Equal(18, falls.Count);
			Assert.All(falls, fall => Assert.InRange(fall, damage - spread, damage + spread - 1));
			Assert.Equal(CharacterState.FeverLastAttack, player.GetCharacterInfo.State);
		}

		/// <summary>
		/// A critical blow (a plain, unguarded hit whose roll falls within the attacker's critical rate) scales the rolled damage
		/// by the attacker's critical power, 15000 at the start: one and a half times (BaseCharacter.Damage). The NPC is held
		/// idle, so that no hit is guarded.
		/// </summary>
		[Fact]
		public void ACriticalBlowDealsOneAndAHalfTimesTheRolledDamage()
		{
			LogInBeforeBattle();
			Session.Main();
			PlayFirstStage();
			Character player = InGameSystem.Instance.PlayerCharacter;
			Character npc = InGameSystem.Instance.NPCCharacter;
			player.CurrentHP = npc.CurrentHP = 100000;
			player.m_iCriticalRate = 20000;
			InGameSystem.Instance.SetForceAi(true, InGameUser.NPC, "Idle");
			int attack = InGameFormular.GetFinalCharAttackPower(player.NormalAttackPower, player.m_iEquipItemAttackPower);
			int damage = CContentsFormular.GetDamage(attack, (EELEMENTAL_TYPE)player.GetCharacterInfo.ElementalType,
				InGameFormular.GetFinalCharDefencePower(npc.m_NormalDefensePower, npc.m_iEquipItemDefensePower), (EELEMENTAL_TYPE)npc.GetCharacterInfo.ElementalType);
			int spread = (int)System.Math.Round(damage * 0.5f);
			int hp = npc.CurrentHP;
			var falls = new List<int>();
			System.Action<BaseCharacter, int> hit = (character, taken) =>
			{
				if (character == npc && player.GetCharacterInfo.State == CharacterState.Attack)
					falls.Add(hp - npc.CurrentHP);
				hp = npc.CurrentHP;
			};
			InGameSystemEvent.DAMAGE_EVENT += hit;
			try
			{
				Host.Program.Command("hold 1000 360");
				RunUntil(() => falls.Count >= 3);
				Host.Program.Command("release");
			}
			finally
			{
				InGameSystemEvent.DAMAGE_EVENT -= hit;
			}
			Assert.All(falls, fall => Assert.InRange(fall, (int)((damage - spread) * 1.5), (int)System.Math.Ceiling((damage + spread - 1) * 1.5)));
		}
	}
}
