using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FriendTests
	{
		/// <summary>
		/// On the friend screen's waiting tab, accepts the request the first other account sends each new player.
		/// </summary>
		internal static void AcceptTheWaitingRequest()
		{
			Session.Pump(() => iLogin.Inst.ArrGameAcceptWaitFriends.Count > 0);
			Session.Click("m_BtnFriend");
			Session.Click("m_BtnTabs2");
			Session.Click("m_BtnFriendAccept");
			Session.Pump(() => iLogin.Inst.ArrGameFriends.Exists(friend => friend.NickName == "Char1001"));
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
