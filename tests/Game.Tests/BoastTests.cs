using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class BoastTests
	{
		/// <summary>
		/// The mission-complete popup offers the boast; nobody is signed in to Twitter, so the post goes out only when the test
		/// says it has, and then the server counts the boast.
		/// </summary>
		[Fact]
		public void ABoastFromTheMissionCompletePopupIsCountedByTheServerOnlyOnceThePostHasGoneOut()
		{
			Session.LogIn();
			Session.Main();
			// The title sets it when it starts, as the lobby of a run does.
			Define._isSocialBoast = true;
			UIPanelMissionReward popup = MissionTests.SendASocialPoint();
			Session.Click("m_btnTwitter");
			Session.Pump(() => WebClient.Instance.Command.Empty());
			Assert.Null(WebClient.Instance.EventDelegate.OnBoastToFriend);

			TwitterManager.requestDidFinishEvent("posted");
			Session.Pump(() => iLogin.Inst.iDailyMissionCompleteCnt == 1);
			Assert.False(popup.m_btnTwitter.activeSelf);
		}
	}
}
