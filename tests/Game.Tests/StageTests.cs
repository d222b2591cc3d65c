using System.Linq;
using MuhanDefine;
using SytaLin;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public class StageTests
	{
		/// <summary>
		/// A guest who has cleared the story stages given, each sent as the story result sends it, then logged in again so
		/// that Login brings the clears; in the Main lobby on the story list, with no battle started yet.
		/// </summary>
		static void MainAfterClearing(int actID, params int[] stageIDs)
		{
			Session.LogIn();
			bool answered = false;
			WebClient.Instance.EventDelegate.OnEndGameForStoryMode = notify => answered = true;
			foreach (int stageID in stageIDs)
			{
				answered = false;
				WebClient.Instance.Command.EndGameForStoryMode(new CEndGameForStoryModeRequest { i32ActID = actID, i32StageID = stageID, eStageClearType = ESTAGE_CLEAR_TYPE.eStageClearType_Clear });
				Session.Pump(() => answered);
			}
			Session.LogIn(iLogin.Inst.uid);
			StartGameInfo.GameToken = 0;
			UIPanelMainAct._SelectMode = EGAME_TYPE.eGameType_StoryMode;
			Session.Main();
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
		/// The stage screen's row of the stage, once the list shows it.
		/// </summary>
		static UIPanelMainStageContents Row(int stageID)
		{
			Session.Pump(() => Object.FindObjectsOfType<UIPanelMainStageContents>().Any(row => row.m_idnr == stageID && row.gameObject.activeInHierarchy));
			return Object.FindObjectsOfType<UIPanelMainStageContents>().First(row => row.m_idnr == stageID && row.gameObject.activeInHierarchy);
		}

		/// <summary>
		/// The team screen's start, then the stage's fight won by held attacks on an NPC brought low, up to the stage result.
		/// </summary>
		static void StartAndWin()
		{
			Session.Shown<UIPanelMainTeam>();
			Session.Click("m_BtnStart");
			RunUntil(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null && InGameSystem.Instance.NPCCharacter != null);
			InGameSystem.Instance.NPCCharacter.CurrentHP = 60;
			Host.Program.Command("hold 1000 360");
			RunUntil(() => GameObject.Find("m_labelAcquiredGold") != null && GameObject.Find("m_btnGoMain") != null);
			Host.Program.Command("release");
		}

		/// <summary>
		/// The team screen's close goes back to the stage screen, as the other screens' back buttons do.
		/// </summary>
		[Fact]
		public void TheTeamScreensCloseGoesBackToTheStageScreen()
		{
			MainAfterClearing(1010, 1);
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Click(Row(1).m_butEntry);
			Session.Pump(() => UIPanelAnimScene.GetCurrentScene().name == "4MainTeam" && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("GameMain/m_baseCameraAnchor/PanelMainTeam(Clone)/m_BtnClose");
			Session.Pump(() => UIPanelAnimScene.GetCurrentScene().name == "3MainStage" && Object.FindObjectOfType<UIPanelMainTeam>() == null);
			Assert.True(Row(2).m_butEntry.activeInHierarchy);
		}

		/// <summary>
		/// Below level 5 the second lost stage's way back to Main (UIPanelGameResultFailed's count, from 0 as in a new run) queues the way to
		/// get stronger popup, 100UpgradeInfo; its go button opens the screen of the tip it drew.
		/// </summary>
		[Fact]
		public void TheSecondLostStageBelowLevelFiveShowsTheWayToGetStrongerAndItsGoOpensTheTipsScreen()
		{
			MainAfterClearing(1010, 1, 2, 3);
			typeof(UIPanelGameResultFailed).GetField("_FailedCount", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, 0);
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Click(Row(4).m_butEntry);
			for (int lost = 1; lost <= 2; ++lost)
			{
				Session.Shown<UIPanelMainTeam>();
				Session.Click("m_BtnStart");
				RunUntil(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null && InGameSystem.Instance.IsReady);
				foreach (CharacterSlot slot in InGameSystem.Instance.m_CharacterManager.PlayerChange)
					slot.GetCharacter.CurrentHP = 1;
				RunUntil(() => GameObject.Find("m_butGoMain") != null);
				Session.Click("m_butGoMain");
				RunUntil(() => EngineHost.LoadedLevelName == "Main" && GameMain.GetGameMain() != null && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
				Assert.Null(lost == 1 ? Object.FindObjectOfType<UIPanelWayToStronger>() : null);
			}
			Session.Shown<UIPanelWayToStronger>();
			Session.Click("m_BtnGo");
			Session.Pump(() => UIPanelAnimScene.GetCurrentScene().name != "100UpgradeInfo" && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Assert.Contains(UIPanelAnimScene.GetCurrentScene().name, new[] { "11CharacterLevelUp", "11CharacterEnchant", "20Shop", "11InventoryMain" });
		}

		/// <summary>
		/// The act screen's first row, the special act 2010, opens its stage screen; its entry, the team screen's start
		/// (StartGameForSpecialMode: the stage's stamina and one of the day's special plays) and a won fight end with
		/// EndGameForSpecialMode, which pays the stage's gold and keeps the clear.
		/// </summary>
		[Fact]
		public void TheSpecialActsStageStartsAndItsEndPaysTheGoldAndKeepsTheClear()
		{
			MainAfterClearing(1010);
			int stamina = iLogin.Inst.Stamina;
			int gold = iLogin.Inst.GameMoney;
			Assert.Equal(1, iLogin.Inst.DailySpecialStagePlayCount);
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0000");
			Session.Shown<UIPanelMainStage>();
			Assert.Equal(2010, GameMain.m_selectAct);
			Assert.Equal(EGAME_TYPE.eGameType_SpecialMode, UIPanelMainStage._EnterMode);
			Session.Click(Row(1).m_butEntry);
			StartAndWin();
			Assert.Equal(EGAME_TYPE.eGameType_SpecialMode, StartGameInfo.GameType);
			Assert.Equal(stamina - 5, iLogin.Inst.Stamina);
			Assert.Equal(0, iLogin.Inst.DailySpecialStagePlayCount);
			Assert.Equal("300", GameObject.Find("m_labelAcquiredGold").GetComponent<UILabel>().text);
			Assert.Equal(gold + 300, iLogin.Inst.GameMoney);
			Assert.Equal(1, iLogin.Inst.isClearStage(2010, 1));
		}

		/// <summary>
		/// A stage row's clear grades (100ClearGradeInfo) and the stage screen's drop list (100DropItemInfo), and on the act
		/// screen's special list the special drop list (100DropSPItemInfo), each open and close again.
		/// </summary>
		[Fact]
		public void TheClearGradesAndTheDropListsOpenAndClose()
		{
			MainAfterClearing(1010);
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			UIPanelMainStageContents first = Row(1);
			Session.Click(first.m_objClickObject);
			UIPanelClearGradeInfo grades = Session.Shown<UIPanelClearGradeInfo>();
			Session.Pump(() => grades.IsPopupPanelAwake);
			Session.Click("m_btnOK");
			Session.Pump(() => Object.FindObjectOfType<UIPanelClearGradeInfo>() == null);
			Session.Click("GameMain/m_baseCameraAnchor/PanelMainStage(Clone)/m_BtnDropItemInfo");
			Session.Shown<UIPanelDropItemInfo>();
			Session.Pump(() => GameObject.Find("GameMain/m_baseCameraAnchor/PanelItemInfo(Clone)/m_listDropItemTable/ListDragDummy02/m_dropItemContents/m_strTitle") != null
				&& UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Assert.Equal("Muhan_Char1002", GameObject.Find("GameMain/m_baseCameraAnchor/PanelItemInfo(Clone)/m_listDropItemTable/ListDragDummy00/m_dropItemContents/m_Grid/Contents00/m_strName").GetComponent<UILabel>().text);
			Session.Click("GameMain/m_baseCameraAnchor/PanelItemInfo(Clone)/m_BtnClose");
			Session.Pump(() => Object.FindObjectOfType<UIPanelDropItemInfo>() == null);
			Session.Click("GameMain/m_baseCameraAnchor/PanelMainStage(Clone)/m_BtnClose");
			Session.Click("m_BtnSpecialStory");
			Session.Click("GameMain/m_baseCameraAnchor/PanelMainAct(Clone)/m_BtnDropItemInfo");
			Session.Shown<UIPanelSPDropItemInfo>();
			const string Row0 = "GameMain/m_baseCameraAnchor/PanelItemInfoSpecial(Clone)/m_scrollView/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)/m_strName";
			Session.Pump(() => GameObject.Find(Row0) != null && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Assert.Equal("Act2010", GameObject.Find(Row0).GetComponent<UILabel>().text);
			Session.Click("GameMain/m_baseCameraAnchor/PanelItemInfoSpecial(Clone)/m_BtnClose");
			Session.Pump(() => Object.FindObjectOfType<UIPanelSPDropItemInfo>() == null);
			Session.Click("m_BtnBasicStory");
		}

		/// <summary>
		/// A clear that brings the player's experience to the level table's next level: on leaving the result the level-up
		/// screen (UIPanelUserLevelUp) shows the new level's stamina and reward, which EndGameForStoryMode has paid; its OK
		/// goes on to the stage screen.
		/// </summary>
		/// <summary>
		/// The story start reserves the stage's rewards per NPC step from the reward policy (1010-2: an equipment item at each of its two
		/// NPCs): the first NPC's KO shows the half result with the first step's item.
		/// </summary>
		[Fact]
		public void TheFirstKOOfATwoNPCStageShowsTheHalfResultWithTheStepsReservedReward()
		{
			MainAfterClearing(1010, 1);
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Click(Row(2).m_butEntry);
			Session.Shown<UIPanelMainTeam>();
			Session.Click("m_BtnStart");
			RunUntil(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null && InGameSystem.Instance.NPCCharacter != null);
			InGameSystem.Instance.NPCCharacter.CurrentHP = 60;
			Host.Program.Command("hold 1000 360");
			RunUntil(() => InGameSystem.Instance.NPCCount == 1);
			Host.Program.Command("release");
			Assert.Equal("RewardCoupon6", InGameSystem.Instance.m_InGameUI.GetComponentsInChildren<UIRewardContents>(true).Single().m_strName.text);
		}

		/// <summary>
		/// Next stage on a result that queues no popup (a replayed stage: no mission, level-up or offer) goes on one stage.
		/// </summary>
		[Fact]
		public void NextStageOnAResultWithNoPopupGoesOnOneStage()
		{
			MainAfterClearing(1010, 1, 2);
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Click(Row(1).m_butEntry);
			StartAndWin();
			Session.Click("m_btnNextStage");
			Assert.Equal(2, GameMain.m_selectstage);
		}

		[Fact]
		public void AClearThatRaisesTheLevelShowsTheLevelUpScreenWithTheLevelsReward()
		{
			MainAfterClearing(1010, 1, 2, 3);
			int diamonds = iLogin.Inst.Diamond;
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Click(Row(4).m_butEntry);
			StartAndWin();
			Assert.Equal(2, iLogin.Inst.UserLevel);
			Assert.Equal(diamonds + 5, iLogin.Inst.Diamond);
			Session.Click("m_btnNextStage");
			Session.Shown<UIPanelUserLevelUp>();
			Session.Pump(() => GameObject.Find("m_strCurrentMaxHeart") != null && GameObject.Find("m_strCurrentMaxHeart").GetComponent<UILabel>().text.Length > 0);
			Assert.Equal("52", GameObject.Find("m_strCurrentMaxHeart").GetComponent<UILabel>().text);
			Assert.Equal("5", GameObject.Find("m_strCurrentCash").GetComponent<UILabel>().text);
			Assert.Equal(52, iLogin.Inst.MaxStamina);
			Session.Click("m_BtnOK");
			RunUntil(() => EngineHost.LoadedLevelName == "Main" && Object.FindObjectsOfType<UIPanelMainStageContents>().Any(stage => stage.m_idnr == 5 && stage.m_butEntry.activeInHierarchy));
		}

		/// <summary>
		/// The stage rules: act 1010 lists its ten stages and only the first can be entered; act 1020 stays locked until
		/// 1010's last stage is cleared. Its first clear shows the stage-clear box on leaving the result, and the act list then
		/// opens act 1020 on its nine stages.
		/// </summary>
		[Fact]
		public void AStageOpensAfterTheOneBeforeAndTheLastStageOfAnActOpensTheNext()
		{
			MainAfterClearing(1010, 1, 2, 3, 4, 5, 6, 7, 8, 9);
			Session.Click("m_BtnStartStory");
			UIPanelMainAct acts = Session.Shown<UIPanelMainAct>();
			Session.Pump(() => acts.m_scrollView[0].GetScrollCustomCellList() != null);
			Assert.Equal(3, acts.m_scrollView[0].totolCellCount);
			Session.Click("CustomContents0002");
			Assert.NotEqual(1020, GameMain.m_selectAct);
			Session.Click("CustomContents0001");
			Assert.True(Row(10).m_butEntry.activeInHierarchy);
			Assert.Equal(10, Object.FindObjectOfType<UIPanelMainStage>().m_scrollView.totolCellCount);
			Session.Click(Row(10).m_butEntry);
			StartAndWin();
			Session.Click("m_btnGoMain");
			UIPanelStageClearMsgBox box = Session.Shown<UIPanelStageClearMsgBox>();
			Assert.Equal("NewDifficultyUnlocked", box.m_strMsg.text);
			Session.Click(box.m_BtnOk);
			RunUntil(() => EngineHost.LoadedLevelName == "Main" && GameMain.GetGameMain() != null);
			Session.Pump(() => UIEventListener._OnClickEnabledTime <= 0f);
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0002");
			Assert.True(Row(1).m_butEntry.activeInHierarchy);
			Assert.Equal(1020, GameMain.m_selectAct);
			Assert.Equal(9, Object.FindObjectOfType<UIPanelMainStage>().m_scrollView.totolCellCount);
			Assert.False(Row(2).m_butEntry.activeInHierarchy);
		}
	}
}
