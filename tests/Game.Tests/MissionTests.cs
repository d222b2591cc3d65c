using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MissionTests
	{
		static iMission Mission(int missionID)
		{
			return iLogin.Inst.ArrMissionInfo.Find(info => info.MissionID == missionID);
		}

		/// <summary>
		/// Sends a social point to the friend who asked first: it completes Mission_3 (daily) and Quest_4 (an event mission), whose
		/// mission-complete popup then shows over the friend screen.
		/// </summary>
		internal static UIPanelMissionReward SendASocialPoint()
		{
			FriendTests.AcceptTheWaitingRequest();
			Session.Click("m_BtnTabs1");
			Session.Click(FriendTests.FirstRow(1, "m_BtnSendStamina"));
			return Session.Shown<UIPanelMissionReward>();
		}

		[Fact]
		public void ASocialPointSentToAFriendCompletesTheQuestClaimedOnItsPopupAndTheMissionClaimedOnTheMissionScreen()
		{
			Session.LogIn();
			Session.Main();
			UIPanelMissionReward popup = SendASocialPoint();
			Session.Pump(() => popup.m_labelGold.text == "200");
			Assert.Equal("Quest_4", popup.m_strMissionTitle.text);
			int gold = iLogin.Inst.GameMoney;
			Session.Click("m_BtnGetReward");
			Session.Pump(() => Mission(4).ProgressType == (int)SytaLin.EMISSION_PROGRESS_TYPE.eMissionProgressType_RecvReward);
			Assert.Equal(gold + 200, iLogin.Inst.GameMoney);
			Assert.False(GameMain.GetGameMain().m_panelMain.m_BtnQuest.activeSelf);

			Settle();
			Session.Click("m_BtnClose");
			Settle();
			Session.Click("m_BtnMission");
			UIMissionContents notDone = null;
			Session.Pump(() => (notDone = System.Array.Find(Object.FindObjectsOfType<UIMissionContents>(), cell => cell.gameObject.activeInHierarchy && cell.m_mission.MissionID == 1)) != null);
			Assert.False(notDone.m_BtnGet.activeSelf);
			Session.Click("m_BtnGet");
			Session.Pump(() => Mission(3).ProgressType == (int)SytaLin.EMISSION_PROGRESS_TYPE.eMissionProgressType_RecvReward);
			Assert.Equal(gold + 500, iLogin.Inst.GameMoney);
		}

		/// <summary>
		/// The popup reads the back key itself and claims (its Update): GameMain leaves the key to it (PopupWindow), so the claim's answer
		/// hides it alone, no exit of GameMain's is left pending and the lobby's menu takes clicks again.
		/// </summary>
		[Fact]
		public void TheBackKeyOnTheMissionCompletePopupClaimsAndTheLobbyThenStillTakesClicks()
		{
			Session.LogIn();
			Session.Main();
			UIPanelMissionReward popup = SendASocialPoint();
			Session.Pump(() => popup.m_labelGold.text == "200");
			Settle();
			// GameMain reads the key only once the click timer has run out, as it has in a run a few seconds after the popup shows.
			Session.Pump(() => UIEventListener._OnClickEnabledTime <= 0f);
			int gold = iLogin.Inst.GameMoney;
			Host.Program.Command("key escape");
			EngineHost.RunFrame();
			// The claim's answer is back before the next frame, as in a run (a frame of the start program takes 33 ms): an exit of
			// GameMain's, had it popped the popup too, would still be pending when the answer hides the popup.
			System.Threading.Thread.Sleep(1000);
			Session.Pump(() => Mission(4).ProgressType == (int)SytaLin.EMISSION_PROGRESS_TYPE.eMissionProgressType_RecvReward);
			Assert.Equal(gold + 200, iLogin.Inst.GameMoney);
			Assert.False(popup.gameObject.activeSelf);
			Settle();
			Assert.Equal(0, UIPanelAnimListener.Instance.GetAnimPanelCount());

			Session.Click("m_BtnMission");
			Session.Shown<UIPanelMission>();
			Session.Pump(() => UIPanelAnimScene.GetCurrentScene().name == "6Mission");
		}

		/// <summary>
		/// Runs frames until the screen a click set going is in and no entry or exit is pending: the screens' buttons take no
		/// touch before.
		/// </summary>
		internal static void Settle()
		{
			for (int frame = 0; frame < 5; frame++)
				EngineHost.RunFrame();
			Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
		}

		/// <summary>
		/// A won 1010-1, sent as the story result sends it, completes the missions of that stage (Mission_1, daily, and Mission_2), as
		/// GameMain's story end callback reads them from the notify.
		/// </summary>
		[Fact]
		public void AWonStoryStageCompletesTheMissionsOfThatStage()
		{
			Session.LogIn();
			bool answered = false;
			WebClient.Instance.EventDelegate.OnEndGameForStoryMode = notify => answered = GameMain.EndGameForStoryModeCallback(notify);
			WebClient.Instance.Command.EndGameForStoryMode(new SytaLin.CEndGameForStoryModeRequest { i32ActID = 1010, i32StageID = 1, eStageClearType = SytaLin.ESTAGE_CLEAR_TYPE.eStageClearType_Clear });
			Session.Pump(() => answered);
			Assert.Equal((int)SytaLin.EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete, Mission(1).ProgressType);
			Assert.Equal((int)SytaLin.EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete, Mission(2).ProgressType);
		}

		[Fact]
		public void TheServerRefusesTheRewardOfAMissionNotDone()
		{
			Session.LogIn();
			SytaLin.CRewardMissionNotify answer = null;
			WebClient.Instance.EventDelegate.OnRewardMission = notify => answer = notify;
			SytaLin.CRewardMissionRequest request = new SytaLin.CRewardMissionRequest();
			request.i32MissionID = 1;
			WebClient.Instance.Command.RewardMission(request);
			Session.Pump(() => answer != null);
			Assert.False(answer.Result);
			Assert.Equal((int)SytaLin.eErrorCode.eErrorCode_Failed_CanNotRecvMissionRewards, answer.ErrorCode);
		}
	}
}
