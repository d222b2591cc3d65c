/*
 * Collects result lists of payments and rewards and writes them to a JSON log. The lists serialize
 * under keys C01 to C09, while listMailBoxInfo is JsonIgnore and reaches only the log. SetLogData
 * walks each non-empty list in turn and appends one array per category to the caller's JObject.
 * Payment entries also raise a stamina flag and, when bIsKPILog is true, feed merged diamond and
 * gold totals. Unlike CRecvMailInfo, entries carry no mail id except in the mailbox array.
 */
using GarmeLia.Common;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace SytaLin
{
    [ProtocolMember]
    public class CResultPaymentInfo
    {
        [JsonProperty("C01")]
        public List<CRecvPaymentInfo> listPaymentInfo = new List<CRecvPaymentInfo>();

        [JsonProperty("C02")]
        public List<CRecvCharInfo> listRewardCharInfo = new List<CRecvCharInfo>();

        [JsonProperty("C03")]
        public List<CRecvEquipItemInfo> listRewardEquipItemInfo = new List<CRecvEquipItemInfo>();

        [JsonProperty("C04")]
        public List<CAwakenMaterialInfo> listRewardAwakeMaterialInfo = new List<CAwakenMaterialInfo>();

        [JsonProperty("C05")]
        public List<CRecvRuneItemInfo> listRewardRuneInfo = new List<CRecvRuneItemInfo>();

        [JsonProperty("C06")]
        public List<CRecvSkillStoneItemInfo> listRewardSkillStoneInfo = new List<CRecvSkillStoneItemInfo>();

        /// <summary>
        /// JsonIgnore keeps the mailbox list out of the serialized form; SetLogData still logs it
        /// as arrmailboxinfo.
        /// </summary>
        [JsonIgnore]
        public List<CMailBoxInfo> listMailBoxInfo = new List<CMailBoxInfo>();

        /// <summary>
        /// Defaults to -1. SetLogData writes it as remainchargestaminatime only when a stamina
        /// payment is present, so the log shows -1 if no caller sets it.
        /// </summary>
        [JsonProperty("C07")]
        public short i16RemainChargeStaminaSec = -1;

        /// <summary>
        /// Defaults to -1 and serializes as C08 when unset; SetLogData does not log it.
        /// </summary>
        [JsonProperty("C08")]
        public short i16MailCnt = -1;

        /// <summary>
        /// Has no initializer, so it is null until assigned; SetLogData does not read it.
        /// </summary>
        [JsonProperty("C09")]
        public List<CBuffInfo> listBuffInfo;

        /// <summary>
        /// Section order in JsonLog is payments, characters, equipment, awaken materials, runes,
        /// skill stones, then mailbox, since JObject keeps insertion order. Each section is skipped
        /// entirely when its list is empty. JObject.Add throws on a duplicate property name, so
        /// JsonLog must not already contain any key written here, and the method must not be called
        /// twice on the same object. bIsKPILog only decides whether the diamond and gold totals are
        /// added.
        /// </summary>
        public void SetLogData(ref JObject JsonLog, bool bIsKPILog = false)
        {
            #region 재화 정보
            if (listPaymentInfo.Count > 0)
            {
                // Set by any stamina payment in the list. One is enough, and later ones change
                // nothing, so remainchargestaminatime is written at most once.
                Boolean bChargeStaminaTime = false;
                JArray JArrayPaymentInfo = new JArray();


                // Totals are accumulated on every call but written only when bIsKPILog is true;
                // otherwise the per-payment array is the only record of the amounts.
                int i32PrevTotalDiamond = 0;
                int i32TotalDiamond = 0;
                int i32PrevTotalGold = 0;
                int i32TotalGold = 0;

                foreach (CRecvPaymentInfo cTmpPaymentInfo in listPaymentInfo)
                {
                    JObject JsonPayment = new JObject();
                    JsonPayment.Add("paymenttype", cTmpPaymentInfo.ePaymentType.ToString());
                    JsonPayment.Add("prevvalue", cTmpPaymentInfo.i32PrevValue);
                    JsonPayment.Add("value", cTmpPaymentInfo.i32Value);

                    // Only diamond and gold feed the totals; stamina and other types appear in the
                    // array alone.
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

                    // Checked after the entry is added and independent of the switch above, so a
                    // stamina payment is both logged in the array and sets the flag.
                    if (EPAYMENT_TYPE.ePaymentType_Stamina == cTmpPaymentInfo.ePaymentType)
                        bChargeStaminaTime = true;
                }

                if (JArrayPaymentInfo.Count > 0)
                    JsonLog.Add(new JProperty("arrpaymentinfo", JArrayPaymentInfo));

				// Example: gold and stamina payments with i16RemainChargeStaminaSec 120 add
				// remainchargestaminatime 120; gold alone adds nothing here.
				if (bChargeStaminaTime)
					JsonLog.Add("remainchargestaminatime", i16RemainChargeStaminaSec);

				if (bIsKPILog)
                {
					// KPI Log에서는 지급 타입별로 이전/지급 재화 정보를 하나로 Merge 해서 보고한다.
					if (i32TotalDiamond > 0)
					{
						// Written only when the summed new diamond value is positive. Example:
						// diamond payments prev 10/value 30 and prev 30/value 50 give prevdiamond
						// 40 and diamond 80.
						JsonLog.Add("prevdiamond", i32PrevTotalDiamond);
						JsonLog.Add("diamond", i32TotalDiamond);
					}
					if (i32TotalGold > 0)
					{
						// Same rule for gold: a gold total of zero or below omits both prevgold
						// and gold.
						JsonLog.Add("prevgold", i32PrevTotalGold);
						JsonLog.Add("gold", i32TotalGold);
					}
				}
			}
			#endregion

			#region 보상 캐릭터 정보
			if (listRewardCharInfo.Count > 0)
            {
                JArray JArrayRewardCharInfo = new JArray();

                foreach (CRecvCharInfo cTmpRewardCharInfo in listRewardCharInfo)
                {
                    JObject JsonCharInfo = new JObject();
                    // No mail id here; entries are identified only by slot and ids, in list order.
                    JsonCharInfo.Add("slot", cTmpRewardCharInfo.i16Slot);
                    JsonCharInfo.Add("charid", cTmpRewardCharInfo.i32CharID);
                    JsonCharInfo.Add("Grade", cTmpRewardCharInfo.u8CurGrade);

                    JArrayRewardCharInfo.Add(JsonCharInfo);
                }

                if (JArrayRewardCharInfo.Count > 0)
                    JsonLog.Add(new JProperty("arrrewardcharinfo", JArrayRewardCharInfo));
            }
            #endregion

            #region 보상 장비 정보
            if (listRewardEquipItemInfo.Count > 0)
            {
                JArray JArrayRewardEquipItemInfo = new JArray();

                foreach (CRecvEquipItemInfo cTmpRewardEquipItemInfo in listRewardEquipItemInfo)
                {
                    JObject JsonItemInfo = new JObject();
                    JsonItemInfo.Add("slot", cTmpRewardEquipItemInfo.i16Slot);
                    JsonItemInfo.Add("itemid", cTmpRewardEquipItemInfo.i32EquipID);
                    JsonItemInfo.Add("ItemDBID", cTmpRewardEquipItemInfo.i64ItemDBID);

                    JArrayRewardEquipItemInfo.Add(JsonItemInfo);
                }

                if (JArrayRewardEquipItemInfo.Count > 0)
                    JsonLog.Add(new JProperty("arrrewardequipiteminfo", JArrayRewardEquipItemInfo));
            }
			#endregion

			#region 각성 재료 보상 정보
			if (listRewardAwakeMaterialInfo.Count > 0)
			{
				JArray JArrayMaterialInfo = new JArray();

				foreach (CAwakenMaterialInfo cTmpMaterialInfo in listRewardAwakeMaterialInfo)
				{
					// 로그 데이터 설정
					JObject JsonMaterial = new JObject();
					// ElementalType is written as the enum name via ToString, whereas
					// CRecvMailInfo logs a Grade number for the same material type instead.
					JsonMaterial.Add("ElementalType", cTmpMaterialInfo.eElementalType.ToString());
					JsonMaterial.Add("PrevCnt", cTmpMaterialInfo.i16PrevCnt);
					JsonMaterial.Add("Cnt", cTmpMaterialInfo.i16Cnt);

					JArrayMaterialInfo.Add(JsonMaterial);
				}

				if (JArrayMaterialInfo.Count > 0)
					JsonLog.Add(new JProperty("arrMaterialInfo", JArrayMaterialInfo));
			}
			#endregion

			#region 룬 보상 정보
			if (listRewardRuneInfo.Count > 0)
            {
                JArray JArrayRune = new JArray();

                foreach(CRecvRuneItemInfo cRuneInfo in listRewardRuneInfo)
                {
                    Int16 i16Slot = cRuneInfo.i16Slot;
                    Int32 i32RuneID = cRuneInfo.i32RuneID;

                    JObject JsonItemInfo = new JObject();
                    JsonItemInfo.Add("slot", i16Slot);
                    JsonItemInfo.Add("RuneID", i32RuneID);

                    JArrayRune.Add(JsonItemInfo);
                }

                if(JArrayRune.Count > 0)
                    JsonLog.Add(new JProperty("arrRuneInfo", JArrayRune));
            }
            #endregion

            #region 스킬 스톤 보상 정보
            if(listRewardSkillStoneInfo.Count > 0)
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

            // An empty mailbox list adds no arrmailboxinfo key.
            if (listMailBoxInfo.Count > 0)
            {
                JArray JArrayMailBoxInfo = new JArray();

                foreach (CMailBoxInfo cTmpMailBoxInfo in listMailBoxInfo)
                {
                    JObject JsonMailInfo = new JObject();
                    JsonMailInfo.Add("mailid", cTmpMailBoxInfo.i64MailID);
                    // Convert.ToByte writes the enum's numeric value, unlike paymenttype in
                    // arrpaymentinfo, which holds the enum name. An underlying value outside 0 to
                    // 255 makes Convert.ToByte throw OverflowException.
                    JsonMailInfo.Add("paymenttype", Convert.ToByte(cTmpMailBoxInfo.ePaymentType));
                    JsonMailInfo.Add("itemid", cTmpMailBoxInfo.i32ItemID);
                    JsonMailInfo.Add("itemcnt", cTmpMailBoxInfo.i32ItemCnt);

                    JArrayMailBoxInfo.Add(JsonMailInfo);
                }

                if (JArrayMailBoxInfo.Count > 0)
                    JsonLog.Add(new JProperty("arrmailboxinfo", JArrayMailBoxInfo));
            }
        }
	}
}
