// Stands in for the game server's character commands: inventory growth, evolving, awakening and its materials' exchange, skill stones and legend crafting, worked on the player record from the tables.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GarmeLia.Common;
using SytaLin;

namespace Servers
{
	public static partial class GameServer
	{
		static partial void ChangeCharacter(string command, object request)
		{
			switch (command)
			{
				case "ExpandCharInventory":
					s_current.Login.cPlayerInfo.i32Diamond += CGameConfig.ci16ExpandCharInvCost;
					s_current.Login.cPlayerInfo.u8MaxCharInvCnt += CGameConfig.cu8ExpandCharInvCnt;
					break;
				case "ExpandSkillStoneItemInventory":
					s_current.Login.cPlayerInfo.i32Diamond += CGameConfig.ci16ExpandSkillStoneInvCost;
					s_current.Login.cPlayerInfo.u8MaxSkillStoneInvCnt += CGameConfig.cu8ExpandSkillStoneInvCnt;
					break;
				case "SellStoneItemToShop":
					foreach (short slot in ((CSellStoneItemToShopRequest)request).listStoneSlot)
					{
						XElement stone = PlayerRecord.Row("Muhan_BT_StoneItem", "SkillStoneID", s_current.Login.DicSkillStoneItemInvInfo[slot]);
						s_current.Login.cPlayerInfo.i32Gold += CGameConfig.GetSellStoneItemPrice((short)(int)stone.Element("SkillLvl"));
						s_current.Login.DicSkillStoneItemInvInfo.Remove(slot);
					}
					break;
			}
		}

		static partial void AnswerCharacter(string command, object request, BaseNotify notify)
		{
			switch (command)
			{
				case "ExpandCharInventory":
					((CExpandCharInventoryNotify)notify).u8MaxCharInvCnt = s_current.Login.cPlayerInfo.u8MaxCharInvCnt;
					((CExpandCharInventoryNotify)notify).i32RemainDiamond = s_current.Login.cPlayerInfo.i32Diamond;
					break;
				case "ExpandSkillStoneItemInventory":
					((CExpandSkillStoneItemInventoryNotify)notify).u8MaxSkillStoneInvCnt = s_current.Login.cPlayerInfo.u8MaxSkillStoneInvCnt;
					((CExpandSkillStoneItemInventoryNotify)notify).i32RemainDiamond = s_current.Login.cPlayerInfo.i32Diamond;
					break;
				case "SellStoneItemToShop":
					((CSellStoneItemToShopNotify)notify).i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "EvolveChar":
					Evolve((CEvolveCharRequest)request, (CEvolveCharNotify)notify);
					break;
				case "AwakenChar":
					Awaken((CAwakenCharRequest)request, (CAwakenCharNotify)notify);
					break;
				case "MakeLegendChar":
					MakeLegendChar((CMakeLegendCharRequest)request, (CMakeLegendCharNotify)notify);
					break;
				case "MakeEquipItem":
					MakeEquipItem((CMakeEquipItemRequest)request, (CMakeEquipItemNotify)notify);
					break;
				case "ExchangeAwakeMaterial":
					ExchangeAwakeMaterial((CExchangeAwakeMaterialRequest)request, (CExChangeAwakeMaterialNotify)notify);
					break;
			}
		}

		/// <summary>
		/// The main character rises one grade back to level 1 and +0, the sub characters (of its grade) leave the roster, and the new
		/// grade's price is paid in gold.
		/// </summary>
		private static void Evolve(CEvolveCharRequest request, CEvolveCharNotify notify)
		{
			CCharInfo main = s_current.Login.listCharInvInfo.Find(character => character.i16Slot == request.i16MainSlot);
			s_current.Login.listCharInvInfo.RemoveAll(character => request.listSubSlot.Contains(character.i16Slot));
			main.u8CurGrade++;
			main.u8CharLvl = 1;
			main.i32CharExp = 0;
			main.u8ReinforceLvl = 0;
			notify.i16MainSlot = main.i16Slot;
			notify.u8CurGrade = main.u8CurGrade;
			notify.u8CharLvl = main.u8CharLvl;
			notify.u8ReinforcerLvl = main.u8ReinforceLvl;
			notify.listSubSlot = request.listSubSlot;
			notify.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, CGameConfig.GetEvolveCharCost(main.u8CurGrade)).i32Value;
		}

