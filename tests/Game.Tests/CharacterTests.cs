/*
 * Drives the team, enchant, mix, awakening, skill-book and legend-crafting screens by clicking
 * scene objects by name, then checks the account record in iLogin.Inst and its gold against the
 * config's price formulas. Most tests log in and reach the lobby first. Open adds a fixed run of
 * frames after each click so the opened screen has settled, while a plain Session.Click is used
 * where the next step pumps until a condition holds. Cell turns a character slot into the name of
 * the team-list cell that shows it, so that cell can be clicked. The gold checks add the config's
 * price to the starting gold as a signed amount.
 */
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
			// A fixed 100 frames with no sleep and no condition, so Open does not check that the
			// screen is actually ready.
			for (int frame = 0; frame < 100; frame++)
				EngineHost.RunFrame();
		}

		/// <summary>
		/// The team list's cell that shows the character in the slot: its name, for a click.
		/// </summary>
		static string Cell(int slot)
		{
			// Waits until a cell carries the slot's character, because the list may not have
			// filled its cells when the screen opens; the First call below then always finds a
			// match.
			Session.Pump(() => Object.FindObjectsOfType<UICustomDragPanelContents>().Any(content => content.m_cell is UIPanelTeamCharacterListContent && ((UIPanelTeamCharacterListContent)content.m_cell).get_info().Slot == slot));
			// Returns the content's object name, which is what Session.Click takes; if several
			// cells show the slot, the first one found wins.
			return Object.FindObjectsOfType<UICustomDragPanelContents>().First(content => content.m_cell is UIPanelTeamCharacterListContent && ((UIPanelTeamCharacterListContent)content.m_cell).get_info().Slot == slot).name;
		}

		[Fact]
		public void APartyMemberTappedInTheLobbyIsNotSoldButOnceOutOfThePartyItSellsForItsGradePrice()
		{
			Session.LogIn();
			Session.Main();
			// Index 2 of the party is the member that the lobby's m_collider_maindrag2 opens
			// below.
			iCharacterInfo member = iLogin.Inst.ArrJoinChars[2];
			// Once the screen has shown the member, its sell is switched off (the code's "NotCharSell" check is never reached).
			Open("m_collider_maindrag2");
			Session.Click("m_BtnSell");
			// A hidden message box means the sell was dropped without asking for a confirm.
			Assert.False(GameMain.GetGameMain().m_panel_msgbox.gameObject.activeSelf);
			Session.Click("m_BtnTeamOut");
			// PartyIdx 0 marks a character outside the party; the pump waits for the reply to
			// update the record.
			Session.Pump(() => iLogin.Inst.get_character_slot(member.Slot).PartyIdx == 0);

			Open("m_BtnTeam");
			Open(Cell(member.Slot));
			int gold = iLogin.Inst.GameMoney;
			Session.Click("m_BtnSell");
			Session.Click("m_butOK");
			// The sale has gone through once no owned character holds the member's slot.
			Session.Pump(() => !iLogin.Inst.ArrChars.Exists(character => character.Slot == member.Slot));
			Assert.Equal(gold + SytaLin.CGameConfig.GetSellCharPrice((byte)member.Grade), iLogin.Inst.GameMoney);
		}

		/// <summary>
		/// The sell buttons show in sell mode only; its confirm popup sells the marked characters together.
		/// </summary>
		[Fact]
		public void TheTeamScreensSellModeSellsTheMarkedCharactersThroughItsConfirm()
		{
			Session.LogIn();
			Session.Main();
			// Two out-of-party characters are needed, because party members cannot be sold.
			iCharacterInfo[] free = iLogin.Inst.ArrChars.Where(character => character.PartyIdx == 0).Take(2).ToArray();
			Open("m_BtnTeam");
			// In normal mode the confirm button does not exist at all, not merely hidden.
			Assert.Null(GameObject.Find("m_BtnConfirmToSell"));
			Open("m_BtnCharSell");
			int gold = iLogin.Inst.GameMoney;
			Session.Click(Cell(free[0].Slot));
			Session.Click(Cell(free[1].Slot));
			Open("m_BtnConfirmToSell");
			// The full path picks the sell popup's own button, since other objects are also named
			// m_BtnSell.
			Session.Click("GameMain/m_foreCameraAnchor/PanelInventoryPopupCharSell(Clone)/m_BtnSell");
			Session.Pump(() => !iLogin.Inst.ArrChars.Exists(character => character.Slot == free[0].Slot || character.Slot == free[1].Slot));
			Assert.Equal(gold + free.Sum(character => SytaLin.CGameConfig.GetSellCharPrice((byte)character.Grade)), iLogin.Inst.GameMoney);
		}

		[Fact]
		public void ACharacterOutOfThePartyEntersItsEmptyPlaceFromTheTeamScreen()
		{
			Session.LogIn();
			Session.Main();
			iCharacterInfo member = iLogin.Inst.ArrJoinChars[2];
			Session.Click("m_collider_maindrag2");
			Session.Click("m_BtnTeamOut");
			Session.Pump(() => iLogin.Inst.get_character_slot(member.Slot).PartyIdx == 0);

			Open("m_BtnTeam");
			Open(Cell(member.Slot));
			Open("m_BtnTeamEnter");
			// The third empty place, index 2, is filled; the pump that follows expects PartyIdx 3,
			// so places count from 1 and 0 means outside the party.
			Session.Click("m_objCharEmpty2");
			Session.Pump(() => iLogin.Inst.get_character_slot(member.Slot).PartyIdx == 3);
		}

		[Fact]
		public void TheBookCountsEachCharacterTheAccountOwnsOnce()
		{
			Session.LogIn();
			Session.Main();
			Open("m_BtnTeam");
			Open("GameMain/m_baseCameraAnchor/PanelTeamList(Clone)/m_BtnDic");
			UIPanelCharacterBook book = Session.Shown<UIPanelCharacterBook>();
			// The label begins with the count of distinct CharIDs and a slash, so two copies of
			// one character count once.
			Assert.StartsWith(iLogin.Inst.ArrChars.Select(character => character.CharID).Distinct().Count() + "/", book.m_strTotalGetCharacter.text);
		}

		[Fact]
		public void TheLevelUpScreenFeedsTheChosenMaterialToTheLeaderAndShowsTheResult()
		{
			Session.LogIn();
			Session.Main();
			iCharacterInfo leader = iLogin.Inst.ArrJoinChars[0];
			// The material is a grade 1 character outside the party, so using it up does not break
			// the team.
			iCharacterInfo material = iLogin.Inst.ArrChars.First(character => character.PartyIdx == 0 && character.Grade == 1);
			int gold = iLogin.Inst.GameMoney;
			Open("m_BtnTeam");
			Open("m_BtnLevelUp");
			UIPanelCharacterLevelUp screen = Session.Shown<UIPanelCharacterLevelUp>();
			// The cell is clicked only after the screen reaches state 1; a click before that is
			// not tested here.
			Session.Pump(() => screen.GetState() == 1);
			Session.Click(Cell(material.Slot));
			Session.Click("m_BtnLevelUpOK");
			// Lev above 1 shows the raise because a new account's leader starts at level 1.
			Session.Pump(() => iLogin.Inst.get_character_slot(leader.Slot).Lev > 1);
			UIPanelCharacterLevelUpResult result = Session.Shown<UIPanelCharacterLevelUpResult>();
			// The result screen's character info may arrive later than the record update, so this
			// waits for it to show the new level.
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
			// Waiting for ReinforceLvl 1 works because the leader starts unenchanted at 0.
			Session.Pump(() => iLogin.Inst.get_character_slot(leader.Slot).ReinforceLvl == 1);
			UIPanelCharacterEnchantResult result = Session.Shown<UIPanelCharacterEnchantResult>();
			Session.Pump(() => result.m_ninfo.get_info().ReinforceLvl == 1);
			// The cost is looked up for the leader's grade and the level reached, 1.
			Assert.Equal(gold + SytaLin.CGameConfig.GetReinforceCost((byte)leader.Grade, 1), iLogin.Inst.GameMoney);
		}
	
		/// <summary>
		/// The enchant's chance is the grade gap's: the party's grade 2 member with a grade 1 material has 50 %, the lowest the tables'
		/// grades give (a chance of 0 takes a gap of 6), so new accounts try until one fails. A failure takes the material and the
		/// gold, leaves the level and shows the failed result with the reinforce point the gap gives.
		/// </summary>
		[Fact]
		public void AFailedEnchantTakesTheMaterialAndTheGoldLeavesTheLevelAndShowsTheFailure()
		{
			// Each attempt logs in afresh, so the member is back at its starting level and the
			// materials are whole again.
			for (int attempt = 0; attempt < 20; attempt++)
			{
				Session.LogIn();
				Session.Main();
				iCharacterInfo main = iLogin.Inst.ArrJoinChars[2];
				// The material is one grade below the member, the gap of one that gives the 50 %
				// chance.
				iCharacterInfo material = iLogin.Inst.ArrChars.First(character => character.PartyIdx == 0 && character.Grade == main.Grade - 1);
				int gold = iLogin.Inst.GameMoney;
				Session.Click("m_collider_maindrag2");
				Open("m_BtnEnchant");
				Session.Click(Cell(material.Slot));
				Session.Click("m_BtnEnchantOK");
				Session.Pump(() => !iLogin.Inst.ArrChars.Exists(character => character.Slot == material.Slot));
				// The result screen's static _isSuccess holds the last enchant's outcome; on a
				// success the loop just tries again with a new account.
				if (!UIPanelCharacterEnchantResult._isSuccess)
				{
					UIPanelCharacterEnchantResult result = Session.Shown<UIPanelCharacterEnchantResult>();
					Session.Pump(() => result.m_strFailedIncreseBonusPer.text == SytaLin.CGameConfig.GetProvideReinforcePoint(1, 1).ToString());
					Assert.True(result.m_effectFailed.activeSelf && !result.m_effectSuccess.activeSelf);
					Assert.Equal(main.ReinforceLvl, iLogin.Inst.get_character_slot(main.Slot).ReinforceLvl);
					// The gold taken is the price of the level that was attempted, ReinforceLvl +
					// 1, even though it was not reached.
					Assert.Equal(gold + SytaLin.CGameConfig.GetReinforceCost((byte)main.Grade, (byte)(main.ReinforceLvl + 1)), iLogin.Inst.GameMoney);
					return;
				}
			}
			// At 50 %, twenty successes in a row have a chance of 0.5^20, about 1 in 1,048,576.
			Assert.Fail("Twenty enchants at 50 % all succeeded");
		}

		/// <summary>
		/// What the record can't pay or no longer holds is refused with the protocol's error code, which the screen shows: the day's
		/// VIP reward claimed again by a client that shows it unclaimed, the enchant's material cell picked again (the list isn't
		/// rebuilt after an enchant), and a gem's removal once the gold went on strengthening (the code checks the strengthen's
		/// price, not the removal's).
		/// </summary>
		[Fact]
		public void ASecondVIPClaimAnEnchantWithAMaterialAlreadyUsedAndAGemRemovalWithoutItsGoldAreRefusedWithTheProtocolsErrorCodes()
		{
			Session.LogIn();
			Session.Main();
			Open("m_BtnVIP");
			Session.Click("m_BtnGetReward");
			// The first claim succeeds, and the record's daily flag turns on.
			Session.Pump(() => iLogin.Inst.vipInfo.bIsDailyReward);
			Session.Click("m_butOKCenter");
			Open("GameMain/m_foreCameraAnchor/PanelVipToday(Clone)/m_BtnClose");
			// Only the local flag is cleared, so the client offers the claim again while the
			// server still counts it as claimed.
			iLogin.Inst.vipInfo.bIsDailyReward = false;
			Open("m_BtnVIP");
			Session.Click("m_BtnGetReward");
			// The message box shows the error code's name as its text, and that name is what this
			// compares.
			Session.Pump(() => GameMain.GetGameMain().m_panel_msgbox.m_strSysMsg.Text == "eErrorCode_Failed_AlreadyRecvDailyVIPReward");
			Session.Click("m_butOKCenter");
			Open("GameMain/m_foreCameraAnchor/PanelVipToday(Clone)/m_BtnClose");

			iCharacterInfo material = iLogin.Inst.ArrChars.First(character => character.PartyIdx == 0 && character.Grade == 1);
			Open("m_BtnTeam");
			Open("m_BtnEnchant");
			// The cell's name is kept before the enchant, so the same cell can be clicked after
			// its character is gone.
			string cell = Cell(material.Slot);
			Session.Click(cell);
			Session.Click("m_BtnEnchantOK");
			Session.Pump(() => !iLogin.Inst.ArrChars.Exists(character => character.Slot == material.Slot));
			Open("GameMain/m_baseCameraAnchor/PanelCharacterEnchantResult(Clone)/m_BtnOK");
			// The list still holds the used material's cell, so this picks a character the record
			// no longer has.
			Session.Click(cell);
			Session.Click("m_BtnEnchantOK");
			Session.Pump(() => GameMain.GetGameMain().m_panel_msgbox.m_strSysMsg.Text == "eErrorCode_Failed_Reinforce_NotExistSubChar");

			Inventory.Open();
			// Socket a rune into item 10004: pick the item, open gem equip, add Rune_101, confirm.
			Inventory.Pick(0, "Equip_10004");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_GemEquipGroup/m_BtnGemEquip");
			Inventory.Pick(0, "Rune_101");
			Inventory.Press(Inventory.Panel + "PanelInventoryJewelInsert(Clone)/m_BtnAddGem");
			Inventory.Press(Inventory.MessageOK);
			Inventory.Press(Inventory.Panel + "m_pInventoryItemList/m_BtnTabs0");
			Inventory.Pick(0, "Equip_10004");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_BtnStrengthen");
			// Strengthening repeats, capped at 60 presses, until the gold runs short and the
			// message box says so.
			for (int strengthen = 0; strengthen < 60 && GameMain.GetGameMain().m_panel_msgbox.m_strSysMsg.Text != "NotEnoughStrenthenGold"; strengthen++)
				Inventory.Press(Inventory.Panel + "PanelInventoryItemEnchant(Clone)/m_BtnStrengthen");
			// This is what is left after the strengthening, and the removal below must leave it
			// unchanged.
			int gold = iLogin.Inst.GameMoney;
			Inventory.Press("GameMain/m_panel_msgbox/m_butCancel");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemEnchant(Clone)/m_BtnClose");
			Inventory.Pick(0, "Equip_10004");
			Inventory.Press(Inventory.Panel + "PanelInventoryItemRight(Clone)/m_GemUnEquipGroup/m_BtnGemUnEquip");
			Inventory.Press(Inventory.MessageOK);
			Inventory.Shown("GameMain/m_panel_msgbox/m_strSysMsg", "eErrorCode_Failed_NotEnoughGold");
			Assert.Equal(gold, iLogin.Inst.GameMoney);
			// The rune is still in the item's first socket, so the refused removal changed
			// nothing.
			Assert.Equal(101, iLogin.Inst.ArrEquip.Find(equip => equip.ID == 10004).arrRuneInfo[0].RuneID);
		}

		[Fact]
		public void TheMixScreenEvolvesAFullyGrownEnchantedCharacterForTheNextGradesPrice()
		{
			Session.LogIn();
			Session.Main();
			// A character at ReinforceLvl 5 is the fully enchanted kind that the mix tab accepts.
			iCharacterInfo main = iLogin.Inst.ArrChars.First(character => character.ReinforceLvl == 5);
			int gold = iLogin.Inst.GameMoney;
			Open("m_BtnTeam");
			Open("m_BtnTabs4");
			Open(Cell(main.Slot));
			Open("m_BtnSelect");
			Session.Click("m_BtnMixOK");
			Session.Click("m_butOK");
			// The grade goes up by exactly one.
			Session.Pump(() => iLogin.Inst.get_character_slot(main.Slot).Grade == main.Grade + 1);
			Session.Shown<UIPanelCharacterMixResult>();
			// The price is looked up for the grade reached, not the one left.
			Assert.Equal(gold + SytaLin.CGameConfig.GetEvolveCharCost((byte)(main.Grade + 1)), iLogin.Inst.GameMoney);
		}

		[Fact]
		public void TheOverEnchantScreenAwakensTheChosenCharacterForItsRecipesMaterials()
		{
			Session.LogIn();
			Session.Main();
			// The first owned character whose CharID has an awakening recipe.
			iCharacterInfo character = iLogin.Inst.ArrChars.First(owned => StaticData.Instance.GetAwakenCharRecipe.ContainsKey(owned.CharID));
			Open("m_BtnTeam");
			Open("m_BtnTabs5");
			Open(Cell(character.Slot));
			Open("m_BtnSelect");
			Session.Click("m_BtnGoOverEnchant");
			Session.Pump(() => iLogin.Inst.get_character_slot(character.Slot).bIsAwakening);
			Session.Shown<UIPanelCharacterMixResult>();
			// Every awakening material ends at zero, so the recipe has taken all of the new
			// account's stock.
			Assert.All(iLogin.Inst.ArrAwakenMaterials, material => Assert.Equal(0, material.Count));
			Open("GameMain/m_baseCameraAnchor/PanelCharacterMixResult(Clone)/m_objMix/m_BtnMixOK");
		}

		/// <summary>
		/// Two hires make thirteen characters, more than the team list's twelve cells: after the over-enchant tab, the enchant
		/// tab's rows show its characters in character cells.
		/// </summary>
		[Fact]
		public void TheEnchantTabAfterTheOverEnchantTabListsItsCharactersWhenTheyAreMoreThanTheListsCells()
		{
			// There is no login here; the test starts from the shop's hire steps, whose result
			// screen is checked next.
			ShopSteps.Buy(1);
			Session.Shown<UIPanelCharacterMixResult>();
			Session.Click("m_BtnBuyAgain");
			// The second hire brings the account to 13 characters, one more than the list's twelve
			// cells.
			Session.Pump(() => iLogin.Inst.ArrChars.Count == 13);
			Open("m_BtnBuyOK");
			Open("m_BtnTeam");
			Open("m_BtnTabs5");
			// Switching from the over-enchant tab, 5, to the enchant tab, 3, is the order under
			// test.
			Open("m_BtnTabs3");
			UIPanelTeamList list = Session.Shown<UIPanelTeamList>();
			// The enchant tab lists only characters below ReinforceLvl 5.
			Assert.Equal(iLogin.Inst.ArrChars.Count(character => character.ReinforceLvl < 5), list.GetArrChars().Count);
			// Each of the first twelve rows must show the character at its own index in the tab's
			// list.
			Assert.All(list.m_scrollViewTeam.GetScrollCustomCellList().Take(12), content => Assert.Equal(list.GetArrChars()[content.m_index].Slot, ((UIPanelTeamCharacterListContent)content.m_cell).get_info().Slot));
		}

		[Fact]
		public void TheMaterialExchangeTradesOneOfTheChosenAwakeningMaterialForOneOfAnotherElementForItsGradesPrice()
		{
			Session.LogIn();
			Session.Main();
			iAwakenMaterial chosen = iLogin.Inst.ArrAwakenMaterials[0];
			int gold = iLogin.Inst.GameMoney;
			Open("m_BtnTeam");
			Open("m_BtnTabs5");
			Open("m_BtnMaterialMix");
			Session.Click("GameMain/m_baseCameraAnchor/PanelAwake(Clone)/m_BtnMaterials0");
			Session.Click("GameMain/m_baseCameraAnchor/PanelAwake(Clone)/m_BtnExchange");
			// A second entry appears because the exchanged-for element is new to an account that
			// starts with one material.
			Session.Pump(() => iLogin.Inst.ArrAwakenMaterials.Count == 2);
			Assert.Equal(chosen.Count - 1, iLogin.Inst.ArrAwakenMaterials[0].Count);
			Assert.True(iLogin.Inst.ArrAwakenMaterials[1].Count == 1 && iLogin.Inst.ArrAwakenMaterials[1].Grade == chosen.Grade && iLogin.Inst.ArrAwakenMaterials[1].ElementType != chosen.ElementType);
			// The price depends only on the chosen material's grade.
			Assert.Equal(gold + SytaLin.CGameConfig.GetExchangeAwakeMaterialCost((byte)chosen.Grade), iLogin.Inst.GameMoney);
		}

		[Fact]
		public void TheSkillScreenSetsTheNextLevelsStoneIntoTheLeadersSkillAndTheBookListSellsAndGrows()
		{
			Session.LogIn();
			Session.Main();
			iCharacterInfo leader = iLogin.Inst.ArrJoinChars[0];
			int stones = iLogin.Inst.ArrSkillStoneInfo.Count;
			Open("m_BtnTeam");
			Open("m_BtnSkill");
			Open("m_BtnUpgrade");
			Session.Click("m_BtnOK");
			// Any stone ID above 0 in the first skill's slot means the upgrade was set in.
			Session.Pump(() => iLogin.Inst.get_character_slot(leader.Slot).Skill[0].i32SkillStoneID > 0);
			Assert.Equal(stones - 1, iLogin.Inst.ArrSkillStoneInfo.Count);

			int slots = iLogin.Inst.MaxSkillStoneInventortCnt;
			Open("m_BtnSellSkillStone");
			Session.Click("m_btnSlotExpansion");
			Session.Click("m_butOK");
			// The expansion adds the config's fixed step to the book inventory size.
			Session.Pump(() => iLogin.Inst.MaxSkillStoneInventortCnt == slots + SytaLin.CGameConfig.cu8ExpandSkillStoneInvCnt);
			Session.Click("m_butOKCenter");
			// The first book row is marked for sale.
			Session.Click("GameMain/m_foreCameraAnchor/PanelSkillbookList(Clone)/m_scrollView/m_scrollGrid/m_dragableBlankContent0000");
			Open("m_btnSellConfirm");
			Session.Click("m_BtnSell");
			// Two books are gone in all: one set into the skill and one sold.
			Session.Pump(() => iLogin.Inst.ArrSkillStoneInfo.Count == stones - 2);
		}

		/// <summary>
		/// Six books marked for sale, one past the sell popup's five display slots (the scene's blanks): the popup's total prices all
		/// six, as the sale sells them all.
		/// </summary>
		[Fact]
		public void TheSellPopupPricesEveryMarkedBookAlsoPastItsDisplaySlots()
		{
			Session.LogIn();
			Session.Main();
			// The key of the highest-level book, picked by ordering on SkillLvl and taking the
			// last.
			int book = StaticData.Instance.GetSkillStoneItem.OrderBy(stone => stone.Value.SkillLvl).Last().Key;
			iLogin.Inst.ArrSkillStoneInfo.Clear();
			// Slots 0 to 5 hold six copies of that book after the inventory is cleared.
			for (short slot = 0; slot < 6; slot++)
				iLogin.Inst.ArrSkillStoneInfo[slot] = book;
			// Abs makes the total positive whatever the sign of the config's price.
			int total = 6 * System.Math.Abs(SytaLin.CGameConfig.GetSellStoneItemPrice((short)StaticData.Instance.GetSkillStoneItem[book].SkillLvl));
			Open("m_BtnTeam");
			Open("m_BtnSkill");
			Open("m_BtnSellSkillStone");
			for (int row = 0; row < 6; row++)
				Session.Click("GameMain/m_foreCameraAnchor/PanelSkillbookList(Clone)/m_scrollView/m_scrollGrid/m_dragableBlankContent000" + row);
			Open("m_btnSellConfirm");
			// "#,###" adds group separators, so a total of 12000 reads "12,000".
			Assert.Equal(total.ToString("#,###"), Session.Shown<UIPanelInventorySkillBookSell>().m_strResellValue.text);
		}

		[Fact]
		public void LegendCraftingSpendsTheLastRecipesFreeIngredientsAndShowsTheMadeCharacter()
		{
			Session.LogIn();
			Session.Main();
			int count = iLogin.Inst.ArrChars.Count;
			int gold = iLogin.Inst.GameMoney;
			Open("m_BtnTeam");
			Open("m_BtnLegendCharacter");
			// The confirm's close opens the screen again, which lists the recipes afresh (not beside the rows it had).
			Open("m_BtnMake");
			Open("GameMain/m_foreCameraAnchor/PanelLegendCharacterConfirm(Clone)/m_btnClose");
			// There is one row per distinct result character, so duplicate rows left from before
			// the close would fail this.
			Assert.Equal(StaticData.Instance.GetLegendCharRecipe.Select(row => row.ResultCharacterID).Distinct().Count(),
				GameObject.Find("GameMain/m_baseCameraAnchor/PanelLegendCharacter(Clone)/m_scrollView/m_scrollGrid").transform.childCount);
			Open("m_BtnMake");
			Session.Click("m_btnOK");
			// The last recipe is the one the make button builds in this flow.
			MuhanDefine.iLegendCharacterRecipe recipe = StaticData.Instance.GetLegendCharRecipe.Last();
			// Gold falls by the recipe's cost whatever its sign, and the result screen's static
			// character shows the recipe's result.
			Session.Pump(() => UIPanelCharacterMixResult._cinfo.CharID == recipe.ResultCharacterID && iLogin.Inst.GameMoney == gold - System.Math.Abs(recipe.CostValue));
			// The ingredients used up outnumber the one character made.
			Assert.True(iLogin.Inst.ArrChars.Count < count);
			Session.Shown<UIPanelCharacterMixResult>();
			Open("GameMain/m_baseCameraAnchor/PanelCharacterMixResult(Clone)/m_objMix/m_BtnMixOK");
		}

		[Fact]
		public void TheNextLoginsBookCountsACharacterMadeByTheLegendRecipe()
		{
			Session.LogIn();
			Session.Main();
			int resultCharID = StaticData.Instance.GetLegendCharRecipe.Last().ResultCharacterID;
			int collected = iLogin.Inst.ArrCollectCharListInfo.Count;
			Open("m_BtnTeam");
			Open("m_BtnLegendCharacter");
			Open("m_BtnMake");
			Session.Click("m_btnOK");
			Session.Pump(() => UIPanelCharacterMixResult._cinfo.CharID == resultCharID);

			// Logging in again with the same uid reloads the record from the server, including the
			// collection.
			Session.LogIn(iLogin.Inst.uid);
			Session.Main();
			Open("m_BtnTeam");
			Open("GameMain/m_baseCameraAnchor/PanelTeamList(Clone)/m_BtnDic");
			Assert.True(iLogin.Inst.ArrCollectCharListInfo.ContainsKey(resultCharID));
			// The count before crafting plus the one new character.
			Assert.StartsWith(collected + 1 + "/", Session.Shown<UIPanelCharacterBook>().m_strTotalGetCharacter.text);
		}

		[Fact]
		public void LegendEquipmentCraftingFromTheInventoryTakesTheRecipesThreeItemsAndShowsTheMadeOne()
		{
			Session.LogIn();
			Session.Main();
			int materials = iLogin.Inst.EquipMaterialCnt;
			Open("m_BtnEquip");
			Open("GameMain/m_baseCameraAnchor/PanelInventory(Clone)/m_pInventoryChar/m_BtnLegend");
			Open("m_BtnMakeItem");
			Session.Click("GameMain/m_foreCameraAnchor/PanelLegendEquipConfirm(Clone)/m_BtnOK");
			// Recipe 0 is the one the inventory's make button uses here.
			MuhanDefine.iMakeItemRecipe recipe = StaticData.Instance.GetMakeItemRecipe[0];
			// The result's item is static: an earlier test's equipment box may have left the recipe's item there.
			Session.Pump(() => iLogin.Inst.EquipMaterialCnt != materials);
			Assert.Equal(recipe.ResultEquipItemID, UIPanelShopEquipmentResult._cinfo.ID);
			// Material count drops by exactly the recipe's EquipMaterialCnt.
			Assert.Equal(materials - recipe.EquipMaterialCnt, iLogin.Inst.EquipMaterialCnt);
			Assert.DoesNotContain(iLogin.Inst.ArrEquip, equip => equip.ID == recipe.EquipItemID2);
			// Both of the recipe's other items are used up, along with the materials.
			Assert.DoesNotContain(iLogin.Inst.ArrEquip, equip => equip.ID == recipe.EquipItemID3);
			Session.Shown<UIPanelShopEquipmentResult>();
		}
	}
}
