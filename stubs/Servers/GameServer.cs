// Stands in for the game server and the community server (…/HandlingMsg.aspx): each command answers with its notify, ErrorCode 0, built from the request and the player record, or with the error code of the record's refusal; the records are kept in the accounts file the start program names (the tests keep them in memory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BraveRix;
using GarmeLia.Common;
using MiniJSON;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SytaLin;

namespace Servers
{
	public static partial class GameServer
	{
		private static readonly Dictionary<string, PlayerRecord> s_players = new Dictionary<string, PlayerRecord>();
		private static PlayerRecord s_current;
		/// <summary>
		/// The last player ID handed out: each registration (an account, or its player on another shard) gets the next.
		/// </summary>
		private static long s_lastPID = 1000;
		private static int s_gameToken;
		/// <summary>
		/// Purchase tokens handed out, each true once its receipt has been granted.
		/// </summary>
		private static readonly Dictionary<string, bool> s_purchaseTokens = new Dictionary<string, bool>();
		/// <summary>
		/// The file the accounts are kept in, as the real server keeps them (the start program's ~/.game/server/accounts.json):
		/// read when the stand-ins start, written after each command. None (the tests): they are kept in memory only.
		/// </summary>
		public static string AccountsFile;

		/// <summary>
		/// The form carries Command and MSG (MuhanPacketEncryptor over the request's MiniJSON), as WebClient posts
		/// them. The request and notify types are those of the request handler's method and the notify handler's
		/// callback for the command; both go through the SytaLin JsonConvert (de)serializers.
		/// </summary>
		public static HttpResponse Handle(HttpRequest request, Type requestHandler, Type notifyHandler)
		{
			Dictionary<string, string> form = request.Form();
			string command = form["Command"];
			Type requestType = requestHandler.GetMethod(command).GetParameters()[0].ParameterType;
			Type notifyType = notifyHandler.GetField("On" + command).FieldType.GetMethod("Invoke").GetParameters()[0].ParameterType;
			object[] read = { Activator.CreateInstance(requestType), Json.Deserialize(MuhanPacketEncryptor.Decrypt(form[BraveRixPacketKey.MSG])) };
			typeof(SytaLin.JsonConvert).GetMethod("Deserialize_" + requestType.Name).Invoke(null, read);
			object[] write = { Activator.CreateInstance(notifyType), new Dictionary<string, object>() };
			lock (s_players)
			{
				try
				{
					Answer(command, read[0], (BaseNotify)write[0]);
				}
				catch (PlayerRecord.Refusal refusal)
				{
					((BaseNotify)write[0]).Result = false;
					((BaseNotify)write[0]).ErrorCode = (int)refusal.ErrorCode;
				}
				typeof(SytaLin.JsonConvert).GetMethod("Serialize_" + notifyType.Name).Invoke(null, write);
				WriteAccounts();
			}
			return HttpResponse.Text(MuhanPacketEncryptor.Encrypt(Json.Serialize(write[1])));
		}

		/// <summary>
		/// What the accounts file holds: every player by account and by account and shard (the same records), and the last player ID.
		/// </summary>
		private class Accounts
		{
			public Dictionary<string, PlayerRecord> Players;
			public Dictionary<string, PlayerRecord> ShardPlayers;
			public long LastPID;
		}

		/// <summary>
		/// Every public field of the records under its own name, those the packets leave out of their JSON too (the arena
		/// history's date); a record shared by both lists is read back as one; a record read back is not stocked.
		/// </summary>
		private static readonly JsonSerializerSettings s_accountsSettings = new JsonSerializerSettings
		{
			ContractResolver = new RecordFields(),
			PreserveReferencesHandling = PreserveReferencesHandling.Objects,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
		};

