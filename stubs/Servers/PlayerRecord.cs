// Stands in for the game server's player store: one account, kept in GameServer's accounts file (or in memory), starting with characters, items and currency taken from the shipped tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SytaLin;

namespace Servers
{
	public partial class PlayerRecord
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
		/// The mail box ViewMailBoxInfo lists: a new account finds its first attendance reward in it.
		/// </summary>
		public List<CMailBoxInfo> listMailBoxInfo = new List<CMailBoxInfo>();
		/// <summary>
		/// The friends and the friend requests waiting for this player, as LoadFriendsInfo lists them.
		/// </summary>
		public List<CFriendInfo> listFriendInfo = new List<CFriendInfo>();
		public List<CAcceptWaitingFriendInfo> listAcceptWaitingFriendInfo = new List<CAcceptWaitingFriendInfo>();
		/// <summary>
		/// The slots drawn so far on each fixed gacha coupon's board: slot number (from 1) to the result ID.
		/// </summary>
		public Dictionary<int, Dictionary<byte, int>> dicFixedGachaCards = new Dictionary<int, Dictionary<byte, int>>();
		/// <summary>
		/// When the stamina, below its cap, gains its next point (none at or above the cap).
		/// </summary>
		public DateTime dtNextStaminaCharge;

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
				info.u8CurGrade = (byte)(int)character.Element("BaseGrade");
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
			slot = 0;
			foreach (XElement stone in Table("Muhan_BT_StoneItem").Take(2))
			{
				Login.DicSkillStoneItemInvInfo[slot++] = (int)stone.Element("SkillStoneID");
			}
			Login.DicMonthlyLimitedCashShopOpenSec = Table("Muhan_BT_MonthlyLimitedCashShop").ToDictionary(shop => (int)shop.Element("ID"), shop => 0);
			MailAttendance();
			foreach (XElement row in Table("Muhan_BT_Mission"))
			{
				CMissionInfo mission = new CMissionInfo();
				mission.i64PID = pid;
				mission.i32MissionID = (int)row.Element("MissionID");
				mission.i32CompleteValue = (int)row.Element("CompleteValue");
				mission.eProgressType = EMISSION_PROGRESS_TYPE.eMissionProgressType_Processing;
				Login.listMissionInfo.Add(mission);
			}
			StockDailyCounts();
			Login.cDeathMatchInfo.i32CurFloorID = (int)Table("Muhan_BT_DeathMatch").First().Element("FloorID");
			Login.i32ShardID = 1;
			CPlayerBaseInfo shard = new CPlayerBaseInfo();
			shard.i32ShardID = Login.i32ShardID;
			shard.strNickName = player.strNickName;
			shard.u8Lvl = player.u8Lvl;
			Login.listPlayerInfo.Add(shard);
			Login.strCommunityServerURL = StandIns.CommunityServerURL;
			Login.strChattingServerURL = StandIns.ChattingServerURL;
			StockLobby();
			StockCharacter();
			StockInventory();
			StockShop();
			StockSocial();
			StockVersus();
			StockChallenge();
		}

		/// <summary>
		/// A record as the accounts file gives it back (GameServer.ReadAccounts): its fields are read in, nothing is stocked.
		/// </summary>
		private PlayerRecord()
		{
		}

		/// <summary>
		/// The account's party: the characters that hold a party place.
		/// </summary>
		public List<CCharInfo> Party()
		{
			return Login.listCharInvInfo.FindAll(character => character.u8PartyIdx > 0);
		}

		/// <summary>
		/// What a new account holds for this area's jobs (in the area's own file).
		/// </summary>
		partial void StockLobby();

		partial void StockCharacter();

		partial void StockInventory();

		partial void StockShop();

		partial void StockSocial();

		partial void StockVersus();

		partial void StockChallenge();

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
				stage.listClearCharID = Party().ConvertAll(character => character.i32CharID);
				Login.listStageInfo.Add(stage);
			}
			stage.i32ClearCnt++;
		}

		/// <summary>
		/// How other players see this one: nickname and the leader of the party.
		/// </summary>
		public CFriendInfo FriendInfo()
		{
			CCharInfo leader = Login.listCharInvInfo.Find(character => character.u8PartyIdx == 1);
			CFriendInfo friend = new CFriendInfo();
			friend.i64PID = i64PID;
			friend.strNickName = Login.cPlayerInfo.strNickName;
			friend.i32CharID = leader.i32CharID;
			friend.u8CharLvl = leader.u8CharLvl;
			friend.bIsGameFriend = true;
			return friend;
		}

		/// <summary>
		/// A new character of the character table's row joins the roster in the next free slot, and the book's collection if it is new there.
		/// </summary>
		public CRecvCharInfo GiveChar(XElement row)
		{
			CCharInfo info = new CCharInfo();
			info.i16Slot = (short)(Login.listCharInvInfo.Max(owned => owned.i16Slot) + 1);
			info.i32CharID = (int)row.Element("ID");
			info.u8CurGrade = (byte)(int)row.Element("BaseGrade");
			info.u8CharLvl = 1;
			Login.listCharInvInfo.Add(info);
			Collect(info.i32CharID);
			return Received(info);
		}

		/// <summary>
		/// A character the account gets joins the book's collection if it is new there.
		/// </summary>
		void Collect(int charID)
		{
			if (!Login.listCollectionCharInfo.Contains(charID))
			{
				Login.listCollectionCharInfo.Add(charID);
			}
		}

		/// <summary>
		/// A character new in the roster, as the notifies that hand one over carry it.
		/// </summary>
		public static CRecvCharInfo Received(CCharInfo info)
		{
			CRecvCharInfo received = new CRecvCharInfo();
			received.i16Slot = info.i16Slot;
			received.i32CharID = info.i32CharID;
			received.u8CurGrade = info.u8CurGrade;
			received.u8CharLvl = info.u8CharLvl;
			received.bIsNewChar = true;
			return received;
		}

		/// <summary>
		/// A new item of the equipment ID goes into the first free inventory slot.
		/// </summary>
		public CRecvEquipItemInfo GiveEquipItem(int equipID)
		{
			CEquipItemInfo item = new CEquipItemInfo();
			item.i64ItemDBID = Login.DicEquipItemInvInfo.Values.Concat(Login.listCharInvInfo.SelectMany(character => character.DicAttachEquipInfo.Values)).Max(owned => owned.i64ItemDBID) + 1;
			item.i32BaseEquipID = equipID;
			CRecvEquipItemInfo given = new CRecvEquipItemInfo();
			given.i16Slot = FreeEquipSlot();
			given.i32EquipID = equipID;
			given.i64ItemDBID = item.i64ItemDBID;
			Login.DicEquipItemInvInfo[given.i16Slot] = item;
			return given;
		}

		short FreeEquipSlot()
		{
			return (short)Enumerable.Range(0, short.MaxValue).First(slot => !Login.DicEquipItemInvInfo.ContainsKey((short)slot));
		}

		/// <summary>
		/// The item a character wears in that place goes back into the first free inventory slot.
		/// </summary>
		public CDetachEquipItemInfo Unequip(Dictionary<EEQUIP_TYPE, CEquipItemInfo> wearing, EEQUIP_TYPE equipType)
		{
			CDetachEquipItemInfo taken = new CDetachEquipItemInfo();
			taken.eEquipType = equipType;
			taken.i16EquipSlot = FreeEquipSlot();
			taken.i32EquipID = wearing[equipType].i32BaseEquipID;
			taken.i64ItemDBID = wearing[equipType].i64ItemDBID;
			Login.DicEquipItemInvInfo[taken.i16EquipSlot] = wearing[equipType];
			wearing.Remove(equipType);
			return taken;
		}

		public Dictionary<byte, int> FixedGachaCard(int couponID)
		{
			Dictionary<byte, int> card;
			if (!dicFixedGachaCards.TryGetValue(couponID, out card))
			{
				dicFixedGachaCards[couponID] = card = new Dictionary<byte, int>();
			}
			return card;
		}

		public void Mail(EPAYMENT_TYPE paymentType, int itemID, int count)
		{
			CMailBoxInfo mail = new CMailBoxInfo();
			mail.i64MailID = listMailBoxInfo.Count == 0 ? 1 : listMailBoxInfo.Max(other => other.i64MailID) + 1;
			mail.ePaymentType = paymentType;
			mail.i32ItemID = itemID;
			mail.i32ItemCnt = count;
			listMailBoxInfo.Add(mail);
			Login.i16MailCnt = (short)listMailBoxInfo.Count;
		}

		/// <summary>
		/// Takes the mail with this ID (-1: every mail) out of the box and pays what it carries; gold,
		/// diamonds and stamina come back as the new totals.
		/// </summary>
		public CRecvMailInfo ReceiveMail(long mailID)
		{
			CRecvMailInfo received = new CRecvMailInfo();
			foreach (CMailBoxInfo mail in listMailBoxInfo.FindAll(mail => mailID == -1 || mail.i64MailID == mailID))
			{
				listMailBoxInfo.Remove(mail);
				received.listRecvMailInfo.Add(mail.i64MailID);
				received.DicPaymentInfo[mail.i64MailID] = Pay(mail.ePaymentType, mail.i32ItemCnt);
			}
			Login.i16MailCnt = (short)listMailBoxInfo.Count;
			received.i16RemainChargeStaminaSec = ChargeStamina();
			return received;
		}

		/// <summary>
		/// Pays the amount into the record (a negative amount takes it); refused when gold, diamonds or stamina would go below 0.
		/// </summary>
		public CRecvPaymentInfo Pay(EPAYMENT_TYPE paymentType, int amount)
		{
			CPlayerInfo player = Login.cPlayerInfo;
			Require(paymentType != EPAYMENT_TYPE.ePaymentType_Gold || player.i32Gold + amount >= 0, eErrorCode.eErrorCode_Failed_NotEnoughGold);
			Require(paymentType != EPAYMENT_TYPE.ePaymentType_Diamond || player.i32Diamond + amount >= 0, eErrorCode.eErrorCode_Failed_NotEnoughDiamond);
			Require(paymentType != EPAYMENT_TYPE.ePaymentType_Stamina || player.i16Stamina + amount >= 0, eErrorCode.eErrorCode_Failed_NotEnoughStamina);
			CRecvPaymentInfo payment = new CRecvPaymentInfo();
			payment.ePaymentType = paymentType;
			switch (paymentType)
			{
				case EPAYMENT_TYPE.ePaymentType_Gold:
					payment.i32Value = player.i32Gold += amount;
					break;
				case EPAYMENT_TYPE.ePaymentType_Diamond:
					payment.i32Value = player.i32Diamond += amount;
					break;
				case EPAYMENT_TYPE.ePaymentType_Stamina:
					payment.i32Value = player.i16Stamina += (short)amount;
					break;
				default:
					payment.i32Value = -1;
					break;
			}
			return payment;
		}

		/// <summary>
		/// Brings the stamina up to now as the client counts it (UIMainGameTimer.update_staminaTime): below the cap, a point each
		/// CGameConfig.ci16ChargeStaminaInterval from the time it fell below, up to the cap. Returns the seconds to the next point
		/// (0 at or above the cap, where the client's countdown stops), kept in the player info the login and the notifies take it from.
		/// </summary>
		public short ChargeStamina()
		{
			CPlayerInfo player = Login.cPlayerInfo;
			DateTime now = DateTime.Now;
			if (player.i16Stamina >= player.i16MaxStamina)
			{
				dtNextStaminaCharge = default(DateTime);
			}
			else if (dtNextStaminaCharge == default(DateTime))
			{
				dtNextStaminaCharge = now.AddSeconds(CGameConfig.ci16ChargeStaminaInterval);
			}
			while (dtNextStaminaCharge != default(DateTime) && dtNextStaminaCharge <= now)
			{
				player.i16Stamina++;
				dtNextStaminaCharge = player.i16Stamina < player.i16MaxStamina ? dtNextStaminaCharge.AddSeconds(CGameConfig.ci16ChargeStaminaInterval) : default(DateTime);
			}
			return player.i16RemainChargeStaminaTime = (short)(dtNextStaminaCharge == default(DateTime) ? 0 : Math.Ceiling((dtNextStaminaCharge - now).TotalSeconds));
		}

		/// <summary>
		/// The sub characters leave the roster; their experience (CGameConfig's rules) raises the main character's
		/// level up to its grade's maximum, and each costs gold.
		/// </summary>
		public void Grow(short mainSlot, List<short> subSlots)
		{
			CCharInfo main = Login.listCharInvInfo.Find(character => character.i16Slot == mainSlot);
			foreach (CCharInfo sub in Login.listCharInvInfo.FindAll(character => subSlots.Contains(character.i16Slot)))
			{
				main.i32CharExp += CGameConfig.GetGrowCharExp(sub.bIsAwakening, sub.u8CurGrade, sub.u8CharLvl);
				Login.cPlayerInfo.i32Gold += CGameConfig.GetGrowCharCost(main.u8CurGrade, sub.u8CurGrade);
				Login.listCharInvInfo.Remove(sub);
			}
			while (main.u8CharLvl < CGameConfig.GetMaxCharLvl(main.u8CurGrade) && main.i32CharExp >= CGameConfig.GetNecessaryCharExp(main.u8CurGrade, main.u8CharLvl))
			{
				main.i32CharExp -= CGameConfig.GetNecessaryCharExp(main.u8CurGrade, main.u8CharLvl);
				main.u8CharLvl++;
			}
		}

		/// <summary>
		/// Sets the skill stone from the inventory slot into the character's skill, for the gold its level costs;
		/// returns the stone's ID.
		/// </summary>
		public int AttachStone(short charSlot, int skillID, short stoneSlot)
		{
			int stoneID = Login.DicSkillStoneItemInvInfo[stoneSlot];
			Login.DicSkillStoneItemInvInfo.Remove(stoneSlot);
			Login.listCharInvInfo.Find(character => character.i16Slot == charSlot).DicSkillInfo.Values.First(skill => skill.i32SkillID == skillID).i32SkillStoneID = stoneID;
			Login.cPlayerInfo.i32Gold += CGameConfig.GetAttachStoneItemCost((short)(int)Row("Muhan_BT_StoneItem", "SkillStoneID", stoneID).Element("SkillLvl"));
			return stoneID;
		}

		/// <summary>
		/// Mails the day's VIP gold for the player's VIP level (from the daily VIP sender) and marks the day claimed; refused once claimed.
		/// </summary>
		public void ReceiveDailyVIPReward()
		{
			Require(!Login.cVIPInfo.bIsDailyReward, eErrorCode.eErrorCode_Failed_AlreadyRecvDailyVIPReward);
			XElement vip = Table("Muhan_BT_VIPInfo").First(row => (int)row.Element("VIPLvl") == Login.cVIPInfo.u8VIPLvl);
			Mail(EPAYMENT_TYPE.ePaymentType_Gold, 0, (int)vip.Element("DailyRewardGold"));
			listMailBoxInfo.Last().strNickName = "[DailyRewardVIP]";
			Login.cVIPInfo.bIsDailyReward = true;
		}

		/// <summary>
		/// Takes a price in the given money from the wallet and returns what is left of that money; refused when the wallet is short.
		/// </summary>
		public int Spend(EMONEY_TYPE moneyType, int cost)
		{
			CPlayerInfo player = Login.cPlayerInfo;
			switch (moneyType)
			{
				case EMONEY_TYPE.eMoneyType_Gold:
					Require(player.i32Gold >= cost, eErrorCode.eErrorCode_Failed_NotEnoughGold);
					return player.i32Gold -= cost;
				case EMONEY_TYPE.eMoneyType_SocialPoint:
					Require(player.i32SocialPoint >= cost, eErrorCode.eErrorCode_Failed_NotEnoughSocialPoint);
					return player.i32SocialPoint -= cost;
				default:
					Require(player.i32Diamond >= cost, eErrorCode.eErrorCode_Failed_NotEnoughDiamond);
					return player.i32Diamond -= cost;
			}
		}

		/// <summary>
		/// The command the record can't do: its payment can't be covered, a count it spends is spent, or it names a slot or item the
		/// record doesn't hold. GameServer answers it with the error code, nothing of it done.
		/// </summary>
		public class Refusal : Exception
		{
			public eErrorCode ErrorCode;

			public Refusal(eErrorCode errorCode) : base(errorCode.ToString())
			{
				ErrorCode = errorCode;
			}
		}

		/// <summary>
		/// Refuses the command with the error code unless the record holds what it takes; a command checks before it changes the record.
		/// </summary>
		public static void Require(bool held, eErrorCode errorCode)
		{
			if (!held)
			{
				throw new Refusal(errorCode);
			}
		}

		/// <summary>
		/// The row of a shipped table whose column holds the ID.
		/// </summary>
		public static XElement Row(string table, string column, int id)
		{
			return Table(table).First(row => (int)row.Element(column) == id);
		}

		public static XElement DeathMatchFloor(int floorID)
		{
			return Table("Muhan_BT_DeathMatch").First(floor => (int)floor.Element("FloorID") == floorID);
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

		public static IEnumerable<XElement> Table(string name)
		{
			return XDocument.Load(Path.Combine(UnityEngine.EngineHost.DataRoot, "tables", name + ".xml")).Descendants("Node");
		}
	}
}
