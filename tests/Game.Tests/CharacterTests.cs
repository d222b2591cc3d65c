using System.Linq;
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CharacterTests
	{
		/// <summary>
		/// Clicks the named object, then lets the screens it opens play in (about a second).
		/// </summary>
		static void Open(string name)
		{
			Session.Click(name);
			for (int frame = 0; frame < 100; frame++)
				EngineHost.RunFrame();
		}

		/// <summary>
		/// The team list's cell that shows the character in the slot: its name, for a click.
		/// </summary>
		static string Cell(int slot)
		{
			Session.Pump(() => Object.FindObjectsOfType<UIPanelTeamCharacterListContent>().Any(cell => cell.get_info().Slot == slot && cell.transform.parent != null));
			return Object.FindObjectsOfType<UIPanelTeamCharacterListContent>().First(cell => cell.get_info().Slot == slot && cell.transform.parent != null).transform.parent.name;
		}

		[Fact]
		public void APartyMemberTappedInTheLobbyIsNotSoldButOnceOutOfThePartyItSellsForItsGradePrice()
		{
			Session.LogIn();
			Session.Main();
			iCharacterInfo member = iLogin.Inst.ArrJoinChars[2];
			Session.Click("m_collider_maindrag2");
			Session.Click("m_BtnSell");
			Assert.Equal("NotCharSell", GameMain.GetGameMain().m_panel_msgbox.m_strSysMsg.Text);
			Session.Click("m_butOKCenter");
			Session.Click("m_BtnTeamOut");
			Session.Pump(() => iLogin.Inst.get_character_slot(member.Slot).PartyIdx == 0);

			Open("m_BtnTeam");
			Session.Click(Cell(member.Slot));
			int gold = iLogin.Inst.GameMoney;
			Session.Click("m_BtnSell");
			Session.Click("m_butOK");
			Session.Pump(() => !iLogin.Inst.ArrChars.Exists(character => character.Slot == member.Slot));
			Assert.Equal(gold + SytaLin.CGameConfig.GetSellCharPrice((byte)member.Grade), iLogin.Inst.GameMoney);
		}

		[Fact]
		public void TheLevelUpScreenFeedsTheChosenMaterialToTheLeaderAndShowsTheResult()
		{
			Session.LogIn();
			Session.Main();
			iCharacterInfo leader = iLogin.Inst.ArrJoinChars[0];
			iCharacterInfo material = iLogin.Inst.ArrChars.First(character => character.PartyIdx == 0 && character.Grade == 1);
			int gold = iLogin.Inst.GameMoney;
			Open("m_BtnTeam");
			Open("m_BtnLevelUp");
			UIPanelCharacterLevelUp screen = Session.Shown<UIPanelCharacterLevelUp>();
			Session.Pump(() => screen.GetState() == 1);
			Session.Click(Cell(material.Slot));
			Session.Click("m_BtnLevelUpOK");
			Session.Pump(() => iLogin.Inst.get_character_slot(leader.Slot).Lev > 1);
			UIPanelCharacterLevelUpResult result = Session.Shown<UIPanelCharacterLevelUpResult>();
			Session.Pump(() => result.m_ninfo.get_info().Lev == iLogin.Inst.get_character_slot(leader.Slot).Lev);
			Assert.False(iLogin.Inst.ArrChars.Exists(character => character.Slot == material.Slot));
			Assert.Equal(gold + SytaLin.CGameConfig.GetGrowCharCost((byte)leader.Grade, (byte)material.Grade), iLogin.Inst.GameMoney);
		}

		[Fact]
		public void TheEnchantScreenRaisesTheLeaderOnceTheReplyAndItsCompletionAnimationHaveCome()
		{
			Session.LogIn();
			Session.Main();
			iCharacterInfo leader = iLogin.Inst.ArrJoinChars[0];
			iCharacterInfo material = iLogin.Inst.ArrChars.First(character => character.PartyIdx == 0 && character.Grade == 1);
			int gold = iLogin.Inst.GameMoney;
			Open("m_BtnTeam");
			Open("m_BtnEnchant");
			UIPanelCharacterEnchant screen = Session.Shown<UIPanelCharacterEnchant>();
			Session.Pump(() => screen.GetState() == 1);
			Session.Click(Cell(material.Slot));
			Session.Click("m_BtnEnchantOK");
			Session.Pump(() => iLogin.Inst.get_character_slot(leader.Slot).ReinforceLvl == 1);
			UIPanelCharacterEnchantResult result = Session.Shown<UIPanelCharacterEnchantResult>();
			Session.Pump(() => result.m_ninfo.get_info().ReinforceLvl == 1);
			Assert.Equal(gold + SytaLin.CGameConfig.GetReinforceCost((byte)leader.Grade, 1), iLogin.Inst.GameMoney);
		}
	}
}
