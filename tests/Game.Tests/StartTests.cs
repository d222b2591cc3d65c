using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using MuhanDefine;
using SytaLin;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		static readonly List<string> Scenes = new List<string>();

		/// <summary>
		/// Runs the start program's frames until done holds (at most 1500 frames), noting each scene loaded.
		/// </summary>
		static void RunUntil(Func<bool> done)
		{
			for (int frame = 0; frame < 1500 && !done(); ++frame)
			{
				EngineHost.RunFrame();
				if (Scenes[Scenes.Count - 1] != EngineHost.LoadedLevelName)
					Scenes.Add(EngineHost.LoadedLevelName);
				Thread.Sleep(10);
			}
			Assert.True(done());
		}

		/// <summary>
		/// Opens the first scene through the start program, as a run of the program does.
		/// </summary>
		static void Start()
		{
			EngineHost.Reset();
			Host.Program.Start();
			Scenes.Clear();
			Scenes.Add(EngineHost.LoadedLevelName);
		}

		/// <summary>
		/// A first run with empty PlayerPrefs: the notice page closed with the back key, the patch after OK on the Wi-Fi
		/// box, then touch to start.
		/// </summary>
		static void FirstRun()
		{
			EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "StartTests-" + Path.GetRandomFileName());
			Start();
			RunUntil(() => UnityEngine.Object.FindObjectOfType<WebViewObject>() != null);
			Host.Program.Command("key escape");
			RunUntil(() => GameObject.Find("m_butOKCenter") != null);
			Host.Program.Command("click m_butOKCenter");
			RunUntil(() => GameObject.Find("m_BtnTouchToStart") != null);
			Host.Program.Command("click m_BtnTouchToStart");
			RunUntil(() => EngineHost.LoadedLevelName == "Ingame");
		}

		/// <summary>
		/// Logo, Title (version check, patch, touch to start, guest registration and login), then Loading and, since a new
		/// guest's tutorial page is below 14, the tutorial battle in Ingame.
		/// </summary>
		[Fact]
		public void AFirstRunTakesANewGuestFromLogoThroughTitleToTheTutorialBattle()
		{
			FirstRun();
			Assert.Equal(new[] { "Logo", "Title", "Loading", "Ingame" }, Scenes);
			Assert.StartsWith("Guest", iLogin.Inst.uid);
			Assert.True(iLogin.Inst.i64PID > 0);
			Assert.Equal(3, iLogin.Inst.ArrChars.FindAll(character => character.PartyIdx > 0).Count);
			Assert.Equal(iLogin.Inst.uid, PlayerPrefs.GetString("NewGuestUID"));
		}

		/// <summary>
		/// The tutorial won by touches: the guide's next buttons, a guard, an attack on the guarding NPC (its HP here
		/// made short so the fight is not left to chance), the skill the guide points at, then the result's tutorial,
		/// which reports its progress, and the main button. A second start with the same PlayerPrefs goes to Main.
		/// </summary>
		[Fact]
		public void TheTutorialWonByTouchesReportsItsProgressAndTheNextStartGoesToTheLobby()
		{
			FirstRun();
			RunUntil(() => GameObject.Find("m_step7Next") != null);
			UIPanelTutorialIngame guide = UnityEngine.Object.FindObjectOfType<UIPanelTutorialIngame>();
			Host.Program.Command("touch m_step7Next");
			EngineHost.RunFrame();
			Host.Program.Command("hold 200 360");
			RunUntil(() => guide.GetCurrentPage() == 6);
			Host.Program.Command("release");
			EngineHost.RunFrame();
			Host.Program.Command("touch m_step7Next");
			EngineHost.RunFrame();
			InGameSystem.Instance.NPCCharacter.CurrentHP = 60;
			Host.Program.Command("hold 1000 360");
			RunUntil(() => guide.GetCurrentPage() == 10);
			Host.Program.Command("release");
			EngineHost.RunFrame();
			Host.Program.Command("touch m_step7Next");
			EngineHost.RunFrame();
			Host.Program.Command("touch m_SkillCollider");
			RunUntil(() => GameObject.Find("m_step2Next") != null);
			Assert.Equal(InGameUser.Player, InGameSystem.Instance.InGameRule.Winner);
			Host.Program.Command("touch m_step2Next");
			RunUntil(() => GameObject.Find("m_btnGoMain") != null);
			Host.Program.Command("touch m_btnGoMain");
			RunUntil(() => EngineHost.LoadedLevelName == "Main");
			Assert.InRange(UIPanelTutorial.GetCurrentPage(), 41, 1000);

			Start();
			RunUntil(() => EngineHost.LoadedLevelName == "Main");
			Assert.Equal(new[] { "Logo", "Title", "Loading", "Main" }, Scenes);
		}

		/// <summary>
		/// Once the server holds the tutorial stages cleared, the next run logs in as the same guest without a touch
		/// and goes from Title to the Main lobby.
		/// </summary>
		[Fact]
		public void ARunAfterTheTutorialStagesAreClearedLogsTheSameGuestIntoTheLobby()
		{
			FirstRun();
			string guest = iLogin.Inst.uid;
			CEndGameForStoryModeNotify cleared = null;
			WebClient.Instance.EventDelegate.OnEndGameForStoryMode = notify => cleared = notify;
			CEndGameForStoryModeRequest request = new CEndGameForStoryModeRequest();
			request.i32ActID = 1010;
			request.i32StageID = 3;
			request.eStageClearType = ESTAGE_CLEAR_TYPE.eStageClearType_Clear;
			WebClient.Instance.Command.EndGameForStoryMode(request);
			RunUntil(() => cleared != null);

			Start();
			RunUntil(() => EngineHost.LoadedLevelName == "Main");
			Assert.Equal(new[] { "Logo", "Title", "Loading", "Main" }, Scenes);
			Assert.Equal(guest, iLogin.Inst.uid);
			Assert.Equal(1, iLogin.Inst.isClearStage(1010, 3));
			Assert.NotNull(GameMain.GetGameMain());
		}
	}
}
