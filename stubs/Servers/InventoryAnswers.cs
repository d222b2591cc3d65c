// Stands in for the game server's inventory commands: strengthening, combining, dismantling and selling equipment, gems and materials, and buying bag slots, on the player record.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GarmeLia.Common;
using SytaLin;

namespace Servers
{
	public static partial class GameServer
	{
		private static readonly Random s_reinforceRoll = new Random();

		static partial void AnswerInventory(string command, object request, BaseNotify notify)
		{
			CPlayerInfo player = s_current == null ? null : s_current.Login.cPlayerInfo;
			switch (command)
			{
				case "ReinforceEquipItem":
					CReinforceEquipItemNotify reinforce = (CReinforceEquipItemNotify)notify;
					CEquipItemInfo reinforced = s_current.EquipItem(reinforce.i64ItemDBID);
					byte grade = (byte)(int)PlayerRecord.Row("Muhan_BT_EquipItems", "ID", reinforced.i32BaseEquipID).Element("EquipGrade");
					reinforce.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, CGameConfig.GetReinforceEquipItemCost(reinforced.u8ReinforceLvl, grade)).i32Value;
					reinforce.bIsSuccess = s_reinforceRoll.Next(10000) < CGameConfig.GetReinforceEquipItemSuccessProb(reinforced.u8ReinforceLvl);
					if (reinforce.bIsSuccess)
					{
						reinforced.u8ReinforceLvl++;
					}
					reinforce.u8ReinforceLvl = reinforced.u8ReinforceLvl;
					break;
				case "CombineEquipItem":
					CCombineEquipItemNotify combine = (CCombineEquipItemNotify)notify;
					XElement main = PlayerRecord.Row("Muhan_BT_EquipItems", "ID", s_current.Login.DicEquipItemInvInfo[combine.i16MainSlot].i32BaseEquipID);
					byte combinedGrade = (byte)(int)main.Element("EquipGrade");
					s_current.Login.DicEquipItemInvInfo.Remove(combine.i16MainSlot);
					s_current.Login.DicEquipItemInvInfo.Remove(combine.i16SubSlot);
					combine.i32RemainEquipMaterialCnt = player.i32EquipMaterialCnt += CGameConfig.GetEquipMaterialCntForCombineEquipItem(combinedGrade);
					combine.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, CGameConfig.GetCombineEquipItemCost(combinedGrade)).i32Value;
					CRecvEquipItemInfo made = s_current.GiveEquipItem((int)PlayerRecord.NextGrade("Muhan_BT_EquipItems", "EquipGrade", main).Element("ID"));
					combine.i16CombineEquipSlot = made.i16Slot;
					combine.i32CombineEquipID = made.i32EquipID;
					combine.i64CombineEquipDBID = made.i64ItemDBID;
					break;
				case "DismantleEquipItem":
					CDismantleEquipItemNotify dismantle = (CDismantleEquipItemNotify)notify;
					CEquipItemInfo dismantled = s_current.Login.DicEquipItemInvInfo[dismantle.i16EquipSlot];
					s_current.Login.DicEquipItemInvInfo.Remove(dismantle.i16EquipSlot);
					dismantle.i32IncEquipMaterialCnt = -CGameConfig.GetEquipMaterialCntForCombineEquipItem((byte)(int)PlayerRecord.Row("Muhan_BT_EquipItems", "ID", dismantled.i32BaseEquipID).Element("EquipGrade"));
					dismantle.i32RemainEquipMaterialCnt = player.i32EquipMaterialCnt += dismantle.i32IncEquipMaterialCnt;
					if (dismantled.DicRuneInfo.Count > 0)
					{
						dismantle.cRuneInfo = new CRecvRuneItemInfo();
						dismantle.cRuneInfo.i32RuneID = dismantled.DicRuneInfo.Values.First().i32RuneID;
						dismantle.cRuneInfo.i16Slot = s_current.GiveRune(dismantle.cRuneInfo.i32RuneID);
					}
					break;
				case "SellEquipMaterialToShop":
					CSellEquipMaterialToShopNotify materials = (CSellEquipMaterialToShopNotify)notify;
					int sold = ((CSellEquipMaterialToShopRequest)request).i32SellEquipMaterialCnt;
					materials.i32RemainEquipMaterialCnt = player.i32EquipMaterialCnt -= sold;
					materials.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, sold * PlayerRecord.EquipMaterialPrice).i32Value;
					break;
				case "ExpandRuneItemInventory":
					CExpandRuneItemInventoryNotify expand = (CExpandRuneItemInventoryNotify)notify;
					expand.i32RemainDiamond = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Diamond, CGameConfig.ci16ExpandRuneInvCost).i32Value;
					expand.u8MaxRuneInvCnt = player.u8MaxRuneInvCnt += CGameConfig.cu8ExpandRuneInvCnt;
					break;
				case "DetachRuneItem":
					CDetachRuneItemNotify detach = (CDetachRuneItemNotify)notify;
					CEquipItemInfo socketed = s_current.EquipItem(detach.i64ItemDBID);
					detach.i32RuneID = socketed.DicRuneInfo[detach.u8RuneIdx].i32RuneID;
					detach.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, CGameConfig.GetDetachRuneItemCost((byte)(int)PlayerRecord.Row("Muhan_BT_RuneItems", "RuneID", detach.i32RuneID).Element("Grade"))).i32Value;
					socketed.DicRuneInfo.Remove(detach.u8RuneIdx);
					detach.i16RuneSlot = s_current.GiveRune(detach.i32RuneID);
					break;
				case "CombineRuneItem":
					CCombineRuneItemNotify combineRune = (CCombineRuneItemNotify)notify;
					CCombineRuneItemRequest runes = (CCombineRuneItemRequest)request;
					XElement mainRune = PlayerRecord.Row("Muhan_BT_RuneItems", "RuneID", s_current.Login.DicRuneItemInvInfo[runes.i16MainSlot]);
					s_current.Login.DicRuneItemInvInfo.Remove(runes.i16MainSlot);
					s_current.Login.DicRuneItemInvInfo.Remove(runes.i16SubSlot);
					combineRune.listDelRuneSlot = new List<short> { runes.i16MainSlot, runes.i16SubSlot };
					combineRune.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, CGameConfig.GetCombineRuneItemCost((byte)(int)mainRune.Element("Grade"))).i32Value;
					combineRune.cCombineRuneInfo = new CRecvRuneItemInfo();
					combineRune.cCombineRuneInfo.i32RuneID = (int)PlayerRecord.NextGrade("Muhan_BT_RuneItems", "Grade", mainRune).Element("RuneID");
					combineRune.cCombineRuneInfo.i16Slot = s_current.GiveRune(combineRune.cCombineRuneInfo.i32RuneID);
					combineRune.bIsSuccess = true;
					break;
			}
		}
	}

	public partial class PlayerRecord
	{
		/// <summary>
		/// The gold one equipment material sells for, as the material sell popup prices it.
		/// </summary>
		public const int EquipMaterialPrice = 10;

		/// <summary>
		/// For each inventory job once: gold and materials, a grade 4 item to set gems into, two items strengthened to the
		/// highest level to combine, and two more of the first gem to combine.
		/// </summary>
		partial void StockInventory()
		{
			Login.cPlayerInfo.i32Gold += 40000;
			Login.cPlayerInfo.i32EquipMaterialCnt = 20;
			GiveEquipItem((int)Table("Muhan_BT_EquipItems").First(equip => (int)equip.Element("EquipGrade") == 4).Element("ID"));
			for (int i = 0; i < 2; i++)
			{
				Login.DicEquipItemInvInfo[GiveEquipItem(Login.DicEquipItemInvInfo[0].i32BaseEquipID).i16Slot].u8ReinforceLvl = CGameConfig.cu8MaxEquipReinforceLvl;
				GiveRune(Login.DicRuneItemInvInfo[0]);
			}
		}

		/// <summary>
		/// The item with this ID, in the bag or worn by a character.
		/// </summary>
		public CEquipItemInfo EquipItem(long itemDBID)
		{
			return Login.DicEquipItemInvInfo.Values.Concat(Login.listCharInvInfo.SelectMany(character => character.DicAttachEquipInfo.Values)).First(item => item.i64ItemDBID == itemDBID);
		}

		/// <summary>
		/// A gem of the rune ID goes into the first free gem slot, whose number is returned.
		/// </summary>
		public short GiveRune(int runeID)
		{
			short slot = (short)Enumerable.Range(0, short.MaxValue).First(free => !Login.DicRuneItemInvInfo.ContainsKey((short)free));
			Login.DicRuneItemInvInfo[slot] = runeID;
			return slot;
		}

		/// <summary>
		/// What combining two of the row makes: the table's first row a grade higher for the same equipment place,
		/// else any a grade higher, else the same.
		/// </summary>
		public static XElement NextGrade(string table, string gradeColumn, XElement row)
		{
			IEnumerable<XElement> higher = Table(table).Where(other => (int)other.Element(gradeColumn) == (int)row.Element(gradeColumn) + 1);
			return higher.FirstOrDefault(other => (int)other.Element("EquipType") == (int)row.Element("EquipType")) ?? higher.FirstOrDefault() ?? row;
		}
	}
}
