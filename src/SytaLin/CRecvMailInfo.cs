/*
 * Holds mail-receipt results keyed by mail id and turns them into a JSON log. Each dictionary maps
 * an Int64 mail id to one payment, character, equipment, rune, skill stone or awaken material
 * entry, so a mail contributes at most one entry per category. The serialized fields use short
 * keys C01 to C08. SetLogData reads the same dictionaries and appends one array per non-empty
 * category to a caller-supplied JObject. It also adds summed diamond and gold totals.
 */
using GarmeLia.Common;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SytaLin
{
	[ProtocolMember]
	public class CRecvMailInfo
	{
		[JsonProperty("C01")]
		public List<Int64> listRecvMailInfo = new List<Int64>();

		[JsonProperty("C02")]
		public Dictionary<Int64, CRecvPaymentInfo> DicPaymentInfo = new Dictionary<Int64, CRecvPaymentInfo>();

		[JsonProperty("C03")]
		public Dictionary<Int64, CRecvCharInfo> DicRecvCharInfo = new Dictionary<Int64, CRecvCharInfo>();

		[JsonProperty("C04")]
		public Dictionary<Int64, CRecvEquipItemInfo> DicRecvEquipItemInfo = new Dictionary<Int64, CRecvEquipItemInfo>();

		[JsonProperty("C05")]
		public Dictionary<Int64, CRecvRuneItemInfo> DicRecvRuneItemInfo = new Dictionary<Int64, CRecvRuneItemInfo>();

		[JsonProperty("C06")]
		public Dictionary<Int64, CRecvSkillStoneItemInfo> DicRecvSkillStoneItemInfo = new Dictionary<Int64, CRecvSkillStoneItemInfo>();

		[JsonProperty("C07")]
		public Dictionary<Int64, CAwakenMaterialInfo> DicRecvAwakenMaterialInfo = new Dictionary<Int64, CAwakenMaterialInfo>();

		/// <summary>
		/// Defaults to -1, which is what serializes as C08 when no caller assigns a value;
		/// SetLogData does not log it.
		/// </summary>
		[JsonProperty("C08")]
		public Int16 i16RemainChargeStaminaSec = -1;

		/// <summary>
		/// JsonIgnore keeps this out of the serialized form, and with no initializer it is null
		/// until assigned, so callers must check before use.
		/// </summary>
		[JsonIgnore]
		public Dictionary<eNotifyID, List<CRecvCharInfo>> DicNotifyCharInfo;

		/// <summary>
		/// Appends properties to JsonLog in a fixed order: payments, characters, equipment, runes,
		/// skill stones, then awaken materials. A category whose dictionary is empty adds no key at
		/// all. JObject.Add throws if a property name already exists, so JsonLog must not already
		/// hold any of these keys, and the method must not run twice on the same object. Arrays
		/// follow dictionary enumeration order, which Dictionary does not guarantee to match
		/// insertion order.
		/// </summary>
		public void SetLogData(ref JObject JsonLog)
		{
			#region 재화 정보
			JArray JArrayPaymentInfo = new JArray();

			// Totals sum prev and new values across all diamond (or gold) payments. Example: two
			// diamond mails with prevvalue 100/value 150 and prevvalue 150/value 200 give
			// prevdiamond 250 and diamond 350, not the first prev and last value.
			int i32PrevTotalDiamond = 0;
			int i32TotalDiamond = 0;
			int i32PrevTotalGold = 0;
			int i32TotalGold = 0;

			foreach (KeyValuePair<Int64, CRecvPaymentInfo> tmpPayment in DicPaymentInfo)
			{
				Int64 i64MailID = tmpPayment.Key;
				CRecvPaymentInfo cTmpPaymentInfo = tmpPayment.Value;

				JObject JsonPayment = new JObject();
				JsonPayment.Add("mailid", i64MailID);
				JsonPayment.Add("paymenttype", cTmpPaymentInfo.ePaymentType.ToString());
				JsonPayment.Add("prevvalue", cTmpPaymentInfo.i32PrevValue);
				JsonPayment.Add("value", cTmpPaymentInfo.i32Value);

				// Only diamond and gold feed the totals; any other payment type is still logged in
				// the array but counted nowhere.
				switch (cTmpPaymentInfo.ePaymentType)
				{
					case EPAYMENT_TYPE.ePaymentType_Diamond:
						{
							i32PrevTotalDiamond += cTmpPaymentInfo.i32PrevValue;
							i32TotalDiamond += cTmpPaymentInfo.i32Value;
						}
						break;
					case EPAYMENT_TYPE.ePaymentType_Gold:
						{
							i32PrevTotalGold += cTmpPaymentInfo.i32PrevValue;
							i32TotalGold += cTmpPaymentInfo.i32Value;
						}
						break;
				}

				JArrayPaymentInfo.Add(JsonPayment);
			}

			if (JArrayPaymentInfo.Count > 0)
				JsonLog.Add(new JProperty("arrpaymentinfo", JArrayPaymentInfo));

			// The totals are written only when the summed new value is positive; a total of zero
			// or below drops both keys, even if the prev total is nonzero.
			if (i32TotalDiamond > 0)
			{
				JsonLog.Add("prevdiamond", i32PrevTotalDiamond);
				JsonLog.Add("diamond", i32TotalDiamond);
			}

			if (i32TotalGold > 0)
			{
				JsonLog.Add("prevgold", i32PrevTotalGold);
				JsonLog.Add("gold", i32TotalGold);
			}
			#endregion

			#region 보상 캐릭터 정보
			JArray JArrayRewardCharInfo = new JArray();
			foreach (KeyValuePair<Int64, CRecvCharInfo> tmpRewardChar in DicRecvCharInfo)
			{
				Int64 i64MailID = tmpRewardChar.Key;
				CRecvCharInfo cTmpRewardCharInfo = tmpRewardChar.Value;

                JObject JsonCharInfo = new JObject();
				JsonCharInfo.Add("mailid", i64MailID);
				JsonCharInfo.Add("slot", cTmpRewardCharInfo.i16Slot);
				JsonCharInfo.Add("charid", cTmpRewardCharInfo.i32CharID);
				// Key names are case-sensitive JSON property names, so Grade, ItemDBID, RuneID and
				// SkillStoneID keep their capitals exactly as written next to the lowercase keys.
				JsonCharInfo.Add("Grade", cTmpRewardCharInfo.u8CurGrade);

				JArrayRewardCharInfo.Add(JsonCharInfo);
			}

			if (JArrayRewardCharInfo.Count > 0)
				JsonLog.Add(new JProperty("arrrewardcharinfo", JArrayRewardCharInfo));
			#endregion

			#region 보상 장비 정보
			JArray JArrayRewardEquipItemInfo = new JArray();

			foreach (KeyValuePair<Int64, CRecvEquipItemInfo> tmpRewardEquip in DicRecvEquipItemInfo)
			{
				Int64 i64MailID = tmpRewardEquip.Key;
				CRecvEquipItemInfo cTmpRewardEquipItemInfo = tmpRewardEquip.Value;

				JObject JsonItemInfo = new JObject();
				JsonItemInfo.Add("mailid", i64MailID);
				JsonItemInfo.Add("slot", cTmpRewardEquipItemInfo.i16Slot);
				JsonItemInfo.Add("itemid", cTmpRewardEquipItemInfo.i32EquipID);
				JsonItemInfo.Add("ItemDBID", cTmpRewardEquipItemInfo.i64ItemDBID);

				JArrayRewardEquipItemInfo.Add(JsonItemInfo);
			}

			if (JArrayRewardEquipItemInfo.Count > 0)
				JsonLog.Add(new JProperty("arrrewardequipiteminfo", JArrayRewardEquipItemInfo));
			#endregion

			#region 룬 보상 정보
			JArray JArrayRune = new JArray();
			foreach (KeyValuePair<Int64, CRecvRuneItemInfo> tmpRune in DicRecvRuneItemInfo)
			{
				Int64 i64MailID = tmpRune.Key;
				CRecvRuneItemInfo cRuneInfo = tmpRune.Value;

				JObject JsonItemInfo = new JObject();
				JsonItemInfo.Add("mailid", i64MailID);
				JsonItemInfo.Add("slot", cRuneInfo.i16Slot);
				JsonItemInfo.Add("RuneID", cRuneInfo.i32RuneID);

				JArrayRune.Add(JsonItemInfo);
			}

			if (JArrayRune.Count > 0)
				JsonLog.Add(new JProperty("arrRuneInfo", JArrayRune));
			#endregion

			#region 스킬 스톤 보상 정보
			JArray JArraySkillStone = new JArray();
			foreach (KeyValuePair<Int64, CRecvSkillStoneItemInfo> tmpSkillStone in DicRecvSkillStoneItemInfo)
			{
				Int64 i64MailID = tmpSkillStone.Key;
				CRecvSkillStoneItemInfo cSkillStoneInfo = tmpSkillStone.Value;

				JObject JsonItemInfo = new JObject();
				JsonItemInfo.Add("mailid", i64MailID);
				JsonItemInfo.Add("slot", cSkillStoneInfo.i16Slot);
				JsonItemInfo.Add("SkillStoneID", cSkillStoneInfo.i32SkillStoneID);

				JArraySkillStone.Add(JsonItemInfo);
			}

			if (JArraySkillStone.Count > 0)
				JsonLog.Add(new JProperty("arrSkillStoneInfo", JArraySkillStone));
			#endregion

			#region 각성 재료 보상 정보
			JArray JArrayMaterialInfo = new JArray();

			foreach (KeyValuePair<Int64, CAwakenMaterialInfo> tmpMaterialInfo in DicRecvAwakenMaterialInfo)
			{
				Int64 i64MailID = tmpMaterialInfo.Key;
				CAwakenMaterialInfo cTmpMaterialInfo = tmpMaterialInfo.Value;

				JObject JsonMaterial = new JObject();
				JsonMaterial.Add("mailid", i64MailID);
				// Unlike the list-based loggers in CResultPaymentInfo and CProvideRewardsInfo,
				// material entries here carry the mail id and Grade, and no ElementalType.
				JsonMaterial.Add("Grade", cTmpMaterialInfo.u8Grade);
				JsonMaterial.Add("PrevCnt", cTmpMaterialInfo.i16PrevCnt);
				JsonMaterial.Add("Cnt", cTmpMaterialInfo.i16Cnt);

				JArrayMaterialInfo.Add(JsonMaterial);
			}

			if (JArrayMaterialInfo.Count > 0)
				JsonLog.Add(new JProperty("arrMaterialInfo", JArrayMaterialInfo));
			#endregion
		}
	}
}