		/// <summary>
		/// The character awakens for the gold and the four awakening materials (element, grade, count) its Muhan_BT_AwakenCharRecipe row names.
		/// </summary>
		private static void Awaken(CAwakenCharRequest request, CAwakenCharNotify notify)
		{
			CCharInfo character = s_current.Login.listCharInvInfo.Find(owned => owned.i16Slot == request.i16CharSlot);
			XElement recipe = PlayerRecord.Row("Muhan_BT_AwakenCharRecipe", "CharID", character.i32CharID);
			for (int index = 1; index <= 4; index++)
			{
				CAwakenMaterialInfo material = s_current.AwakenMaterial((EELEMENTAL_TYPE)(int)recipe.Element("ElementalType" + index), (byte)(int)recipe.Element("Grade" + index));
				material.i16PrevCnt = material.i16Cnt;
				material.i16Cnt -= (short)(int)recipe.Element("Cnt" + index);
				if (!notify.listRemainMaterialInfo.Contains(material))
				{
					notify.listRemainMaterialInfo.Add(material);
				}
			}
			character.bIsAwakening = true;
			notify.i16CharSlot = character.i16Slot;
			notify.bIsAwakening = true;
			notify.i32RemainGold = s_current.Spend(EMONEY_TYPE.eMoneyType_Gold, (int)recipe.Element("Cost"));
		}

		/// <summary>
		/// The recipe's result character joins the roster in a slot none of its characters held, they leave it, for the recipe's price.
		/// </summary>
		private static void MakeLegendChar(CMakeLegendCharRequest request, CMakeLegendCharNotify notify)
		{
			XElement recipe = PlayerRecord.Row("Muhan_BT_MakeCharRecipe", "RecipeID", request.i32RecipeID);
			List<short> subSlots = request.listMakeCharRecipeSubInfo.Count > 0 ? request.listMakeCharRecipeSubInfo.ConvertAll(sub => (short)sub.u8CharSlot) : request.listSubCharSlot;
			notify.cMakeCharInfo = s_current.Give((int)recipe.Element("ResultCharID"));
			s_current.Login.listCharInvInfo.RemoveAll(character => subSlots.Contains(character.i16Slot));
			notify.listDelCharSlot = subSlots;
			notify.eMoneyType = (EMONEY_TYPE)(int)recipe.Element("MoneyType");
			notify.int32MoneyAmount = s_current.Spend(notify.eMoneyType, (int)recipe.Element("Cost"));
		}

		/// <summary>
		/// The recipe's items leave the inventory with its equipment materials, and its result item takes a free slot, for the recipe's price;
		/// refused unless the slots hold the items the recipe names (EquipItemID1-3) and the record its materials and price.
		/// </summary>
		private static void MakeEquipItem(CMakeEquipItemRequest request, CMakeEquipItemNotify notify)
		{
			XElement recipe = PlayerRecord.Row("Muhan_BT_MakeItemRecipe", "RecipeID", request.i32RecipeID);
			IEnumerable<int> held = request.listSubEquipSlot.Distinct().Where(slot => s_current.Login.DicEquipItemInvInfo.ContainsKey(slot)).Select(slot => s_current.Login.DicEquipItemInvInfo[slot].i32BaseEquipID);
			PlayerRecord.Require(held.OrderBy(id => id).SequenceEqual(new[] { 1, 2, 3 }.Select(index => (int)recipe.Element("EquipItemID" + index)).OrderBy(id => id)), eErrorCode.eErrorCode_Failed_MakeEquipItem_NotEnoughRecipeEquipItem);
			PlayerRecord.Require(s_current.Login.cPlayerInfo.i32EquipMaterialCnt >= (int)recipe.Element("EquipMaterialCnt"), eErrorCode.eErrorCode_Failed_NotEnoughEquipMaterialCnt);
			notify.eMoneyType = (EMONEY_TYPE)(int)recipe.Element("MoneyType");
			notify.i32MoneyAmount = s_current.Spend(notify.eMoneyType, (int)recipe.Element("Cost"));
			foreach (short slot in request.listSubEquipSlot)
			{
				s_current.Login.DicEquipItemInvInfo.Remove(slot);
			}
			CRecvEquipItemInfo made = s_current.GiveEquipItem((int)recipe.Element("ResultEquipItemID"));
			notify.i16MakeEquipSlot = made.i16Slot;
			notify.i32MakeEquipID = made.i32EquipID;
			notify.i64MakeItemDBID = made.i64ItemDBID;
			notify.listDelEquipSlot = request.listSubEquipSlot;
			notify.i32EquipMaterialCnt = s_current.Login.cPlayerInfo.i32EquipMaterialCnt -= (int)recipe.Element("EquipMaterialCnt");
		}

