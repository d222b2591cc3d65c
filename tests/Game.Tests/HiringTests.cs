using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HiringTests
	{
		[Fact]
		public void HiringPaysTheTabPriceAndHandsTheNewCharacterToTheResultScreen()
		{
			Session.LogIn();
			UIPanelShopCharacterProcess panel = (UIPanelShopCharacterProcess)Session.OpenMain(typeof(UIPanelShopCharacterProcess))[0];
			// The draw animation the prefab plays while the server answers.
			_ = panel.gameObject.AddComponent<Animation>()["Gacha"];
			int diamond = iLogin.Inst.Diamond;
			StaticData.Instance.read_hiringShop();
			iShopItem tab = StaticData.Instance.GetHiringShop[0];
			UIPanelCharacterMixResult._isMailboxReceive = 0;
			UIPanelCharacterMixResult._cinfo = new iCharacterInfo();
			UIPanelShopCharacterProcess._selectBuyTab = tab.ID;
			panel.EnterPanel();
			Session.Pump(() => UIPanelCharacterMixResult._cinfo.CharID > 0);
			Assert.Equal(diamond - tab.Cost, iLogin.Inst.Diamond);
			Assert.Equal(UIPanelCharacterMixResult.MixResultType.Buy, UIPanelCharacterMixResult._isSuccess);
		}
	}
}
