using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FriendTests
	{
		[Fact]
		public void AnOtherAccountsRequestIsAcceptedAndATypedNameIsFoundAndAsked()
		{
			// The title's friend callbacks add to these lists without emptying them, once a process as the game runs; the
			// earlier tests' logins are gone.
			iLogin.Inst.ArrGameAcceptWaitFriends.Clear();
			iLogin.Inst.ArrGameRecommendFriends.Clear();
			Session.LogIn();
			Session.Main();
			Session.Pump(() => iLogin.Inst.ArrGameAcceptWaitFriends.Count > 0);
			Session.Click("m_BtnFriend");
			Session.Click("m_BtnTabs2");
			Session.Click("m_BtnFriendAccept");
			Session.Pump(() => iLogin.Inst.ArrGameFriends.Exists(friend => friend.NickName == "Char1001"));

			Session.Click("m_objInputBox");
			EngineHost.FinishKeyboard("Char1003");
			Session.Pump(() => GameObject.Find("m_scrollView4") != null);
			Session.Click("m_BtnFriendRequest");
			Session.Click("m_butOK");
			Session.Pump(() => Servers.GameServer.OtherPlayers().Exists(player => player.listAcceptWaitingFriendInfo.Exists(waiting => waiting.i64PID == iLogin.Inst.i64PID)));
		}
	}
}
