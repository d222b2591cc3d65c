using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using MuhanDefine;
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
		/// A first run with empty PlayerPrefs: Logo, Title (version check, the patch after OK on the Wi-Fi box, touch to
		/// start, guest registration and login), then Loading and, since a new guest's tutorial page is below 14, the
		/// tutorial battle in Ingame.
		/// </summary>
		[Fact]
		public void AFirstRunTakesANewGuestFromLogoThroughTitleToTheTutorialBattle()
		{
			EngineHost.Reset();
			EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "StartTests-" + Path.GetRandomFileName());
			Host.Program.Start();
			Scenes.Clear();
			Scenes.Add(EngineHost.LoadedLevelName);
			RunUntil(() => GameObject.Find("m_butOKCenter") != null);
			Host.Program.Command("click m_butOKCenter");
			RunUntil(() => GameObject.Find("m_BtnTouchToStart") != null);
			Host.Program.Command("click m_BtnTouchToStart");
			RunUntil(() => EngineHost.LoadedLevelName == "Ingame");
			Assert.Equal(new[] { "Logo", "Title", "Loading", "Ingame" }, Scenes);
			Assert.StartsWith("Guest", iLogin.Inst.uid);
			Assert.True(iLogin.Inst.i64PID > 0);
			Assert.Equal(3, iLogin.Inst.ArrChars.Count);
			Assert.Equal(iLogin.Inst.uid, PlayerPrefs.GetString("NewGuestUID"));
		}
	}
}