		/// <summary>
		/// One awakening material of the request's element and grade is exchanged, for CGameConfig's price of the grade, for one of the
		/// same grade and another element (drawn); refused when the record holds none of it. Both come back with their counts before and after.
		/// </summary>
		private static void ExchangeAwakeMaterial(CExchangeAwakeMaterialRequest request, CExChangeAwakeMaterialNotify notify)
		{
			CAwakenMaterialInfo given = s_current.Login.listAwakenMaterialInfo.Find(owned => owned.eElementalType == request.eElementalType && owned.u8Grade == request.u8Grade);
			PlayerRecord.Require(given != null && given.i16Cnt > 0, eErrorCode.eErrorCode_Failed_ExchangeAwakeMaterial_NotEnoughAwakeMaterialCnt);
			notify.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, CGameConfig.GetExchangeAwakeMaterialCost(request.u8Grade)).i32Value;
			IEnumerable<EELEMENTAL_TYPE> others = Enumerable.Range((int)EELEMENTAL_TYPE.eElementalType_Fire, EELEMENTAL_TYPE.eElementalType_Num - EELEMENTAL_TYPE.eElementalType_Fire).Select(element => (EELEMENTAL_TYPE)element)
				.Where(element => element != request.eElementalType);
			CAwakenMaterialInfo taken = s_current.AwakenMaterial(Draw(others, element => 1), request.u8Grade);
			given.i16PrevCnt = given.i16Cnt--;
			taken.i16PrevCnt = taken.i16Cnt++;
			notify.listRemainAwakeMaterialInfo.Add(given);
			notify.listRemainAwakeMaterialInfo.Add(taken);
		}
	}

	public partial class PlayerRecord
	{
		/// <summary>
		/// Beside the party: growth materials out of the party (five plain characters to sell, feed, enchant and craft with, two grade 1 characters at their top level
		/// and +5 to evolve with a material of their grade, of which the lobby tutorial's enchant lesson takes the first as its material, and the last legend recipe's
		/// third character), more skill stones, the first awakening recipe's materials, equipment materials and the gold for each job once; the book's
		/// collection holds each character the account owns.
		/// </summary>
		partial void StockCharacter()
		{
			List<XElement> characters = Table("Muhan_BT_Char").ToList();
			foreach (int index in new[] { 0, 1, 0, 1, 0 })
			{
				Stock(characters[index], 1, 1, 0);
			}
			Stock(characters[0], 1, CGameConfig.GetMaxCharLvl(1), 5);
			Stock(characters[0], 1, CGameConfig.GetMaxCharLvl(1), 5);
			Stock(characters[3], 1, 1, 0);
			foreach (XElement stone in Table("Muhan_BT_StoneItem"))
			{
				Login.DicSkillStoneItemInvInfo[(short)Login.DicSkillStoneItemInvInfo.Count] = (int)stone.Element("SkillStoneID");
			}
			XElement awakening = Table("Muhan_BT_AwakenCharRecipe").First();
			for (int index = 1; index <= 4; index++)
			{
				AwakenMaterial((EELEMENTAL_TYPE)(int)awakening.Element("ElementalType" + index), (byte)(int)awakening.Element("Grade" + index)).i16Cnt += (short)(int)awakening.Element("Cnt" + index);
			}
			Login.cPlayerInfo.i32EquipMaterialCnt += (int)Table("Muhan_BT_MakeItemRecipe").First().Element("EquipMaterialCnt");
			Login.cPlayerInfo.i32Gold -= CGameConfig.GetEvolveCharCost(2);
			Login.listCollectionCharInfo = Login.listCharInvInfo.Select(owned => owned.i32CharID).Distinct().ToList();
		}

		void Stock(XElement row, byte grade, byte level, byte reinforceLevel)
		{
			CCharInfo info = new CCharInfo();
			info.i16Slot = (short)(Login.listCharInvInfo.Max(owned => owned.i16Slot) + 1);
			info.i32CharID = (int)row.Element("ID");
			info.u8CurGrade = grade;
			info.u8CharLvl = level;
			info.u8ReinforceLvl = reinforceLevel;
			info.DicSkillInfo[0] = new CSkillInfo(int.Parse(SkillID((string)row.Element("Skill1"))), 0);
			Login.listCharInvInfo.Add(info);
			Collect(info.i32CharID);
		}

		/// <summary>
		/// The awakening material of that element and grade the account holds (a new, empty one if none yet).
		/// </summary>
		public CAwakenMaterialInfo AwakenMaterial(EELEMENTAL_TYPE elementalType, byte grade)
		{
			CAwakenMaterialInfo material = Login.listAwakenMaterialInfo.Find(owned => owned.eElementalType == elementalType && owned.u8Grade == grade);
			if (material == null)
			{
				material = new CAwakenMaterialInfo();
				material.eElementalType = elementalType;
				material.u8Grade = grade;
				Login.listAwakenMaterialInfo.Add(material);
			}
			return material;
		}

		/// <summary>
		/// A made character joins the roster in the next free slot, and the book's collection if it is new there.
		/// </summary>
		public CRecvCharInfo Give(int charID)
		{
			XElement row = Row("Muhan_BT_Char", "ID", charID);
			Stock(row, (byte)(int)row.Element("BaseGrade"), 1, 0);
			return Received(Login.listCharInvInfo.Last());
		}
	}
}
