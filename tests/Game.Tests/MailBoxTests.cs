using System.Linq;
using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class MailBoxTests
	{
		/// <summary>
		/// The day's VIP reward mails a second gold mail beside the attendance one: both rows show under their senders, the
		/// first row's button takes one and get all takes the other into the wallet.
		/// </summary>
		[Fact]
		public void TheTopBarsMailButtonListsTheMailARowTakesOneAndGetAllTakesTheRest()
		{
			Session.LogIn();
			Session.Main();
			int gold = iLogin.Inst.GameMoney;
			Session.Click("m_BtnVIP");
			Session.Click("m_BtnGetReward");
			Session.Pump(() => iLogin.Inst.MailCnt == 2);
			Session.Click("m_butOKCenter");
			Session.Click("GameMain/m_foreCameraAnchor/PanelVipToday(Clone)/m_BtnClose");
			MissionTests.Settle();
			Session.Click("m_BtnMail");
			Session.Pump(() => UnityEngine.GameObject.Find("m_LabelMailCount3") != null && UnityEngine.GameObject.Find("m_LabelMailCount3").GetComponent<UILabel>().text == "2");
			Session.Click("m_BtnTab3");
			Assert.All(UnityEngine.Object.FindObjectsOfType<UIMailContents>().Where(row => row.gameObject.activeInHierarchy), row => Assert.Equal("MailGM3", row.m_strComment.text));
			Session.Click("GameMain/m_baseCameraAnchor/PanelMail(Clone)/m_scrollView/m_scrollGrid/m_dragableBlankContent0000/m_customCell(Clone)/m_BtnGet");
			Session.Pump(() => iLogin.Inst.ArrMailBox.Count == 1);
			Session.Click("m_BtnGetAll");
			Session.Pump(() => iLogin.Inst.ArrMailBox.Count == 0);
			Assert.Equal(gold + 100, iLogin.Inst.GameMoney);
			Assert.Equal(0, iLogin.Inst.MailCnt);
		}
	}
}
