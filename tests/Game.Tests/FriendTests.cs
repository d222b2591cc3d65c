using System.Linq;
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FriendTests
	{
		/// <summary>
		/// A button of the first row of the friend screen's list (1 friends, 2 requests waiting): the row, not the blank cell the
		/// list copies while it fills.
		/// </summary>
		internal static string FirstRow(int list, string button)
		{
			return "GameMain/m_baseCameraAnchor/PanelFriend(Clone)/m_scrollView" + list + "/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)/" + button;
		}

		/// <summary>
		/// On the friend screen's waiting tab, accepts the request the first other account sends each new player.
		/// </summary>
		internal static void AcceptTheWaitingRequest()
		{
			Session.Pump(() => iLogin.Inst.ArrGameAcceptWaitFriends.Count > 0);
			Session.Click("m_BtnFriend");
			// The screen opens its first tab once it is in: a tab touched before would be replaced by it.
			MissionTests.Settle();
			Session.Click("m_BtnTabs2");
			Session.Click(FirstRow(2, "m_BtnFriendAccept"));
			Session.Pump(() => iLogin.Inst.ArrGameFriends.Exists(friend => friend.NickName == "Char1001"));
		}

		[Fact]
		public void ADeclinedRequestLeavesTheWaitingList()
		{
			Session.LogIn();
			Session.Main();
			Session.Pump(() => iLogin.Inst.ArrGameAcceptWaitFriends.Count > 0);
			Session.Click("m_BtnFriend");
			// The screen opens its first tab once it is in: a tab touched before would be replaced by it.
			MissionTests.Settle();
			Session.Click("m_BtnTabs2");
			string recommended = "GameMain/m_baseCameraAnchor/PanelFriend(Clone)/m_tabObjects2/m_scrollView3/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)/";
			Session.Pump(() => GameObject.Find(recommended + "m_BtnFriendRequest") != null);
			Assert.Null(GameObject.Find(recommended + "m_BtnSendStamina"));
			int waiting = iLogin.Inst.ArrGameAcceptWaitFriends.Count;
			Session.Click(FirstRow(2, "m_BtnDeleteAcceptFriend"));
			Session.Pump(() => iLogin.Inst.ArrGameAcceptWaitFriends.Count == waiting - 1);
		}

		[Fact]
		public void AFriendDeletedFromTheFriendListLeavesBothAccountsLists()
		{
			Session.LogIn();
			Session.Main();
			AcceptTheWaitingRequest();
			Session.Click("m_BtnTabs1");
			int friends = iLogin.Inst.ArrGameFriends.Count;
			long deleted = iLogin.Inst.ArrGameFriends[0].i64PID;
			Session.Click(FirstRow(1, "m_BtnDelete"));
			Session.Click("m_butOK");
			Session.Pump(() => iLogin.Inst.DailyDelFriendCnt == 1);
			Assert.Equal(friends - 1, iLogin.Inst.ArrGameFriends.Count);
			Assert.DoesNotContain(Servers.GameServer.OtherPlayers().Find(player => player.i64PID == deleted).listFriendInfo, friend => friend.i64PID == iLogin.Inst.i64PID);
		}

		/// <summary>
		/// The first clear of the stage the remote FacebookInvite value names queues 100FacebookInvite after the review box; with
		/// nobody signed in to Facebook its link only starts the Facebook login, and no invite is set going.
		/// </summary>
		[Fact]
		public void TheFirstClearOfTheInviteStageShowsTheFacebookInviteWhoseLinkOnlyStartsTheLogin()
		{
			Session.LogIn();
			GameMain._ClearFirstLastActNo = 1010;
			GameMain._ClearFirstLastStageNo = 1;
			Session.Main();
			Session.Click("m_butCancel");
			UIPanelFBInvite invite = Session.Shown<UIPanelFBInvite>();
			Session.Click("m_BtnLinkFriend");
			Assert.Null(FacebookManager.Instance.sendInviteComplete);
			Session.Click("GameMain/m_baseCameraAnchor/PanelFBInvite(Clone)/m_BtnClose");
			Session.Pump(() => !invite.gameObject.activeSelf);
			Assert.False(invite.gameObject.activeSelf);
		}

		/// <summary>
		/// A social point sent to a friend keeps its wait at the next login: the friend list brings it back and a second send is refused.
		/// </summary>
		[Fact]
		public void ASecondSocialPointToAFriendInsideTheWaitIsRefusedAfterANewLogin()
		{
			Session.LogIn();
			Session.Main();
			MissionTests.SendASocialPoint();
			long friendPID = iLogin.Inst.ArrRefreshFriendTimeInfo.Find(wait => wait.RefreshFriendType == 1).UID;
			Session.LogIn(iLogin.Inst.uid);
			Assert.Contains(iLogin.Inst.ArrRefreshFriendTimeInfo, wait => wait.UID == friendPID && wait.RefreshFriendType == 1 && wait.RemainRefreshSec > 0);
			SytaLin.CSendSocialPointToFriendNotify answer = null;
			WebClient.Instance.EventDelegate.OnSendSocialPointToFriend = notify => answer = notify;
			WebClient.Instance.Command.SendSocialPointToFriend(new SytaLin.CSendSocialPointToFriendRequest { i64FriendPID = friendPID });
			Session.Pump(() => answer != null);
			Assert.False(answer.Result);
			Assert.Equal((int)SytaLin.eErrorCode.eErrorCode_Failed_CanNotSendSocialPointToFriend, answer.ErrorCode);
		}

		/// <summary>
		/// A friend taken as the helper on the story team screen keeps its selected button alone when its row checks the
		/// friend's wait again 20 seconds later.
		/// </summary>
		[Fact]
		public void AHelperTakenOnTheTeamScreenStaysSelectedWhenItsRowChecksTheWaitAgain()
		{
			Session.LogIn();
			Session.Main();
			AcceptTheWaitingRequest();
			MissionTests.Settle();
			Session.Click("GameMain/m_baseCameraAnchor/PanelFriend(Clone)/m_BtnClose");
			MissionTests.Settle();
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Pump(() => Object.FindObjectsOfType<UIPanelMainStageContents>().Any(row => row.m_idnr == 1));
			Session.Click(Object.FindObjectsOfType<UIPanelMainStageContents>().First(row => row.m_idnr == 1).m_butEntry);
			Session.Shown<UIPanelMainTeam>();
			UIPanelSupportContents helper = null;
			Session.Pump(() => (helper = System.Array.Find(Object.FindObjectsOfType<UIPanelSupportContents>(), row => row.gameObject.activeInHierarchy && row.m_BtnUnSelect.activeSelf)) != null);
			Session.Click(helper.m_BtnUnSelect);
			Assert.True(helper.m_BtnSelect.activeSelf);
			for (int frame = 0; frame < 21 * 30; frame++)
				EngineHost.RunFrame();
			Assert.True(helper.m_BtnSelect.activeSelf);
			Assert.False(helper.m_BtnUnSelect.activeSelf);
			Assert.False(helper.m_objWaiting.activeSelf);
		}

		[Fact]
		public void AnOtherAccountsRequestIsAcceptedAndATypedNameIsFoundAndAsked()
		{
			Session.LogIn();
			Session.Main();
			AcceptTheWaitingRequest();

			Session.Click("m_objInputBox");
			EngineHost.FinishKeyboard("Char1003");
			Session.Pump(() => GameObject.Find("m_scrollView4") != null);
			Session.Click("m_BtnFriendRequest");
			Session.Click("m_butOK");
			Session.Pump(() => Servers.GameServer.OtherPlayers().Exists(player => player.listAcceptWaitingFriendInfo.Exists(waiting => waiting.i64PID == iLogin.Inst.i64PID)));
		}
	}
}
