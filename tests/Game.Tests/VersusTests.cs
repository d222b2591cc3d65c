using System.Linq;
using MuhanDefine;
using SytaLin;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public class VersusTests
	{
		/// <summary>
		/// A guest who has cleared the stages that open the lobby's 3v3, tower and arena buttons (1010-8, 1020-2, 1020-9),
		/// each sent as the story result sends it, then logged in again so that Login brings the clears.
		/// </summary>
		internal static void LogInPastTheModeLocks()
		{
			Session.LogIn();
			bool answered = false;
			WebClient.Instance.EventDelegate.OnEndGameForStoryMode = notify => answered = true;
			foreach (int[] stage in new[] { new[] { 1010, 8 }, new[] { 1020, 2 }, new[] { 1020, 9 } })
			{
				answered = false;
				WebClient.Instance.Command.EndGameForStoryMode(new CEndGameForStoryModeRequest { i32ActID = stage[0], i32StageID = stage[1], eStageClearType = ESTAGE_CLEAR_TYPE.eStageClearType_Clear });
				Session.Pump(() => answered);
			}
			Session.LogIn(iLogin.Inst.uid);
		}

		/// <summary>
		/// The battle scene as the start program describes it, for the game type a start left.
		/// </summary>
		static InGameSystem Battle(EGAME_TYPE gameType)
		{
			StartGameInfo.GameType = gameType;
			Host.Program.Register();
			EngineHost.LoadFirstScene("Ingame");
			EngineHost.RunFrame();
			return InGameSystem.Instance;
		}

		[Fact]
		public void TowerFromTheLobbyStartsTheSelectedFloorsBuildingBattle()
		{
			LogInPastTheModeLocks();
			Session.Main();
			Session.Click("m_BtnDeathMatch");
			UIPanelTower tower = Session.Shown<UIPanelTower>();
			Session.Pump(() => tower.m_strSelectFloor.text == "1");
			Session.Click("m_BtnStart");
			Session.Pump(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Assert.IsType<ModeSystem.BuildingModeSystem>(InGameSystem.Instance.InGameRule);
			Assert.Equal(StaticData.Instance.GetDeathMatch[0].FloorID, UIPanelResultBuilding._DeathMatch.FloorID);
		}

		[Fact]
		public void ClearedTowerFloorBringsItsGoldAndPointsAndTheNextFloor()
		{
			Session.LogIn();
			int gold = iLogin.Inst.GameMoney;
			int points = iLogin.Inst.deathMatchInfo.i32DeathMatchPoint;
			StartGameInfo.SelectedMuhanBuildingFloor = 0;
			UIPanelResultBuilding._DeathMatch = StaticData.Instance.GetDeathMatch[0];
			Battle(EGAME_TYPE.eGameType_PenetrateBuilding).m_InGameUI.ResultBuilding(InGameUser.Player);
			Session.Pump(() => iLogin.Inst.GameMoney != gold);
			Assert.Equal(gold + 100, iLogin.Inst.GameMoney);
			Assert.Equal(points + 10, iLogin.Inst.deathMatchInfo.i32DeathMatchPoint);
			Assert.Equal(StaticData.Instance.GetDeathMatch[1].FloorID, iLogin.Inst.deathMatchInfo.i32CurFloorID);
		}

		[Fact]
		public void ClassicVersusFromTheLobbyMatchesAnotherAccountAndStartsTheBestOfThree()
		{
			LogInPastTheModeLocks();
			int gold = iLogin.Inst.GameMoney;
			Session.Main();
			Session.Click("m_Btn3vs3");
			UIPanelVS lobby = Session.Shown<UIPanelVS>();
			Session.Pump(() => lobby.m_strMyName.Text == iLogin.Inst.nickname);
			int matches = iLogin.Inst.PvPBattleCnt;
			Session.Click("m_BtnVSStart");
			UIPanelVSMatch match = Session.Shown<UIPanelVSMatch>();
			Session.Pump(() => match.m_strEnemyName.Text.Length > 0);
			Assert.NotEqual(iLogin.Inst.nickname, match.m_strEnemyName.Text);
			Assert.Equal(gold + CGameConfig.ci32MatchingPvPBattleCost, iLogin.Inst.GameMoney);
			Session.Click("m_BtnStartBattle");
			Session.Pump(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Assert.IsType<ModeSystem.PvPModeSystem>(InGameSystem.Instance.InGameRule);
			Assert.Equal(match.m_strEnemyName.Text, iPvPBattleTeamInfo.NickName);
			Assert.Equal(matches - 1, iLogin.Inst.PvPBattleCnt);
		}

		[Fact]
		public void DefenceRecordPaysTheHeldDefenceThenOpensTheRevengeMatchAgainstTheAttacker()
		{
			LogInPastTheModeLocks();
			string defender = iLogin.Inst.uid;
			Session.LogIn();
			string attacker = iLogin.Inst.nickname;
			bool ended = false;
			WebCommunityClient.Instance.EventDelegate.OnMatchingPvPBattle = notify => WebCommunityClient.Instance.Command.StartGameForPvPBattle(new NoneRequest());
			WebCommunityClient.Instance.EventDelegate.OnStartGameForPvPBattle = notify => WebCommunityClient.Instance.Command.EndGameForPvPBattle(new CEndGameForPvPBattleRequest { bIsWin = false });
			WebCommunityClient.Instance.EventDelegate.OnEndGameForPvPBattle = notify => ended = true;
			WebCommunityClient.Instance.Command.MatchingPvPBattle(new CMatchingPvPBattleRequest());
			Session.Pump(() => ended);
			Session.LogIn(defender);
			int gold = iLogin.Inst.GameMoney;
			Session.Main();
			Session.Click("m_Btn3vs3");
			Session.Shown<UIPanelVS>();
			Session.Pump(() => Object.FindObjectsOfType<UIPanelVSRecordContents>().Any(record => record.m_strPlayerName.Text == attacker));
			Session.Click("m_BtnGetGold");
			Session.Pump(() => iLogin.Inst.GameMoney > gold);
			Session.Click("m_BtnRevenge");
			UIPanelVSMatch match = Session.Shown<UIPanelVSMatch>();
			Session.Pump(() => match.m_strEnemyName.Text == attacker);
			Assert.True(StartGameInfo.RevengeRecordIdx > 0);
		}

		[Fact]
		public void VersusResultScreenReportsTheWinAndShowsTheRoundScoreOnceTheServerAnswers()
		{
			Session.LogIn();
			Battle(EGAME_TYPE.eGameType_PvPBattle);
			UIPanelGameResultVS result = ((GameObject)Object.Instantiate(Resources.Load("TestResources/Prefab/InGamePopup/PanelResultVS"))).GetComponent<UIPanelGameResultVS>();
			result.start_gameresult(60, true, 2, 1);
			Session.Pump(() => result.m_strResultState[1].activeSelf);
			Assert.False(result.m_strResultState[0].activeSelf);
			Assert.Equal("2", result.m_strPlayerWinCnt.text);
			Assert.Equal("1", result.m_strNPCWinCnt.text);
		}
	}
}
