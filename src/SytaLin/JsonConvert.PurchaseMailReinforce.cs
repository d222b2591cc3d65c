/*
 * Converts purchase, mail, reinforcement, friend, review-reward, mission, gacha-coupon and
 * shop-sale messages to and from nested Dictionary<string, object> trees keyed by short codes.
 * Every Serialize_ method first has GarmeLia.Common.JsonConvert write the inherited BaseRequest or
 * BaseNotify fields into the same dictionary, then adds its own fields as R01, R02… for requests
 * or N01, N02… for notifies. Every Deserialize_ method reads the base fields the same way, then
 * copies back each own key that is present and non-null. Nested objects and mission lists go
 * through the matching per-type helpers of this partial class, one fresh dictionary per object.
 * The codes are scoped per message, so N01 is a string in one message and a bool in another, and a
 * key must match between a writer and its reader or the field is silently skipped.
 */
using System;
using System.Collections.Generic;
using BraveRix;
using GarmeLia.Common;


namespace SytaLin
{
    public partial class JsonConvert
    {
        /// <summary>
        /// Fills a notify the caller has already constructed; data is taken by ref but never
        /// reassigned, so the instance is changed in place and must be non-null whenever any own
        /// key is present. A key that is absent or null leaves its field at whatever value it
        /// already had, so a reused instance keeps values from an earlier message.
        /// </summary>
        public static void Deserialize_CPurchaseProductFromCashShopNotify(ref CPurchaseProductFromCashShopNotify data, Dictionary<string, object> json)
        {
            // Upcasting lets the shared base reader fill the inherited fields; because it receives
            // a ref to this local, any reassignment it makes would not reach data, only changes to
            // the shared object do.
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            // The direct string cast needs the parser to have stored a string; a number under this
            // key throws InvalidCastException instead of being converted.
            if (json.ContainsKey("N01") && json["N01"] != null) // strProductID
            {
                data.strProductID = (string)json["N01"];
            }
            if (json.ContainsKey("N02") && json["N02"] != null) // cResultInfo
            {
                // The parser must have produced exactly a Dictionary<string, object> for a nested
                // object; any other shape throws InvalidCastException here.
                Dictionary<string, object> _obj = (Dictionary<string, object>)json["N02"];

                // A fresh instance replaces any earlier one, so nested fields are never merged
                // with old values, and passing the field by ref lets the helper fill it in place.
                data.cResultInfo = new CResultPaymentInfo();
                Deserialize_CResultPaymentInfo(ref data.cResultInfo, _obj);
            }
            if (json.ContainsKey("N03") && json["N03"] != null) // u8VIPLvl
            {
                // Convert.ToByte accepts any boxed number from 0 to 255, so a long 7 gives 7,
                // while 256 or -1 throws OverflowException.
                data.u8VIPLvl = Convert.ToByte(json["N03"]);
            }
            if (json.ContainsKey("N04") && json["N04"] != null) // i32VIPPoint
            {
                // Convert.ToInt32 rounds a boxed double to the nearest even integer, so 2.5
                // becomes 2 and 3.5 becomes 4; values beyond the int range throw.
                data.i32VIPPoint = Convert.ToInt32(json["N04"]);
            }
            if (json.ContainsKey("N05") && json["N05"] != null) // cVIPRewardContentsCntInfo
            {
                Dictionary<string, object> _obj = (Dictionary<string, object>)json["N05"];

                data.cVIPRewardContentsCntInfo = new CVIPRewardContentsCntInfo();
                Deserialize_CVIPRewardContentsCntInfo(ref data.cVIPRewardContentsCntInfo, _obj);
            }
            if (json.ContainsKey("N06") && json["N06"] != null) // i16MailCnt
            {
                // Convert.ToInt16 accepts -32768 to 32767; a count of 40000 throws
                // OverflowException rather than wrapping.
                data.i16MailCnt = Convert.ToInt16(json["N06"]);
            }
            if (json.ContainsKey("N07") && json["N07"] != null) // listUpdateMissionInfo
            {
                // Arrays must arrive as List<object>; an array parsed into any other collection
                // type throws InvalidCastException.
                List<object> _objList = (List<object>)json["N07"];

                // The list is replaced, not appended to, and an empty incoming array yields an
                // empty list rather than null.
                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach (object _o in _objList)
                {
                    // A null element casts to null and is skipped by the check below, so [{…},
                    // null, {…}] yields two missions; an element that is a number or string throws
                    // InvalidCastException.
                    Dictionary<string, object> _obj = (Dictionary<string, object>)_o;
                    if (_obj != null)
                    {
                        CMissionInfo _data = new CMissionInfo();
                        Deserialize_CMissionInfo(ref _data, _obj);
                        data.listUpdateMissionInfo.Add(_data);
                    }
                }
            }
            if (json.ContainsKey("N08") && json["N08"] != null) // i16MonthlyLimitCnt
            {
                // Same Int16 range rule as the mail count above.
                data.i16MonthlyLimitCnt = Convert.ToInt16(json["N08"]);
            }
        }

