using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ChatTests
	{
		[Fact]
		public void ALineTypedOnTheChatScreenComesBackOverTheChannelWithItsSlangMasked()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnTalk");
			Session.Click("m_BtnInputText");
			EngineHost.FinishKeyboard("hello badword");
			Session.Pump(() => Object.FindObjectsOfType<UIChatContents>().Any(line => line.m_strMessage.text == "hello *******"));
			Assert.Contains(Object.FindObjectsOfType<UIChatContents>(), line => line.m_strUser.text == MuhanDefine.iLogin.Inst.nickname);
		}
	}
}
