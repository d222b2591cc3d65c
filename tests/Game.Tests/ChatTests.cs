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

		/// <summary>
		/// A chat line that comes back over the channel in a battle goes to the battle's message panel (InGamePanelMSG, on
		/// InGameUI.m_PanelIngameMSG), which puts its chat box's back under the box and shows the box only for a notice; the
		/// chat system keeps the line.
		/// </summary>
		[Fact]
		public void AChatLineThatComesInABattleGoesToTheBattlesMessagePanelAndShowsNothing()
		{
			Session.LogIn();
			Session.Main();
			Session.Pump(() => Object.FindObjectOfType<UIPanelMainTop>().m_strChatContentsText.Text == "Notify101");
			Session.Click("m_BtnStartStory");
			Session.Click("CustomContents0001");
			Session.Click("m_butEntry");
			Session.Click("m_BtnStart");
			Session.Pump(() => EngineHost.LoadedLevelName == "Ingame" && InGameSystem.Instance != null);
			InGamePanelMSG panel = InGameSystem.Instance.m_InGameUI.m_PanelIngameMSG.GetComponent<InGamePanelMSG>();
			UIMainChatSystem.Instance.SendChatMessage("hello");
			Session.Pump(() => Enumerable.Range(0, 30).Select(UIMainChatSystem.Instance.GetReceivedMsgDicByIndex).Any(line => line != null && line.ContainsKey("message") && (string)line["message"] == "hello"));
			Assert.Same(panel.m_chatContents.transform, panel.m_spriteChatBack.transform.parent);
			Assert.Same(InGameSystem.Instance.m_InGameUI.m_PanelMSG, panel);
			Assert.False(panel.m_chatContents.activeSelf);
		}
	}
}
