using System.Reflection;
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CharacterTests
	{
		[Fact]
		public void APartyMemberIsNotSoldButOnceOutOfThePartyItSellsForItsGradePrice()
		{
			UIPanelCharacterInfo panel = LobbyTests.Open<UIPanelCharacterInfo>();
			iCharacterInfo member = iLogin.Inst.ArrChars[2];
			UIPanelCharacterInfo._cinfo = member;
			Session.Click(panel.m_BtnSell);
			Assert.True(GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
			Assert.Null(WebClient.Instance.EventDelegate.OnSellCharToShop);
			Session.Click(GameMain.GetGameMain().m_panel_msgbox.m_butOKCenter);

			Session.Click(panel.m_BtnTeamOut);
			Session.Pump(() => iLogin.Inst.get_character_slot(member.Slot).PartyIdx == 0);
			UIPanelCharacterInfo._cinfo = iLogin.Inst.get_character_slot(member.Slot);
			int gold = iLogin.Inst.GameMoney;
			Session.Click(panel.m_BtnSell);
			Session.Click(GameMain.GetGameMain().m_panel_msgbox.m_butOK);
			Session.Pump(() => iLogin.Inst.ArrChars.Count == 2);
			Assert.Equal(gold + SytaLin.CGameConfig.GetSellCharPrice((byte)member.Grade), iLogin.Inst.GameMoney);
			Assert.DoesNotContain(iLogin.Inst.ArrChars, character => character.Slot == member.Slot);
		}

		[Fact]
		public void AnEnchantTakesEffectOnlyOnceBothTheReplyAndTheEndOfTheCompletionAnimationHaveCome()
		{
			UIPanelCharacterEnchant panel = LobbyTests.Open<UIPanelCharacterEnchant>();
			// The screen's prefab holds six tabs, eight stat labels a column and the collider that blocks it while a request is out.
			panel.m_BtnTabs = Session.Objects(6);
			panel.m_strCurrPoint = Session.Cells<UILabel>(8);
			panel.m_strNextPoint = Session.Cells<UILabel>(8);
			panel.gameObject.AddComponent<BoxCollider>();
			typeof(UIPanelCharacterEnchant).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, null);
			// The completion animation plays on the screen itself and marks its end with event 30.
			panel.m_animComplete = panel.gameObject.AddComponent<Animation>();
			panel.m_animComplete.clip = new AnimationClip { name = "EnchantComplete" };
			iCharacterInfo main = iLogin.Inst.ArrChars[0];
			iCharacterInfo material = iLogin.Inst.ArrChars[1];
			UIPanelTeamCharacterListContent cell = Session.Cells<UIPanelTeamCharacterListContent>(1)[0];
			cell.set_charinfo(material);
			panel.SetSlot1(main);
			panel.set_selected_character(cell);
			int gold = iLogin.Inst.GameMoney;
			panel.m_effectComplete.SetActive(false);
			Session.Click(panel.m_BtnEnchantOK);
			Session.Pump(() => panel.m_effectComplete.activeSelf && !panel.m_animComplete.isPlaying);
			Assert.Equal(3, iLogin.Inst.ArrChars.Count);

			EngineHost.RegisterAnimationEvent("EnchantComplete", "onEventAnimation", 30);
			panel.m_animComplete.Play();
			Session.Pump(() => iLogin.Inst.ArrChars.Count == 2);
			Assert.Equal(1, iLogin.Inst.get_character_slot(main.Slot).ReinforceLvl);
			Assert.Equal(gold + SytaLin.CGameConfig.GetReinforceCost((byte)main.Grade, 1), iLogin.Inst.GameMoney);
		}
	}
}