		private class RecordFields : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.PropertyName = member.Name;
				property.Ignored = false;
				return property;
			}
		}

		/// <summary>
		/// With an accounts file, the server holds the accounts kept there (none before it is first written) and no one is logged in.
		/// </summary>
		internal static void ReadAccounts()
		{
			if (AccountsFile == null)
			{
				return;
			}
			lock (s_players)
			{
				s_players.Clear();
				s_shardPlayers.Clear();
				s_current = null;
				if (File.Exists(AccountsFile))
				{
					Accounts accounts = Newtonsoft.Json.JsonConvert.DeserializeObject<Accounts>(File.ReadAllText(AccountsFile), s_accountsSettings);
					foreach (KeyValuePair<string, PlayerRecord> player in accounts.Players)
					{
						s_players[player.Key] = player.Value;
					}
					foreach (KeyValuePair<string, PlayerRecord> player in accounts.ShardPlayers)
					{
						s_shardPlayers[player.Key] = player.Value;
					}
					s_lastPID = accounts.LastPID;
				}
			}
		}

		private static void WriteAccounts()
		{
			if (AccountsFile == null)
			{
				return;
			}
			Accounts accounts = new Accounts();
			accounts.Players = s_players;
			accounts.ShardPlayers = s_shardPlayers;
			accounts.LastPID = s_lastPID;
			Directory.CreateDirectory(Path.GetDirectoryName(AccountsFile));
			File.WriteAllText(AccountsFile, Newtonsoft.Json.JsonConvert.SerializeObject(accounts, s_accountsSettings));
		}

		/// <summary>
		/// The record's stamina is brought up to now, the request's changes go into the record and its stamina is brought up to
		/// now again (a spend below the cap starts the countdown); then each notify field with a namesake of the same type
		/// in the record, its login state, its player info or the request is taken from there, and last the
		/// fields that only this command knows are set.
		/// </summary>
		private static void Answer(string command, object request, BaseNotify notify)
		{
			if (s_current != null)
			{
				s_current.ChargeStamina();
			}
			Change(command, request);
			if (s_current != null)
			{
				s_current.ChargeStamina();
				Fill(notify, s_current, s_current.Login, s_current.Login.cPlayerInfo, request);
			}
			else
			{
				Fill(notify, request);
			}
			notify.ErrorCode = 0;
			notify.Result = true;
			if (command.StartsWith("StartGameFor"))
			{
				notify.GetType().GetField("i32GameToken").SetValue(notify, ++s_gameToken);
			}
			switch (command)
			{
				case "CheckUserType":
					((CCheckUserTypeNotify)notify).UserType = s_current != null ? eUserType.eUserType_Existing : eUserType.eUserType_New;
					break;
				case "StartGameForStoryMode":
					CStartGameForStoryModeNotify start = (CStartGameForStoryModeNotify)notify;
					start.listPartyCharInfo = s_current.Party();
					break;
				case "EndGameForDeathMatch":
					CEndGameForDeathMatchNotify floorEnd = (CEndGameForDeathMatchNotify)notify;
					floorEnd.i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					floorEnd.i32RemainDeathMatchPoint = s_current.Login.cDeathMatchInfo.i32DeathMatchPoint;
					floorEnd.i32NextFloorID = s_current.Login.cDeathMatchInfo.i32CurFloorID;
					break;
				case "EndGameForStoryMode":
					CEndGameForStoryModeNotify end = (CEndGameForStoryModeNotify)notify;
					CStageInfo stage = s_current.Stage(end.i32ActID, end.i32StageID);
					end.i32ClearCnt = stage != null ? stage.i32ClearCnt : 0;
					end.cRewardInfo.i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					end.cRewardInfo.cPlayerLevelInfo.u8Lvl = end.cRewardInfo.cPlayerLevelInfo.u8PrevLvl = s_current.Login.cPlayerInfo.u8Lvl;
					end.cRewardInfo.cPlayerLevelInfo.u8ExpRatio = s_current.Login.cPlayerInfo.u8ExpRatio;
					break;
				case "PurchaseGoldFromGoldShop":
					XElement gold = PlayerRecord.Row("Muhan_BT_GoldShop", "ID", ((CPurchaseGoldFromGoldShopRequest)request).i32GoldID);
					((CPurchaseGoldFromGoldShopNotify)notify).i32RemainDiamond = s_current.Spend(EMONEY_TYPE.eMoneyType_Diamond, (int)gold.Element("Cost"));
					((CPurchaseGoldFromGoldShopNotify)notify).i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, (int)gold.Element("BonusAmount")).i32Value;
					break;
				case "PurchaseStaminaFromStaminaShop":
					CPurchaseStaminaFromStaminaShopNotify stamina = (CPurchaseStaminaFromStaminaShopNotify)notify;
					XElement staminaRow = PlayerRecord.Row("Muhan_BT_StaminaShop", "ID", ((CPurchaseStaminaFromStaminaShopRequest)request).i32StaminaID);
					stamina.eMoneyType = (EMONEY_TYPE)(int)staminaRow.Element("MoneyType");
					stamina.i32MoneyAmount = s_current.Spend(stamina.eMoneyType, (int)staminaRow.Element("Cost"));
					stamina.i16Stamina = (short)s_current.Pay(EPAYMENT_TYPE.ePaymentType_Stamina, (int)staminaRow.Element("StaminaCnt") + (int)staminaRow.Element("BonusCnt")).i32Value;
					stamina.u8DailyStaminaChargeCnt = --s_current.Login.cPlayerInfo.cDailyCntInfo.u8DailyStaminaChargeCnt;
					stamina.i16RemainChargeStaminaTime = s_current.ChargeStamina();
					break;
				case "SellEquipNRuneItemToShop":
					CSellEquipNRuneItemToShopRequest sell = (CSellEquipNRuneItemToShopRequest)request;
					int price = 0;
					foreach (short slot in sell.listEquipSlot)
					{
						price += CGameConfig.GetSellEquipItemPrice((byte)(int)PlayerRecord.Row("Muhan_BT_EquipItems", "ID", s_current.Login.DicEquipItemInvInfo[slot].i32BaseEquipID).Element("EquipGrade"));
						s_current.Login.DicEquipItemInvInfo.Remove(slot);
					}
					foreach (short slot in sell.listRuneSlot)
					{
						price += CGameConfig.GetSellRuneItemPrice((byte)(int)PlayerRecord.Row("Muhan_BT_RuneItems", "RuneID", s_current.Login.DicRuneItemInvInfo[slot]).Element("Grade"));
						s_current.Login.DicRuneItemInvInfo.Remove(slot);
					}
					((CSellEquipNRuneItemToShopNotify)notify).i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, price).i32Value;
					break;
				case "RewardMission":
					XElement mission = PlayerRecord.Row("Muhan_BT_Mission", "MissionID", ((CRewardMissionRequest)request).i32MissionID);
					CMissionInfo claimed = s_current.Login.listMissionInfo.Find(info => info.i32MissionID == (int)mission.Element("MissionID"));
					if (claimed.eProgressType != EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete)
					{
						notify.Result = false;
						notify.ErrorCode = (int)eErrorCode.eErrorCode_Failed_CanNotRecvMissionRewards;
						break;
					}
					claimed.eProgressType = EMISSION_PROGRESS_TYPE.eMissionProgressType_RecvReward;
					((CRewardMissionNotify)notify).cResultInfo.listPaymentInfo.Add(s_current.Pay((EPAYMENT_TYPE)(int)mission.Element("RewardPaymentType"), (int)mission.Element("RewardCnt")));
					break;
				case "BoastToFriend":
					((CBoastToFriendNotify)notify).i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "AcceptGameFriend":
					((CAcceptGameFriendNotify)notify).cFriendInfo = Player(((CAcceptGameFriendRequest)request).i64FriendPID).FriendInfo();
					break;
				case "AttachRuneItem":
					CAttachRuneItemRequest runeRequest = (CAttachRuneItemRequest)request;
					CEquipItemInfo equip = s_current.Login.DicEquipItemInvInfo.Values.First(item => item.i64ItemDBID == runeRequest.i64ItemDBID);
					XElement rune = PlayerRecord.Row("Muhan_BT_RuneItems", "RuneID", s_current.Login.DicRuneItemInvInfo[runeRequest.i16RuneSlot]);
					CRuneInfo socket = new CRuneInfo();
					socket.u8RuneIdx = runeRequest.u8RuneIdx;
					socket.i32RuneID = (int)rune.Element("RuneID");
					socket.i32RuneData = (int)rune.Element("MinAttrValue");
					equip.DicRuneInfo[runeRequest.u8RuneIdx] = socket;
					s_current.Login.DicRuneItemInvInfo.Remove(runeRequest.i16RuneSlot);
					CAttachRuneItemNotify runeNotify = (CAttachRuneItemNotify)notify;
					runeNotify.i32RuneID = socket.i32RuneID;
					runeNotify.i32RuneData = socket.i32RuneData;
					runeNotify.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, CGameConfig.GetAttachRuneItemCost((byte)(int)rune.Element("Grade"))).i32Value;
					break;
				case "PurchaseCharFromHirngShop":
					CPurchaseCharFromHiringShopNotify hiring = (CPurchaseCharFromHiringShopNotify)notify;
					XElement tab = PlayerRecord.Row("Muhan_BT_HiringShop", "TabID", ((CPurchaseCharFromHiringShopRequest)request).i32TabID);
					hiring.eMoneyType = (EMONEY_TYPE)(int)tab.Element("MoneyType");
					// Hiring again (the result's m_BtnBuyAgain) costs 90 % of the price, as the result shows it (UIPanelCharacterMixResult).
					hiring.i32MoneyAmount = s_current.Spend(hiring.eMoneyType, ((CPurchaseCharFromHiringShopRequest)request).bIsRePurchase ? UnityEngine.Mathf.RoundToInt((int)tab.Element("Cost") * 0.9f) : (int)tab.Element("Cost"));
					// The hire draws among the character table's rows, each at its BaseGrade.
					hiring.cHiringCharInfo = s_current.GiveChar(Draw(PlayerRecord.Table("Muhan_BT_Char"), character => 1));
					break;
				case "GeneratePurchaseTokenFromCashShop":
					((CGeneratePurchaseTokenFromCashShopNotify)notify).strPurchaseToken = Guid.NewGuid().ToString("N");
					s_purchaseTokens[((CGeneratePurchaseTokenFromCashShopNotify)notify).strPurchaseToken] = false;
					break;
				case "PurchaseProductFromCashShop":
					Answer((CPurchaseProductFromCashShopRequest)request, (CPurchaseProductFromCashShopNotify)notify);
					break;
				case "ReceiveMail":
					((CReceiveMailNotify)notify).cRecvMailInfo = s_current.ReceiveMail(((CReceiveMailRequest)request).i64MailID);
					break;
				case "SyncContentsDataTime":
					((CSyncContentsDataTimeNotify)notify).i16StaminaCnt = s_current.Login.cPlayerInfo.i16Stamina;
					break;
				case "AttachStoneItem":
					CAttachStoneItemRequest stoneRequest = (CAttachStoneItemRequest)request;
					CAttachStoneItemNotify stoneNotify = (CAttachStoneItemNotify)notify;
					stoneNotify.i32SkillStoneID = s_current.AttachStone(stoneRequest.i16CharSlot, stoneRequest.i32SkillID, stoneRequest.i16SkillStoneSlot);
					stoneNotify.i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "GrowChar":
					CGrowCharNotify grow = (CGrowCharNotify)notify;
					CCharInfo grown = s_current.Login.listCharInvInfo.Find(character => character.i16Slot == grow.i16MainCharSlot);
					grow.cCharLevelInfo.i16Slot = grown.i16Slot;
					grow.cCharLevelInfo.u8CharLvl = grown.u8CharLvl;
					grow.cCharLevelInfo.i32CharExp = grown.i32CharExp;
					grow.listSubCharInfo = ((CGrowCharRequest)request).listSubCharSlotInfo;
					grow.i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "AttachEquipItem":
					CAttachEquipItemNotify attach = (CAttachEquipItemNotify)notify;
					CEquipItemInfo worn = s_current.Login.DicEquipItemInvInfo[attach.i16EquipSlot];
					Dictionary<EEQUIP_TYPE, CEquipItemInfo> wearing = s_current.Login.listCharInvInfo.Find(character => character.i16Slot == attach.i16CharSlot).DicAttachEquipInfo;
					attach.eEquipType = (EEQUIP_TYPE)(int)PlayerRecord.Row("Muhan_BT_EquipItems", "ID", worn.i32BaseEquipID).Element("EquipType");
					attach.i32EquipID = worn.i32BaseEquipID;
					attach.i64ItemDBID = worn.i64ItemDBID;
					s_current.Login.DicEquipItemInvInfo.Remove(attach.i16EquipSlot);
					if (wearing.ContainsKey(attach.eEquipType))
					{
						attach.cDetachEquipItemInfo = s_current.Unequip(wearing, attach.eEquipType);
					}
					wearing[attach.eEquipType] = worn;
					break;
				case "DetachEquipItem":
					CDetachEquipItemNotify detach = (CDetachEquipItemNotify)notify;
					CDetachEquipItemInfo taken = s_current.Unequip(s_current.Login.listCharInvInfo.Find(character => character.i16Slot == detach.i16CharSlot).DicAttachEquipInfo, detach.eEquipType);
					detach.i16EquipSlot = taken.i16EquipSlot;
					detach.i32EquipID = taken.i32EquipID;
					detach.i64ItemDBID = taken.i64ItemDBID;
					break;
				case "PurchaseEquipItemFromEquipItemShop":
					CPurchaseEquipItemFromEquipItemShopNotify box = (CPurchaseEquipItemFromEquipItemShopNotify)notify;
					XElement boxTab = PlayerRecord.Row("Muhan_BT_EquipItemShop", "TabID", ((CPurchaseEquipItemFromEquipItemShopRequest)request).i32TabID);
					box.eMoneyType = (EMONEY_TYPE)(int)boxTab.Element("MoneyType");
					box.i32MoneyAmount = s_current.Spend(box.eMoneyType, (int)boxTab.Element("Cost"));
					// The box draws among the equipment of its EquipType (255, eEquipType_Invalid: of any type).
					box.cEquipItemInfo = s_current.GiveEquipItem((int)Draw(PlayerRecord.Table("Muhan_BT_EquipItems").Where(equip => (int)boxTab.Element("EquipType") == (int)EEQUIP_TYPE.eEquipType_Invalid
						|| (int)equip.Element("EquipType") == (int)boxTab.Element("EquipType")), equip => 1).Element("ID"));
					break;
				case "ExpandEquipItemInventory":
					CExpandEquipItemInventoryNotify expand = (CExpandEquipItemInventoryNotify)notify;
					expand.i32RemainDiamond = s_current.Login.cPlayerInfo.i32Diamond += CGameConfig.ci16ExpandEquipInvCost;
					expand.u8MaxEquipInvCnt = s_current.Login.cPlayerInfo.u8MaxEquipInvCnt += CGameConfig.cu8ExpandEquipInvCnt;
					break;
				case "LoadFixedGachaCouponInfoForUser":
					((CLoadFixedGachaCouponInfoForUserNotify)notify).DicFixedGachaInfo = s_current.FixedGachaCard(((CLoadFixedGachaCouponInfoForUserRequest)request).i32FixedGachaCouponID);
					break;
				case "SelectFixedGachaCouponForUser":
					CSelectFixedGachaCouponForUserNotify draw = (CSelectFixedGachaCouponForUserNotify)notify;
					Dictionary<byte, int> card = s_current.FixedGachaCard(draw.i32FixedGachaCouponID);
					XElement fixedGacha = PlayerRecord.Row("Muhan_BT_FixedGachaCoupon", "ID", draw.i32FixedGachaCouponID);
					XElement coupon = PlayerRecord.Row("Muhan_BT_Coupon", "CouponID", (int)fixedGacha.Element("FixedCouponID" + (card.Count + 1)));
					draw.eMoneyType = (EMONEY_TYPE)(int)fixedGacha.Element("MoneyType");
					draw.i32MoneyAmount = s_current.Spend(draw.eMoneyType, (int)fixedGacha.Element("Cost" + (card.Count + 1)));
					draw.i32ResultID = card[draw.u8GachaIdx] = (int)Draw(PlayerRecord.Table("Muhan_BT_CouponGachaInfo").Where(gacha => (int)gacha.Element("GachaID") == (int)coupon.Element("GachaID")), gacha => (int)gacha.Element("Prob")).Element("Data");
					break;
				case "ReinforceChar":
					CReinforceCharNotify reinforce = (CReinforceCharNotify)notify;
					CCharInfo reinforced = s_current.Login.listCharInvInfo.Find(character => character.i16Slot == ((CReinforceCharRequest)request).i16MainSlot);
					CCharInfo material = s_current.Login.listCharInvInfo.Find(character => character.i16Slot == reinforce.i16SubSlot);
					PlayerRecord.Require(material != null, eErrorCode.eErrorCode_Failed_Reinforce_NotExistSubChar);
					reinforce.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, CGameConfig.GetReinforceCost(reinforced.u8CurGrade, (byte)(reinforced.u8ReinforceLvl + 1))).i32Value;
					s_current.Login.listCharInvInfo.Remove(material);
					// The chance is the grade gap's, as the enchant screen shows it; a failure raises the reinforce point the failed result shows.
					short gradeGap = (short)(reinforced.u8CurGrade - material.u8CurGrade);
					reinforce.bIsSuccess = s_reinforceRoll.Next(10000) < CGameConfig.GetReinforceSuccessProb(gradeGap);
					if (reinforce.bIsSuccess)
					{
						reinforced.u8ReinforceLvl++;
					}
					else
					{
						reinforced.u8ReinforcePoint = (byte)Math.Min(CGameConfig.cu8MaxReinforcePoint, reinforced.u8ReinforcePoint + CGameConfig.GetProvideReinforcePoint(gradeGap, material.u8CurGrade));
					}
					reinforce.i32MainSlot = reinforced.i16Slot;
					reinforce.u8ReinforceLvl = reinforced.u8ReinforceLvl;
					reinforce.u8ReinforcePoint = reinforced.u8ReinforcePoint;
					break;
				case "SellCharToShop":
					CSellCharToShopNotify soldChars = (CSellCharToShopNotify)notify;
					foreach (CCharInfo character in s_current.Login.listCharInvInfo.FindAll(owned => soldChars.listCharSlot.Contains(owned.i16Slot)))
					{
						s_current.Login.listCharInvInfo.Remove(character);
						soldChars.i32ReminGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, CGameConfig.GetSellCharPrice(character.u8CurGrade)).i32Value;
					}
					break;
				case "UpdatePartyInfo":
					foreach (CCharInfo character in s_current.Login.listCharInvInfo)
					{
						((CUpdatePartyInfoNotify)notify).DicUpdatePartyInfo[character.i16Slot] = (EPARTY_INDEX)character.u8PartyIdx;
					}
					break;
			}
			AnswerLobby(command, request, notify);
			AnswerStage(command, request, notify);
			AnswerCharacter(command, request, notify);
			AnswerInventory(command, request, notify);
			AnswerShop(command, request, notify);
			AnswerSocial(command, request, notify);
			AnswerVersus(command, request, notify);
			AnswerChallenge(command, request, notify);
		}

		/// <summary>
		/// The notify fields that only this area's commands know (in the area's own file).
		/// </summary>
		static partial void AnswerLobby(string command, object request, BaseNotify notify);

		static partial void AnswerStage(string command, object request, BaseNotify notify);

		static partial void AnswerCharacter(string command, object request, BaseNotify notify);

		static partial void AnswerInventory(string command, object request, BaseNotify notify);

		static partial void AnswerShop(string command, object request, BaseNotify notify);

		static partial void AnswerSocial(string command, object request, BaseNotify notify);

		static partial void AnswerVersus(string command, object request, BaseNotify notify);

		static partial void AnswerChallenge(string command, object request, BaseNotify notify);

		/// <summary>
		/// Verifies the store receipt as the billing server would: its developer payload must be a token this
		/// server handed out and not yet granted; then the cash shop row's first payment is paid.
		/// </summary>
		private static void Answer(CPurchaseProductFromCashShopRequest request, CPurchaseProductFromCashShopNotify notify)
		{
			Dictionary<string, object> receipt = Json.Deserialize(request.DicPurchaseInfo["PurchaseData"]) as Dictionary<string, object>;
			string payload = receipt == null ? null : receipt["developerPayload"] as string;
			bool granted;
			if (payload == null || !s_purchaseTokens.TryGetValue(payload, out granted) || granted)
			{
				notify.Result = false;
				notify.ErrorCode = payload != null && s_purchaseTokens.ContainsKey(payload) ? (int)EOperationErrorCode.Failed_DuplicatedReceipt : (int)eErrorCode.eErrorCode_Failed_Unknow;
				return;
			}
			s_purchaseTokens[payload] = true;
			XElement product = PlayerRecord.Table("Muhan_BT_CashShop").First(row => (string)row.Element("ProductID") == request.DicPurchaseInfo["ProductID"]);
			notify.strProductID = (string)product.Element("ProductID");
			notify.cResultInfo = new CResultPaymentInfo();
			notify.cResultInfo.listPaymentInfo.Add(s_current.Pay((EPAYMENT_TYPE)(int)product.Element("PaymentType1"), (int)product.Element("PaymentCnt1")));
		}

		private static PlayerRecord Player(long pid)
		{
			return s_players.Values.First(player => player.i64PID == pid);
		}

		private static void Change(string command, object request)
		{
			switch (command)
			{
				case "CheckUserType":
					s_players.TryGetValue(((CCheckUserTypeRequest)request).strUID ?? string.Empty, out s_current);
					break;
				case "Registration":
					CRegistrationRequest registration = (CRegistrationRequest)request;
					s_current = new PlayerRecord(++s_lastPID, registration.strUID, registration.strName, registration.ePlatformType);
					s_players[s_current.strUID] = s_current;
					break;
				case "RequestGameFriend":
					CFriendInfo requester = s_current.FriendInfo();
					CAcceptWaitingFriendInfo waiting = new CAcceptWaitingFriendInfo();
					waiting.i64PID = requester.i64PID;
					waiting.strNickName = requester.strNickName;
					waiting.i32CharID = requester.i32CharID;
					Player(((CRequestGameFriendRequest)request).i64FriendPID).listAcceptWaitingFriendInfo.Add(waiting);
					break;
				case "AcceptGameFriend":
					PlayerRecord friend = Player(((CAcceptGameFriendRequest)request).i64FriendPID);
					s_current.listAcceptWaitingFriendInfo.RemoveAll(other => other.i64PID == friend.i64PID);
					s_current.listFriendInfo.Add(friend.FriendInfo());
					friend.listFriendInfo.Add(s_current.FriendInfo());
					break;
				case "BoastToFriend":
					CBoastInfo boast = s_current.Login.cBoastInfo ?? (s_current.Login.cBoastInfo = new CBoastInfo());
					switch (((CBoastToFriendRequest)request).eBoastType)
					{
						case EBOAST_TYPE.MissionComplete:
							boast.u8DailyMissionCompleteCnt++;
							break;
						case EBOAST_TYPE.PvPBattleWin:
							boast.u8DailyPvPBattleWinCnt++;
							break;
						case EBOAST_TYPE.RankingArenaWin:
							boast.u8DailyRankingArenaWinCnt++;
							break;
					}
					break;
				case "ChangeNickName":
					s_current.Login.cPlayerInfo.strNickName = ((CChangeNickNameRequest)request).strNickName;
					break;
				case "UpdateUserGameConfig":
					CUpdateUserGameConfigRequest config = (CUpdateUserGameConfigRequest)request;
					s_current.Login.bIsOpenProfile = config.bIsOpenProfile;
					s_current.Login.bIsBlockMessage = config.bIsBlockMessage;
					break;
				case "RecvDailyVIPReward":
					s_current.ReceiveDailyVIPReward();
					break;
				case "GrowChar":
					CGrowCharRequest growth = (CGrowCharRequest)request;
					s_current.Grow(growth.i16MainCharSlot, growth.listSubCharSlotInfo);
					break;
				case "UpdatePartyInfo":
					CUpdatePartyInfoRequest party = (CUpdatePartyInfoRequest)request;
					foreach (CCharInfo character in s_current.Login.listCharInvInfo)
					{
						if (character.i16Slot == party.i16CharSlot)
						{
							character.u8PartyIdx = (byte)party.eUpdatePartyIdx;
						}
						else if (character.u8PartyIdx == (byte)party.eUpdatePartyIdx)
						{
							character.u8PartyIdx = 0;
						}
					}
					break;
				case "StartGameForStoryMode":
					CStartGameForStoryModeRequest start = (CStartGameForStoryModeRequest)request;
					s_current.Login.cPlayerInfo.i16Stamina -= (short)(int)PlayerRecord.StageTable(start.i32ActID, start.i32StageID).Element("DecStaminaCnt");
					break;
				case "EndGameForDeathMatch":
					if (((CEndGameForDeathMatchRequest)request).eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
					{
						XElement floor = PlayerRecord.DeathMatchFloor(s_current.Login.cDeathMatchInfo.i32CurFloorID);
						s_current.Login.cPlayerInfo.i32Gold += (int)floor.Element("RewardGold");
						s_current.Login.cDeathMatchInfo.i32DeathMatchPoint += (int)floor.Element("RewardPoint");
						s_current.Login.cDeathMatchInfo.i32CurFloorID = Math.Max((int)floor.Element("NextFloorID"), s_current.Login.cDeathMatchInfo.i32CurFloorID);
					}
					break;
				case "EndGameForStoryMode":
					CEndGameForStoryModeRequest end = (CEndGameForStoryModeRequest)request;
					if (end.eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
					{
						s_current.Clear(end.i32ActID, end.i32StageID, end.i16ClearTime);
						s_current.Login.cPlayerInfo.i32Gold += (int)PlayerRecord.StageTable(end.i32ActID, end.i32StageID).Element("RewardGold");
					}
					break;
			}
			ChangeLobby(command, request);
			ChangeStage(command, request);
			ChangeCharacter(command, request);
			ChangeInventory(command, request);
			ChangeShop(command, request);
			ChangeSocial(command, request);
			ChangeVersus(command, request);
			ChangeChallenge(command, request);
		}

		/// <summary>
		/// The record changes of this area's commands (in the area's own file).
		/// </summary>
		static partial void ChangeLobby(string command, object request);

		static partial void ChangeStage(string command, object request);

		static partial void ChangeCharacter(string command, object request);

		static partial void ChangeInventory(string command, object request);

		static partial void ChangeShop(string command, object request);

		static partial void ChangeSocial(string command, object request);

		static partial void ChangeVersus(string command, object request);

		static partial void ChangeChallenge(string command, object request);

		private static void Fill(object notify, params object[] sources)
		{
			foreach (FieldInfo field in notify.GetType().GetFields())
			{
				if (field.DeclaringType == typeof(BaseNotify))
				{
					continue;
				}
				foreach (object source in sources)
				{
					FieldInfo namesake = source.GetType().GetField(field.Name);
					if (namesake != null && namesake.FieldType == field.FieldType)
					{
						field.SetValue(notify, namesake.GetValue(source));
						break;
					}
				}
			}
		}
	}
}
