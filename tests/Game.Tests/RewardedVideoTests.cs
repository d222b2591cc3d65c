using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class RewardedVideoTests
	{
		[Fact]
		public void AWatchedVideoMailsItsRewardAndTheDailyCapStopsTheNext()
		{
			Session.LogIn();
			GameMain main = Session.Main();
			// The top bar's video button opens the video popup; after the day's first video the gold one takes its place.
			Session.Click("GameMain/m_panelTop/m_BtnAdsCash");
			Session.Shown<UIPanelAD>();
			int mails = iLogin.Inst.MailCnt;
			Session.Click("m_BtnShowAd");
			Session.Click("m_BtnClaim");
			Session.Pump(() => iLogin.Inst.i32CPICnt == 1 && iLogin.Inst.MailCnt == mails + 1);
			Assert.False(main.m_panelTop.m_BtnAdsCash.activeSelf);
			Assert.True(main.m_panelTop.m_BtnAdsGold.activeSelf);

			iLogin.Inst.i32CPICnt = Define.Instance.ExternValue.GetInt32("MaxUnityAdsCount");
			Session.Click("m_BtnShowAd");
			Assert.Equal(Localization.instance.Get("eErrorCode_Failed_ExceedMaxDailyCPICnt", iLogin.Inst.i32CPICnt), ShopSteps.Message());
		}
	}
}
