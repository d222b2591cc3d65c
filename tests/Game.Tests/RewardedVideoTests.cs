using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class RewardedVideoTests
	{
		[Fact]
		public void AWatchedVideoIsClaimedOnceAndTheDailyCapStopsTheNext()
		{
			Session.LogIn();
			UIPanelAD panel = (UIPanelAD)Session.OpenMain(typeof(UIPanelAD))[0];
			Session.Click(panel.m_BtnShowAd);
			Assert.True(panel.m_ObjReward.activeSelf);
			Session.Click(panel.m_BtnClaim);
			Session.Pump(() => iLogin.Inst.i32CPICnt == 1);

			iLogin.Inst.i32CPICnt = Define.Instance.ExternValue.GetInt32("MaxUnityAdsCount");
			panel.m_ObjReward.SetActive(false);
			Session.Click(panel.m_BtnShowAd);
			Assert.False(panel.m_ObjReward.activeSelf);
			Assert.True(GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
		}
	}
}
