/*
 * Runs the shop from the lobby as a new guest. ShopSteps logs in, opens a tab, buys the first card
 * and confirms, and its Message method waits for the message box and returns its text. The tests
 * cover gold bought with diamonds, the daily stamina limit, the lotto gold card, the gold shortcut
 * from a skill upgrade, the cross-promotion banner, the review request after the first clear, the
 * gem gacha board and restoring purchases. Prices are checked against the first row of each shop
 * in StaticData, from a starting balance of 300 diamonds.
 */
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shop as a new guest reaches it from the lobby: the shop button, a tab, the first card's buy button and the
	/// confirm popup's button.
	/// </summary>
	static class ShopSteps
	{
		/// <summary>
		/// The tab number is used both as the tab button's suffix and, less one, as the contents
		/// index in the confirm popup.
		/// </summary>
		public static void Buy(int tab)
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnShop");
			Session.Click("m_BtnTabs" + tab);
			Session.Click("m_BtnBuy");
			Confirm(tab);
		}

		/// <summary>
		/// The confirm popup's button on the card of the tab's category.
		/// </summary>
		public static void Confirm(int tab)
		{
			// The popup's contents are numbered from 0 while tabs start at 1, so tab 4 gives
			// m_shopContents3.
			Session.Click("GameMain/m_foreCameraAnchor/PanelShopConfirm(Clone)/m_shopContents" + (tab - 1) + "/m_BtnBuyConfirm");
		}

		public static string Message()
		{
			// Waits until the message box is active, so its text is read only after it has been
			// set.
			Session.Pump(() => GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
			return GameMain.GetGameMain().m_panel_msgbox.m_strSysMsg.Text;
		}
	}

	public class ShopTests
	{
		[Fact]
		public void GoldIsBoughtWithDiamondsFromTheGoldTab()
		{
			int gold = iLogin.Inst.GameMoney;
			ShopSteps.Buy(4);
			UIPanelShopNormalResult result = Session.Shown<UIPanelShopNormalResult>();
			Session.Pump(() => result.m_strComment.text == "SuccessBuyShop");
			Assert.Equal(300 - StaticData.Instance.GetGoldShop[0].Cost, iLogin.Inst.Diamond);
			// Only a rise in gold is checked; the amount granted is not compared with any table
			// value.
			Assert.True(iLogin.Inst.GameMoney > gold);
		}

		[Fact]
		public void StaminaIsBoughtOnceADayAndTheSecondBuyIsRefusedWithTheVIPLimit()
		{
			ShopSteps.Buy(5);
			UIPanelShopNormalResult result = Session.Shown<UIPanelShopNormalResult>();
			Session.Pump(() => iLogin.Inst.DailyStaminaChargeCount == 0);
			// Stamina is read after the first buy, so the check below can show that the refused
			// second buy changes nothing.
			int stamina = iLogin.Inst.Stamina;
			Session.Click("m_BtnOK");
			// The result goes and the shop enters again with its cards made anew.
			Session.Pump(() => !result.gameObject.activeSelf && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			Session.Click("m_BtnBuy");
			ShopSteps.Confirm(5);
			Assert.Equal("VIPLimit", ShopSteps.Message());
			Assert.Equal(stamina, iLogin.Inst.Stamina);
		}

		[Fact]
		public void TheLottoGoldCardOpensTheLottoWithTheGoldWon()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnShop");
			Session.Click("m_BtnTabs4");
			// Contents01, the second card on the gold tab, is the lotto card. Contents00 is the
			// card that the gold shortcut test waits for.
			Session.Click("GameMain/m_baseCameraAnchor/PanelShop(Clone)/Scroll4/m_contentGrid4/Contents01/m_BtnBuy");
			ShopSteps.Confirm(4);
			UIPanelLatto lotto = Session.Shown<UIPanelLatto>();
			// The lotto shows the gold won with a thousands separator.
			Session.Pump(() => lotto.m_strGold.text == "1,000");
		}

		[Fact]
		public void ASkillUpgradeWithTooLittleGoldOpensTheGoldShortcutWhoseStoreButtonOpensTheGoldTab()
		{
			Session.LogIn();
			Session.Main();
			// Zero gold makes the skill upgrade unaffordable.
			iLogin.Inst.GameMoney = 0;
			foreach (string button in new[] { "m_BtnTeam", "m_BtnSkill", "m_BtnUpgrade" })
			{
				Session.Click(button);
				// Each click gets 100 frames, so the panel it opens can finish entering before the
				// next button is looked up.
				for (int frame = 0; frame < 100; frame++)
					EngineHost.RunFrame();
			}
			Session.Shown<UIPanelBuyGold>();
			Session.Click("m_BtnGoStore1");
			Session.Shown<UIPanelShop>();
			Session.Pump(() => GameObject.Find("GameMain/m_baseCameraAnchor/PanelShop(Clone)/Scroll4/m_contentGrid4/Contents00/m_BtnBuy") != null);
		}

		[Fact]
		public void TheDaysCrossPromotionShowsItsBannerOnLobbyEntryAndItsLinkIsReportedBeforeItOpens()
		{
			Session.LogIn();
			// With seenPromotion set to false, the banner opens when the lobby is entered.
			Session.Main(seenPromotion: false);
			UIPanelCrossPromotion promotion = Session.Shown<UIPanelCrossPromotion>();
			// Waits until the banner texture has loaded; the expected image is one pixel wide.
			Session.Pump(() => promotion.m_tex.mainTexture != null && promotion.m_tex.mainTexture.width == 1);
			Session.Click("m_BtnGoLink");
			Session.Pump(() => !promotion.gameObject.activeSelf);
			// The presence of the CrossPromotionTimeBinary key shows that the click stored its
			// time.
			Assert.True(PlayerPrefs.HasKey("CrossPromotionTimeBinary"));
		}

		[Fact]
		public void TheFirstClearOfTheReviewStageAsksForAReviewWhoseRewardIsMailed()
		{
			Session.LogIn();
			int mail = iLogin.Inst.MailCnt;
			// Act 1010, stage 1 is set as the first clear before entering the lobby, which is what
			// brings up the review request.
			GameMain._ClearFirstLastActNo = 1010;
			GameMain._ClearFirstLastStageNo = 1;
			Session.Main();
			Assert.Equal("GoToMarketReview", ShopSteps.Message());
			Session.Click("m_butOK");
			Session.Pump(() => iLogin.Inst.bIsGoogleReview);
			Assert.Equal(mail + 1, iLogin.Inst.MailCnt);
		}

		[Fact]
		public void TheGemBoxOnTheGachaBoardsGemTabShowsTheGemDrawnAndMailsIt()
		{
			Session.LogIn();
			int mail = iLogin.Inst.MailCnt;
			Session.Main();
			UIPanelGacha9._SelectedCoupon = new iFixedGachaCoupon();
			Session.Click("m_BtnUserGacha9");
			Session.Pump(() => UIPanelGacha9._SelectedCoupon.ID > 0);
			// Tab 2 switches the selected coupon to FixedGachaType 2 before the board opens.
			Session.Click("m_BtnTab2");
			Session.Pump(() => UIPanelGacha9._SelectedCoupon.FixedGachaType == 2);
			Session.Click("m_BtnGoGacha");
			UIPanelGacha9 board = Session.Shown<UIPanelGacha9>();
			// The cost shown must equal the first cost of the coupon whose FixedGachaType is 2.
			Session.Pump(() => board.m_strCost.text == StaticData.Instance.GetFixedGachaCoupon.Find(coupon => coupon.FixedGachaType == 2).Cost[0].ToString());
			Session.Click("m_BtnGachaItem2");
			Assert.Equal("AskGacha9", ShopSteps.Message());
			Session.Click("m_butOK");
			UIPanelShopGemResult result = Session.Shown<UIPanelShopGemResult>();
			Session.Pump(() => result.m_cinfo.m_strName.text == "Rune_101");
			Assert.Equal(mail + 1, iLogin.Inst.MailCnt);
		}

		[Fact]
		public void RestoringPurchasesFindsNothingOwned()
		{
			Session.LogIn();
			Session.Main();
			Session.Click("m_BtnShop");
			Session.Click("m_BtnReflashPurchase");
			Assert.Equal("NotFoundPurchase", ShopSteps.Message());
		}
	}
}
