using System.Linq;
using MuhanDefine;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public class LobbyTests
	{
		/// <summary>
		/// Waits until the game takes clicks and no screen is still coming in or going out (a tap during a screen's
		/// animation is ignored), then clicks as the start program does and lets what it opens come in.
		/// </summary>
		static void Click(string name)
		{
			Idle();
			Session.Click(name);
			for (int frame = 0; frame < 3; ++frame)
				EngineHost.RunFrame();
			Idle();
		}

		static void Idle()
		{
			Session.Pump(() => UIEventListener._OnClickEnabledTime <= 0f && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
		}

		[Fact]
		public void TheProfilesOptionsSaveTheMusicAndFrameRateAndTheBackButtonsReturnToTheLobby()
		{
			Session.LogIn();
			Session.Main();
			Click("m_BtnUserLv");
			Assert.Equal(iLogin.Inst.i64PID.ToString(), Session.Shown<UIPanelUserProfile>().m_strPID.text);
			Click("m_BtnOption");
			Session.Shown<UIPanelOption>();
			Click("m_BtnBGMPlay1");
			Click("m_BtnFrameRate2");
			Assert.Equal(0, PlayerPrefs.GetInt("_isBGMPlay", 1));
			Assert.Equal(2, PlayerPrefs.GetInt("_FrameRateIndex"));
			Click("GameMain/m_baseCameraAnchor/PanelOption(Clone)/m_BtnClose");
			Session.Pump(() => UIPanelAnimScene.GetCurrentScene().name == "6UserProfile" && Object.FindObjectOfType<UIPanelOption>() == null);
			Click("GameMain/m_baseCameraAnchor/PanelUserProfile(Clone)/m_BtnClose");
			Session.Pump(() => UIPanelAnimScene.GetCurrentScene().name == "1Main" && Object.FindObjectOfType<UIPanelUserProfile>() == null);
		}

		[Fact]
		public void TheNicknameTypedInTheProfileBecomesThePlayersNicknameAndOneLetterIsRefused()
		{
			Session.LogIn();
			Session.Main();
			Click("m_BtnUserLv");
			Click("m_BtnNicknameEdit");
			Click("m_butOK");
			foreach (string typed in new[] { "B", "Brave Rix" })
			{
				Click("m_BtnNickEditbox");
				Host.Program.Command("type " + typed);
				EngineHost.RunFrame();
				Click("GameMain/m_baseCameraAnchor/PanelNick(Clone)/m_BtnOK");
				if (typed == "B")
				{
					Assert.Equal(KeyTextReader.Instance.Get("FailLengthUserNick"), GameMain.GetGameMain().m_panel_msgbox.m_strMsg.text);
					Assert.Null(WebClient.Instance.EventDelegate.OnChangeNickName);
					Click("m_butOKCenter");
				}
			}
			Session.Pump(() => iLogin.Inst.nickname == "Brave Rix");
			Assert.Equal("Brave Rix", Session.Shown<UIPanelUserProfile>().m_strNickName.Text);
			Assert.Equal(1, iLogin.Inst.i16NickNameChangeCnt);
		}

		[Fact]
		public void TheVIPButtonClaimsTheDailyRewardIntoTheMailBoxOnce()
		{
			Session.LogIn();
			Session.Main();
			int mail = iLogin.Inst.MailCnt;
			Click("m_BtnVIP");
			Click("m_BtnGetReward");
			Session.Pump(() => iLogin.Inst.vipInfo.bIsDailyReward);
			Assert.Equal(mail + 1, iLogin.Inst.MailCnt);
			Assert.False(Session.Shown<UIPanelVIPToday>().m_BtnGetReward.collider.enabled);
			// The switched-off button takes no second click: its handler sends nothing.
			Click("m_butOKCenter");
			WebClient.Instance.EventDelegate.OnRecvDailyVIPReward = null;
			Click("m_BtnGetReward");
			Assert.Null(WebClient.Instance.EventDelegate.OnRecvDailyVIPReward);
		}

		[Fact]
		public void TheLobbyShowsTheDailyCheckOnEntryAndTheNextPopupsWhenTheyClose()
		{
			Session.LogIn();
			UIPanelTutorial.SetCurrentPage(1000);
			Session.Main(false);
			Session.Shown<UIPanelDailyCheck>();
			Click("m_btnClose");
			Session.Pump(() => UIPanelAnimScene.GetCurrentScene().name == "20ShopEvent");
			Assert.Null(Object.FindObjectOfType<UIPanelDailyCheck>());
			Click("GameMain/m_baseCameraAnchor/PanelShopEvent(Clone)/m_BtnClose");
			Session.Shown<UIPanelShopSale>();
		}

		[Fact]
		public void TheBackKeyClosesTheQuestThenOnTheLobbyAsksToQuitAndAgainClosesTheQuestion()
		{
			Session.LogIn();
			Session.Main();
			Click("m_BtnQuest");
			Session.Shown<UIPanelQuest>();
			Host.Program.Command("key escape");
			EngineHost.RunFrame();
			Session.Pump(() => Object.FindObjectOfType<UIPanelQuest>() == null);
			Idle();
			Host.Program.Command("key escape");
			EngineHost.RunFrame();
			Session.Shown<UIPanelQuit>();
			Assert.Equal("100Quit", UIPanelAnimScene.GetCurrentScene().name);
			Idle();
			Host.Program.Command("key escape");
			EngineHost.RunFrame();
			Session.Pump(() => Object.FindObjectOfType<UIPanelQuit>() == null);
			Assert.Equal("1Main", UIPanelAnimScene.GetCurrentScene().name);
		}

		/// <summary>
		/// GameMain goes back through its m_GoPrevious, a back activity (m_isPreviousRestore): a back key right after another one
		/// goes back a screen again, though the first left UIPanelAnimActivity._SaveTopScene set.
		/// </summary>
		[Fact]
		public void TwoBackKeysInARowGoBackTwoScreensAndTheThirdAsksToQuit()
		{
			Session.LogIn();
			Session.Main();
			Click("m_BtnStartStory");
			Click("CustomContents0001");
			Assert.Equal("3MainStage", UIPanelAnimScene.GetCurrentScene().name);
			foreach (string back in new[] { "2MainAct", "1Main", "100Quit" })
			{
				Idle();
				Host.Program.Command("key escape");
				EngineHost.RunFrame();
				Session.Pump(() => UIPanelAnimScene.GetCurrentScene().name == back);
			}
			Session.Shown<UIPanelQuit>();
		}

		[Fact]
		public void TheLobbyTutorialOpensOnItsStoredPageAndAPartyOfThreeSkipsTheTeamPages()
		{
			Session.LogIn();
			UIPanelTutorial.SetCurrentPage(15);
			Host.Program.Register();
			EngineHost.LoadFirstScene("Main");
			Session.Pump(() => UIPanelTutorial.GetCurrentPage() == 30);
			Assert.NotNull(GameMain.GetGameMain().m_panelTutorial);
			Assert.True(UIEventListener._OnClickEnabledTime > 0f);
		}

		/// <summary>
		/// The won tutorial battle (started as GameTitle starts it, ended as the stage result reports it) pays the best
		/// accessory; at the next login the lobby tutorial runs from page 41 and moves on by a touch on each page's target:
		/// the inventory (the accessory worn in the third place and strengthened), then the story's second stage, where a
		/// friend's leader is taken as the helper (TakeFriend); in its battle the friend guide calls the helper in and the
		/// typed fight wins it; the result's pages lead back to the lobby and the enchant lesson (the leader +1 with the list's first
		/// material), then to the story's third stage, whose start ends the tutorial.
		/// </summary>
		[Fact]
		public void AfterTheWonBattleTheLobbyTutorialEquipsTheRewardWinsTheNextStageWithAFriendsHelperEnchantsTheLeaderAndEndsAtTheThirdStage()
		{
			ClearAndLogInAgain(Started(9000, 1), Cleared(1010, 1));
			UIPanelTutorial.SetCurrentPage(41);
			Host.Program.Register();
			EngineHost.LoadFirstScene("Main");
			const string inventory = "GameMain/m_baseCameraAnchor/PanelInventory(Clone)/";
			Touch(42, "m_BtnEquip", "CustomInvenContents0000", inventory + "PanelInventoryItemRight(Clone)/m_BtnEquip", "m_step8Next", inventory + "m_pInventoryChar/m_equip2",
				inventory + "PanelInventoryItemLeft(Clone)/m_BtnStrengthen", inventory + "PanelInventoryItemEnchant(Clone)/m_BtnStrengthen", "m_BtnCenterOK", "m_step8Next",
				inventory + "m_pInventoryChar/m_BtnClose", "m_BtnStartStory", "CustomContents0001", "CustomContents0001", "m_step8Next", "m_BtnUnSelect", "m_BtnStart");
			Assert.Equal(4, iLogin.Inst.ArrJoinChars[0].arrAttachEquipInfo[2].EquipGrade);
			RunUntil(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Assert.Equal(2, GameMain.m_selectstage);
			Assert.True(InGameSystem.Instance.IsFriend);
			Assert.Equal(iLogin.Inst.ArrGameFriends[0].NickName, StartGameInfo.FriendName);
			RunUntil(() => Touch("m_TouchCollider") || InGameTutorialSystem.Instance.GetCurrentPage() >= 59);
			RunUntil(() => Touch("m_FriendCallCollider") || InGameTutorialSystem.Instance.GetCurrentPage() >= 60);
			Assert.True(InGameSystem.Instance.InGameRule.IsFriendCall);
			int frames = 0;
			RunUntil(() => Attack(++frames) || iLogin.Inst.isClearStage(1010, 2) > 0);
			Host.Program.Command("release");
			RunUntil(() => Touch("m_step2Next") || UIPanelTutorial.GetCurrentPage() >= 62);
			RunUntil(() => Touch("m_btnGoMain") || EngineHost.LoadedLevelName == "Main");
			Touch(64, "UIPanelMain/m_BtnTeam", "m_BtnTabs3", "m_step8Next", "CustomDragContent000000", "m_BtnSelect", "CustomDragContent000000", "m_step5Next");
			int leaderEnchant = iLogin.Inst.ArrJoinChars[0].ReinforceLvl;
			Touch(71, "m_BtnEnchantOK", "m_BtnOK", "m_step8Next", "m_BtnClose", "UIPanelMain/m_BtnStartStory", "CustomContents0001", "CustomContents0002");
			Assert.Equal(leaderEnchant + 1, iLogin.Inst.ArrJoinChars[0].ReinforceLvl);
			RunUntil(() => Touch("m_BtnStart") || EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			Assert.Equal(3, GameMain.m_selectstage);
			Assert.False(UIPanelTutorial.isRunning());
		}

		/// <summary>
		/// After act 1010's ninth stage is first cleared, the result's guide starts the hire lesson (is10672Reward 1, page 103 stored);
		/// at the next login the lobby runs it from page 104: the shop opens on its recommended tab, the second card's buy opens
		/// the free hire's confirm, its confirm shows the lesson's character 10672, and the lesson ends on the shop (reward given: 3).
		/// </summary>
		[Fact]
		public void AfterTheNinthStageTheHireLessonShowsTheFreeHireAndEndsOnTheShop()
		{
			ClearAndLogInAgain(Started(1010, 9), Cleared(1010, 9));
			UIPanelTutorial.SetCurrentPage(103);
			PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("is10672Reward"), 1);
			Host.Program.Register();
			EngineHost.LoadFirstScene("Main");
			Touch(104, "UIPanelMain/m_BtnShop", "GameMain/m_baseCameraAnchor/PanelShop(Clone)/Scroll0/m_contentGrid0/Contents01/m_BtnBuy", "m_BtnBuyConfirm");
			Session.Pump(() => Object.FindObjectOfType<UIPanelCharacterMixResult>() != null);
			Assert.Equal(UIPanelTutorial._TUTORIAL_CHAR2, UIPanelCharacterMixResult._cinfo.CharID);
			Touch(107, "GameMain/m_baseCameraAnchor/PanelCharacterMixResult(Clone)/m_objMix/m_BtnMixOK", "m_step8Next");
			Session.Shown<UIPanelShop>();
			Assert.Equal(3, PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("is10672Reward")));
			Assert.False(UIPanelTutorial.isRunning());
		}

		/// <summary>
		/// With an accounts file the server stand-in keeps its accounts across runs (Stop, then a Start that reads the file): the guest who
		/// won the tutorial battle and the lobby tutorial's two stages logs in again with those clears and that gold, the title's
		/// CheckTutorialPosition moves the page the lobby tutorial left (78) on to 81 from the clears, and a lost 1010-1 then goes to the
		/// free lobby, not back to the tutorial's page 30.
		/// </summary>
		[Fact]
		public void TheNextRunLogsInWithTheClearsTheServerKeptAndALostFirstStageGoesToTheFreeLobby()
		{
			Servers.StandIns.Stop();
			Servers.GameServer.AccountsFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LobbyTests-" + System.IO.Path.GetRandomFileName(), "accounts.json");
			try
			{
				Session.LogIn();
				long pid = iLogin.Inst.i64PID;
				Play(Started(9000, 1), Cleared(1010, 1));
				Play(Started(1010, 2), Cleared(1010, 2));
				int gold = Play(Started(1010, 3), Cleared(1010, 3));
				Servers.StandIns.Stop();
				Session.LogIn(iLogin.Inst.uid);
				Assert.Equal(pid, iLogin.Inst.i64PID);
				Assert.Equal(1, iLogin.Inst.isClearStage(1010, 3));
				Assert.Equal(gold, iLogin.Inst.GameMoney);
				Session.Main();
				UIPanelTutorial.SetCurrentPage(78);
				typeof(GameTitle).GetMethod("CheckTutorialPosition", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Resources.Load<GameTitle>("Session/Title"), null);
				Assert.Equal(81, UIPanelTutorial.GetCurrentPage());
				Click("m_BtnStartStory");
				Click("CustomContents0001");
				Session.Pump(() => Object.FindObjectsOfType<UIPanelMainStageContents>().Any(row => row.m_idnr == 1));
				Session.Click(Object.FindObjectsOfType<UIPanelMainStageContents>().First(row => row.m_idnr == 1).m_butEntry);
				Session.Shown<UIPanelMainTeam>();
				Session.Click("m_BtnStart");
				RunUntil(() => GameObject.Find("m_butGoMain") != null);
				Session.Click("m_butGoMain");
				RunUntil(() => EngineHost.LoadedLevelName == "Main" && GameMain.GetGameMain() != null);
				Assert.Equal(81, UIPanelTutorial.GetCurrentPage());
				Assert.False(UIPanelTutorial.isRunning());
			}
			finally
			{
				Servers.GameServer.AccountsFile = null;
			}
		}

		/// <summary>
		/// A kept account on its next day (the record's attendance day moved back in the accounts file): the login gives the day's VIP claim
		/// back, reports the attendance's second day for the daily check and mails its reward, and the VIP reward is claimed again.
		/// </summary>
		[Fact]
		public void TheNextDaysLoginGivesTheDailyCountsBackAndTheDailyCheckGoesOnToTheSecondDay()
		{
			Servers.StandIns.Stop();
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LobbyTests-" + System.IO.Path.GetRandomFileName(), "accounts.json");
			Servers.GameServer.AccountsFile = file;
			try
			{
				Session.LogIn();
				Session.Main();
				Click("m_BtnVIP");
				Click("m_BtnGetReward");
				Session.Pump(() => iLogin.Inst.vipInfo.bIsDailyReward);
				int mail = iLogin.Inst.MailCnt;
				Servers.StandIns.Stop();
				string today = System.DateTime.Today.ToString("yyyy-MM-dd") + "T00:00:00";
				System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace(today, System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + "T00:00:00"));
				Session.LogIn(iLogin.Inst.uid);
				Assert.Equal(2, GameTitle._AttendanceReward.DailyID);
				Assert.Equal(mail + 1, iLogin.Inst.MailCnt);
				Assert.False(iLogin.Inst.vipInfo.bIsDailyReward);
				Session.Main();
				Click("m_BtnVIP");
				Click("m_BtnGetReward");
				Session.Pump(() => iLogin.Inst.vipInfo.bIsDailyReward);
			}
			finally
			{
				Servers.GameServer.AccountsFile = null;
			}
		}

		/// <summary>
		/// A story start that spends stamina below the cap hands on the countdown to its next point; two and a half intervals later (the
		/// record's next point moved back in the accounts file, where the records at their cap keep none) the next login brings two points
		/// and the half interval left.
		/// </summary>
		[Fact]
		public void StaminaSpentBelowTheCapComesBackAPointEachFiveMinutesAtTheNextLogin()
		{
			Servers.StandIns.Stop();
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LobbyTests-" + System.IO.Path.GetRandomFileName(), "accounts.json");
			Servers.GameServer.AccountsFile = file;
			try
			{
				Session.LogIn();
				SytaLin.CStartGameForStoryModeNotify started = null;
				WebClient.Instance.EventDelegate.OnStartGameForStoryMode = notify => started = notify;
				WebClient.Instance.Command.StartGameForStoryMode(Started(1010, 1));
				Session.Pump(() => started != null);
				Assert.Equal(45, started.i16Stamina);
				Assert.Equal(SytaLin.CGameConfig.ci16ChargeStaminaInterval, started.i16RemainChargeStaminaTime);
				Servers.StandIns.Stop();
				System.IO.File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(System.IO.File.ReadAllText(file), "\"dtNextStaminaCharge\":\"(?!0001)([^\"]+)\"",
					kept => "\"dtNextStaminaCharge\":\"" + System.DateTime.Parse(kept.Groups[1].Value).AddSeconds(-2.5 * SytaLin.CGameConfig.ci16ChargeStaminaInterval).ToString("o") + "\""));
				Session.LogIn(iLogin.Inst.uid);
				Assert.Equal(47, iLogin.Inst.Stamina);
				Assert.InRange(iLogin.Inst.RemainChargeStaminaTime, 1, SytaLin.CGameConfig.ci16ChargeStaminaInterval / 2);
			}
			finally
			{
				Servers.GameServer.AccountsFile = null;
			}
		}

		/// <summary>
		/// Runs frames until done holds, for the battle's longer waits (loading, the fight), at most ~60 s.
		/// </summary>
		static void RunUntil(System.Func<bool> done)
		{
			for (int frame = 0; frame < 6000 && !done(); ++frame)
			{
				EngineHost.RunFrame();
				System.Threading.Thread.Sleep(10);
			}
			Assert.True(done());
		}

		/// <summary>
		/// The typed fight: a held attack on the right of the screen, lifted now and then for the leader's skill; never done.
		/// </summary>
		static bool Attack(int frame)
		{
			if (frame % 100 == 0)
				Host.Program.Command("hold 1000 360");
			else if (frame % 100 == 60)
				Host.Program.Command("release");
			else if (frame % 100 == 70)
				Host.Program.Command("click m_BtnSkill0");
			return false;
		}

		/// <summary>
		/// A new guest plays a story stage on the server stand-in (started as one request says, ended as the other reports its clear) and
		/// logs in again, as the next start does.
		/// </summary>
		static void ClearAndLogInAgain(SytaLin.CStartGameForStoryModeRequest started, SytaLin.CEndGameForStoryModeRequest cleared)
		{
			Session.LogIn();
			Play(started, cleared);
			Session.LogIn(iLogin.Inst.uid);
		}

		/// <summary>
		/// The logged-in guest plays a story stage on the server stand-in, as ClearAndLogInAgain does; returns the gold the clear leaves.
		/// </summary>
		static int Play(SytaLin.CStartGameForStoryModeRequest started, SytaLin.CEndGameForStoryModeRequest cleared)
		{
			SytaLin.CEndGameForStoryModeNotify won = null;
			WebClient.Instance.EventDelegate.OnStartGameForStoryMode = notify => WebClient.Instance.Command.EndGameForStoryMode(cleared);
			WebClient.Instance.EventDelegate.OnEndGameForStoryMode = notify => won = notify;
			WebClient.Instance.Command.StartGameForStoryMode(started);
			Session.Pump(() => won != null);
			return won.cRewardInfo.i32RemainGold;
		}

		static SytaLin.CStartGameForStoryModeRequest Started(int actID, int stageID)
		{
			SytaLin.CStartGameForStoryModeRequest request = new SytaLin.CStartGameForStoryModeRequest();
			request.i32ActID = actID;
			request.i32StageID = stageID;
			return request;
		}

		static SytaLin.CEndGameForStoryModeRequest Cleared(int actID, int stageID)
		{
			SytaLin.CEndGameForStoryModeRequest request = new SytaLin.CEndGameForStoryModeRequest();
			request.i32ActID = actID;
			request.i32StageID = stageID;
			request.eStageClearType = SytaLin.ESTAGE_CLEAR_TYPE.eStageClearType_Clear;
			return request;
		}

		/// <summary>
		/// From the page given on, one typed touch on each page's target in turn, until that page is done.
		/// </summary>
		static void Touch(int page, params string[] targets)
		{
			foreach (string target in targets)
			{
				Session.Pump(() => UIPanelTutorial.GetCurrentPage() >= page || Touch(target));
				page++;
			}
		}

		/// <summary>
		/// A typed touch on the object when it is there; never done, so that the pump goes on.
		/// </summary>
		static bool Touch(string name)
		{
			if (GameObject.Find(name) != null)
				Host.Program.Command("touch " + name);
			return false;
		}

		[Fact]
		public void ChoosingANewServerInTheProfileCarriesTheAccountToTheTitleLogin()
		{
			Session.LogIn();
			Session.Main();
			Click("m_BtnUserLv");
			Click("m_BtnSwitchServer");
			UIPanelServerSelect panel = Session.Shown<UIPanelServerSelect>();
			Click("GameMain/m_foreCameraAnchor/PanelServer(Clone)/m_BtnSwitchServer");
			Assert.Equal(UIPanelMessageBox.UNDEFIND, UIPanelMessageBox.m_attribute);
			Click("m_butOKCenter");
			// The list shows the newest shard first: shard 2, where the account has no player yet, then shard 1 with its nickname.
			UIServerInfoContent[] rows = panel.m_scrollView.m_scrollGrid.GetComponentsInChildren<UIServerInfoContent>();
			Assert.Equal(new[] { "2", "1" }, rows.Select(row => row.m_strServerNo.text));
			Assert.Equal(iLogin.Inst.nickname, rows[1].m_strCharName.Text);
			Click("GameMain/m_foreCameraAnchor/PanelServer(Clone)/m_scrollView/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)/m_objCkeckBox");
			Assert.Equal(2, panel.m_selectedID);
			Click("GameMain/m_foreCameraAnchor/PanelServer(Clone)/m_BtnSwitchServer");
			Assert.Equal(UIPanelMessageBox.NEWBIESERVER, UIPanelMessageBox.m_attribute);
			Click("m_butOK");
			Assert.Equal("Title", EngineHost.LoadedLevelName);
			Assert.True(GameTitle._bIsReselectServer);
			Assert.Equal(2, GameTitle._i32ServerID);
			Assert.Equal(iLogin.Inst.uid, GameTitle._strUID);
			// Title shows its notice page and the Wi-Fi box again, then logs the account in on shard 2, where it is a new player.
			long player = iLogin.Inst.i64PID;
			Session.Pump(() => GameObject.Find("WebViewObject(Clone)") != null);
			Host.Program.Command("key escape");
			Session.Click("m_butOKCenter");
			Session.Pump(() => EngineHost.LoadedLevelName == "Loading");
			Assert.Equal(2, iLogin.Inst.CurrentServerNo);
			Assert.NotEqual(player, iLogin.Inst.i64PID);
		}

		[Fact]
		public void AFailedPostAsksToRetryAndOKSendsTheSameRequestAgain()
		{
			Session.LogIn();
			Session.Main();
			EngineHost.RunFrame();
			UIPanelMessageBox.m_attribute = UIPanelMessageBox.NO;
			string nickname = null;
			WebClient.Instance.EventDelegate.OnChangeNickName = notify => nickname = notify.strNickName;
			WebClient.Instance.SetUrl("http://www.no-such-server.example/HandlingMsg.aspx");
			SytaLin.CChangeNickNameRequest request = new SytaLin.CChangeNickNameRequest();
			request.strNickName = "Retried";
			WebClient.Instance.Command.ChangeNickName(request);
			Session.Pump(() => UIPanelMessageBox.m_attribute == 100);
			Assert.Null(nickname);

			WebClient.Instance.SetUrl(Define.GameServerURL + "/HandlingMsg.aspx");
			UIProtocolTimeout.Instance.gameObject.SendMessage("ReponseMessageBox", 1);
			Session.Pump(() => nickname == "Retried");
		}

		[Fact]
		public void UIMainGameTimerGivesAStaminaPointForEachFiveMinutesPastTheCountdownUpToTheMaximum()
		{
			Session.LogIn();
			Session.Main();
			iLogin.Inst.MaxStamina = 50;
			iLogin.Inst.Stamina = 10;
			iLogin.Inst.setRemainChargeStaminaTime(100);
			iLogin.Inst.RemainChargeStaminaTimeStartup = System.DateTime.Now.AddSeconds(-701);
			Session.Pump(() => iLogin.Inst.Stamina != 10);
			Assert.Equal(13, iLogin.Inst.Stamina);
			Assert.InRange(iLogin.Inst.RemainChargeStaminaTime, 290, 299);

			iLogin.Inst.Stamina = 49;
			iLogin.Inst.RemainChargeStaminaTimeStartup = System.DateTime.Now.AddSeconds(-1000);
			Session.Pump(() => iLogin.Inst.Stamina != 49);
			Assert.Equal(50, iLogin.Inst.Stamina);
			Assert.Equal(0, iLogin.Inst.RemainChargeStaminaTime);
		}

		[Fact]
		public void ComingBackAfterThreeMinutesAwayTakesTheStaminaFromTheServerAgain()
		{
			Session.LogIn();
			Session.Main();
			EngineHost.RunFrame();
			int stamina = iLogin.Inst.Stamina;
			iLogin.Inst.Stamina = 0;
			foreach (float away in new[] { 100f, 181f })
			{
				EngineHost.SetPaused(true);
				float step = EngineHost.FrameStep;
				EngineHost.FrameStep = away;
				EngineHost.RunFrame();
				EngineHost.FrameStep = step;
				EngineHost.SetPaused(false);
				Assert.Equal(away >= 180f, WebClient.Instance.EventDelegate.OnSyncContentsDataTime != null);
			}
			Session.Pump(() => iLogin.Inst.Stamina == stamina);
		}

		[Fact]
		public void ConfirmingTheLogoutClearsTheAccountAndReturnsToTitle()
		{
			Session.LogIn();
			Session.Main();
			UIPanelMessageBox.m_attribute = 3001;
			GameMain.GetGameMain().ReponseMessageBox(UIPanelMessageBox.YES);
			EngineHost.RunFrame();
			Assert.Equal("Title", EngineHost.LoadedLevelName);
			Assert.Equal(string.Empty, iLogin.Inst.uid);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("NewGuestUID", "kept"));
			Assert.Equal(0, iLogin.Inst.ArrJoinChars[0].CharID);
		}

		[Fact]
		public void LegendCraftingRefusesCharactersThatStandInATeam()
		{
			Session.LogIn();
			Session.Main();
			Click("m_BtnTeam");
			Click("m_BtnLegendCharacter");
			Click("m_BtnMake");
			Session.Shown<UIPanelLegendCharacterConfirm>();
			UIPanelLegendCharacterConfirm._slot1 = iLogin.Inst.ArrChars[0].Slot;
			UIPanelLegendCharacterConfirm._slot2 = iLogin.Inst.ArrChars[1].Slot;
			UIPanelLegendCharacterConfirm._slot3 = iLogin.Inst.ArrChars[2].Slot;
			Click("m_btnOK");
			Assert.True(GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
			Assert.Null(WebClient.Instance.EventDelegate.OnMakeLegendChar);
		}
	}
}
