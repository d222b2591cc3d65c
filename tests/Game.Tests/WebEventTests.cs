using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WebEventTests
	{
		/// <summary>
		/// The lobby's web event button (on with the remote IsWebEventNotice) opens the event page the login named in a web view.
		/// </summary>
		[Fact]
		public void TheWebEventButtonOpensTheEventPageInAWebView()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnWebEventNotic");
			Session.Pump(() => GameObject.Find("UIPanelMain/m_BtnWebEventNotic/WebViewObject(Clone)") != null);
			Assert.StartsWith(Servers.ContentServer.NoticeURL + "?gameCode=", Assert.Single(EngineHost.OpenedUrls));
		}
	}
}
