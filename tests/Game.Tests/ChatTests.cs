using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	public class ChatTests
	{
		static IEnumerable<Dictionary<string, object>> Received()
		{
			UIMainChatSystem chat = UIMainChatSystem.Instance;
			return Enumerable.Range(0, chat.GetBackgroundReceivedMsgCount()).Select(chat.GetReceivedMsgDicByIndex);
		}

		[Fact]
		public void TheLobbyJoinsAChatChannelAndASentLineComesBackOnIt()
		{
			Session.LogIn();
			Session.Main();
			Session.Pump(() => Received().Any(message => (string)message["protocolname"] == "public_channel_join_ack"));
			UIMainChatSystem.Instance.SendChatMessage("hello lobby");
			Session.Pump(() => Received().Any(message => (string)message["protocolname"] == "public_channel_message"));
			Dictionary<string, object> line = Received().Last();
			Assert.Equal("hello lobby", line["message"]);
			Assert.Equal(MuhanDefine.iLogin.Inst.nickname, line["nickname"]);
			Assert.Equal((long)UIMainChatSystem.Instance.GetCurrentChannel(), line["channel"]);
		}
	}
}
