/*
 * Converts the reward, ranking, level, mail, VIP and arena data classes to and from string-keyed
 * dictionaries of boxed values, which a JSON layer outside these methods writes or parses.
 * Serialize methods write fields under positional keys "C01", "C02", and so on, following the
 * field declaration order. Deserialize methods read the same keys back into an instance passed by
 * ref. Nested objects and lists go through the matching Serialize or Deserialize method for each
 * element, so each class's key numbering must stay identical on both sides. Readers leave a field
 * untouched when its key is missing or null, so the result depends on what the instance held
 * before the call.
 */
using System;
using System.Collections.Generic;

namespace SytaLin
{
	/// <summary>
	/// 프로토콜 데이터와 JSON 사전 간의 변환
	/// </summary>
	public partial class JsonConvert
	{
		/// <summary>
		/// Fills a level-up reward from its dictionary, and every key is optional. A missing or
		/// null key keeps the field's prior value, which is the type default when
		/// Deserialize_CPlayerLevelInfo calls this on a fresh instance. Convert.ToInt16 throws
		/// OverflowException for values outside -32768..32767, for example a stamina of 40000.
		/// </summary>
		public static void Deserialize_CPlayerLevelUpRewardInfo(ref CPlayerLevelUpRewardInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.i16MaxStamina = Convert.ToInt16(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.i16Stamina = Convert.ToInt16(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.i16RemainChargeStaminaTime = Convert.ToInt16(value);
			// The reward type is unboxed straight to long before the enum cast, so the parser must
			// deliver whole numbers as boxed Int64. A boxed Int32 or a double throws
			// InvalidCastException here, unlike the Convert calls around it. A value of 3 becomes
			// (EREWARD_TYPE)3 whether or not a member has that value.
			if (json.TryGetValue("C04", out value) && value != null)
				data.eRewardType = (EREWARD_TYPE)(long)value;
			if (json.TryGetValue("C05", out value) && value != null)
				data.i32RewardValue = Convert.ToInt32(value);
		}

		/// <summary>
		/// Writes the mail ID list and the six attachment dictionaries, each only when non-null. A
		/// null collection leaves its key absent, while an empty one writes an empty container. The
		/// stamina timer under C08 is written in every case.
		/// </summary>
		public static void Serialize_CRecvMailInfo(CRecvMailInfo data, ref Dictionary<string, object> json)
		{
			if (data.listRecvMailInfo != null)
			{
				// Mail IDs are copied into a List<object>, which is the untyped list shape that
				// Deserialize_CRecvMailInfo casts to.
				List<object> mailIds = new List<object>();
				foreach (Int64 mailId in data.listRecvMailInfo)
					mailIds.Add(mailId);
				json["C01"] = mailIds;
			}
			if (data.DicPaymentInfo != null)
			{
				// Attachment maps keep their Int64 keys on write. Each value becomes a nested
				// dictionary filled by that element type's own serializer.
				Dictionary<Int64, object> payments = new Dictionary<Int64, object>();
				foreach (KeyValuePair<Int64, CRecvPaymentInfo> pair in data.DicPaymentInfo)
				{
					Dictionary<string, object> item = new Dictionary<string, object>();
					Serialize_CRecvPaymentInfo(pair.Value, ref item);
					payments.Add(pair.Key, item);
				}
				json["C02"] = payments;
			}
			if (data.DicRecvCharInfo != null)
			{
				Dictionary<Int64, object> chars = new Dictionary<Int64, object>();
				foreach (KeyValuePair<Int64, CRecvCharInfo> pair in data.DicRecvCharInfo)
				{
					Dictionary<string, object> item = new Dictionary<string, object>();
					Serialize_CRecvCharInfo(pair.Value, ref item);
					chars.Add(pair.Key, item);
				}
				json["C03"] = chars;
			}
			if (data.DicRecvEquipItemInfo != null)
			{
				Dictionary<Int64, object> equips = new Dictionary<Int64, object>();
				foreach (KeyValuePair<Int64, CRecvEquipItemInfo> pair in data.DicRecvEquipItemInfo)
				{
					Dictionary<string, object> item = new Dictionary<string, object>();
					Serialize_CRecvEquipItemInfo(pair.Value, ref item);
					equips.Add(pair.Key, item);
				}
				json["C04"] = equips;
			}
			if (data.DicRecvRuneItemInfo != null)
			{
				Dictionary<Int64, object> runes = new Dictionary<Int64, object>();
				foreach (KeyValuePair<Int64, CRecvRuneItemInfo> pair in data.DicRecvRuneItemInfo)
				{
					Dictionary<string, object> item = new Dictionary<string, object>();
					Serialize_CRecvRuneItemInfo(pair.Value, ref item);
					runes.Add(pair.Key, item);
				}
				json["C05"] = runes;
			}
			if (data.DicRecvSkillStoneItemInfo != null)
			{
				Dictionary<Int64, object> skillStones = new Dictionary<Int64, object>();
				foreach (KeyValuePair<Int64, CRecvSkillStoneItemInfo> pair in data.DicRecvSkillStoneItemInfo)
				{
					Dictionary<string, object> item = new Dictionary<string, object>();
					Serialize_CRecvSkillStoneItemInfo(pair.Value, ref item);
					skillStones.Add(pair.Key, item);
				}
				json["C06"] = skillStones;
			}
			if (data.DicRecvAwakenMaterialInfo != null)
			{
				Dictionary<Int64, object> materials = new Dictionary<Int64, object>();
				foreach (KeyValuePair<Int64, CAwakenMaterialInfo> pair in data.DicRecvAwakenMaterialInfo)
				{
					Dictionary<string, object> item = new Dictionary<string, object>();
					Serialize_CAwakenMaterialInfo(pair.Value, ref item);
					materials.Add(pair.Key, item);
				}
				json["C07"] = materials;
			}
			// C08 has no null guard because Int16 is a value type. A zero is written and read back
			// as 0, not omitted.
			json["C08"] = data.i16RemainChargeStaminaSec;
		}

		/// <summary>
		/// Rebuilds the mail ID list and the attachment maps from a parsed dictionary. A present
		/// key replaces the whole collection with a new one and discards earlier entries. A missing
		/// or null key keeps the old collection, which may be null.
		/// </summary>
		public static void Deserialize_CRecvMailInfo(ref CRecvMailInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
			{
				// The direct cast requires a List<object>, and any other container throws
				// InvalidCastException. Each ID goes through Convert.ToInt64, so numbers and
				// numeric strings are both accepted.
				List<object> mailIds = (List<object>)value;
				data.listRecvMailInfo = new List<Int64>();
				foreach (object mailId in mailIds)
					data.listRecvMailInfo.Add(Convert.ToInt64(mailId));
			}
			if (json.TryGetValue("C02", out value) && value != null)
			{
				// Attachment maps arrive with string keys, because JSON object keys are strings.
				// Each key is parsed back to Int64 with Convert.ToInt64: "1024" becomes 1024, and
				// a non-numeric key throws FormatException.
				Dictionary<string, object> payments = (Dictionary<string, object>)value;
				data.DicPaymentInfo = new Dictionary<Int64, CRecvPaymentInfo>();
				foreach (KeyValuePair<string, object> pair in payments)
				{
					Dictionary<string, object> item = (Dictionary<string, object>)pair.Value;
					// A null entry is dropped rather than stored, so the rebuilt map can hold
					// fewer entries than the input object.
					if (item == null)
						continue;
					CRecvPaymentInfo info = new CRecvPaymentInfo();
					Deserialize_CRecvPaymentInfo(ref info, item);
					// Dictionary.Add throws ArgumentException on a repeated key. Distinct strings
					// can parse to the same number, for example "7" and "07" both give 7.
					data.DicPaymentInfo.Add(Convert.ToInt64(pair.Key), info);
				}
			}
			if (json.TryGetValue("C03", out value) && value != null)
			{
				Dictionary<string, object> chars = (Dictionary<string, object>)value;
				data.DicRecvCharInfo = new Dictionary<Int64, CRecvCharInfo>();
				foreach (KeyValuePair<string, object> pair in chars)
				{
					Dictionary<string, object> item = (Dictionary<string, object>)pair.Value;
					if (item == null)
						continue;
					CRecvCharInfo info = new CRecvCharInfo();
					Deserialize_CRecvCharInfo(ref info, item);
					data.DicRecvCharInfo.Add(Convert.ToInt64(pair.Key), info);
				}
			}
			if (json.TryGetValue("C04", out value) && value != null)
			{
				Dictionary<string, object> equips = (Dictionary<string, object>)value;
				data.DicRecvEquipItemInfo = new Dictionary<Int64, CRecvEquipItemInfo>();
				foreach (KeyValuePair<string, object> pair in equips)
				{
					Dictionary<string, object> item = (Dictionary<string, object>)pair.Value;
					if (item == null)
						continue;
					CRecvEquipItemInfo info = new CRecvEquipItemInfo();
					Deserialize_CRecvEquipItemInfo(ref info, item);
					data.DicRecvEquipItemInfo.Add(Convert.ToInt64(pair.Key), info);
				}
			}
			if (json.TryGetValue("C05", out value) && value != null)
			{
				Dictionary<string, object> runes = (Dictionary<string, object>)value;
				data.DicRecvRuneItemInfo = new Dictionary<Int64, CRecvRuneItemInfo>();
				foreach (KeyValuePair<string, object> pair in runes)
				{
					Dictionary<string, object> item = (Dictionary<string, object>)pair.Value;
					if (item == null)
						continue;
					CRecvRuneItemInfo info = new CRecvRuneItemInfo();
					Deserialize_CRecvRuneItemInfo(ref info, item);
					data.DicRecvRuneItemInfo.Add(Convert.ToInt64(pair.Key), info);
				}
			}
			if (json.TryGetValue("C06", out value) && value != null)
			{
				Dictionary<string, object> skillStones = (Dictionary<string, object>)value;
				data.DicRecvSkillStoneItemInfo = new Dictionary<Int64, CRecvSkillStoneItemInfo>();
				foreach (KeyValuePair<string, object> pair in skillStones)
				{
					Dictionary<string, object> item = (Dictionary<string, object>)pair.Value;
					if (item == null)
						continue;
					CRecvSkillStoneItemInfo info = new CRecvSkillStoneItemInfo();
					Deserialize_CRecvSkillStoneItemInfo(ref info, item);
					data.DicRecvSkillStoneItemInfo.Add(Convert.ToInt64(pair.Key), info);
				}
			}
			if (json.TryGetValue("C07", out value) && value != null)
			{
				Dictionary<string, object> materials = (Dictionary<string, object>)value;
				data.DicRecvAwakenMaterialInfo = new Dictionary<Int64, CAwakenMaterialInfo>();
				foreach (KeyValuePair<string, object> pair in materials)
				{
					Dictionary<string, object> item = (Dictionary<string, object>)pair.Value;
					if (item == null)
						continue;
					CAwakenMaterialInfo info = new CAwakenMaterialInfo();
					Deserialize_CAwakenMaterialInfo(ref info, item);
					data.DicRecvAwakenMaterialInfo.Add(Convert.ToInt64(pair.Key), info);
				}
			}
			// A missing C08 keeps the previous timer value instead of resetting it to 0.
			if (json.TryGetValue("C08", out value) && value != null)
				data.i16RemainChargeStaminaSec = Convert.ToInt16(value);
		}

		/// <summary>
		/// Writes the three value fields unconditionally, so the output holds C01 through C03 every
		/// time.
		/// </summary>
		public static void Serialize_CContinuePvEBattleInfo(CContinuePvEBattleInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i16BestRoundUnder50R;
			json["C02"] = data.i32BestPointUnder50R;
			json["C03"] = data.i32RemainGold;
		}

		/// <summary>
		/// The best round is read as Int16, so a round above 32767 throws OverflowException. The
		/// point and gold values are read as Int32.
		/// </summary>
		public static void Deserialize_CContinuePvEBattleInfo(ref CContinuePvEBattleInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.i16BestRoundUnder50R = Convert.ToInt16(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.i32BestPointUnder50R = Convert.ToInt32(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.i32RemainGold = Convert.ToInt32(value);
		}

		/// <summary>
		/// Enums are written as their int values, so the output carries plain numbers rather than
		/// enum names or enum-typed boxes.
		/// </summary>
		public static void Serialize_CStageRewardInfo(CStageRewardInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = (int)data.eClearNPCStep;
			json["C02"] = (int)data.eRewardType;
			json["C03"] = data.i32ItemID;
			json["C04"] = data.i32ItemCnt;
		}

		/// <summary>
		/// Reverses Serialize_CStageRewardInfo. Both enum fields use the unbox-to-long cast and
		/// need the parser's Int64 numbers, while C03 and C04 go through Convert and accept any
		/// convertible number.
		/// </summary>
		public static void Deserialize_CStageRewardInfo(ref CStageRewardInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.eClearNPCStep = (ECLEAR_NPC_STEP)(long)value;
			if (json.TryGetValue("C02", out value) && value != null)
				data.eRewardType = (EREWARD_TYPE)(long)value;
			if (json.TryGetValue("C03", out value) && value != null)
				data.i32ItemID = Convert.ToInt32(value);
			if (json.TryGetValue("C04", out value) && value != null)
				data.i32ItemCnt = Convert.ToInt32(value);
		}

		/// <summary>
		/// Writes the three reward amounts first. It then writes the reward list as a list of
		/// nested dictionaries built by Serialize_CStageRewardInfo.
		/// </summary>
		public static void Serialize_CReservedStageRewardInfo(CReservedStageRewardInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i32RewardGold;
			json["C02"] = data.i32RewardUserExp;
			json["C03"] = data.i32RewardCharExp;
			if (data.listRewardInfo != null)
			{
				List<object> rewards = new List<object>();
				foreach (CStageRewardInfo reward in data.listRewardInfo)
				{
					// Null rewards are skipped. A list of [a, null, b] is written with two items,
					// and positions after the gap shift down by one.
					if (reward == null)
						continue;
					Dictionary<string, object> item = new Dictionary<string, object>();
					Serialize_CStageRewardInfo(reward, ref item);
					rewards.Add(item);
				}
				json["C04"] = rewards;
			}
		}

		/// <summary>
		/// Rebuilds the reward list fresh whenever C04 is present. An empty JSON array yields an
		/// empty list rather than null, whereas an absent C04 leaves the old list in place.
		/// </summary>
		public static void Deserialize_CReservedStageRewardInfo(ref CReservedStageRewardInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.i32RewardGold = Convert.ToInt32(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.i32RewardUserExp = Convert.ToInt32(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.i32RewardCharExp = Convert.ToInt32(value);
			if (json.TryGetValue("C04", out value) && value != null)
			{
				List<object> rewards = (List<object>)value;
				data.listRewardInfo = new List<CStageRewardInfo>();
				foreach (object entry in rewards)
				{
					// A null element casts to a null dictionary and is skipped below. An element
					// of any other type, such as a number, throws InvalidCastException.
					Dictionary<string, object> item = (Dictionary<string, object>)entry;
					if (item == null)
						continue;
					CStageRewardInfo reward = new CStageRewardInfo();
					Deserialize_CStageRewardInfo(ref reward, item);
					data.listRewardInfo.Add(reward);
				}
			}
		}

		/// <summary>
		/// The nickname is the only field that can be omitted. A null nickname leaves C02 out, and
		/// reading that back keeps whatever nickname the target already had.
		/// </summary>
		public static void Serialize_CRankingInfo(CRankingInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i64PID;
			if (data.strNickName != null)
				json["C02"] = data.strNickName;
			json["C03"] = data.i32MainCharID;
			json["C04"] = data.i32Rank;
			json["C05"] = data.RankingPoint;
		}

		public static void Deserialize_CRankingInfo(ref CRankingInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.i64PID = Convert.ToInt64(value);
			// The nickname is cast with (string), so a non-string value in C02 throws
			// InvalidCastException instead of being converted.
			if (json.TryGetValue("C02", out value) && value != null)
				data.strNickName = (string)value;
			if (json.TryGetValue("C03", out value) && value != null)
				data.i32MainCharID = Convert.ToInt32(value);
			if (json.TryGetValue("C04", out value) && value != null)
				data.i32Rank = Convert.ToInt32(value);
			if (json.TryGetValue("C05", out value) && value != null)
				data.RankingPoint = Convert.ToInt32(value);
		}

		/// <summary>
		/// Priority is written as a boxed Byte and the payment type as int. On read, Convert.ToByte
		/// accepts priority only within 0..255.
		/// </summary>
		public static void Serialize_CPriorityRewardInfo(CPriorityRewardInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.u8Priority;
			json["C02"] = (int)data.ePaymentType;
			json["C03"] = data.i32ItemID;
			json["C04"] = data.i32ItemCnt;
		}

		public static void Deserialize_CPriorityRewardInfo(ref CPriorityRewardInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.u8Priority = Convert.ToByte(value);
			// Like the other enum fields, the payment type must arrive as a boxed Int64 to unbox.
			if (json.TryGetValue("C02", out value) && value != null)
				data.ePaymentType = (EPAYMENT_TYPE)(long)value;
			if (json.TryGetValue("C03", out value) && value != null)
				data.i32ItemID = Convert.ToInt32(value);
			if (json.TryGetValue("C04", out value) && value != null)
				data.i32ItemCnt = Convert.ToInt32(value);
		}

		/// <summary>
		/// Produces the per-entry dictionaries that Serialize_CRecvMailInfo stores under C07. The
		/// grade is a Byte and the count an Int16.
		/// </summary>
		public static void Serialize_CAwakenMaterialInfo(CAwakenMaterialInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = (int)data.eElementalType;
			json["C02"] = data.u8Grade;
			json["C03"] = data.i16Cnt;
		}

		/// <summary>
		/// Deserialize_CRecvMailInfo calls this once per C07 entry on a fresh instance. Absent keys
		/// therefore leave the zero values for element type, grade and count.
		/// </summary>
		public static void Deserialize_CAwakenMaterialInfo(ref CAwakenMaterialInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.eElementalType = (EELEMENTAL_TYPE)(long)value;
			if (json.TryGetValue("C02", out value) && value != null)
				data.u8Grade = Convert.ToByte(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.i16Cnt = Convert.ToInt16(value);
		}

		/// <summary>
		/// The level-up reward is nested under C03 only when it is non-null, so a plain level
		/// update carries just C01 and C02.
		/// </summary>
		public static void Serialize_CPlayerLevelInfo(CPlayerLevelInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.u8Lvl;
			// The experience ratio is written as a Byte. Nothing here limits it to 0..100, and
			// Convert.ToByte on read rejects only values outside 0..255.
			json["C02"] = data.u8ExpRatio;
			if (data.cPlayerLevelUpRewardInfo != null)
			{
				Dictionary<string, object> reward = new Dictionary<string, object>();
				Serialize_CPlayerLevelUpRewardInfo(data.cPlayerLevelUpRewardInfo, ref reward);
				json["C03"] = reward;
			}
		}

		public static void Deserialize_CPlayerLevelInfo(ref CPlayerLevelInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.u8Lvl = Convert.ToByte(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.u8ExpRatio = Convert.ToByte(value);
			// A present C03 installs a new reward object and replaces any earlier one. When C03 is
			// absent, the old reward is kept, so a reused instance can still carry a reward from
			// an earlier message.
			if (json.TryGetValue("C03", out value) && value != null)
			{
				Dictionary<string, object> reward = (Dictionary<string, object>)value;
				data.cPlayerLevelUpRewardInfo = new CPlayerLevelUpRewardInfo();
				// The field itself is passed by ref, which works because it belongs to a class
				// instance. This lets the callee fill the object just assigned.
				Deserialize_CPlayerLevelUpRewardInfo(ref data.cPlayerLevelUpRewardInfo, reward);
			}
		}

		/// <summary>
		/// The slot is an Int16, so the -1 slot is written as a signed value. Experience is an
		/// Int32.
		/// </summary>
		public static void Serialize_CCharLevelInfo(CCharLevelInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i16Slot;
			json["C02"] = data.u8CharLvl;
			json["C03"] = data.i32CharExp;
		}

		public static void Deserialize_CCharLevelInfo(ref CCharLevelInfo data, Dictionary<string, object> json)
		{
			object value;
			// Convert.ToInt16 keeps -1 intact, so the negative slot number round-trips.
			if (json.TryGetValue("C01", out value) && value != null)
				data.i16Slot = Convert.ToInt16(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.u8CharLvl = Convert.ToByte(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.i32CharExp = Convert.ToInt32(value);
		}

		/// <summary>
		/// Shard name and nickname are written only when non-null, so C02 or C04 may be missing.
		/// C01, C03 and C05 are written on every call.
		/// </summary>
		public static void Serialize_CPlayerBaseInfo(CPlayerBaseInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i32ShardID;
			if (data.strShardName != null)
				json["C02"] = data.strShardName;
			json["C03"] = data.bIsRecommendShard;
			if (data.strNickName != null)
				json["C04"] = data.strNickName;
			json["C05"] = data.u8Lvl;
		}

		public static void Deserialize_CPlayerBaseInfo(ref CPlayerBaseInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.i32ShardID = Convert.ToInt32(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.strShardName = (string)value;
			// Convert.ToBoolean accepts a boolean, a number (nonzero is true), or the strings
			// "True" and "False" in any case. Other strings throw FormatException.
			if (json.TryGetValue("C03", out value) && value != null)
				data.bIsRecommendShard = Convert.ToBoolean(value);
			if (json.TryGetValue("C04", out value) && value != null)
				data.strNickName = (string)value;
			if (json.TryGetValue("C05", out value) && value != null)
				data.u8Lvl = Convert.ToByte(value);
		}

		/// <summary>
		/// Writes the VIP level, the point total and the daily reward flag with no optional keys.
		/// </summary>
		public static void Serialize_CVIPInfo(CVIPInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.u8VIPLvl;
			json["C02"] = data.i32VIPPoint;
			json["C03"] = data.bIsDailyReward;
		}

		public static void Deserialize_CVIPInfo(ref CVIPInfo data, Dictionary<string, object> json)
		{
			object value;
			// The VIP level must fit in a Byte, so a level of 256 throws OverflowException.
			if (json.TryGetValue("C01", out value) && value != null)
				data.u8VIPLvl = Convert.ToByte(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.i32VIPPoint = Convert.ToInt32(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.bIsDailyReward = Convert.ToBoolean(value);
		}

		/// <summary>
		/// The widths are mixed: C02 is an Int16 and the other four counts are Bytes. The reader
		/// converts each key back to the same width.
		/// </summary>
		public static void Serialize_CVIPRewardContentsCntInfo(CVIPRewardContentsCntInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.u8MaxStaminaChargeCnt;
			json["C02"] = data.i16MaxSpeicalStageCnt;
			json["C03"] = data.u8MaxPvPBattleCnt;
			json["C04"] = data.u8MaxArenaResetCnt;
			json["C05"] = data.u8MaxResetDeathMatchCnt;
		}

		public static void Deserialize_CVIPRewardContentsCntInfo(ref CVIPRewardContentsCntInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.u8MaxStaminaChargeCnt = Convert.ToByte(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.i16MaxSpeicalStageCnt = Convert.ToInt16(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.u8MaxPvPBattleCnt = Convert.ToByte(value);
			if (json.TryGetValue("C04", out value) && value != null)
				data.u8MaxArenaResetCnt = Convert.ToByte(value);
			if (json.TryGetValue("C05", out value) && value != null)
				data.u8MaxResetDeathMatchCnt = Convert.ToByte(value);
		}

		/// <summary>
		/// Writes eleven keys, C01 through C11. C04 and C06 are left out when the nickname or team
		/// list is null. Null team members are skipped, and each remaining member goes through
		/// Serialize_CTeamCharInfo.
		/// </summary>
		public static void Serialize_CRankingArenaHistoryInfo(CRankingArenaHistoryInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i64PID;
			json["C02"] = data.i64HistoryIdx;
			json["C03"] = data.i64OpponentPID;
			if (data.strNickName != null)
				json["C04"] = data.strNickName;
			json["C05"] = data.i32TeamPower;
			if (data.listTeamInfo != null)
			{
				List<object> members = new List<object>();
				foreach (CTeamCharInfo member in data.listTeamInfo)
				{
					if (member == null)
						continue;
					Dictionary<string, object> item = new Dictionary<string, object>();
					Serialize_CTeamCharInfo(member, ref item);
					members.Add(item);
				}
				json["C06"] = members;
			}
			json["C07"] = data.bIsOffense;
			json["C08"] = data.bIsWin;
			json["C09"] = data.i32PrevRank;
			json["C10"] = data.i32CurRank;
			json["C11"] = data.i32ElpaseTime;
		}

		/// <summary>
		/// Reads the same eleven keys. The team list is rebuilt from C06 by running
		/// Deserialize_CTeamCharInfo on new instances. The three Int64 IDs use Convert.ToInt64, so
		/// values beyond the Int32 range survive.
		/// </summary>
		public static void Deserialize_CRankingArenaHistoryInfo(ref CRankingArenaHistoryInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.i64PID = Convert.ToInt64(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.i64HistoryIdx = Convert.ToInt64(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.i64OpponentPID = Convert.ToInt64(value);
			if (json.TryGetValue("C04", out value) && value != null)
				data.strNickName = (string)value;
			if (json.TryGetValue("C05", out value) && value != null)
				data.i32TeamPower = Convert.ToInt32(value);
			if (json.TryGetValue("C06", out value) && value != null)
			{
				List<object> members = (List<object>)value;
				data.listTeamInfo = new List<CTeamCharInfo>();
				foreach (object entry in members)
				{
					Dictionary<string, object> item = (Dictionary<string, object>)entry;
					if (item == null)
						continue;
					CTeamCharInfo member = new CTeamCharInfo();
					Deserialize_CTeamCharInfo(ref member, item);
					data.listTeamInfo.Add(member);
				}
			}
			if (json.TryGetValue("C07", out value) && value != null)
				data.bIsOffense = Convert.ToBoolean(value);
			if (json.TryGetValue("C08", out value) && value != null)
				data.bIsWin = Convert.ToBoolean(value);
			if (json.TryGetValue("C09", out value) && value != null)
				data.i32PrevRank = Convert.ToInt32(value);
			if (json.TryGetValue("C10", out value) && value != null)
				data.i32CurRank = Convert.ToInt32(value);
			if (json.TryGetValue("C11", out value) && value != null)
				data.i32ElpaseTime = Convert.ToInt32(value);
		}

		/// <summary>
		/// Writes the player ID, rank and reward flag with no optional keys.
		/// </summary>
		public static void Serialize_CDailyRewardRankingArenaInfo(CDailyRewardRankingArenaInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i64PID;
			json["C02"] = data.i32Rank;
			json["C03"] = data.bIsReward;
		}

		public static void Deserialize_CDailyRewardRankingArenaInfo(ref CDailyRewardRankingArenaInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.i64PID = Convert.ToInt64(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.i32Rank = Convert.ToInt32(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.bIsReward = Convert.ToBoolean(value);
		}

		/// <summary>
		/// Handles the team list the same way as the history record. Here, however, the defence
		/// team sits at C05 and team power at C06, so the keys differ even for matching fields.
		/// </summary>
		public static void Serialize_CRankingArenaRankerInfo(CRankingArenaRankerInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i32Rank;
			json["C02"] = data.i64PID;
			if (data.strNickName != null)
				json["C03"] = data.strNickName;
			json["C04"] = data.i32MainCharID;
			if (data.listDefenceTeamInfo != null)
			{
				List<object> members = new List<object>();
				foreach (CTeamCharInfo member in data.listDefenceTeamInfo)
				{
					if (member == null)
						continue;
					Dictionary<string, object> item = new Dictionary<string, object>();
					Serialize_CTeamCharInfo(member, ref item);
					members.Add(item);
				}
				json["C05"] = members;
			}
			json["C06"] = data.i32TeamPower;
		}

		public static void Deserialize_CRankingArenaRankerInfo(ref CRankingArenaRankerInfo data, Dictionary<string, object> json)
		{
			object value;
			if (json.TryGetValue("C01", out value) && value != null)
				data.i32Rank = Convert.ToInt32(value);
			if (json.TryGetValue("C02", out value) && value != null)
				data.i64PID = Convert.ToInt64(value);
			if (json.TryGetValue("C03", out value) && value != null)
				data.strNickName = (string)value;
			if (json.TryGetValue("C04", out value) && value != null)
				data.i32MainCharID = Convert.ToInt32(value);
			// Any C05 value replaces the defence team with a new list. A null element is skipped
			// and a non-dictionary element throws InvalidCastException.
			if (json.TryGetValue("C05", out value) && value != null)
			{
				List<object> members = (List<object>)value;
				data.listDefenceTeamInfo = new List<CTeamCharInfo>();
				foreach (object entry in members)
				{
					Dictionary<string, object> item = (Dictionary<string, object>)entry;
					if (item == null)
						continue;
					CTeamCharInfo member = new CTeamCharInfo();
					Deserialize_CTeamCharInfo(ref member, item);
					data.listDefenceTeamInfo.Add(member);
				}
			}
			if (json.TryGetValue("C06", out value) && value != null)
				data.i32TeamPower = Convert.ToInt32(value);
		}

		/// <summary>
		/// Writes all five daily counters with no optional keys. The defence success count is the
		/// only Int16, and the rest are Bytes.
		/// </summary>
		public static void Serialize_CRankingArenaDailyCntInfo(CRankingArenaDailyCntInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.u8MaxResetCnt;
			json["C02"] = data.u8DailyResetCnt;
			json["C03"] = data.u8DailyPlayCnt;
			json["C04"] = data.i16DailyDefenceSuccessCnt;
			json["C05"] = data.u8DailyCoolTimeRemoveCnt;
		}
	}
}
