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
			// The diamond shortcut's video button opens the video popup so.
			main.find_UIPanelAnimScene("100UnityAds").onBeginEvent();
			int mails = iLogin.Inst.MailCnt;
			Session.Click("m_BtnShowAd");
			Session.Click("m_BtnClaim");
			Session.Pump(() => iLogin.Inst.i32CPICnt == 1 && iLogin.Inst.MailCnt == mails + 1);

			iLogin.Inst.i32CPICnt = Define.Instance.ExternValue.GetInt32("MaxUnityAdsCount");
			Session.Click("m_BtnShowAd");
			Assert.Equal(Localization.instance.Get("eErrorCode_Failed_ExceedMaxDailyCPICnt", iLogin.Inst.i32CPICnt), ShopSteps.Message());
		}
	}
}
