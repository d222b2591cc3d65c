using System;
using System.IO;
using System.Collections.Generic;
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TitleTests
	{
		/// <summary>
		/// Opens the first scene through the start program with empty PlayerPrefs but those the test sets; the start-up
		/// notice is already marked "not today" unless the test sets its key.
		/// </summary>
		static void StartProgram(params string[] prefs)
		{
			EngineHost.Reset();
			EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "TitleTests-" + Path.GetRandomFileName());
			PlayerPrefs.SetString(Servers.ContentServer.NoticeURL, DateTime.Now.AddDays(1).ToBinary().ToString());
			for (int i = 0; i + 1 < prefs.Length; i += 2)
				PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
			Host.Program.Start();
		}

		static GameObject Find(string name)
		{
			return GameObject.Find(name);
		}

		/// <summary>
		/// A Korean player who has not agreed gets the terms and goes on only once both boxes are checked;
		/// one who agreed before (isAgreement, stored at login) goes straight to the version check and patch.
		/// </summary>
		[Fact]
		public void AKoreanPlayerWhoHasNotAgreedGoesOnOnlyWithBothBoxesChecked()
		{
			EngineHost.SystemLanguage = SystemLanguage.Korean;
			try
			{
				string terms = File.ReadAllText(Path.Combine(EngineHost.DataRoot, "Resources", "Text", "TermsOfService.txt")).TrimStart('\uFEFF');
				StartProgram();
				Session.Pump(() => UnityEngine.Object.FindObjectOfType<GameTitle>() != null && UnityEngine.Object.FindObjectOfType<GameTitle>().m_strTermofService.text == terms);
				GameTitle title = UnityEngine.Object.FindObjectOfType<GameTitle>();
				title.m_check_agreement2.radioButtonRoot = null;
				title.m_check_agreement2.isChecked = false;
				Session.Click(Find("m_BtnNext_agreement"));
				Assert.Equal(KeyTextReader.Instance.Get("CheckAgreement"), title.m_panel_msgbox.m_strMsg.text);
				Session.Click(Find("m_butOKCenter"));
				title.m_check_agreement2.isChecked = true;
				Session.Click(Find("m_BtnNext_agreement"));
				Session.Pump(() => Find("m_butOKCenter") != null);
				Assert.Null(Find("m_panel_agreement"));

				StartProgram();
				PlayerPrefs.SetInt("isAgreement", 1);
				Session.Pump(() => Find("m_butOKCenter") != null);
				Assert.NotEqual(terms, UnityEngine.Object.FindObjectOfType<GameTitle>().m_strTermofService.text);
			}
			finally
			{
				EngineHost.SystemLanguage = SystemLanguage.English;
			}
		}

		/// <summary>
		/// Version check error 3 (client too old): OK opens the store page. Error 4 (server closed): the server's text,
		/// and OK loads the Title afresh.
		/// </summary>
		[Fact]
		public void AVersionCheckErrorSendsAnOldClientToTheStoreAndAClosedServerBackToTheTitle()
		{
			try
			{
				Servers.ContentServer.ErrorCode = 3;
				StartProgram();
				Session.Pump(() => Find("m_butOKCenter") != null);
				Session.Click(Find("m_butOKCenter"));
				Assert.Equal(new[] { "market://details?id=" + EngineHost.BundleIdentifier }, EngineHost.OpenedUrls);

				Servers.ContentServer.ErrorCode = 4;
				Servers.ContentServer.ClosedServerText = "Closed until noon";
				StartProgram();
				Session.Pump(() => Find("m_butOKCenter") != null);
				GameTitle title = UnityEngine.Object.FindObjectOfType<GameTitle>();
				Assert.Equal("Closed until noon", title.m_panel_msgbox.m_strMsg.text);
				Session.Click(Find("m_butOKCenter"));
				Session.Pump(() => UnityEngine.Object.FindObjectOfType<GameTitle>() != title && Find("m_butOKCenter") != null);
				Assert.Empty(EngineHost.OpenedUrls);
			}
			finally
			{
				Servers.ContentServer.ErrorCode = 0;
				Servers.ContentServer.ClosedServerText = null;
			}
		}

		/// <summary>
		/// The version check names a notice page: it shows before the patch's Wi-Fi box, the back key closes it and marks it
		/// in PlayerPrefs[url], and a page so marked is skipped.
		/// </summary>
		[Fact]
		public void TheNoticePageShowsBeforeThePatchAndIsSkippedOnceMarked()
		{
			string url = Servers.ContentServer.NoticeURL;
			StartProgram(url, DateTime.Now.AddDays(-1).ToBinary().ToString());
			Session.Pump(() => UnityEngine.Object.FindObjectOfType<WebViewObject>() != null);
			Assert.Null(Find("m_butOKCenter"));
			Host.Program.Command("key escape");
			Session.Pump(() => Find("m_butOKCenter") != null);
			Assert.Null(UnityEngine.Object.FindObjectOfType<WebViewObject>());
			string marked = PlayerPrefs.GetString(url);
			Assert.True(DateTime.FromBinary(long.Parse(marked)) > DateTime.Now);

			StartProgram(url, marked);
			Session.Pump(() => Find("m_butOKCenter") != null);
			Assert.Null(UnityEngine.Object.FindObjectOfType<WebViewObject>());
		}

		/// <summary>
		/// Facebook is not logged in, so the title takes the guest path: the guest saved in NewGuestUID logs in
		/// without a touch to start.
		/// </summary>
		[Fact]
		public void WithoutAFacebookSessionTheSavedGuestLogsInWithoutATouch()
		{
			Session.LogIn();
			string guest = iLogin.Inst.uid;
			StartProgram("NewGuestUID", guest);
			Session.Pump(() => Find("m_butOKCenter") != null);
			Session.Click(Find("m_butOKCenter"));
			Session.Pump(() => EngineHost.LoadedLevelName == "Loading" || Find("m_BtnTouchToStart") != null);
			Assert.Equal("Loading", EngineHost.LoadedLevelName);
			Assert.Equal(guest, iLogin.Inst.uid);
			Assert.Equal(SytaLin.EPLATFORM_TYPE.ePlatformType_Guest, iLogin.Inst.ePlatformType);
		}

		/// <summary>
		/// The Loading scene shows an eyecatch from the count the language file gives and, some frames later, loads
		/// the scene named in GameLoading._LoadingScene.
		/// </summary>
		[Fact]
		public void TheLoadingSceneShowsAnEyecatchThenLoadsTheSceneNamed()
		{
			string next = GameLoading._LoadingScene;
			try
			{
				StartProgram();
				GameLoading._LoadingScene = "Logo";
				Define.Instance.LoadSceneLevel("Loading");
				Session.Pump(() => EngineHost.LoadedLevelName == "Loading");
				Assert.StartsWith("Eyecatch_001", UnityEngine.Object.FindObjectOfType<GameLoading>().m_cameras[0].transform.GetChild(0).name);
				int frames = 0;
				Session.Pump(() => ++frames > 0 && EngineHost.LoadedLevelName == "Logo");
				Assert.True(frames > 5);
			}
			finally
			{
				GameLoading._LoadingScene = next;
			}
		}
	}
}
