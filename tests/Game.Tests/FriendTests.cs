using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class FriendTests
	{
		[Fact]
		public void AFriendRequestWaitsForTheOtherPlayerWhoseAcceptMakesThemFriends()
		{
			Session.LogIn();
			string firstUid = iLogin.Inst.uid;
			iFriend first = new iFriend();
			first.i64PID = iLogin.Inst.i64PID;
			first.NickName = iLogin.Inst.nickname;
			Session.LogIn();
			long secondPid = iLogin.Inst.i64PID;
			UIFriendContents row = (UIFriendContents)Session.OpenMain(typeof(UIFriendContents))[0];
			row.initialize(first);
			Session.Click(row.m_BtnFriendRequest);
			Session.Click(GameMain.GetGameMain().m_panel_msgbox.m_butOK);
			Session.Pump(() => WebClient.Instance.EventDelegate.OnRequestGameFriend != null && GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);

			Session.LogIn(firstUid);
			Session.Pump(() => iLogin.Inst.ArrGameAcceptWaitFriends.Count == 1);
			Assert.Equal(secondPid, iLogin.Inst.ArrGameAcceptWaitFriends[0].i64PID);
			row = (UIFriendContents)Session.OpenMain(typeof(UIFriendContents))[0];
			row.initialize(iLogin.Inst.ArrGameAcceptWaitFriends[0]);
			Session.Click(row.m_BtnFriendAccept);
			Session.Pump(() => iLogin.Inst.ArrGameFriends.Count == 1);
			Assert.Equal(secondPid, iLogin.Inst.ArrGameFriends[0].i64PID);
		}
	}
}