        /// <summary>
        /// Writes into the caller's dictionary; when data is null the method returns before
        /// anything is added, so not even the base fields appear.
        /// </summary>
        public static void Serialize_CPurchaseStaminaFromStaminaShopRequest(CPurchaseStaminaFromStaminaShopRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                // Base fields go in first and into the same dictionary, so the message stays one
                // flat object with the subclass keys beside the inherited ones.
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            // Stored as a boxed int; the reader converts with Convert.ToInt32, so it also copes
            // with a parser that hands the number back as long or double.
            json["R01"] = data.i32StaminaID; // i32StaminaID
        }

        public static void Deserialize_CPurchaseStaminaFromStaminaShopRequest(ref CPurchaseStaminaFromStaminaShopRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // i32StaminaID
            {
                // Absent or null R01 leaves the ID at its prior value, which for a new request is
                // the type's default.
                data.i32StaminaID = Convert.ToInt32(json["R01"]);
            }
        }

        public static void Serialize_CPurchaseStaminaFromStaminaShopNotify(CPurchaseStaminaFromStaminaShopNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_parent, ref json);
            }

            // Value-type fields are written unconditionally, so every one of these five keys is
            // always present in a non-null notify.
            json["N01"] = data.i16Stamina; // i16Stamina
            json["N02"] = data.i16RemainChargeStaminaTime; // i16RemainChargeStaminaTime
            // The enum is written as its underlying int, so a member with value 2 appears as the
            // number 2.
            json["N03"] = (int)data.eMoneyType; // eMoneyType
            json["N04"] = data.i32MoneyAmount; // i32MoneyAmount
            // Stored boxed as a byte, the field's own type, not widened to int.
            json["N05"] = data.u8DailyStaminaChargeCnt; // u8DailyStaminaChargeCnt
        }

        public static void Deserialize_CPurchaseStaminaFromStaminaShopNotify(ref CPurchaseStaminaFromStaminaShopNotify data, Dictionary<string, object> json)
        {
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null) // i16Stamina
            {
                data.i16Stamina = Convert.ToInt16(json["N01"]);
            }
            if (json.ContainsKey("N02") && json["N02"] != null) // i16RemainChargeStaminaTime
            {
                data.i16RemainChargeStaminaTime = Convert.ToInt16(json["N02"]);
            }
            if (json.ContainsKey("N03") && json["N03"] != null) // eMoneyType
            {
                // The unbox through (long) needs the value to be exactly a boxed long, as a parser
                // that reads integers as long supplies; any other box, including int, throws
                // InvalidCastException. The enum cast does no range check, so an undefined number
                // such as 99 is kept as is.
                data.eMoneyType = (EMONEY_TYPE)(long)json["N03"];
            }
            if (json.ContainsKey("N04") && json["N04"] != null) // i32MoneyAmount
            {
                data.i32MoneyAmount = Convert.ToInt32(json["N04"]);
            }
            if (json.ContainsKey("N05") && json["N05"] != null) // u8DailyStaminaChargeCnt
            {
                // Bytes above 255 throw OverflowException, so a daily count must stay within 0 to
                // 255.
                data.u8DailyStaminaChargeCnt = Convert.ToByte(json["N05"]);
            }
        }

        public static void Serialize_CReceiveMailRequest(CReceiveMailRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            // The 64-bit mail ID is stored boxed as long.
            json["R01"] = data.i64MailID; // i64MailID
        }

        public static void Deserialize_CReceiveMailRequest(ref CReceiveMailRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // i64MailID
            {
                // Convert.ToInt64 also parses a numeric string such as "123", so the ID survives a
                // transport that quotes large numbers.
                data.i64MailID = Convert.ToInt64(json["R01"]);
            }
        }

        public static void Serialize_CReceiveMailNotify(CReceiveMailNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_parent, ref json);
            }

            // The nested mail object is written only when present; on the reading side a missing
            // N01 then leaves cRecvMailInfo unchanged.
            if (data.cRecvMailInfo != null) // cRecvMailInfo
            {
                // Each nested object gets its own dictionary, so the helper's keys cannot collide
                // with this message's N keys.
                Dictionary<string, object> _obj = new Dictionary<string, object>();
                Serialize_CRecvMailInfo(data.cRecvMailInfo, ref _obj);
                json["N01"] = _obj;
            }
            if (data.listUpdateMissionInfo != null) // listUpdateMissionInfo
            {
                List<object> _objList = new List<object>();
                // Null entries are skipped, so a three-item list with one null writes two entries
                // and later positions shift down by one.
                foreach (CMissionInfo _data in data.listUpdateMissionInfo)
                {
                    if (_data != null)
                    {
                        Dictionary<string, object> _obj = new Dictionary<string, object>();
                        Serialize_CMissionInfo(_data, ref _obj);
                        _objList.Add(_obj);
                    }
                }
                // A non-null but empty list still writes an empty array, whereas a null list
                // writes no N02 key at all.
                json["N02"] = _objList;
            }
        }

        public static void Deserialize_CReceiveMailNotify(ref CReceiveMailNotify data, Dictionary<string, object> json)
        {
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null) // cRecvMailInfo
            {
                Dictionary<string, object> _obj = (Dictionary<string, object>)json["N01"];

                data.cRecvMailInfo = new CRecvMailInfo();
                Deserialize_CRecvMailInfo(ref data.cRecvMailInfo, _obj);
            }
            if (json.ContainsKey("N02") && json["N02"] != null) // listUpdateMissionInfo
            {
                // Same List<object> requirement as the purchase notify's mission list; the list is
                // rebuilt from scratch each time.
                List<object> _objList = (List<object>)json["N02"];

                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach (object _o in _objList)
                {
                    // Null elements are dropped rather than turned into empty missions.
                    Dictionary<string, object> _obj = (Dictionary<string, object>)_o;
                    if (_obj != null)
                    {
                        CMissionInfo _data = new CMissionInfo();
                        Deserialize_CMissionInfo(ref _data, _obj);
                        data.listUpdateMissionInfo.Add(_data);
                    }
                }
            }
        }

        public static void Serialize_CReinforceCharRequest(CReinforceCharRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            json["R01"] = data.i16MainSlot; // i16MainSlot
            json["R02"] = data.i16SubSlot; // i16SubSlot
            // The flag is stored as a boxed bool; the reader uses Convert.ToBoolean, so it also
            // accepts 0/1 numbers.
            json["R03"] = data.bIs2thAgree; // bIs2thAgree
        }

        public static void Deserialize_CReinforceCharRequest(ref CReinforceCharRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // i16MainSlot
            {
                // The main and sub slots are read independently, so a request missing R02 keeps
                // its old sub slot.
                data.i16MainSlot = Convert.ToInt16(json["R01"]);
            }
            if (json.ContainsKey("R02") && json["R02"] != null) // i16SubSlot
            {
                data.i16SubSlot = Convert.ToInt16(json["R02"]);
            }
            if (json.ContainsKey("R03") && json["R03"] != null) // bIs2thAgree
            {
                // Convert.ToBoolean maps 0 to false and any other number to true; a string must
                // read "True" or "False" in any case, otherwise FormatException is thrown.
                data.bIs2thAgree = Convert.ToBoolean(json["R03"]);
            }
        }

        public static void Serialize_CReinforceCharNotify(CReinforceCharNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_parent, ref json);
            }

            // Result and slot fields come first; the mission list follows under N07 only when it
            // is non-null.
            json["N01"] = data.bIsSuccess; // bIsSuccess
            json["N02"] = data.i32MainSlot; // i32MainSlot
            // The level is stored as a boxed byte.
            json["N03"] = data.u8ReinforceLvl; // u8ReinforceLvl
            json["N04"] = data.u8ReinforcePoint; // u8ReinforcePoint
            json["N05"] = data.i16SubSlot; // i16SubSlot
            json["N06"] = data.i32RemainGold; // i32RemainGold
            // Missions are written as an array of per-mission dictionaries, skipping null entries.
            if (data.listUpdateMissionInfo != null) // listUpdateMissionInfo
            {
                List<object> _objList = new List<object>();
                foreach (CMissionInfo _data in data.listUpdateMissionInfo)
                {
                    if (_data != null)
                    {
                        Dictionary<string, object> _obj = new Dictionary<string, object>();
                        Serialize_CMissionInfo(_data, ref _obj);
                        _objList.Add(_obj);
                    }
                }
                json["N07"] = _objList;
            }
        }

        public static void Deserialize_CReinforceCharNotify(ref CReinforceCharNotify data, Dictionary<string, object> json)
        {
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null) // bIsSuccess
            {
                data.bIsSuccess = Convert.ToBoolean(json["N01"]);
            }
            if (json.ContainsKey("N02") && json["N02"] != null) // i32MainSlot
            {
                // Read as a 32-bit slot, so any value that fits an int is accepted here.
                data.i32MainSlot = Convert.ToInt32(json["N02"]);
            }
            if (json.ContainsKey("N03") && json["N03"] != null) // u8ReinforceLvl
            {
                // Level and point each must be within 0 to 255 or Convert.ToByte throws.
                data.u8ReinforceLvl = Convert.ToByte(json["N03"]);
            }
            if (json.ContainsKey("N04") && json["N04"] != null) // u8ReinforcePoint
            {
                data.u8ReinforcePoint = Convert.ToByte(json["N04"]);
            }
            if (json.ContainsKey("N05") && json["N05"] != null) // i16SubSlot
            {
                data.i16SubSlot = Convert.ToInt16(json["N05"]);
            }
            if (json.ContainsKey("N06") && json["N06"] != null) // i32RemainGold
            {
                data.i32RemainGold = Convert.ToInt32(json["N06"]);
            }
            if (json.ContainsKey("N07") && json["N07"] != null) // listUpdateMissionInfo
            {
                // The mission array sits under N07 in this message, so the key differs from the
                // mail notify's N02.
                List<object> _objList = (List<object>)json["N07"];

                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach (object _o in _objList)
                {
                    Dictionary<string, object> _obj = (Dictionary<string, object>)_o;
                    if (_obj != null)
                    {
                        CMissionInfo _data = new CMissionInfo();
                        Deserialize_CMissionInfo(ref _data, _obj);
                        data.listUpdateMissionInfo.Add(_data);
                    }
                }
            }
        }

        public static void Serialize_CReinforceEquipItemRequest(CReinforceEquipItemRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            // The item's 64-bit DB ID is the only own field of this request.
            json["R01"] = data.i64ItemDBID; // i64ItemDBID
        }

        public static void Deserialize_CReinforceEquipItemRequest(ref CReinforceEquipItemRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // i64ItemDBID
            {
                // Convert.ToInt64 accepts boxed int, long or a numeric string; a fractional double
                // is rounded to even.
                data.i64ItemDBID = Convert.ToInt64(json["R01"]);
            }
        }

        public static void Serialize_CReinforceEquipItemNotify(CReinforceEquipItemNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_parent, ref json);
            }

            json["N01"] = data.bIsSuccess; // bIsSuccess
            // Stored as a boxed long, matching the Int64 conversion on the reading side.
            json["N02"] = data.i64ItemDBID; // i64ItemDBID
            json["N03"] = data.u8ReinforceLvl; // u8ReinforceLvl
            json["N04"] = data.i32RemainGold; // i32RemainGold
            if (data.listUpdateMissionInfo != null) // listUpdateMissionInfo
            {
                List<object> _objList = new List<object>();
                foreach (CMissionInfo _data in data.listUpdateMissionInfo)
                {
                    if (_data != null)
                    {
                        Dictionary<string, object> _obj = new Dictionary<string, object>();
                        Serialize_CMissionInfo(_data, ref _obj);
                        _objList.Add(_obj);
                    }
                }
                // In this notify the mission list is the fifth key, N05.
                json["N05"] = _objList;
            }
        }

        public static void Deserialize_CReinforceEquipItemNotify(ref CReinforceEquipItemNotify data, Dictionary<string, object> json)
        {
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null) // bIsSuccess
            {
                data.bIsSuccess = Convert.ToBoolean(json["N01"]);
            }
            if (json.ContainsKey("N02") && json["N02"] != null) // i64ItemDBID
            {
                // The item ID is read back with the same Int64 rules as the request.
                data.i64ItemDBID = Convert.ToInt64(json["N02"]);
            }
            if (json.ContainsKey("N03") && json["N03"] != null) // u8ReinforceLvl
            {
                data.u8ReinforceLvl = Convert.ToByte(json["N03"]);
            }
            if (json.ContainsKey("N04") && json["N04"] != null) // i32RemainGold
            {
                data.i32RemainGold = Convert.ToInt32(json["N04"]);
            }
            if (json.ContainsKey("N05") && json["N05"] != null) // listUpdateMissionInfo
            {
                List<object> _objList = (List<object>)json["N05"];

                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach (object _o in _objList)
                {
                    // Each non-null element must be a Dictionary<string, object>; nulls are
                    // skipped, shortening the list.
                    Dictionary<string, object> _obj = (Dictionary<string, object>)_o;
                    if (_obj != null)
                    {
                        CMissionInfo _data = new CMissionInfo();
                        Deserialize_CMissionInfo(ref _data, _obj);
                        data.listUpdateMissionInfo.Add(_data);
                    }
                }
            }
        }

        public static void Serialize_CRequestGameFriendRequest(CRequestGameFriendRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            // The friend's 64-bit ID is written as a boxed long.
            json["R01"] = data.i64FriendPID; // i64FriendPID
        }

        public static void Deserialize_CRequestGameFriendRequest(ref CRequestGameFriendRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // i64FriendPID
            {
                // An absent R01 keeps the previous ID; nothing is reset.
                data.i64FriendPID = Convert.ToInt64(json["R01"]);
            }
        }

        public static void Serialize_CRequestGameFriendNotify(CRequestGameFriendNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_parent, ref json);
            }

            // The notify echoes the same friend ID under N01.
            json["N01"] = data.i64FriendPID; // i64FriendPID
        }

        public static void Deserialize_CRequestGameFriendNotify(ref CRequestGameFriendNotify data, Dictionary<string, object> json)
        {
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null) // i64FriendPID
            {
                // Read with Convert.ToInt64, so it tolerates int, long or string boxes.
                data.i64FriendPID = Convert.ToInt64(json["N01"]);
            }
        }

        public static void Serialize_CRewardForReviewRequest(CRewardForReviewRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            // The review type is written as its underlying int value.
            json["R01"] = (int)data.eReviewType; // eReviewType
        }

        public static void Deserialize_CRewardForReviewRequest(ref CRewardForReviewRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // eReviewType
            {
                // Reading requires a boxed long exactly; an int or double box throws
                // InvalidCastException before the enum cast.
                data.eReviewType = (EREVIEW_TYPE)(long)json["R01"];
            }
        }

        public static void Serialize_CRewardForReviewNotify(CRewardForReviewNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_parent, ref json);
            }

            // Both enums are written as ints, followed by the reward and remaining values as plain
            // ints.
            json["N01"] = (int)data.eReviewType; // eReviewType
            json["N02"] = (int)data.eRewardType; // eRewardType
            json["N03"] = data.i32RewardValue; // i32RewardValue
            json["N04"] = data.i32RemainValue; // i32RemainValue
        }

        public static void Deserialize_CRewardForReviewNotify(ref CRewardForReviewNotify data, Dictionary<string, object> json)
        {
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null) // eReviewType
            {
                // Both enum keys follow the boxed-long rule; undefined numbers pass through
                // unchecked.
                data.eReviewType = (EREVIEW_TYPE)(long)json["N01"];
            }
            if (json.ContainsKey("N02") && json["N02"] != null) // eRewardType
            {
                data.eRewardType = (EREWARD_TYPE)(long)json["N02"];
            }
            if (json.ContainsKey("N03") && json["N03"] != null) // i32RewardValue
            {
                // Reward and remaining values are each converted on their own, so either may be
                // missing and keep its old value.
                data.i32RewardValue = Convert.ToInt32(json["N03"]);
            }
            if (json.ContainsKey("N04") && json["N04"] != null) // i32RemainValue
            {
                data.i32RemainValue = Convert.ToInt32(json["N04"]);
            }
        }

        public static void Serialize_CRewardMissionRequest(CRewardMissionRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            // The mission ID is the request's only own field.
            json["R01"] = data.i32MissionID; // i32MissionID
        }

        public static void Deserialize_CRewardMissionRequest(ref CRewardMissionRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // i32MissionID
            {
                // Convert.ToInt32 here rejects values outside the int range with
                // OverflowException.
                data.i32MissionID = Convert.ToInt32(json["R01"]);
            }
        }

        public static void Serialize_CRewardMissionNotify(CRewardMissionNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_parent, ref json);
            }

            json["N01"] = data.i32MissionID; // i32MissionID
            // The payment result is optional; a null cResultInfo writes no N02 and leaves the
            // reader's field as it was.
            if (data.cResultInfo != null) // cResultInfo
            {
                Dictionary<string, object> _obj = new Dictionary<string, object>();
                // The same helper is used by the purchase notify, so both messages share one
                // nested layout for CResultPaymentInfo.
                Serialize_CResultPaymentInfo(data.cResultInfo, ref _obj);
                json["N02"] = _obj;
            }
        }

        public static void Deserialize_CRewardMissionNotify(ref CRewardMissionNotify data, Dictionary<string, object> json)
        {
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null) // i32MissionID
            {
                data.i32MissionID = Convert.ToInt32(json["N01"]);
            }
            if (json.ContainsKey("N02") && json["N02"] != null) // cResultInfo
            {
                Dictionary<string, object> _obj = (Dictionary<string, object>)json["N02"];

                // A new CResultPaymentInfo replaces any existing one before the helper fills it.
                data.cResultInfo = new CResultPaymentInfo();
                Deserialize_CResultPaymentInfo(ref data.cResultInfo, _obj);
            }
        }

        public static void Serialize_CSelectFixedGachaCouponForUserRequest(CSelectFixedGachaCouponForUserRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            // The coupon ID and gacha index are written under R01 and R02; the index is stored
            // boxed as a byte.
            json["R01"] = data.i32FixedGachaCouponID; // i32FixedGachaCouponID
            json["R02"] = data.u8GachaIdx; // u8GachaIdx
        }

        public static void Deserialize_CSelectFixedGachaCouponForUserRequest(ref CSelectFixedGachaCouponForUserRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // i32FixedGachaCouponID
            {
                data.i32FixedGachaCouponID = Convert.ToInt32(json["R01"]);
            }
            if (json.ContainsKey("R02") && json["R02"] != null) // u8GachaIdx
            {
                // The index must be within 0 to 255; larger values throw OverflowException.
                data.u8GachaIdx = Convert.ToByte(json["R02"]);
            }
        }

        public static void Serialize_CSelectFixedGachaCouponForUserNotify(CSelectFixedGachaCouponForUserNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_parent, ref json);
            }

            // All seven fields are value types and are always written; the enum goes out as an
            // int.
            json["N01"] = data.i32FixedGachaCouponID; // i32FixedGachaCouponID
            json["N02"] = data.u8GachaIdx; // u8GachaIdx
            json["N03"] = data.i32ResultID; // i32ResultID
            json["N04"] = (int)data.eMoneyType; // eMoneyType
            json["N05"] = data.i32MoneyAmount; // i32MoneyAmount
            json["N06"] = data.bIsRefresh; // bIsRefresh
            json["N07"] = data.i16MailCnt; // i16MailCnt
        }

        public static void Deserialize_CSelectFixedGachaCouponForUserNotify(ref CSelectFixedGachaCouponForUserNotify data, Dictionary<string, object> json)
        {
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null) // i32FixedGachaCouponID
            {
                data.i32FixedGachaCouponID = Convert.ToInt32(json["N01"]);
            }
            if (json.ContainsKey("N02") && json["N02"] != null) // u8GachaIdx
            {
                data.u8GachaIdx = Convert.ToByte(json["N02"]);
            }
            if (json.ContainsKey("N03") && json["N03"] != null) // i32ResultID
            {
                data.i32ResultID = Convert.ToInt32(json["N03"]);
            }
            if (json.ContainsKey("N04") && json["N04"] != null) // eMoneyType
            {
                // This enum is read with the boxed-long rule; any other numeric box throws.
                data.eMoneyType = (EMONEY_TYPE)(long)json["N04"];
            }
            if (json.ContainsKey("N05") && json["N05"] != null) // i32MoneyAmount
            {
                data.i32MoneyAmount = Convert.ToInt32(json["N05"]);
            }
            if (json.ContainsKey("N06") && json["N06"] != null) // bIsRefresh
            {
                // Convert.ToBoolean turns a boxed number into true when non-zero, so 1 and 2 both
                // read as true.
                data.bIsRefresh = Convert.ToBoolean(json["N06"]);
            }
            if (json.ContainsKey("N07") && json["N07"] != null) // i16MailCnt
            {
                // The mail count is read as Int16, so 40000 would throw OverflowException.
                data.i16MailCnt = Convert.ToInt16(json["N07"]);
            }
        }

        public static void Serialize_CSellCharToShopRequest(CSellCharToShopRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            // A null slot list writes no R01 key; an empty list writes an empty array.
            if (data.listCharSlot != null) // listCharSlot
            {
                List<object> _objList = new List<object>();
                foreach (short _data in data.listCharSlot)
                {
                    // Each slot is added as a boxed short, so the array holds Int16 values rather
                    // than ints.
                    _objList.Add(_data);
                }
                json["R01"] = _objList;
            }
        }

        public static void Deserialize_CSellCharToShopRequest(ref CSellCharToShopRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // listCharSlot
            {
                List<object> _objList = (List<object>)json["R01"];

                // The slot list is rebuilt from scratch, so earlier entries never survive a read.
                data.listCharSlot = new List<short>();
                foreach (object _o in _objList)
                {
                    // Unlike the mission lists, nulls are not skipped: Convert.ToInt16 turns a
                    // null element into 0, so [3, null, 5] becomes 3, 0, 5, and 40000 throws
                    // OverflowException.
                    data.listCharSlot.Add(Convert.ToInt16(_o));
                }
            }
        }

        public static void Serialize_CSellCharToShopNotify(CSellCharToShopNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_parent, ref json);
            }

            if (data.listCharSlot != null) // listCharSlot
            {
                List<object> _objList = new List<object>();
                foreach (short _data in data.listCharSlot)
                {
                    _objList.Add(_data);
                }
                // Slots go under N01 and the remaining gold under N02, always written after the
                // list.
                json["N01"] = _objList;
            }
            json["N02"] = data.i32ReminGold; // i32ReminGold
        }

        public static void Deserialize_CSellCharToShopNotify(ref CSellCharToShopNotify data, Dictionary<string, object> json)
        {
            BaseNotify _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _parent, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null) // listCharSlot
            {
                List<object> _objList = (List<object>)json["N01"];

                data.listCharSlot = new List<short>();
                foreach (object _o in _objList)
                {
                    // Same per-element rule: null becomes slot 0, out-of-range values throw.
                    data.listCharSlot.Add(Convert.ToInt16(_o));
                }
            }
            if (json.ContainsKey("N02") && json["N02"] != null) // i32ReminGold
            {
                // The gold value is read independently of the list, so a message with only N02
                // still updates it.
                data.i32ReminGold = Convert.ToInt32(json["N02"]);
            }
        }

        public static void Serialize_CSellEquipItemToShopRequest(CSellEquipItemToShopRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_parent, ref json);
            }

            // Equipment slots use the same boxed-short array layout as the character slots, under
            // R01.
            if (data.listEquipSlot != null) // listEquipSlot
            {
                List<object> _objList = new List<object>();
                foreach (short _data in data.listEquipSlot)
                {
                    _objList.Add(_data);
                }
                json["R01"] = _objList;
            }
        }

        public static void Deserialize_CSellEquipItemToShopRequest(ref CSellEquipItemToShopRequest data, Dictionary<string, object> json)
        {
            BaseRequest _parent = data;
            if (_parent != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _parent, json);
            }

            if (json.ContainsKey("R01") && json["R01"] != null) // listEquipSlot
            {
                List<object> _objList = (List<object>)json["R01"];

                data.listEquipSlot = new List<short>();
                foreach (object _o in _objList)
                {
                    // Each element goes through Convert.ToInt16, so a null entry is kept as slot 0
                    // rather than dropped.
                    data.listEquipSlot.Add(Convert.ToInt16(_o));
                }
            }
        }
    }
}
