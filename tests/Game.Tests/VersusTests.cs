/*
 * Drives the versus modes (tower, classic 3v3 versus and the ranking arena) through the real lobby
 * screens and server calls, then asserts on the logged-in player's state in iLogin.Inst. Every
 * test builds on LogInPastTheModeLocks, which the arena tests reach through
 * LogInWithAnArenaDefenceTeam. Each step clicks a named scene object and then Session.Pump runs
 * frames until a condition holds, so a later click never meets a screen that has not appeared yet.
 * The tests share static state: the server event delegates, StartGameInfo, and the static fields
 * of the rank and result panels. Each test sets the values it reads before it starts.
 */
using System.Linq;
using MuhanDefine;
using SytaLin;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// Each event delegate is assigned with =, so a handler set here replaces the one an earlier
	/// test left.
	/// </summary>
	public class VersusTests
	{
		/// <summary>
		/// A guest who has cleared the stages that open the lobby's 3v3, tower and arena buttons (1010-8, 1020-2, 1020-9),
		/// each sent as the story result sends it, then logged in again so that Login brings the clears.
		/// </summary>
		internal static void LogInPastTheModeLocks()
		{
			// Session.LogIn with no uid starts a new guest account; its uid is read back from
			// iLogin.Inst at the end so the same account is logged in again.
			Session.LogIn();
			bool answered = false;
			// The handler only raises the flag that the pump below waits on. The notification's
			// content is not checked.
			WebClient.Instance.EventDelegate.OnEndGameForStoryMode = notify => answered = true;
			foreach (int[] stage in new[] { new[] { 1010, 8 }, new[] { 1020, 2 }, new[] { 1020, 9 } })
			{
				// The flag is reset before every send, so the pump waits for this stage's answer
				// and not the one left over from the stage before.
				answered = false;
				// stage[0] is sent as the act and stage[1] as the stage, so the last pair sends
				// act 1020, stage 9.
				WebClient.Instance.Command.EndGameForStoryMode(new CEndGameForStoryModeRequest { i32ActID = stage[0], i32StageID = stage[1], eStageClearType = ESTAGE_CLEAR_TYPE.eStageClearType_Clear });
				// The clears are sent one at a time, and each waits for its answer before the next
				// is sent.
				Session.Pump(() => answered);
			}
			Session.LogIn(iLogin.Inst.uid);
		}

		/// <summary>
		/// A player past the mode locks whose arena defence team is the first five characters, sent as the rank team screen
		/// saves it, then logged in again so that Login brings the team.
		/// </summary>
		static void LogInWithAnArenaDefenceTeam()
		{
			LogInPastTheModeLocks();
			bool saved = false;
			WebCommunityClient.Instance.EventDelegate.OnUpdateRankingArenaDefenceTeamInfo = notify => saved = true;
			CUpdateRankingArenaDefenceTeamInfoRequest request = new CUpdateRankingArenaDefenceTeamInfoRequest();
			// Only the first five characters are sent, each as its slot cast to short. A guest
			// with fewer characters sends fewer.
			request.listDefenceTeamInfo.AddRange(iLogin.Inst.ArrChars.Take(5).Select(character => (short)character.Slot));
			WebCommunityClient.Instance.Command.UpdateRankingArenaDefenceTeamInfo(request);
			Session.Pump(() => saved);
			Session.LogIn(iLogin.Inst.uid);
			// The rank screen's skip flags as a fresh process has them (an earlier test's rank team screen leaves them set).
			UIPanelRank._NotUpdateLoad = UIPanelRank._NotUpdateMatch = false;
		}

		/// <summary>
		/// PickTheArenaTeam appends child names to this scene path of the cloned rank team screen.
		/// </summary>
		const string RankTeam = "GameMain/m_baseCameraAnchor/PanelRankTeam(Clone)";

		/// <summary>
		/// On the rank team screen, each of the list's first five characters: its info, "enter the team", then the empty place.
		/// </summary>
		static void PickTheArenaTeam()
		{
			// The five places are numbered 0 to 4, and list entry N goes into empty place N.
			for (int place = 0; place < 5; ++place)
			{
				// Clicks are made only when no panel animation is running.
				Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
				// The index is appended to a fixed prefix, so place 2 clicks
				// CustomDragContent000002.
				Session.Click(RankTeam + "/m_scrollViewTeam/m_scrollGrid/CustomDragContent00000" + place);
				// A button opens a screen only once the screen it is on has entered.
				Session.Pump(() => Object.FindObjectOfType<UIPanelCharacterInfo>() != null && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
				Session.Click("m_BtnVSTeamEnter");
				// The info screen must be gone before the empty place behind it can take the
				// click.
				Session.Pump(() => Object.FindObjectOfType<UIPanelCharacterInfo>() == null && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
				Session.Click(RankTeam + "/m_objCharEmpty" + place);
			}
		}

		/// <summary>
		/// The battle scene as the start program describes it, for the game type a start left.
		/// </summary>
		internal static InGameSystem Battle(EGAME_TYPE gameType)
		{
			// The game type is set before Register and the scene load, so the loaded scene starts
			// with it.
			StartGameInfo.GameType = gameType;
			Host.Program.Register();
			EngineHost.LoadFirstScene("Ingame");
			// One frame runs after the load so that InGameSystem.Instance has been set when it is
			// returned.
			EngineHost.RunFrame();
			return InGameSystem.Instance;
		}

		[Fact]
		public void TowerFromTheLobbyStartsTheSelectedFloorsBuildingBattleWhosePauseEndsItBackToTheLobby()
		{
			LogInPastTheModeLocks();
			Session.Main();
			// m_BtnDeathMatch opens the tower screen (UIPanelTower).
			Session.Click("m_BtnDeathMatch");
			UIPanelTower tower = Session.Shown<UIPanelTower>();
			// A floor text of "1" shows that the tower info has reached the screen before Start is
			// clicked.
			Session.Pump(() => tower.m_strSelectFloor.text == "1");
			Session.Click("m_BtnStart");
			Session.Pump(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Assert.IsType<ModeSystem.BuildingModeSystem>(InGameSystem.Instance.InGameRule);
			// The result panel's static floor must be the first entry of the static death match
			// data, the floor the start used.
			Assert.Equal(StaticData.Instance.GetDeathMatch[0].FloorID, UIPanelResultBuilding._DeathMatch.FloorID);
			Session.Click("m_BtnPause");
			Session.Shown<UIPanelPauseBuilding>();
			Session.Click("m_butExitGame");
			// The pause screen's exit ends the battle by loading the Main scene again.
			Session.Pump(() => EngineHost.LoadedLevelName == "Main");
		}

		[Fact]
		public void ClearedTowerFloorBringsItsGoldAndPointsAndTheNextFloorAndTheResetTheFirstAgain()
		{
			LogInPastTheModeLocks();
			int gold = iLogin.Inst.GameMoney;
			int points = iLogin.Inst.deathMatchInfo.i32DeathMatchPoint;
			// The floor and the result panel's static floor are set directly, and the battle is
			// built with Battle, without going through the tower screen.
			StartGameInfo.SelectedMuhanBuildingFloor = 0;
			UIPanelResultBuilding._DeathMatch = StaticData.Instance.GetDeathMatch[0];
			// ResultBuilding is given InGameUser.Player, and the server's answer then changes the
			// player's gold.
			Battle(EGAME_TYPE.eGameType_PenetrateBuilding).m_InGameUI.ResultBuilding(InGameUser.Player);
			// The pump waits for any change in gold. The exact amounts are asserted after it.
			Session.Pump(() => iLogin.Inst.GameMoney != gold);
			Assert.Equal(gold + 100, iLogin.Inst.GameMoney);
			Assert.Equal(points + 10, iLogin.Inst.deathMatchInfo.i32DeathMatchPoint);
			// After the clear, the current floor is the second entry of the static death match
			// data.
			Assert.Equal(StaticData.Instance.GetDeathMatch[1].FloorID, iLogin.Inst.deathMatchInfo.i32CurFloorID);

			// The tower screen's reset takes the tower back to its first floor (ResetDeathMatchInfo), once a day at VIP 0.
			Session.Main();
			Session.Click("m_BtnDeathMatch");
			Session.Shown<UIPanelTower>();
			Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("m_BtnResetDeathMatch");
			Session.Pump(() => GameObject.Find("GameMain/m_panel_msgbox/m_butOK") != null);
			Session.Click("GameMain/m_panel_msgbox/m_butOK");
			// The reset is complete once u8ResetCnt reaches 0.
			Session.Pump(() => iLogin.Inst.deathMatchInfo.u8ResetCnt == 0);
			Assert.Equal(StaticData.Instance.GetDeathMatch[0].FloorID, iLogin.Inst.deathMatchInfo.i32CurFloorID);
		}

		[Fact]
		public void ClassicVersusFromTheLobbyMatchesAnotherAccountAndStartsTheBestOfThree()
		{
			LogInPastTheModeLocks();
			int gold = iLogin.Inst.GameMoney;
			Session.Main();
			Session.Click("m_Btn3vs3");
			UIPanelVS lobby = Session.Shown<UIPanelVS>();
			// Waiting for the lobby to show the player's nickname means the lobby's data has
			// arrived.
			Session.Pump(() => lobby.m_strMyName.Text == iLogin.Inst.nickname);
			// The battle count is read after the lobby loads and before the start, so the last
			// assert can expect exactly one fewer.
			int matches = iLogin.Inst.PvPBattleCnt;
			Session.Click("m_BtnVSStart");
			UIPanelVSMatch match = Session.Shown<UIPanelVSMatch>();
			Session.Pump(() => match.m_strEnemyName.Text.Length > 0);
			Assert.NotEqual(iLogin.Inst.nickname, match.m_strEnemyName.Text);
			// Gold after matching equals the starting gold plus
			// CGameConfig.ci32MatchingPvPBattleCost.
			Assert.Equal(gold + CGameConfig.ci32MatchingPvPBattleCost, iLogin.Inst.GameMoney);
			Session.Click("m_BtnStartBattle");
			Session.Pump(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Assert.IsType<ModeSystem.PvPModeSystem>(InGameSystem.Instance.InGameRule);
			// The in-game team info carries the nickname that the match screen showed.
			Assert.Equal(match.m_strEnemyName.Text, iPvPBattleTeamInfo.NickName);
			Assert.Equal(matches - 1, iLogin.Inst.PvPBattleCnt);
		}

		[Fact]
		public void DefenceRecordPaysTheHeldDefenceThenOpensTheRevengeMatchAgainstTheAttacker()
		{
			LogInPastTheModeLocks();
			// The first account's uid is kept, so that account can log in again as the defender
			// after the second guest attacks it.
			string defender = iLogin.Inst.uid;
			Session.LogIn();
			string attacker = iLogin.Inst.nickname;
			bool ended = false;
			// The three handlers chain match, start and end, so a single MatchingPvPBattle call
			// runs a whole versus battle that the attacker reports as lost.
			WebCommunityClient.Instance.EventDelegate.OnMatchingPvPBattle = notify => WebCommunityClient.Instance.Command.StartGameForPvPBattle(new NoneRequest());
			WebCommunityClient.Instance.EventDelegate.OnStartGameForPvPBattle = notify => WebCommunityClient.Instance.Command.EndGameForPvPBattle(new CEndGameForPvPBattleRequest { bIsWin = false });
			WebCommunityClient.Instance.EventDelegate.OnEndGameForPvPBattle = notify => ended = true;
			WebCommunityClient.Instance.Command.MatchingPvPBattle(new CMatchingPvPBattleRequest());
			Session.Pump(() => ended);
			// Logging back in as the defender brings the record of that attack.
			Session.LogIn(defender);
			int gold = iLogin.Inst.GameMoney;
			Session.Main();
			Session.Click("m_Btn3vs3");
			Session.Shown<UIPanelVS>();
			// The record row appears only after the lobby's records load, and it is found by the
			// attacker's nickname.
			Session.Pump(() => Object.FindObjectsOfType<UIPanelVSRecordContents>().Any(record => record.m_strPlayerName.Text == attacker));
			Session.Click("m_BtnGetGold");
			// m_BtnGetGold must raise the defender's gold before the revenge button is clicked.
			Session.Pump(() => iLogin.Inst.GameMoney > gold);
			Session.Click("m_BtnRevenge");
			UIPanelVSMatch match = Session.Shown<UIPanelVSMatch>();
			Session.Pump(() => match.m_strEnemyName.Text == attacker);
			// A revenge match stores the record's index in StartGameInfo.RevengeRecordIdx, which
			// must be above 0.
			Assert.True(StartGameInfo.RevengeRecordIdx > 0);
		}

		[Fact]
		public void VersusResultScreenReportsTheWinAndShowsTheRoundScoreOnceTheServerAnswers()
		{
			Session.LogIn();
			Battle(EGAME_TYPE.eGameType_PvPBattle);
			// The result panel is built from a test prefab and is not opened by a real battle end,
			// so its fields can be read directly.
			UIPanelGameResultVS result = ((GameObject)Object.Instantiate(Resources.Load("TestResources/Prefab/InGamePopup/PanelResultVS"))).GetComponent<UIPanelGameResultVS>();
			// The last two arguments are shown as the two win counts asserted below.
			result.start_gameresult(60, true, 2, 1);
			// Result state 1 appears only after the server answers, and state 0 stays hidden.
			Session.Pump(() => result.m_strResultState[1].activeSelf);
			Assert.False(result.m_strResultState[0].activeSelf);
			Assert.Equal("2", result.m_strPlayerWinCnt.text);
			Assert.Equal("1", result.m_strNPCWinCnt.text);
		}

		[Fact]
		public void ClassicVersusTeamScreenPutsTheCharacterPickedFromTheListInTheChosenPlace()
		{
			LogInPastTheModeLocks();
			Session.Main();
			Session.Click("m_Btn3vs3");
			Session.Shown<UIPanelVS>();
			Session.Click("GameMain/m_baseCameraAnchor/PanelVS(Clone)/m_BtnTeam");
			Session.Shown<UIPanelVSTeam>();
			// The fourth list entry (index 3) is picked, then placed in m_joinedChar2.
			Session.Click("GameMain/m_baseCameraAnchor/PanelTeamList(Clone)/m_scrollViewTeam/m_scrollGrid/CustomDragContent000003");
			Session.Click("m_BtnVSTeamEnter");
			Session.Click("GameMain/m_baseCameraAnchor/PanelVSTeam(Clone)/m_joinedChar2");
			// UIPanelCharacterInfo._cinfo holds the picked character, and the wait ends when PvP
			// place 2 holds its slot.
			Session.Pump(() => iLogin.Inst.ArrPvPChars[2].Slot == UIPanelCharacterInfo._cinfo.Slot);
			// The team index is one-based, so place 2 gives PvPBattleTeamIdx 3.
			Assert.Equal(3, iLogin.Inst.get_character_slot(UIPanelCharacterInfo._cinfo.Slot).PvPBattleTeamIdx);
		}

		[Fact]
		public void ArenaDefenceTeamPickedOnTheRankTeamScreenIsSavedAndTheRankScreenListsOpponents()
		{
			LogInPastTheModeLocks();
			Session.Main();
			Session.Click("m_BtnArena");
			Session.Shown<UIPanelRank>();
			Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("m_BtnChangeDefenceTeam");
			Session.Shown<UIPanelRankTeam>();
			PickTheArenaTeam();
			Session.Click("m_BtnSaveTeamRankingArena");
			// The save is done once every defence character has a team index above 0, and the rank
			// list rows appear after it.
			Session.Pump(() => iLogin.Inst.ArrArenaDefenceChars.All(character => character.ArenaDefenceTeamIdx > 0) && Object.FindObjectsOfType<UIPanelRankListContents>().Length > 0);
			// The opponent list never includes the player's own nickname.
			Assert.True(Object.FindObjectsOfType<UIPanelRankListContents>().All(row => row.m_strPlayerName.Text != iLogin.Inst.nickname));
		}

		[Fact]
		public void ArenaStartFromTheRankTeamScreenStartsTheCoolTimeAndTheBestOfFiveEndsAtThreeRoundWinsWithTheOpponentsRank()
		{
			LogInWithAnArenaDefenceTeam();
			Session.Main();
			Session.Click("m_BtnArena");
			const string FirstRow = "GameMain/m_baseCameraAnchor/PanelRank(Clone)/m_scrollView/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)";
			Session.Pump(() => GameObject.Find(FirstRow) != null && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			UIPanelRankListContents opponent = GameObject.Find(FirstRow).GetComponent<UIPanelRankListContents>();
			// Only the leading digits of the rank text are parsed, so a text such as "12th" gives
			// 12.
			int opponentRank = int.Parse(new string(opponent.m_strRank.text.TakeWhile(char.IsDigit).ToArray()));
			Session.Click(opponent.m_BtnBattle);
			Session.Shown<UIPanelRankTeam>();
			PickTheArenaTeam();
			// The token is cleared first, so the pump below sees the token that this start sets.
			StartGameInfo.GameToken = 0;
			Session.Click("m_BtnStartRankingArena");
			Session.Pump(() => StartGameInfo.GameToken > 0);
			Assert.Equal(EGAME_TYPE.eGameType_RankingArena, StartGameInfo.GameType);
			// The arena cool time asserted right after the start is 900.
			Assert.Equal(900f, iLogin.Inst.RemainCoolTimeForRankingArena);
			Assert.Equal(CGameConfig.cu8MaxDailyRankingArenaPlayCnt - 1, iLogin.Inst.RankingArenaBattleCnt);

			Session.Pump(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Session.Pump(() => InGameSystem.Instance.PlayerCharacter != null && InGameSystem.Instance.NPCCharacter != null);
			InGameRule rule = InGameSystem.Instance.InGameRule;
			// Each round sets the state back to Play and then knocks out the NPC, so the player
			// takes three rounds and the best of five ends.
			for (int round = 0; round < 3; ++round)
			{
				InGameSystem.Instance.GameState = InGameState.Play;
				rule.SetKO(InGameUser.NPC);
			}
			rule.Result();
			UIPanelNewPVPResult result = Session.Shown<UIPanelNewPVPResult>();
			// The player's win count of "3" shows that the result screen has its data.
			Session.Pump(() => result.m_strPlayerWinCnt.text == "3");
			Assert.True(result.m_ObjWin.activeSelf);
			// After the win, the player's arena rank is the rank the opponent held.
			Assert.Equal(opponentRank, iLogin.Inst.RankofRankingArena);
		}

		[Fact]
		public void ArenaPlayBoughtBackAndItsRecordListedThenDeleted()
		{
			LogInWithAnArenaDefenceTeam();
			CRankingArenaRankerInfo opponent = null;
			bool ended = false;
			// The first matched opponent is kept, so its PID can start the game and its nickname
			// can be checked in the record.
			WebCommunityClient.Instance.EventDelegate.OnMatchingRankingArena = notify => opponent = notify.listMatchingInfo[0];
			// The game ends as soon as it starts, as a win, using the token from the start
			// notification.
			WebCommunityClient.Instance.EventDelegate.OnStartGameForRankingArena = notify => WebCommunityClient.Instance.Command.EndGameForRankingArena(new CEndGameForRankingArenaRequest { i32GameToken = notify.i32GameToken, bIsWin = true });
			WebCommunityClient.Instance.EventDelegate.OnEndGameForRankingArena = notify => ended = true;
			WebCommunityClient.Instance.Command.MatchingRankingArena(new NoneRequest());
			Session.Pump(() => opponent != null);
			CStartGameForRankingArenaRequest start = new CStartGameForRankingArenaRequest { i64OpponentPID = opponent.i64PID };
			// The offence team is the saved defence team, sent as slots.
			start.listOffenseTeamInfo.AddRange(iLogin.Inst.ArrArenaDefenceChars.Select(character => (short)character.Slot));
			WebCommunityClient.Instance.Command.StartGameForRankingArena(start);
			Session.Pump(() => ended);
			Session.Main();
			Session.Click("m_BtnArena");
			UIPanelRank rank = Session.Shown<UIPanelRank>();
			// The record notice shows that the arena info has loaded with the new record.
			Session.Pump(() => rank.m_objNoticRecord.activeSelf && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			// The spent play is bought back for diamonds (ResetRankingArenaPlayCnt).
			Session.Pump(() => iLogin.Inst.RankingArenaResetCnt > 0);
			int diamonds = iLogin.Inst.Diamond;
			Session.Click("m_BtnChargeCount");
			Session.Pump(() => GameObject.Find("GameMain/m_panel_msgbox/m_butOK") != null);
			Session.Click("GameMain/m_panel_msgbox/m_butOK");
			// The buy-back is done once the battle count is back at the daily maximum. It costs 20
			// diamonds, as the next assert shows.
			Session.Pump(() => iLogin.Inst.RankingArenaBattleCnt == CGameConfig.cu8MaxDailyRankingArenaPlayCnt);
			Assert.Equal(diamonds - 20, iLogin.Inst.Diamond);
			Session.Click("m_BtnShowRecord");
			UIPanelRankRecord record = Session.Shown<UIPanelRankRecord>();
			// The history holds the single battle played above.
			Session.Pump(() => record.GetHistorys().Count == 1);
			Assert.Equal(opponent.strNickName, record.GetHistorys()[0].strNickName);
			// The remove button on the first record cell deletes it, and the history becomes
			// empty.
			Session.Click("GameMain/m_baseCameraAnchor/PanelRankRecord(Clone)/m_scrollView/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)/m_BtnRemove");
			Session.Pump(() => record.GetHistorys().Count == 0);
		}

		[Fact]
		public void ArenaPointsShowAfterTheTopFiftyAndTheArenaShopSpendsThemAndMailsTheCoupon()
		{
			LogInPastTheModeLocks();
			Session.Main();
			Session.Click("m_BtnArena");
			Session.Shown<UIPanelRank>();
			Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("m_BtnChangeDefenceTeam");
			Session.Shown<UIPanelRankTeam>();
			PickTheArenaTeam();
			Session.Click("m_BtnSaveTeamRankingArena");
			// Saving the team returns to the rank screen, and the next click waits for that
			// screen's animation to end.
			Session.Pump(() => iLogin.Inst.ArrArenaDefenceChars.All(character => character.ArenaDefenceTeamIdx > 0) && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			// Neither the first entry (no full defence team) nor the return from the save loads the arena (UIPanelRank._NotUpdateLoad).
			Assert.Equal(0, iLogin.Inst.RankingArenaPoint);
			// The top 50 sets the skip flags for the return to the screen, which clears them.
			Session.Pump(() => GameObject.Find("m_BtnTop50") != null && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			// m_BtnTop50 is clicked only after the button exists and animations have stopped.
			Session.Click("m_BtnTop50");
			Session.Shown<UIPanelTop50>();
			Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("GameMain/m_baseCameraAnchor/PanelTop50(Clone)/m_BtnClose");
			Session.Shown<UIPanelRank>();
			Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			// Entered again from the lobby, the screen loads it (LoadRankingArenaInfo) and shows the stock's points.
			Session.Click("GameMain/m_baseCameraAnchor/PanelRank(Clone)/m_BtnClose");
			Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("m_BtnArena");
			UIPanelRank rank = Session.Shown<UIPanelRank>();
			// The shown points equal the cost of the point shop's first item, so that item is
			// affordable.
			Session.Pump(() => rank.m_strPoint.text == StaticData.Instance.GetRankingArenaPointShop[0].Cost.ToString() && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("m_BtnArenaStore");
			// The mail count is read before the buy, so the pump can wait for exactly one new
			// mail, which carries the coupon.
			int mails = iLogin.Inst.MailCnt;
			Session.Click("GameMain/m_baseCameraAnchor/PanelPointShop(Clone)/m_scrollView/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)/m_BtnBuy");
			Session.Pump(() => Object.FindObjectOfType<UIPanelPointShopConfirm>() != null && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("m_BtnBuyFinal");
			Session.Pump(() => iLogin.Inst.MailCnt == mails + 1);
			// The points equal the first item's cost, so buying it leaves 0.
			Assert.Equal(0, iLogin.Inst.RankingArenaPoint);
		}
	}
}
