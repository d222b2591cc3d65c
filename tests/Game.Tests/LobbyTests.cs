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
		/// A logged-in guest in Main with the screen built from its prefab, after its first frame; the team list the
		/// character screens share is a prefab too.
		/// </summary>
		internal static T Open<T>() where T : MonoBehaviour
		{
			Session.LogIn();
			Session.Prefab("TestResources/Prefab/Popup/PanelTeamList", typeof(UIPanelTeamList), typeof(UIPanel));
			T screen = (T)Session.OpenMain(typeof(T))[0];
			EngineHost.RunFrame();
			return screen;
		}

		[Fact]
		public void TheNicknameTypedInUIPanelNickBecomesThePlayersNickname()
		{
			UIPanelNick panel = Open<UIPanelNick>();
			Session.Click(panel.m_BtnNickEditbox);
			EngineHost.FinishKeyboard("Brave Rix");
			EngineHost.RunFrame();
			Session.Click(panel.m_BtnOK);
			Session.Pump(() => iLogin.Inst.nickname == "Brave Rix");
			Assert.Equal(1, iLogin.Inst.i16NickNameChangeCnt);
			Assert.Equal("Brave Rix", iLogin.Inst.ArrPlayerServerInfo.Find(shard => shard.i32ShardID == iLogin.Inst.CurrentServerNo).strNickName);
		}

		[Fact]
		public void UIPanelNickRefusesShortAndPunctuatedNicknamesWithoutARequest()
		{
			UIPanelNick panel = Open<UIPanelNick>();
			string nickname = iLogin.Inst.nickname;
			foreach (string typed in new[] { "B", "Brave!Rix" })
			{
				Session.Click(panel.m_BtnNickEditbox);
				EngineHost.FinishKeyboard(typed);
				EngineHost.RunFrame();
				Session.Click(panel.m_BtnOK);
			}
			Assert.Null(WebClient.Instance.EventDelegate.OnChangeNickName);
			Assert.Equal(nickname, iLogin.Inst.nickname);
		}

		[Fact]
		public void UIPanelOptionSavesTheSoundSettingAndTakesThePrivacySettingFromTheServer()
		{
			UIPanelOption panel = Open<UIPanelOption>();
			Define._isMyPhotoShow = 0;
			Define._isReceiveKakao = 1;
			Session.Click(panel.m_BtnBGMPlay[1].gameObject);
			Assert.Equal(0, PlayerPrefs.GetInt("_isBGMPlay", 1));

			Session.Click(panel.m_BtnShowMyPhoto[0].gameObject);
			Session.Pump(() => Define._isMyPhotoShow == 1);
			Assert.Equal(1, PlayerPrefs.GetInt("_isMyPhotoShow"));
			Assert.Equal(1, PlayerPrefs.GetInt("_isReceiveKakao"));
			Assert.True(panel.m_BtnShowMyPhoto[0].isChecked);
		}

		[Fact]
		public void UIPanelVIPTodayClaimsTheDailyRewardIntoTheMailBoxOnce()
		{
			UIPanelVIPToday panel = Open<UIPanelVIPToday>();
			int mail = iLogin.Inst.MailCnt;
			Assert.True(panel.m_BtnGetReward.collider.enabled);
			Session.Click(panel.m_BtnGetReward);
			Session.Pump(() => iLogin.Inst.vipInfo.bIsDailyReward);
			Assert.Equal(mail + 1, iLogin.Inst.MailCnt);
			Assert.False(panel.m_BtnGetReward.collider.enabled);
		}

		[Fact]
		public void AFailedPostAsksToRetryAndOKSendsTheSameRequestAgain()
		{
			Session.LogIn();
			Session.OpenMain();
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
		public void ThePanelTableBuildsTheNamedScreenForTheLobbyOnScreenEachTimeMainIsEntered()
		{
			Session.LogIn();
			EngineHost.RegisterPrefab("TestResources/Prefab/Popup/PanelMail", new EngineHost.SceneObject("PanelMail", null, typeof(UIPanelMailBox), typeof(UIPanel), typeof(UIPanelAnimPlayer)));
			EngineHost.SceneObject scenes = new EngineHost.SceneObject("AnimationPanelScene", null);
			scenes.Children = new[] { new EngineHost.SceneObject("1Main", null, typeof(UIPanelAnimScene)), new EngineHost.SceneObject("20Mail", null, typeof(UIPanelAnimScene)) };
			UIPanelAnimActivity.RemoveAnimDelegateFunc();
			EngineHost.RegisterScene("Main", new EngineHost.SceneObject("GameMain", "GameState", typeof(GameMain)), new EngineHost.SceneObject("UIPanelMain", null, typeof(UIPanelMain)), scenes);
			for (int visit = 0; visit < 2; ++visit)
			{
				EngineHost.LoadFirstScene("Main");
				EngineHost.RunFrame();
				UIPanelAnimActivity.CreateAnimPanelScene("20Mail");
				UIPanelMailBox mailBox = GameMain.GetGameMain().GetPanelMailBox();
				Assert.NotNull(mailBox);
				Assert.Same(mailBox.GetComponent<UIPanelAnimPlayer>(), GameMain.GetGameMain().find_UIPanelAnimScene("20Mail").m_introPanelBehaviour[0]);
			}
		}

		[Fact]
		public void UIMainGameTimerGivesAStaminaPointForEachFiveMinutesPastTheCountdownUpToTheMaximum()
		{
			Session.LogIn();
			Session.OpenMain();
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
			Session.OpenMain();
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
			Session.OpenMain();
			EngineHost.RegisterScene("Title", new EngineHost.SceneObject("Title", null));
			UIPanelMessageBox.m_attribute = 3001;
			GameMain.GetGameMain().ReponseMessageBox(UIPanelMessageBox.YES);
			EngineHost.RunFrame();
			Assert.Equal("Title", EngineHost.LoadedLevelName);
			Assert.Equal(string.Empty, iLogin.Inst.uid);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("NewGuestUID", "kept"));
			Assert.Equal(0, iLogin.Inst.ArrJoinChars[0].CharID);
		}

		[Fact]
		public void SwitchingToANewServerCarriesTheAccountToTheTitleLogin()
		{
			UIPanelServerSelect panel = Open<UIPanelServerSelect>();
			EngineHost.RegisterScene("Title", new EngineHost.SceneObject("Title", null));
			panel.m_selectedID = iLogin.Inst.CurrentServerNo;
			UIPanelMessageBox.m_attribute = UIPanelMessageBox.NO;
			Session.Click(panel.m_BtnSwitchServer);
			Assert.Equal(UIPanelMessageBox.UNDEFIND, UIPanelMessageBox.m_attribute);

			panel.m_selectedID = 2;
			Session.Click(panel.m_BtnSwitchServer);
			Assert.Equal(UIPanelMessageBox.NEWBIESERVER, UIPanelMessageBox.m_attribute);
			panel.ReponseMessageBox(UIPanelMessageBox.YES);
			bool reselect = GameTitle._bIsReselectServer;
			GameTitle._bIsReselectServer = false;
			EngineHost.RunFrame();
			Assert.Equal("Title", EngineHost.LoadedLevelName);
			Assert.True(reselect);
			Assert.Equal(2, GameTitle._i32ServerID);
			Assert.Equal(iLogin.Inst.uid, GameTitle._strUID);
			Assert.Equal(iLogin.Inst.i64PID, GameTitle._i64PID);
		}

		[Fact]
		public void TheLobbyShowsItsQueuedPopupsOneAtATimeInTheirOrder()
		{
			Session.LogIn();
			UIPanelMessageBox.m_attribute = UIPanelMessageBox.NO;
			iLogin.Inst.CalledCnt = 2;
			GameTitle._AttendanceReward.DailyID = -1;
			GameMain._ClearFirstLastActNo = 1010;
			GameMain._ClearFirstLastStageNo = 3;
			Session.OpenMain();
			EngineHost.RunFrame();
			GameObject lobby = Object.FindObjectOfType<UIPanelMain>().gameObject;
			lobby.AddComponent<BoxCollider>();
			lobby.SendMessage("onEventAnimation", 820);
			Session.Pump(() => UIPanelMessageBox.m_attribute == 26);
			Assert.Equal(2, iLogin.Inst.CalledCnt);

			GameMain.GetGameMain().ShowLobbyWindowProcess();
			Session.Pump(() => UIPanelMessageBox.m_attribute == 50);
			Assert.Equal(0, iLogin.Inst.CalledCnt);
		}

		[Fact]
		public void LegendCraftingRefusesCharactersThatStandInATeam()
		{
			UIPanelLegendCharacterConfirm panel = Open<UIPanelLegendCharacterConfirm>();
			UIPanelLegendCharacterConfirm._cinfo = StaticData.Instance.GetLegendCharRecipe[0];
			UIPanelLegendCharacterConfirm._slot1 = iLogin.Inst.ArrChars[0].Slot;
			UIPanelLegendCharacterConfirm._slot2 = iLogin.Inst.ArrChars[1].Slot;
			UIPanelLegendCharacterConfirm._slot3 = iLogin.Inst.ArrChars[2].Slot;
			Session.Click(panel.m_btnOK);
			Assert.True(GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
			Assert.Null(WebClient.Instance.EventDelegate.OnMakeLegendChar);
		}
	}
}
