/*
 * Converts game data objects to and from a loosely typed JSON tree. In that tree each object is a
 * Dictionary<string, object> keyed by short positional labels such as "C01", each list is a
 * List<object> of such dictionaries, and each leaf is a boxed number, boolean or string. Each
 * Serialize_X method writes an object's fields into a dictionary the caller supplies, and its
 * Deserialize_X partner reads the same labels back, so every field's label must match in both
 * methods of a pair. CResultPaymentInfo, CProvideRewardsInfo and CMailBoxInfo build their trees by
 * calling a smaller per-item method for each list element or nested object, with one fresh
 * dictionary per child. Deserializers assign a field only when its label is present and non-null,
 * so an absent field keeps the value the target object already held.
 */
using System;
using System.Collections.Generic;

namespace SytaLin
{
    public partial class JsonConvert
    {
        /// <summary>
        /// Fills a friend-request entry from labels C01 to C06. Each label is applied on its own,
        /// so a dictionary holding only C02 changes just the nickname and leaves the other five
        /// fields untouched.
        /// </summary>
        public static void Deserialize_CAcceptWaitingFriendInfo(ref CAcceptWaitingFriendInfo data, Dictionary<string, object> json)
        {
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for an absent
            // label. The null test makes an explicit JSON null behave the same as an absent label.
            if (json.ContainsKey("C01") && json["C01"] != null) {
                // Convert.ToInt64 accepts a boxed int, long or double, or a numeric string, so 42
                // stored as any of these yields 42L.
                data.i64PID = System.Convert.ToInt64(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                // This is a cast, not a conversion: the stored value must already be a string, or
                // InvalidCastException is thrown. A number stored under C02 is not turned into
                // text.
                data.strNickName = (string)json["C02"];
            }
            if (json.ContainsKey("C03") && json["C03"] != null) {
                data.i32CharID = System.Convert.ToInt32(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null) {
                // Convert.ToByte accepts only 0 to 255. A grade of 256 or -1 throws
                // OverflowException rather than wrapping.
                data.u8CurGrade = System.Convert.ToByte(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null) {
                data.u8ReinforceLvl = System.Convert.ToByte(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null) {
                // Convert.ToBoolean maps a boxed number to true when it is non-zero. It parses a
                // string only if it reads true or false, ignoring case; any other string throws
                // FormatException.
                data.bIsAwakening = System.Convert.ToBoolean(json["C06"]);
            }
        }

        /// <summary>
        /// Writes the three fields under C01, C03 and C04, leaving C02 unused.
        /// Deserialize_CRefreshFriendTimeInfo reads exactly these three labels, so changing one
        /// label means changing it in both methods. Values are stored boxed as their own types
        /// (long, byte and int), and the dictionary is only added to, never cleared.
        /// </summary>
        public static void Serialize_CRefreshFriendTimeInfo(CRefreshFriendTimeInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i64FriendPID;
            json["C03"] = data.u8RefreshType;
            json["C04"] = data.i32RemainRefreshTime;
        }

        /// <summary>
        /// Reads the labels written by Serialize_CRefreshFriendTimeInfo. A dictionary carrying only
        /// C04 updates just the remaining time, and a refresh type of 300 throws OverflowException
        /// in Convert.ToByte.
        /// </summary>
        public static void Deserialize_CRefreshFriendTimeInfo(ref CRefreshFriendTimeInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                data.i64FriendPID = System.Convert.ToInt64(json["C01"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null) {
                data.u8RefreshType = System.Convert.ToByte(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null) {
                // Convert.ToInt32 rounds a fractional value to the nearest integer, with ties
                // going to the even number, so 2.5 becomes 2 and 3.5 becomes 4. It does not
                // truncate.
                data.i32RemainRefreshTime = System.Convert.ToInt32(json["C04"]);
            }
        }

        /// <summary>
        /// Writes labels C01 to C08 in field order, and only the nickname is conditional. A null
        /// nickname gives a dictionary with seven entries and no C02, which the deserializer treats
        /// as absent, so the target keeps its old nickname.
        /// </summary>
        public static void Serialize_CRecommendFriend(CRecommendFriend data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i64PID;
            if (data.strNickName != null) {
                json["C02"] = data.strNickName;
            }
            json["C03"] = data.u8PlayerLvl;
            json["C04"] = data.i32MainCharID;
            json["C05"] = data.u8CharLvl;
            json["C06"] = data.u8CurGrade;
            json["C07"] = data.u8ReinforceLvl;
            json["C08"] = data.bIsAwakening;
        }

        /// <summary>
        /// Reads the same eight labels as Serialize_CRecommendFriend, each only when present and
        /// non-null. The four byte fields (player level, character level, grade and reinforce
        /// level) throw OverflowException for values outside 0 to 255.
        /// </summary>
        public static void Deserialize_CRecommendFriend(ref CRecommendFriend data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                data.i64PID = System.Convert.ToInt64(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                data.strNickName = (string)json["C02"];
            }
            if (json.ContainsKey("C03") && json["C03"] != null) {
                data.u8PlayerLvl = System.Convert.ToByte(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null) {
                data.i32MainCharID = System.Convert.ToInt32(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null) {
                data.u8CharLvl = System.Convert.ToByte(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null) {
                data.u8CurGrade = System.Convert.ToByte(json["C06"]);
            }
            if (json.ContainsKey("C07") && json["C07"] != null) {
                data.u8ReinforceLvl = System.Convert.ToByte(json["C07"]);
            }
            if (json.ContainsKey("C08") && json["C08"] != null) {
                data.bIsAwakening = System.Convert.ToBoolean(json["C08"]);
            }
        }

        /// <summary>
        /// Writes the slot, equip type, equip id and item database id under C01 to C04, always all
        /// four.
        /// </summary>
        public static void Serialize_CDetachEquipItemInfo(CDetachEquipItemInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i16EquipSlot;
            json["C02"] = (int)data.eEquipType;
            // The enum is stored as its int value, so the tree holds a plain number rather than an
            // enum object.
            json["C03"] = data.i32EquipID;
            json["C04"] = data.i64ItemDBID;
        }

        public static void Deserialize_CDetachEquipItemInfo(ref CDetachEquipItemInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                data.i16EquipSlot = System.Convert.ToInt16(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                // This is an unboxing cast, not a conversion: it succeeds only when the stored
                // object is a boxed long, and a boxed int or double throws InvalidCastException
                // even if the number is valid. The long is then cast to EEQUIP_TYPE with no range
                // check, so an undefined number yields an enum value that has no named member.
                data.eEquipType = (EEQUIP_TYPE)((long)json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null) {
                data.i32EquipID = System.Convert.ToInt32(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null) {
                data.i64ItemDBID = System.Convert.ToInt64(json["C04"]);
            }
        }

        /// <summary>
        /// Writes slot under C01 and rune id under C02. Both composite serializers below call this
        /// once for each non-null rune entry.
        /// </summary>
        public static void Serialize_CRecvRuneItemInfo(CRecvRuneItemInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i16Slot;
            json["C02"] = data.i32RuneID;
        }

        /// <summary>
        /// Reads slot and rune id. Convert.ToInt16 limits the slot to -32768 to 32767, so 40000
        /// throws OverflowException.
        /// </summary>
        public static void Deserialize_CRecvRuneItemInfo(ref CRecvRuneItemInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                data.i16Slot = System.Convert.ToInt16(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                data.i32RuneID = System.Convert.ToInt32(json["C02"]);
            }
        }

        /// <summary>
        /// Writes the payment type as its int value under C01 and the amount under C02.
        /// Serialize_CResultPaymentInfo calls this for each element of listPaymentInfo.
        /// </summary>
        public static void Serialize_CRecvPaymentInfo(CRecvPaymentInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = (int)data.ePaymentType;
            json["C02"] = data.i32Value;
        }

        public static void Deserialize_CRecvPaymentInfo(ref CRecvPaymentInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                // The same unboxing rule as the other enum labels applies: C01 must hold a boxed
                // long, and the number is cast to EPAYMENT_TYPE without a range check.
                data.ePaymentType = (EPAYMENT_TYPE)((long)json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                data.i32Value = System.Convert.ToInt32(json["C02"]);
            }
        }

        /// <summary>
        /// Writes seven character fields under C01 to C07. All are value types, so every label is
        /// always present. Both composite serializers use this as the per-element writer for their
        /// character lists.
        /// </summary>
        public static void Serialize_CRecvCharInfo(CRecvCharInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i16Slot;
            json["C02"] = data.i32CharID;
            json["C03"] = data.u8CurGrade;
            json["C04"] = data.u8CharLvl;
            json["C05"] = data.u8ReinforceLvl;
            json["C06"] = data.bIsAwakening;
            json["C07"] = data.bIsNewChar;
        }

        /// <summary>
        /// Reads the seven character labels back. The two flags at C06 and C07 go through
        /// Convert.ToBoolean, so either a boxed 1 or the string "true" sets them.
        /// </summary>
        public static void Deserialize_CRecvCharInfo(ref CRecvCharInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                data.i16Slot = System.Convert.ToInt16(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                data.i32CharID = System.Convert.ToInt32(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null) {
                data.u8CurGrade = System.Convert.ToByte(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null) {
                data.u8CharLvl = System.Convert.ToByte(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null) {
                data.u8ReinforceLvl = System.Convert.ToByte(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null) {
                data.bIsAwakening = System.Convert.ToBoolean(json["C06"]);
            }
            if (json.ContainsKey("C07") && json["C07"] != null) {
                data.bIsNewChar = System.Convert.ToBoolean(json["C07"]);
            }
        }

        /// <summary>
        /// Writes slot, equip id and item database id under C01 to C03. Unlike
        /// CDetachEquipItemInfo, no equip type is carried, so the same label names a different
        /// field in each of the two types.
        /// </summary>
        public static void Serialize_CRecvEquipItemInfo(CRecvEquipItemInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i16Slot;
            json["C02"] = data.i32EquipID;
            json["C03"] = data.i64ItemDBID;
        }

        /// <summary>
        /// Reads the three equipment labels. The database id goes through ToInt64, so a value
        /// beyond the long range throws OverflowException.
        /// </summary>
        public static void Deserialize_CRecvEquipItemInfo(ref CRecvEquipItemInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                data.i16Slot = System.Convert.ToInt16(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                data.i32EquipID = System.Convert.ToInt32(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null) {
                data.i64ItemDBID = System.Convert.ToInt64(json["C03"]);
            }
        }

        /// <summary>
        /// Writes slot under C01 and skill stone id under C02. This runs once for each non-null
        /// element of the skill stone lists.
        /// </summary>
        public static void Serialize_CRecvSkillStoneItemInfo(CRecvSkillStoneItemInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i16Slot;
            json["C02"] = data.i32SkillStoneID;
        }

        /// <summary>
        /// Reads slot and skill stone id under the same present-and-non-null rule as the other
        /// readers.
        /// </summary>
        public static void Deserialize_CRecvSkillStoneItemInfo(ref CRecvSkillStoneItemInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                data.i16Slot = System.Convert.ToInt16(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                data.i32SkillStoneID = System.Convert.ToInt32(json["C02"]);
            }
        }

        /// <summary>
        /// Writes a mailbox entry. The nickname (C02), the nested extra info (C06) and the comment
        /// text (C07) appear only when non-null; the other six labels are always written. C06 holds
        /// a child dictionary filled by Serialize_CCharExtraInfo, which makes the entry a two-level
        /// tree.
        /// </summary>
        public static void Serialize_CMailBoxInfo(CMailBoxInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i64MailID;
            if (data.strNickName != null) {
                json["C02"] = data.strNickName;
            }
            // The payment type is stored as int, and the reader unboxes C03 as long before casting
            // it back.
            json["C03"] = (int)data.ePaymentType;
            json["C04"] = data.i32ItemID;
            json["C05"] = data.i32ItemCnt;
            if (data.cCharExtraInfo != null)
            {
                // A separate dictionary keeps the child's labels apart from the parent's. Both use
                // C01-style names and would otherwise overwrite each other.
                Dictionary<string, object> cCharExtraInfoInfo = new Dictionary<string, object>();
                Serialize_CCharExtraInfo(data.cCharExtraInfo, ref cCharExtraInfoInfo);
                json["C06"] = cCharExtraInfoInfo;
            }
            if (data.strExtraComments != null) {
                json["C07"] = data.strExtraComments;
            }
            // These two labels are always written, unlike the three conditional labels before
            // them.
            json["C08"] = data.bCanExpired;
            json["C09"] = data.i32RemainExpireTime;
        }

        /// <summary>
        /// Reads a mailbox entry. When C06 is present, a fresh CCharExtraInfo replaces any existing
        /// one before it is filled, so fields of the old object are not carried over.
        /// </summary>
        public static void Deserialize_CMailBoxInfo(ref CMailBoxInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                data.i64MailID = System.Convert.ToInt64(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                data.strNickName = (string)json["C02"];
            }
            if (json.ContainsKey("C03") && json["C03"] != null) {
                // C03 is unboxed as long before the EPAYMENT_TYPE cast, so the stored number must
                // be a boxed long.
                data.ePaymentType = (EPAYMENT_TYPE)((long)json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null) {
                data.i32ItemID = System.Convert.ToInt32(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null) {
                data.i32ItemCnt = System.Convert.ToInt32(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null) {
                // The cast requires C06 to hold a Dictionary<string, object>. Any other type, such
                // as a list, throws InvalidCastException.
                Dictionary<string, object> cCharExtraInfoInfo = (Dictionary<string, object>)json["C06"];
                data.cCharExtraInfo = new CCharExtraInfo();
                // The field is passed by ref, so Deserialize_CCharExtraInfo works on the instance
                // just stored in data.cCharExtraInfo.
                Deserialize_CCharExtraInfo(ref data.cCharExtraInfo, cCharExtraInfoInfo);
            }
            if (json.ContainsKey("C07") && json["C07"] != null) {
                data.strExtraComments = (string)json["C07"];
            }
            if (json.ContainsKey("C08") && json["C08"] != null) {
                data.bCanExpired = System.Convert.ToBoolean(json["C08"]);
            }
            if (json.ContainsKey("C09") && json["C09"] != null) {
                data.i32RemainExpireTime = System.Convert.ToInt32(json["C09"]);
            }
        }

        /// <summary>
        /// Builds a payment result with six typed lists under C01 to C06, two short counters under
        /// C07 and C08, and a buff list under C09. Each list becomes a List&lt;object&gt; of child
        /// dictionaries through the matching per-item serializer. A null list omits its label, and
        /// an empty list writes an empty List&lt;object&gt;. Null elements are dropped, so a list
        /// of three with one null comes out with two dictionaries.
        /// </summary>
        public static void Serialize_CResultPaymentInfo(CResultPaymentInfo data, ref Dictionary<string, object> json)
        {
            if (data.listPaymentInfo != null)
            {
                // The element type is object because the deserializer casts the label back to
                // List<object>. A List<Dictionary<string, object>> stored here would fail that
                // cast, since generic lists are not covariant.
                List<object> list_CPaymentInfo = new List<object>();
                foreach (CRecvPaymentInfo info in data.listPaymentInfo)
                {
                    // A null entry is skipped rather than written as null, so every entry after it
                    // moves down one position in the output.
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CRecvPaymentInfo(info, ref infoInfo);
                        list_CPaymentInfo.Add(infoInfo);
                    }
                }
                // The label is set even when every element was null, which gives an empty list
                // under C01 rather than no C01.
                json["C01"] = list_CPaymentInfo;
            }
            if (data.listRewardCharInfo != null)
            {
                List<object> list_CRewardCharInfo = new List<object>();
                foreach (CRecvCharInfo info in data.listRewardCharInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CRecvCharInfo(info, ref infoInfo);
                        list_CRewardCharInfo.Add(infoInfo);
                    }
                }
                json["C02"] = list_CRewardCharInfo;
            }
            if (data.listRewardEquipItemInfo != null)
            {
                List<object> list_CRewardEquipItemInfo = new List<object>();
                foreach (CRecvEquipItemInfo info in data.listRewardEquipItemInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CRecvEquipItemInfo(info, ref infoInfo);
                        list_CRewardEquipItemInfo.Add(infoInfo);
                    }
                }
                json["C03"] = list_CRewardEquipItemInfo;
            }
            if (data.listRewardAwakeMaterialInfo != null)
            {
                List<object> list_CRewardAwakeMaterialInfo = new List<object>();
                foreach (CAwakenMaterialInfo info in data.listRewardAwakeMaterialInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CAwakenMaterialInfo(info, ref infoInfo);
                        list_CRewardAwakeMaterialInfo.Add(infoInfo);
                    }
                }
                json["C04"] = list_CRewardAwakeMaterialInfo;
            }
            if (data.listRewardRuneInfo != null)
            {
                List<object> list_CRewardRuneInfo = new List<object>();
                foreach (CRecvRuneItemInfo info in data.listRewardRuneInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CRecvRuneItemInfo(info, ref infoInfo);
                        list_CRewardRuneInfo.Add(infoInfo);
                    }
                }
                json["C05"] = list_CRewardRuneInfo;
            }
            if (data.listRewardSkillStoneInfo != null)
            {
                List<object> list_CRewardSkillStoneInfo = new List<object>();
                foreach (CRecvSkillStoneItemInfo info in data.listRewardSkillStoneInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CRecvSkillStoneItemInfo(info, ref infoInfo);
                        list_CRewardSkillStoneInfo.Add(infoInfo);
                    }
                }
                json["C06"] = list_CRewardSkillStoneInfo;
            }
            // The two counters are always written, so labels C07 and C08 exist whichever lists are
            // null.
            json["C07"] = data.i16RemainChargeStaminaSec;
            json["C08"] = data.i16MailCnt;
            if (data.listBuffInfo != null)
            {
                List<object> list_CBuffInfo = new List<object>();
                foreach (CBuffInfo info in data.listBuffInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CBuffInfo(info, ref infoInfo);
                        list_CBuffInfo.Add(infoInfo);
                    }
                }
                json["C09"] = list_CBuffInfo;
            }
        }

        /// <summary>
        /// Reads back what Serialize_CResultPaymentInfo writes, label by label. Each list label
        /// present replaces the target list with a new one filled in source order, so old entries
        /// are discarded rather than merged. An absent label leaves the old list, or null, in
        /// place.
        /// </summary>
        public static void Deserialize_CResultPaymentInfo(ref CResultPaymentInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                // C01 must hold exactly a List<object>. An array or a typed list stored under the
                // label throws InvalidCastException.
                List<object> listPaymentInfo = (List<object>)json["C01"];
                data.listPaymentInfo = new List<CRecvPaymentInfo>();
                foreach (object oPaymentInfo in listPaymentInfo) {
                    // A null element passes this cast and is skipped by the check below. A
                    // non-null element that is not a Dictionary<string, object> throws
                    // InvalidCastException and ends the whole call, leaving data with the labels
                    // already read assigned and the rest unchanged.
                    Dictionary<string, object> json_dict_CPaymentInfo = (Dictionary<string, object>)oPaymentInfo;
                    if (json_dict_CPaymentInfo != null) {
                        // Each element gets a fresh instance, so no two list entries share an
                        // object. Fields an element omits keep whatever the constructor set.
                        CRecvPaymentInfo info = new CRecvPaymentInfo();
                        Deserialize_CRecvPaymentInfo(ref info, json_dict_CPaymentInfo);
                        data.listPaymentInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C01"))
            if (json.ContainsKey("C02") && json["C02"] != null) {
                List<object> listRewardCharInfo = (List<object>)json["C02"];
                data.listRewardCharInfo = new List<CRecvCharInfo>();
                foreach (object oRewardCharInfo in listRewardCharInfo) {
                    Dictionary<string, object> json_dict_CRewardCharInfo = (Dictionary<string, object>)oRewardCharInfo;
                    if (json_dict_CRewardCharInfo != null) {
                        CRecvCharInfo info = new CRecvCharInfo();
                        Deserialize_CRecvCharInfo(ref info, json_dict_CRewardCharInfo);
                        data.listRewardCharInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C02"))
            if (json.ContainsKey("C03") && json["C03"] != null) {
                List<object> listRewardEquipItemInfo = (List<object>)json["C03"];
                data.listRewardEquipItemInfo = new List<CRecvEquipItemInfo>();
                foreach (object oRewardEquipItemInfo in listRewardEquipItemInfo) {
                    Dictionary<string, object> json_dict_CRewardEquipItemInfo = (Dictionary<string, object>)oRewardEquipItemInfo;
                    if (json_dict_CRewardEquipItemInfo != null) {
                        CRecvEquipItemInfo info = new CRecvEquipItemInfo();
                        Deserialize_CRecvEquipItemInfo(ref info, json_dict_CRewardEquipItemInfo);
                        data.listRewardEquipItemInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C03"))
            if (json.ContainsKey("C04") && json["C04"] != null) {
                List<object> listRewardAwakeMaterialInfo = (List<object>)json["C04"];
                data.listRewardAwakeMaterialInfo = new List<CAwakenMaterialInfo>();
                foreach (object oRewardAwakeMaterialInfo in listRewardAwakeMaterialInfo) {
                    Dictionary<string, object> json_dict_CRewardAwakeMaterialInfo = (Dictionary<string, object>)oRewardAwakeMaterialInfo;
                    if (json_dict_CRewardAwakeMaterialInfo != null) {
                        CAwakenMaterialInfo info = new CAwakenMaterialInfo();
                        Deserialize_CAwakenMaterialInfo(ref info, json_dict_CRewardAwakeMaterialInfo);
                        data.listRewardAwakeMaterialInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C04"))
            if (json.ContainsKey("C05") && json["C05"] != null) {
                List<object> listRewardRuneInfo = (List<object>)json["C05"];
                data.listRewardRuneInfo = new List<CRecvRuneItemInfo>();
                foreach (object oRewardRuneInfo in listRewardRuneInfo) {
                    Dictionary<string, object> json_dict_CRewardRuneInfo = (Dictionary<string, object>)oRewardRuneInfo;
                    if (json_dict_CRewardRuneInfo != null) {
                        CRecvRuneItemInfo info = new CRecvRuneItemInfo();
                        Deserialize_CRecvRuneItemInfo(ref info, json_dict_CRewardRuneInfo);
                        data.listRewardRuneInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C05"))
            if (json.ContainsKey("C06") && json["C06"] != null) {
                List<object> listRewardSkillStoneInfo = (List<object>)json["C06"];
                data.listRewardSkillStoneInfo = new List<CRecvSkillStoneItemInfo>();
                foreach (object oRewardSkillStoneInfo in listRewardSkillStoneInfo) {
                    Dictionary<string, object> json_dict_CRewardSkillStoneInfo = (Dictionary<string, object>)oRewardSkillStoneInfo;
                    if (json_dict_CRewardSkillStoneInfo != null) {
                        CRecvSkillStoneItemInfo info = new CRecvSkillStoneItemInfo();
                        Deserialize_CRecvSkillStoneItemInfo(ref info, json_dict_CRewardSkillStoneInfo);
                        data.listRewardSkillStoneInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C06"))
            if (json.ContainsKey("C07") && json["C07"] != null) {
                // Convert.ToInt16 bounds the stamina seconds to 32767, so a value of 40000 throws
                // OverflowException.
                data.i16RemainChargeStaminaSec = System.Convert.ToInt16(json["C07"]);
            }
            if (json.ContainsKey("C08") && json["C08"] != null) {
                data.i16MailCnt = System.Convert.ToInt16(json["C08"]);
            }
            // The buff list sits at C09, after the two counters, so it is read last even though it
            // is a list like C01 to C06.
            if (json.ContainsKey("C09") && json["C09"] != null) {
                List<object> listBuffInfo = (List<object>)json["C09"];
                data.listBuffInfo = new List<CBuffInfo>();
                foreach (object oBuffInfo in listBuffInfo) {
                    Dictionary<string, object> json_dict_CBuffInfo = (Dictionary<string, object>)oBuffInfo;
                    if (json_dict_CBuffInfo != null) {
                        CBuffInfo info = new CBuffInfo();
                        Deserialize_CBuffInfo(ref info, json_dict_CBuffInfo);
                        data.listBuffInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C09"))
        }

        /// <summary>
        /// Writes one reward: payment type as int under C01, item id under C02 and count under C03.
        /// All three labels are always present.
        /// </summary>
        public static void Serialize_CRewardInfo(CRewardInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = (int)data.ePaymentType;
            json["C02"] = data.i32ItemID;
            json["C03"] = data.i32ItemCnt;
        }

        /// <summary>
        /// Reads the three reward labels. C01 is unboxed as long before the enum cast, while the
        /// two int fields go through Convert and accept any numeric box.
        /// </summary>
        public static void Deserialize_CRewardInfo(ref CRewardInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                data.ePaymentType = (EPAYMENT_TYPE)((long)json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null) {
                data.i32ItemID = System.Convert.ToInt32(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null) {
                data.i32ItemCnt = System.Convert.ToInt32(json["C03"]);
            }
        }

        /// <summary>
        /// Builds a reward grant: five item lists under C01 to C05, gold and diamonds under C06 and
        /// C07, a nested player level object under C08, a character level list under C09 and two
        /// stamina shorts under C10 and C11. The lists reuse the per-item writers of
        /// Serialize_CResultPaymentInfo but start at C01 with characters, because there is no
        /// payment list. The two composites therefore cannot be read with each other's
        /// deserializer.
        /// </summary>
        public static void Serialize_CProvideRewardsInfo(CProvideRewardsInfo data, ref Dictionary<string, object> json)
        {
            if (data.listRewardCharInfo != null)
            {
                List<object> list_CRewardCharInfo = new List<object>();
                // Each character uses the same per-item dictionary layout here as in the C02 list
                // of Serialize_CResultPaymentInfo.
                foreach (CRecvCharInfo info in data.listRewardCharInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CRecvCharInfo(info, ref infoInfo);
                        list_CRewardCharInfo.Add(infoInfo);
                    }
                }
                json["C01"] = list_CRewardCharInfo;
            }
            if (data.listRewardEquipInfo != null)
            {
                List<object> list_CRewardEquipInfo = new List<object>();
                foreach (CRecvEquipItemInfo info in data.listRewardEquipInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CRecvEquipItemInfo(info, ref infoInfo);
                        list_CRewardEquipInfo.Add(infoInfo);
                    }
                }
                json["C02"] = list_CRewardEquipInfo;
            }
            if (data.listRewardAwakeMaterialInfo != null)
            {
                List<object> list_CRewardAwakeMaterialInfo = new List<object>();
                foreach (CAwakenMaterialInfo info in data.listRewardAwakeMaterialInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CAwakenMaterialInfo(info, ref infoInfo);
                        list_CRewardAwakeMaterialInfo.Add(infoInfo);
                    }
                }
                json["C03"] = list_CRewardAwakeMaterialInfo;
            }
            if (data.listRewardRuneInfo != null)
            {
                List<object> list_CRewardRuneInfo = new List<object>();
                foreach (CRecvRuneItemInfo info in data.listRewardRuneInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CRecvRuneItemInfo(info, ref infoInfo);
                        list_CRewardRuneInfo.Add(infoInfo);
                    }
                }
                json["C04"] = list_CRewardRuneInfo;
            }
            if (data.listRewardSkillStoneInfo != null)
            {
                List<object> list_CRewardSkillStoneInfo = new List<object>();
                foreach (CRecvSkillStoneItemInfo info in data.listRewardSkillStoneInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CRecvSkillStoneItemInfo(info, ref infoInfo);
                        list_CRewardSkillStoneInfo.Add(infoInfo);
                    }
                }
                json["C05"] = list_CRewardSkillStoneInfo;
            }
            // Gold and diamonds are always written, so a reader sees 0, not absence, when the
            // value is zero.
            json["C06"] = data.i32RemainGold;
            json["C07"] = data.i32RemainDiamond;
            // A null cPlayerLevelInfo omits C08 entirely rather than writing an empty dictionary.
            if (data.cPlayerLevelInfo != null)
            {
                Dictionary<string, object> cPlayerLevelInfoInfo = new Dictionary<string, object>();
                Serialize_CPlayerLevelInfo(data.cPlayerLevelInfo, ref cPlayerLevelInfoInfo);
                json["C08"] = cPlayerLevelInfoInfo;
            }
            if (data.listCharLevelInfo != null)
            {
                List<object> list_CCharLevelInfo = new List<object>();
                foreach (CCharLevelInfo info in data.listCharLevelInfo)
                {
                    if (info != null)
                    {
                        Dictionary<string, object> infoInfo = new Dictionary<string, object>();
                        Serialize_CCharLevelInfo(info, ref infoInfo);
                        list_CCharLevelInfo.Add(infoInfo);
                    }
                }
                json["C09"] = list_CCharLevelInfo;
            }
            // The stamina count and recharge seconds are stored as shorts under C10 and C11, after
            // the nested data, and are always present.
            json["C10"] = data.i16RemainStaminaCnt;
            json["C11"] = data.i16RemainChargeStaminaSec;
        }

        /// <summary>
        /// Reads a reward grant using the same label map as Serialize_CProvideRewardsInfo. Each
        /// list label replaces its target list with a new one. C08 replaces cPlayerLevelInfo with a
        /// fresh object before filling it. Scalar labels overwrite only when present and non-null.
        /// </summary>
        public static void Deserialize_CProvideRewardsInfo(ref CProvideRewardsInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null) {
                // Every list label must hold a List<object>. Elements are handled as in
                // Deserialize_CResultPaymentInfo: null entries are skipped and entries that are
                // not dictionaries throw.
                List<object> listRewardCharInfo = (List<object>)json["C01"];
                data.listRewardCharInfo = new List<CRecvCharInfo>();
                foreach (object oRewardCharInfo in listRewardCharInfo) {
                    Dictionary<string, object> json_dict_CRewardCharInfo = (Dictionary<string, object>)oRewardCharInfo;
                    if (json_dict_CRewardCharInfo != null) {
                        CRecvCharInfo info = new CRecvCharInfo();
                        Deserialize_CRecvCharInfo(ref info, json_dict_CRewardCharInfo);
                        data.listRewardCharInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C01"))
            if (json.ContainsKey("C02") && json["C02"] != null) {
                List<object> listRewardEquipInfo = (List<object>)json["C02"];
                data.listRewardEquipInfo = new List<CRecvEquipItemInfo>();
                foreach (object oRewardEquipInfo in listRewardEquipInfo) {
                    Dictionary<string, object> json_dict_CRewardEquipInfo = (Dictionary<string, object>)oRewardEquipInfo;
                    if (json_dict_CRewardEquipInfo != null) {
                        CRecvEquipItemInfo info = new CRecvEquipItemInfo();
                        Deserialize_CRecvEquipItemInfo(ref info, json_dict_CRewardEquipInfo);
                        data.listRewardEquipInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C02"))
            if (json.ContainsKey("C03") && json["C03"] != null) {
                List<object> listRewardAwakeMaterialInfo = (List<object>)json["C03"];
                data.listRewardAwakeMaterialInfo = new List<CAwakenMaterialInfo>();
                foreach (object oRewardAwakeMaterialInfo in listRewardAwakeMaterialInfo) {
                    Dictionary<string, object> json_dict_CRewardAwakeMaterialInfo = (Dictionary<string, object>)oRewardAwakeMaterialInfo;
                    if (json_dict_CRewardAwakeMaterialInfo != null) {
                        CAwakenMaterialInfo info = new CAwakenMaterialInfo();
                        Deserialize_CAwakenMaterialInfo(ref info, json_dict_CRewardAwakeMaterialInfo);
                        data.listRewardAwakeMaterialInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C03"))
            if (json.ContainsKey("C04") && json["C04"] != null) {
                List<object> listRewardRuneInfo = (List<object>)json["C04"];
                data.listRewardRuneInfo = new List<CRecvRuneItemInfo>();
                foreach (object oRewardRuneInfo in listRewardRuneInfo) {
                    Dictionary<string, object> json_dict_CRewardRuneInfo = (Dictionary<string, object>)oRewardRuneInfo;
                    if (json_dict_CRewardRuneInfo != null) {
                        CRecvRuneItemInfo info = new CRecvRuneItemInfo();
                        Deserialize_CRecvRuneItemInfo(ref info, json_dict_CRewardRuneInfo);
                        data.listRewardRuneInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C04"))
            if (json.ContainsKey("C05") && json["C05"] != null) {
                List<object> listRewardSkillStoneInfo = (List<object>)json["C05"];
                data.listRewardSkillStoneInfo = new List<CRecvSkillStoneItemInfo>();
                foreach (object oRewardSkillStoneInfo in listRewardSkillStoneInfo) {
                    Dictionary<string, object> json_dict_CRewardSkillStoneInfo = (Dictionary<string, object>)oRewardSkillStoneInfo;
                    if (json_dict_CRewardSkillStoneInfo != null) {
                        CRecvSkillStoneItemInfo info = new CRecvSkillStoneItemInfo();
                        Deserialize_CRecvSkillStoneItemInfo(ref info, json_dict_CRewardSkillStoneInfo);
                        data.listRewardSkillStoneInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C05"))
            if (json.ContainsKey("C06") && json["C06"] != null) {
                data.i32RemainGold = System.Convert.ToInt32(json["C06"]);
            }
            if (json.ContainsKey("C07") && json["C07"] != null) {
                data.i32RemainDiamond = System.Convert.ToInt32(json["C07"]);
            }
            if (json.ContainsKey("C08") && json["C08"] != null) {
                // C08 must be a Dictionary<string, object>. Deserialize_CPlayerLevelInfo then
                // fills the new instance through the ref field.
                Dictionary<string, object> cPlayerLevelInfoInfo = (Dictionary<string, object>)json["C08"];
                data.cPlayerLevelInfo = new CPlayerLevelInfo();
                Deserialize_CPlayerLevelInfo(ref data.cPlayerLevelInfo, cPlayerLevelInfoInfo);
            }
            if (json.ContainsKey("C09") && json["C09"] != null) {
                List<object> listCharLevelInfo = (List<object>)json["C09"];
                data.listCharLevelInfo = new List<CCharLevelInfo>();
                foreach (object oCharLevelInfo in listCharLevelInfo) {
                    Dictionary<string, object> json_dict_CCharLevelInfo = (Dictionary<string, object>)oCharLevelInfo;
                    if (json_dict_CCharLevelInfo != null) {
                        CCharLevelInfo info = new CCharLevelInfo();
                        Deserialize_CCharLevelInfo(ref info, json_dict_CCharLevelInfo);
                        data.listCharLevelInfo.Add(info);
                    } // end of if
                } // end foreach
            } // end of if (json.ContainsKey("C09"))
            if (json.ContainsKey("C10") && json["C10"] != null) {
                data.i16RemainStaminaCnt = System.Convert.ToInt16(json["C10"]);
            }
            if (json.ContainsKey("C11") && json["C11"] != null) {
                // Each label is independent, so the order of these blocks matters only when a
                // conversion throws: every field read before the failure is already assigned.
                data.i16RemainChargeStaminaSec = System.Convert.ToInt16(json["C11"]);
            }
        }

        /// <summary>
        /// Writes three stamina shorts under C01 to C03, then the reward type as its int value
        /// under C04 and the reward amount under C05. Nothing is conditional, so all five labels
        /// are always present.
        /// </summary>
        public static void Serialize_CPlayerLevelUpRewardInfo(CPlayerLevelUpRewardInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i16MaxStamina;
            json["C02"] = data.i16Stamina;
            json["C03"] = data.i16RemainChargeStaminaTime;
            json["C04"] = (int)data.eRewardType;
            json["C05"] = data.i32RewardValue;
        }
    }
}
