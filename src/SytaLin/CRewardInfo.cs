/*
 * Defines reward data passed as JSON: a single typed item reward, a bundle of granted rewards with
 * remaining currencies and level data, and a player level-up reward. Fields serialize under short
 * keys starting at C01; JsonIgnore fields exist only in memory. CProvideRewardsInfo.SetLogData
 * turns its reward lists into JSON arrays in a caller's JObject. It then adds gold and diamond
 * before/after pairs, reading JsonIgnore prev fields that callers must fill in themselves.
 */
using GarmeLia.Common;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SytaLin
{
    [ProtocolMember]
    public class CRewardInfo
    {
        [JsonProperty("C01")]
        public EPAYMENT_TYPE ePaymentType;

        [JsonProperty("C02")]
        public Int32 i32ItemID;

        [JsonProperty("C03")]
        public Int32 i32ItemCnt;

        /// <summary>
        /// Explicit parameterless constructor; fields keep their defaults, zero for the ints and
        /// the enum's zero value.
        /// </summary>
        public CRewardInfo()
        {

        }
    }


    [ProtocolMember]
    public class CProvideRewardsInfo
	{
		[JsonProperty("C01")]
		public List<CRecvCharInfo> listRewardCharInfo = new List<CRecvCharInfo>();

		[JsonProperty("C02")]
		public List<CRecvEquipItemInfo> listRewardEquipInfo = new List<CRecvEquipItemInfo>();

		[JsonProperty("C03")]
		public List<CAwakenMaterialInfo> listRewardAwakeMaterialInfo = new List<CAwakenMaterialInfo>();

		[JsonProperty("C04")]
		public List<CRecvRuneItemInfo> listRewardRuneInfo = new List<CRecvRuneItemInfo>();

		[JsonProperty("C05")]
		public List<CRecvSkillStoneItemInfo> listRewardSkillStoneInfo = new List<CRecvSkillStoneItemInfo>();

		/// <summary>
		/// Defaults to -1. SetLogData writes gold only when this is above zero, so -1 and 0 both
		/// skip it.
		/// </summary>
		[JsonProperty("C06")]
		public Int32 i32RemainGold = -1;

		[JsonProperty("C07")]
		public Int32 i32RemainDiamond = -1;

		/// <summary>
		/// Initialized to a new instance so it is not null by default when serialized as C08.
		/// </summary>
		[JsonProperty("C08")]
		public CPlayerLevelInfo cPlayerLevelInfo = new CPlayerLevelInfo();

		[JsonProperty("C09")]
		public List<CCharLevelInfo> listCharLevelInfo = new List<CCharLevelInfo>();

		/// <summary>
		/// Both stamina fields default to -1 and serialize as -1 when unset; SetLogData does not
		/// log them.
		/// </summary>
		[JsonProperty("C10")]
		public Int16 i16RemainStaminaCnt = -1;

		[JsonProperty("C11")]
		public Int16 i16RemainChargeStaminaSec = -1;

		/// <summary>
		/// These JsonIgnore prev balances are not serialized and default to -1. Callers must set
		/// them before SetLogData, or the log pairs a real gold value with prevgold -1.
		/// </summary>
		[JsonIgnore]
		public Int32 i32PrevRemainGold = -1;

		[JsonIgnore]
		public Int32 i32PrevRemainDiamond = -1;

		/// <summary>
		/// Order in JsonLog is characters, equipment, awaken materials, skill stones, runes, then
		/// gold and diamond; skill stones and runes swap places compared to CResultPaymentInfo.
		/// Empty lists add no key. JObject.Add throws on an existing property name, so JsonLog must
		/// not already hold these keys.
		/// </summary>
		public void SetLogData(ref JObject JsonLog)
		{
			#region 보상 캐릭터 정보
			if (listRewardCharInfo.Count > 0)
			{
				JArray JArrayRewardCharInfo = new JArray();

				foreach (CRecvCharInfo cTmpRewardCharInfo in listRewardCharInfo)
				{
					Int16 i16Slot = cTmpRewardCharInfo.i16Slot;
					Int32 i32CharID = cTmpRewardCharInfo.i32CharID;
					Byte u8Grade = cTmpRewardCharInfo.u8CurGrade;

					JObject JsonCharInfo = new JObject();
					JsonCharInfo.Add("slot", i16Slot);
					JsonCharInfo.Add("charid", i32CharID);
					JsonCharInfo.Add("Grade", u8Grade);

					JArrayRewardCharInfo.Add(JsonCharInfo);
				}

				if (JArrayRewardCharInfo.Count > 0)
					JsonLog.Add(new JProperty("arrrewardcharinfo", JArrayRewardCharInfo));
			}
			#endregion

			#region 보상 장비 정보
			if (listRewardEquipInfo.Count > 0)
			{
				JArray JArrayRewardEquipInfo = new JArray();

				foreach (CRecvEquipItemInfo cTmpRewardEquipItemInfo in listRewardEquipInfo)
				{
					Int16 i16Slot = cTmpRewardEquipItemInfo.i16Slot;
					Int32 i32EquipID = cTmpRewardEquipItemInfo.i32EquipID;
					Int64 i64ItemDBID = cTmpRewardEquipItemInfo.i64ItemDBID;

					JObject JsonItemInfo = new JObject();
					JsonItemInfo.Add("slot", i16Slot);
					JsonItemInfo.Add("itemid", i32EquipID);
					JsonItemInfo.Add("ItemDBID", i64ItemDBID);

					JArrayRewardEquipInfo.Add(JsonItemInfo);
				}

				if (JArrayRewardEquipInfo.Count > 0)
					JsonLog.Add(new JProperty("arrrewardequipiteminfo", JArrayRewardEquipInfo));
			}
			#endregion

			#region 각성재료 보상 정보
			if (listRewardAwakeMaterialInfo.Count > 0)
			{
				JArray JArrayMaterialInfo = new JArray();

				foreach (CAwakenMaterialInfo cTmpMaterialInfo in listRewardAwakeMaterialInfo)
				{
					// 로그 데이터 세팅
					EELEMENTAL_TYPE eElementalType = cTmpMaterialInfo.eElementalType;
					Int16 i16PrevCnt = cTmpMaterialInfo.i16PrevCnt;
					Int16 i16Cnt = cTmpMaterialInfo.i16Cnt;

					JObject JsonMaterial = new JObject();
					JsonMaterial.Add("ElementalType", eElementalType.ToString());
					JsonMaterial.Add("PrevCnt", i16PrevCnt);
					JsonMaterial.Add("Cnt", i16Cnt);

					JArrayMaterialInfo.Add(JsonMaterial);
				}

				if (JArrayMaterialInfo.Count > 0)
					JsonLog.Add(new JProperty("arrMaterialInfo", JArrayMaterialInfo));
			}
			#endregion

			#region 스킬 스톤 보상 정보
			if (listRewardSkillStoneInfo.Count > 0)
			{
				JArray JArraySkillStone = new JArray();
				foreach (CRecvSkillStoneItemInfo cSkillStoneInfo in listRewardSkillStoneInfo)
				{
					Int16 i16Slot = cSkillStoneInfo.i16Slot;
					Int32 i32SkillStoneID = cSkillStoneInfo.i32SkillStoneID;

					JObject JsonItemInfo = new JObject();
					JsonItemInfo.Add("slot", i16Slot);
					JsonItemInfo.Add("SkillStoneID", i32SkillStoneID);

					JArraySkillStone.Add(JsonItemInfo);
				}
				if (JArraySkillStone.Count > 0)
					JsonLog.Add(new JProperty("arrSkillStoneInfo", JArraySkillStone));
			}
			#endregion

			#region 룬 보상 정보
			if (listRewardRuneInfo.Count > 0)
			{
				JArray JArrayRune = new JArray();

				foreach (CRecvRuneItemInfo cRuneInfo in listRewardRuneInfo)
				{
					Int16 i16Slot = cRuneInfo.i16Slot;
					Int32 i32RuneID = cRuneInfo.i32RuneID;

					JObject JsonItemInfo = new JObject();
					JsonItemInfo.Add("slot", i16Slot);
					JsonItemInfo.Add("RuneID", i32RuneID);

					JArrayRune.Add(JsonItemInfo);
				}

				if (JArrayRune.Count > 0)
					JsonLog.Add(new JProperty("arrRuneInfo", JArrayRune));
			}
			#endregion

			#region 보상 재화 정보
			// Unlike the other loggers, gold here is the remaining balance itself, not a sum of
			// payment values. Example: i32PrevRemainGold 500 and i32RemainGold 800 log prevgold
			// 500 and gold 800.
			if (i32RemainGold > 0)
			{
				JsonLog.Add("prevgold", i32PrevRemainGold);
				JsonLog.Add("gold", i32RemainGold);
			}

			// Diamond follows the same rule; a remaining diamond of 0 leaves both keys out even if
			// the prev balance was positive.
			if (i32RemainDiamond > 0)
			{
				JsonLog.Add("prevdiamond", i32PrevRemainDiamond);
				JsonLog.Add("diamond", i32RemainDiamond);
			}

				#endregion
		}
	}

	[ProtocolMember]
	public class CPlayerLevelUpRewardInfo
	{
		[JsonProperty("C01")]
		public Int16 i16MaxStamina;

		[JsonProperty("C02")]
		public Int16 i16Stamina;

		[JsonProperty("C03")]
		public Int16 i16RemainChargeStaminaTime;

		[JsonProperty("C04")]
		public EREWARD_TYPE eRewardType;

		[JsonProperty("C05")]
		public Int32 i32RewardValue;

		/// <summary>
		/// JsonIgnore, so only the fields above are serialized; initialized so it is not null by
		/// default.
		/// </summary>
		[JsonIgnore]
		public CRecvPaymentInfo cRecvPaymentInfo = new CRecvPaymentInfo();
	}
}
