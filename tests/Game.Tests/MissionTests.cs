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

		[Fact]
		public void ASocialPointSentToAFriendCompletesItsMissionAndTheQuestWhoseRewardsArePaid()
		{
			Session.LogIn();
			Session.Main();
			FriendTests.AcceptTheWaitingRequest();
			Session.Click("m_BtnTabs1");
			Session.Click("GameMain/m_baseCameraAnchor/PanelFriend(Clone)/m_scrollView1/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)/m_BtnSendStamina");
			Session.Pump(() => Mission(3).ProgressType == (int)SytaLin.EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete);
			int gold = iLogin.Inst.GameMoney;
			Session.Click("m_BtnClose");
			Session.Click("m_BtnMission");
			UIMissionContents notDone = null;
			Session.Pump(() => (notDone = System.Array.Find(Object.FindObjectsOfType<UIMissionContents>(), cell => cell.gameObject.activeInHierarchy && cell.m_mission.MissionID == 1)) != null);
			Assert.False(notDone.m_BtnGet.activeSelf);
			Session.Click("m_BtnGet");
			Session.Pump(() => Mission(3).ProgressType == (int)SytaLin.EMISSION_PROGRESS_TYPE.eMissionProgressType_RecvReward);
			Assert.Equal(gold + 300, iLogin.Inst.GameMoney);

			// The same act completed the lobby's quest, claimed on the quest screen.
			Settle();
			Session.Click("m_BtnClose");
			Settle();
			Session.Click("m_BtnQuest");
			Settle();
			Assert.Equal("Quest_4(1/1)", Session.Shown<UIPanelQuest>().m_strTitle.text);
			Session.Click("m_BtnClaim");
			Session.Pump(() => Mission(4).ProgressType == (int)SytaLin.EMISSION_PROGRESS_TYPE.eMissionProgressType_RecvReward);
			Assert.Equal(gold + 500, iLogin.Inst.GameMoney);
		}

		/// <summary>
		/// Runs frames until the screen a click set going is in and no entry or exit is pending: the screens' buttons take no
		/// touch before.
		/// </summary>
		static void Settle()
		{
			for (int frame = 0; frame < 5; frame++)
				EngineHost.RunFrame();
			Session.Pump(() => UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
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
