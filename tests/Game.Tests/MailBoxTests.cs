using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MailBoxTests
	{
		[Fact]
		public void TheMailBoxListsTheMailAndGetAllPaysItIntoTheWallet()
		{
			Session.LogIn();
			int gold = iLogin.Inst.GameMoney;
			UIPanelMailBox mailBox = (UIPanelMailBox)Session.OpenMain(typeof(UIPanelMailBox))[0];
			mailBox.m_BtnTab = Session.Objects(7, typeof(UITogglebox));
			mailBox.m_LabelMailCount = Session.Objects(7, typeof(UILabel));
			mailBox.m_MailCountNoti = Session.Objects(7);
			mailBox.EnterPanel();
			Session.Pump(() => iLogin.Inst.ArrMailBox.Count == 1);
			Assert.Equal((int)SytaLin.EPAYMENT_TYPE.ePaymentType_Gold, iLogin.Inst.ArrMailBox[0].PaymentType);
			Assert.Equal("1", mailBox.m_LabelMailCount[3].GetComponent<UILabel>().text);

			Session.Click(mailBox.m_BtnGetAll);
			Session.Pump(() => iLogin.Inst.ArrMailBox.Count == 0);
			Assert.Equal(gold + 100, iLogin.Inst.GameMoney);
			Assert.Equal(0, iLogin.Inst.MailCnt);
		}
	}
}
