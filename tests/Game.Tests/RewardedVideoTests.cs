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
			Session.Main();
			// A hire with too few diamonds opens the diamond shortcut, whose video button opens the video popup.
			iLogin.Inst.Diamond = 0;
			Session.Click("m_BtnShop");
			Session.Click("m_BtnTabs1");
			Session.Click("m_BtnBuy");
			Session.Shown<UIPanelBuyCash>();
			Session.Click("m_BtnGoVideoAds");
			Session.Shown<UIPanelAD>();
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
