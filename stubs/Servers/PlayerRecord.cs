// Stands in for the game server's player store: one account kept in memory, starting with characters, items and currency taken from the shipped tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SytaLin;

namespace Servers
{
	public class PlayerRecord
	{
		public long i64PID;
		public string strUID;
		public string strName;
		public EPLATFORM_TYPE ePlatformType;
		/// <summary>
		/// The account as Login sends it; the other notifies take their namesake fields from it.
		/// </summary>
		public CLoginNotify Login = new CLoginNotify();

		/// <summary>
		/// A new guest: the first three characters of Muhan_BT_Char (the party), the first two equipment items
		/// and runes, gold, diamonds and full stamina, and no stage cleared yet.
		/// </summary>
		public PlayerRecord(long pid, string uid, string name, EPLATFORM_TYPE platformType)
		{
			i64PID = pid;
			strUID = string.IsNullOrEmpty(uid) ? "Guest" + pid : uid;
			strName = string.IsNullOrEmpty(name) ? strUID : name;
			ePlatformType = platformType;
			CPlayerInfo player = Login.cPlayerInfo;
			player.strNickName = strUID;
			player.u8Lvl = 1;
			player.i32Gold = 10000;
			player.i32Diamond = 100;
			player.i16Stamina = player.i16MaxStamina = 50;
			player.u8MaxCharInvCnt = player.u8MaxEquipInvCnt = player.u8MaxRuneInvCnt = player.u8MaxSkillStoneInvCnt = 30;
			short slot = 0;
			foreach (XElement character in Table("Muhan_BT_Char").Take(3))
			{
				CCharInfo info = new CCharInfo();
				info.i16Slot = slot++;
				info.i32CharID = (int)character.Element("ID");
				info.u8CharLvl = 1;
				info.u8PartyIdx = (byte)slot;
				info.DicSkillInfo[0] = new CSkillInfo(int.Parse(SkillID((string)character.Element("Skill1"))), 0);
				Login.listCharInvInfo.Add(info);
			}
			slot = 0;
			foreach (XElement equip in Table("Muhan_BT_EquipItems").Take(2))
			{
				CEquipItemInfo info = new CEquipItemInfo();
				info.i64ItemDBID = slot + 1;
				info.i32BaseEquipID = (int)equip.Element("ID");
				Login.DicEquipItemInvInfo[slot++] = info;
			}
			slot = 0;
			foreach (XElement rune in Table("Muhan_BT_RuneItems").Take(2))
			{
				Login.DicRuneItemInvInfo[slot++] = (int)rune.Element("RuneID");
			}
			Login.DicMonthlyLimitedCashShopOpenSec = Table("Muhan_BT_MonthlyLimitedCashShop").ToDictionary(shop => (int)shop.Element("ID"), shop => 0);
			Login.i32ShardID = 1;
			Login.strCommunityServerURL = StandIns.CommunityServerURL;
			Login.strChattingServerURL = StandIns.ChattingServerURL;
		}

		public CStageInfo Stage(int actID, int stageID)
		{
			return Login.listStageInfo.Find(stage => stage.i32ActID == actID && stage.i32StageID == stageID);
		}

		public void Clear(int actID, int stageID, short clearTime)
		{
			CStageInfo stage = Stage(actID, stageID);
			if (stage == null)
			{
				stage = new CStageInfo();
				stage.i32ActID = actID;
				stage.i32StageID = stageID;
				stage.i16ClearTime = clearTime;
				stage.listClearCharID = Login.listCharInvInfo.FindAll(character => character.u8PartyIdx > 0).ConvertAll(character => character.i32CharID);
				Login.listStageInfo.Add(stage);
			}
			stage.i32ClearCnt++;
		}

		public static XElement StageTable(int actID, int stageID)
		{
			return Table("Muhan_BT_Stage").First(stage => (int)stage.Element("ActID") == actID && (int)stage.Element("ID") == stageID);
		}

		/// <summary>
		/// The skill ID as StaticData keeps it from a Skill column: nine or more characters keep 0-4 and 7-8.
		/// </summary>
		private static string SkillID(string column)
		{
			return column.Length >= 9 ? column.Substring(0, 5) + column.Substring(7, 2) : column;
		}

		private static IEnumerable<XElement> Table(string name)
		{
			return XDocument.Load(Path.Combine(UnityEngine.EngineHost.DataRoot, "tables", name + ".xml")).Descendants("Node");
		}
	}
}
