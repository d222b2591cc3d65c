using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class MailBoxTests
	{
		[Fact]
		public void TheTopBarsMailButtonListsTheMailAndGetAllPaysItIntoTheWallet()
		{
			Session.LogIn();
			Session.Main();
			int gold = iLogin.Inst.GameMoney;
			Session.Click("m_BtnMail");
			Session.Pump(() => UnityEngine.GameObject.Find("m_LabelMailCount3") != null && UnityEngine.GameObject.Find("m_LabelMailCount3").GetComponent<UILabel>().text == "1");
			Session.Click("m_BtnTab3");
			Session.Click("m_BtnGetAll");
			Session.Pump(() => iLogin.Inst.ArrMailBox.Count == 0);
			Assert.Equal(gold + 100, iLogin.Inst.GameMoney);
			Assert.Equal(0, iLogin.Inst.MailCnt);
		}
	}
}
