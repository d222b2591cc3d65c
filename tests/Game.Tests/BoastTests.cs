using MuhanDefine;
using SytaLin;
using Xunit;

namespace Game.Tests
{
	public class BoastTests
	{
		[Fact]
		public void ABoastIsCountedByTheServerOnlyOnceThePostHasGoneOut()
		{
			Session.LogIn();
			Session.Main();
			GameMain main = GameMain.GetGameMain();
			main.onPostTwBoast(null, EBOAST_TYPE.MissionComplete, "Mission complete", "Boast.png");
			Session.Pump(() => WebClient.Instance.Command.Empty());
			Assert.Null(WebClient.Instance.EventDelegate.OnBoastToFriend);

			TwitterManager.requestDidFinishEvent("posted");
			Session.Pump(() => iLogin.Inst.iDailyMissionCompleteCnt == 1);
			Assert.Equal(0, iLogin.Inst.iDailyPvPBattleWinCnt);
			Assert.True(main.m_panel_msgbox.gameObject.activeSelf);
		}
	}
}
