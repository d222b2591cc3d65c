/*
 * Converts game-state objects to and from nested Dictionary<string, object> trees whose keys are
 * short codes such as "C01", a shape that matches parsed JSON objects. Each type has a Serialize_
 * method that writes its fields into a caller-supplied dictionary and a Deserialize_ method that
 * reads them back into a ref target. Nested objects, lists and maps go through the same pairs
 * recursively: player info carries daily counters, character info carries skill and equipment
 * maps, and equipment carries rune maps. Codes are unique only within one object, so "C01" names a
 * different field at each level. Reading tolerates absence, since a missing or null key leaves the
 * target's current value in place, but a present value of the wrong type or range throws.
 */
using System;
using System.Collections.Generic;
using SytaLin;

namespace SytaLin
{
    public partial class JsonConvert
    {
        /// <summary>
        /// Fills json in place under codes C01 to C21 and returns nothing. The caller owns the
        /// dictionary: keys it already holds outside this set stay, and matching keys are
        /// overwritten by the indexer. Numbers are stored boxed in their field types, so a byte
        /// level stays a boxed byte until a JSON writer turns it into text.
        /// </summary>
        public static void Serialize_CPlayerInfo(CPlayerInfo data, ref Dictionary<string, object> json)
        {
            // A null nickname writes no C01 at all rather than a null entry, so a reader using
            // Deserialize_CPlayerInfo keeps whatever nickname its target already had.
            if (data.strNickName != null)
            {
                json["C01"] = data.strNickName;
            }
            json["C02"] = data.u8Lvl;
            json["C03"] = data.u8ExpRatio;
            json["C04"] = data.i32Diamond;
            json["C05"] = data.i32Gold;
            json["C06"] = data.i32SocialPoint;
            json["C07"] = data.i32EquipMaterialCnt;
            json["C08"] = data.i16Stamina;
            json["C09"] = data.i16MaxStamina;
            json["C10"] = data.u8MaxCharInvCnt;
            json["C11"] = data.u8MaxEquipInvCnt;
            json["C12"] = data.u8MaxRuneInvCnt;
            json["C13"] = data.u8MaxSkillStoneInvCnt;
            json["C14"] = data.i16StressPoint;
            json["C15"] = data.i16RemainChargeStaminaTime;
            json["C16"] = data.i16CalledCnt;

            // The daily counters are written as a separate nested dictionary with their own C01 to
            // C06 codes. When the object is null, C17 is omitted rather than stored as null.
            if (data.cDailyCntInfo != null)
            {
                Dictionary<string, object> _Serialize = new Dictionary<string, object>();
                Serialize_CPlayerDailyCntInfo(data.cDailyCntInfo, ref _Serialize);
                json["C17"] = (object)_Serialize;
            }
            json["C18"] = data.bIsPurchased;
            json["C19"] = data.bIsFaceBookReview;
            json["C20"] = data.bIsGoogleReview;
            json["C21"] = data.i16NickNameChangeCnt;
        }

        /// <summary>
        /// Overlays json onto an existing object. Each field is assigned only when its key is
        /// present and non-null, so a partial map such as {"C05": 500} changes gold alone and
        /// leaves every other field as it was. Numeric values go through Convert, which accepts
        /// boxed long, int or double and numeric strings, but throws OverflowException when a value
        /// does not fit the field.
        /// </summary>
        public static void Deserialize_CPlayerInfo(ref CPlayerInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                // This is a direct cast, not Convert, so a number stored under C01 raises
                // InvalidCastException instead of being turned into text.
                data.strNickName = (string)json["C01"];
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                // Convert.ToByte limits the level and the other u8 fields to 0..255, so a value
                // such as 300 throws OverflowException. A double such as 2.5 rounds to the even
                // neighbour, giving 2.
                data.u8Lvl = Convert.ToByte(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.u8ExpRatio = Convert.ToByte(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.i32Diamond = Convert.ToInt32(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                data.i32Gold = Convert.ToInt32(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null)
            {
                data.i32SocialPoint = Convert.ToInt32(json["C06"]);
            }
            if (json.ContainsKey("C07") && json["C07"] != null)
            {
                data.i32EquipMaterialCnt = Convert.ToInt32(json["C07"]);
            }
            if (json.ContainsKey("C08") && json["C08"] != null)
            {
                // Int16 fields accept only -32768..32767, so a stamina of 40000 throws rather than
                // wrapping.
                data.i16Stamina = Convert.ToInt16(json["C08"]);
            }
            if (json.ContainsKey("C09") && json["C09"] != null)
            {
                data.i16MaxStamina = Convert.ToInt16(json["C09"]);
            }
            if (json.ContainsKey("C10") && json["C10"] != null)
            {
                data.u8MaxCharInvCnt = Convert.ToByte(json["C10"]);
            }
            if (json.ContainsKey("C11") && json["C11"] != null)
            {
                data.u8MaxEquipInvCnt = Convert.ToByte(json["C11"]);
            }
            if (json.ContainsKey("C12") && json["C12"] != null)
            {
                data.u8MaxRuneInvCnt = Convert.ToByte(json["C12"]);
            }
            if (json.ContainsKey("C13") && json["C13"] != null)
            {
                data.u8MaxSkillStoneInvCnt = Convert.ToByte(json["C13"]);
            }
            if (json.ContainsKey("C14") && json["C14"] != null)
            {
                data.i16StressPoint = Convert.ToInt16(json["C14"]);
            }
            if (json.ContainsKey("C15") && json["C15"] != null)
            {
                data.i16RemainChargeStaminaTime = Convert.ToInt16(json["C15"]);
            }
            if (json.ContainsKey("C16") && json["C16"] != null)
            {
                data.i16CalledCnt = Convert.ToInt16(json["C16"]);
            }

            // A fresh CPlayerDailyCntInfo replaces any existing one, so daily counters are not
            // merged: codes absent from the nested map keep the new instance's initial values. The
            // cast requires the nested value to be a Dictionary<string, object>, and any other
            // container type raises InvalidCastException.
            if (json.ContainsKey("C17") && json["C17"] != null)
            {
                Dictionary<string, object> _Result = (Dictionary<string, object>)json["C17"];
                data.cDailyCntInfo = new CPlayerDailyCntInfo();
                Deserialize_CPlayerDailyCntInfo(ref data.cDailyCntInfo, _Result);
            }
            if (json.ContainsKey("C18") && json["C18"] != null)
            {
                // Convert.ToBoolean takes a boxed bool, treats nonzero numbers as true, and
                // accepts the strings "True" and "False" in any case. Other text throws
                // FormatException.
                data.bIsPurchased = Convert.ToBoolean(json["C18"]);
            }
            if (json.ContainsKey("C19") && json["C19"] != null)
            {
                data.bIsFaceBookReview = Convert.ToBoolean(json["C19"]);
            }
            if (json.ContainsKey("C20") && json["C20"] != null)
            {
                data.bIsGoogleReview = Convert.ToBoolean(json["C20"]);
            }
            if (json.ContainsKey("C21") && json["C21"] != null)
            {
                data.i16NickNameChangeCnt = Convert.ToInt16(json["C21"]);
            }
        }

        /// <summary>
        /// Writes the six daily counters under C01 to C06 unconditionally, since all are value
        /// fields that cannot be null.
        /// </summary>
        public static void Serialize_CPlayerDailyCntInfo(CPlayerDailyCntInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i16DailySpecialStageCnt;
            json["C02"] = data.i16MaxSpecialStageCnt;
            json["C03"] = data.u8DailyDelFriendCnt;
            json["C04"] = data.u8DailyTakeFriendCnt;
            json["C05"] = data.u8DailyStaminaChargeCnt;
            json["C06"] = data.u8MaxStaminaChargeCnt;
        }

        /// <summary>
        /// Follows the same overlay rule as the player reader. Deserialize_CPlayerInfo calls it on
        /// a newly created instance, so codes missing here fall back to that instance's initial
        /// values rather than to earlier counters.
        /// </summary>
        public static void Deserialize_CPlayerDailyCntInfo(ref CPlayerDailyCntInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i16DailySpecialStageCnt = Convert.ToInt16(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.i16MaxSpecialStageCnt = Convert.ToInt16(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.u8DailyDelFriendCnt = Convert.ToByte(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.u8DailyTakeFriendCnt = Convert.ToByte(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                data.u8DailyStaminaChargeCnt = Convert.ToByte(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null)
            {
                data.u8MaxStaminaChargeCnt = Convert.ToByte(json["C06"]);
            }

        }
        /// <summary>
        /// Writes the scalar character fields, then two maps. The skill and equipment maps keep
        /// typed keys, byte and the int value of the equipment enum, in Dictionary&lt;byte,
        /// object&gt; and Dictionary&lt;int, object&gt;. They become string keys only once a JSON
        /// writer renders them as object members.
        /// </summary>
        public static void Serialize_CCharInfo(CCharInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i16Slot;
            json["C02"] = data.bIsAwakening;
            json["C03"] = data.u8CurGrade;
            json["C04"] = data.i32CharID;
            json["C05"] = data.u8CharLvl;
            json["C06"] = data.i32CharExp;
            json["C07"] = data.u8ReinforceLvl;
            json["C08"] = data.u8ReinforcePoint;
            json["C09"] = data.u8PartyIdx;
            json["C10"] = data.u8PvPBattleTeamIdx;
            json["C11"] = data.u8ArenaDefenceTeamIdx;
            json["C12"] = data.u8ArenaOffenseTeamIdx;
            json["C13"] = data.u8InfinityPvEBattleTeamIdx;
            // Each skill entry becomes its own nested dictionary built by Serialize_CSkillInfo. A
            // null map omits C14 entirely, while an empty map writes an empty dictionary.
            if (data.DicSkillInfo != null)
            {
                Dictionary<byte, object> _Dic = new Dictionary<byte, object>();
                foreach(KeyValuePair<byte, CSkillInfo> _Pair in data.DicSkillInfo)
                {
                    Dictionary<string, object> _Serialize = new Dictionary<string, object>();
                    Serialize_CSkillInfo(_Pair.Value, ref _Serialize);
                    _Dic.Add(_Pair.Key, (object)_Serialize);
                }
                json["C14"] = (object)_Dic;
            }
            if (data.DicAttachEquipInfo != null)
            {
                Dictionary<int, object> _Dic = new Dictionary<int, object>();
                foreach(KeyValuePair<EEQUIP_TYPE, CEquipItemInfo> _Pair in data.DicAttachEquipInfo)
                {
                    Dictionary<string, object> _Serialize = new Dictionary<string, object>();
                    Serialize_CEquipItemInfo(_Pair.Value, ref _Serialize);
                    // The enum key is stored as its underlying int, so an equipment slot is
                    // written by number, not by name.
                    _Dic.Add((int)_Pair.Key, (object)_Serialize);
                }
                json["C15"] = (object)_Dic;
            }
        }

        /// <summary>
        /// Expects the maps under C14 and C15 to be Dictionary&lt;string, object&gt; with string
        /// keys, and converts those keys back to byte and enum keys. All other fields follow the
        /// same present-and-non-null overlay rule as the other readers.
        /// </summary>
        public static void Deserialize_CCharInfo(ref CCharInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i16Slot = Convert.ToInt16(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.bIsAwakening = Convert.ToBoolean(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.u8CurGrade = Convert.ToByte(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.i32CharID = Convert.ToInt32(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                data.u8CharLvl = Convert.ToByte(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null)
            {
                data.i32CharExp = Convert.ToInt32(json["C06"]);
            }
            if (json.ContainsKey("C07") && json["C07"] != null)
            {
                data.u8ReinforceLvl = Convert.ToByte(json["C07"]);
            }
            if (json.ContainsKey("C08") && json["C08"] != null)
            {
                data.u8ReinforcePoint = Convert.ToByte(json["C08"]);
            }
            if (json.ContainsKey("C09") && json["C09"] != null)
            {
                data.u8PartyIdx = Convert.ToByte(json["C09"]);
            }
            if (json.ContainsKey("C10") && json["C10"] != null)
            {
                data.u8PvPBattleTeamIdx = Convert.ToByte(json["C10"]);
            }
            if (json.ContainsKey("C11") && json["C11"] != null)
            {
                data.u8ArenaDefenceTeamIdx = Convert.ToByte(json["C11"]);
            }
            if (json.ContainsKey("C12") && json["C12"] != null)
            {
                data.u8ArenaOffenseTeamIdx = Convert.ToByte(json["C12"]);
            }
            if (json.ContainsKey("C13") && json["C13"] != null)
            {
                data.u8InfinityPvEBattleTeamIdx = Convert.ToByte(json["C13"]);
            }
            // A present C14 replaces the whole skill map. Entries whose value is null are skipped,
            // and a non-dictionary value throws InvalidCastException. Convert.ToByte parses the
            // key text, so "3" becomes 3; keys "3" and "03" would both map to 3, and the second
            // Add would throw ArgumentException for a duplicate.
            if (json.ContainsKey("C14") && json["C14"] != null)
            {
                Dictionary<string, object> _Result = (Dictionary<string, object>)json["C14"];
                data.DicSkillInfo = new Dictionary<byte, CSkillInfo>();
                foreach(KeyValuePair<string, object> _Pair in _Result)
                {
                    Dictionary<string, object> _Serialize = (Dictionary<string, object>)_Pair.Value;
                    if (_Serialize != null)
                    {
                        CSkillInfo _Info = new CSkillInfo();
                        Deserialize_CSkillInfo(ref _Info, _Serialize);
                        data.DicSkillInfo.Add(Convert.ToByte(_Pair.Key), _Info);
                    }
                }
            }
            if (json.ContainsKey("C15") && json["C15"] != null)
            {
                // Has the same structure as the skill map above, except that keys are mapped back
                // to equipment types instead of bytes, and a present C15 discards any previous
                // equipment map.
                Dictionary<string, object> _Result = (Dictionary<string, object>)json["C15"];
                data.DicAttachEquipInfo = new Dictionary<EEQUIP_TYPE, CEquipItemInfo>();
                foreach(KeyValuePair<string, object> _Pair in _Result)
                {
                    Dictionary<string, object> _Serialize = (Dictionary<string, object>)_Pair.Value;
                    if (_Serialize != null)
                    {
                        CEquipItemInfo _Info = new CEquipItemInfo();
                        Deserialize_CEquipItemInfo(ref _Info, _Serialize);
                        // Enum.Parse accepts either a member name, case-sensitively, or a numeric
                        // string. A number such as "7" parses even when no member has that value,
                        // and text matching neither throws ArgumentException.
                        data.DicAttachEquipInfo.Add((EEQUIP_TYPE)Enum.Parse(typeof(EEQUIP_TYPE), _Pair.Key), _Info);
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the coded keys elsewhere, skill fields are stored under their own field names.
        /// Deserialize_CSkillInfo reads the same names, so renaming either field changes the stored
        /// format.
        /// </summary>
        public static void Serialize_CSkillInfo(CSkillInfo data, ref Dictionary<string, object> json)
        {
            json["i32SkillID"] = data.i32SkillID;
            json["i32SkillStoneID"] = data.i32SkillStoneID;
        }

        /// <summary>
        /// Reads only the two named keys; any other entries in the map are ignored.
        /// </summary>
        public static void Deserialize_CSkillInfo(ref CSkillInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("i32SkillID") && json["i32SkillID"] != null)
            {
                data.i32SkillID = Convert.ToInt32(json["i32SkillID"]);
            }
            if (json.ContainsKey("i32SkillStoneID") && json["i32SkillStoneID"] != null)
            {
                data.i32SkillStoneID = Convert.ToInt32(json["i32SkillStoneID"]);
            }
        }
        /// <summary>
        /// Rune data uses C01 to C03 and is written once per entry of an equipment's rune map. The
        /// map key and u8RuneIdx are stored separately, and nothing here ties one to the other.
        /// </summary>
        public static void Serialize_CRuneInfo(CRuneInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.u8RuneIdx;
            json["C02"] = data.i32RuneID;
            json["C03"] = data.i32RuneData;
        }

        /// <summary>
        /// Follows the overlay rule. The caller passes a new CRuneInfo, so absent codes keep that
        /// instance's initial values.
        /// </summary>
        public static void Deserialize_CRuneInfo(ref CRuneInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.u8RuneIdx = Convert.ToByte(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.i32RuneID = Convert.ToInt32(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.i32RuneData = Convert.ToInt32(json["C03"]);
            }
        }
        /// <summary>
        /// The item ID is a 64-bit value stored as a boxed long. The rune map is nested under C04
        /// with byte keys, mirroring the skill map in Serialize_CCharInfo.
        /// </summary>
        public static void Serialize_CEquipItemInfo(CEquipItemInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i64ItemDBID;
            json["C02"] = data.i32BaseEquipID;
            json["C03"] = data.u8ReinforceLvl;
            if (data.DicRuneInfo != null)
            {
                Dictionary<byte, object> _Dic = new Dictionary<byte, object>();
                foreach(KeyValuePair<byte, CRuneInfo> _Pair in data.DicRuneInfo)
                {
                    Dictionary<string, object> _Serialize = new Dictionary<string, object>();
                    Serialize_CRuneInfo(_Pair.Value, ref _Serialize);
                    _Dic.Add(_Pair.Key, (object)_Serialize);
                }
                json["C04"] = (object)_Dic;
            }
        }

        /// <summary>
        /// Convert.ToInt64 lets the database ID come back from a boxed long, int or numeric string.
        /// A double beyond the long range throws OverflowException.
        /// </summary>
        public static void Deserialize_CEquipItemInfo(ref CEquipItemInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i64ItemDBID = Convert.ToInt64(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.i32BaseEquipID = Convert.ToInt32(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.u8ReinforceLvl = Convert.ToByte(json["C03"]);
            }
            // A present C04 replaces any earlier rune map. Null entries are dropped, and keys are
            // parsed from text to byte with the same 0..255 range and duplicate-key limits as the
            // skill map.
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                Dictionary<string, object> _Result = (Dictionary<string, object>)json["C04"];
                data.DicRuneInfo = new Dictionary<byte, CRuneInfo>();
                foreach(KeyValuePair<string, object> _Pair in _Result)
                {
                    Dictionary<string, object> _Serialize = (Dictionary<string, object>)_Pair.Value;
                    if (_Serialize != null)
                    {
                        CRuneInfo _Info = new CRuneInfo();
                        Deserialize_CRuneInfo(ref _Info, _Serialize);
                        data.DicRuneInfo.Add(Convert.ToByte(_Pair.Key), _Info);
                    }
                }
            }
        }
        /// <summary>
        /// The clear-character list is copied element by element into a List&lt;object&gt;, the
        /// boxed form a JSON writer consumes. A null list omits C05, and an empty list writes an
        /// empty one.
        /// </summary>
        public static void Serialize_CStageInfo(CStageInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i32ActID;
            json["C02"] = data.i32StageID;
            json["C03"] = data.i16ClearTime;
            json["C04"] = data.i32ClearCnt;
            if (data.listClearCharID != null)
            {
                List<object> _List = new List<object>();
                foreach(var _ClearCharID in data.listClearCharID)
                {
                    _List.Add(_ClearCharID);
                }
                json["C05"] = (object)_List;
            }
        }

        public static void Deserialize_CStageInfo(ref CStageInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i32ActID = Convert.ToInt32(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.i32StageID = Convert.ToInt32(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.i16ClearTime = Convert.ToInt16(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.i32ClearCnt = Convert.ToInt32(json["C04"]);
            }
            // The cast needs a List<object>; an array or any other list type throws
            // InvalidCastException. A null element becomes 0 because Convert.ToInt32 returns 0 for
            // null, so [5, null] reads back as [5, 0].
            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                List<object> _List = (List<object>)json["C05"];
                data.listClearCharID = new List<int>();
                foreach(object _Json in _List)
                {
                    data.listClearCharID.Add(Convert.ToInt32(_Json));
                }
            }
        }
        /// <summary>
        /// Writes the buff type as a boxed int and the other six fields unconditionally.
        /// </summary>
        public static void Serialize_CBuffInfo(CBuffInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i32BuffID;
            json["C02"] = (int)data.eBuffType;
            json["C03"] = data.i32BuffGroupID;
            json["C04"] = data.u8BuffLvl;
            json["C05"] = data.i32Value;
            json["C06"] = data.bCanExpired;
            json["C07"] = data.i32RemainBuffTime;
        }

        public static void Deserialize_CBuffInfo(ref CBuffInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i32BuffID = Convert.ToInt32(json["C01"]);
            }
            // This unboxing cast is not Convert. It succeeds only when the stored object is
            // exactly a boxed long, so a boxed int, such as the one Serialize_CBuffInfo stores
            // before any text round trip, throws InvalidCastException.
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.eBuffType = (EBUFF_TYPE)((long)json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.i32BuffGroupID = Convert.ToInt32(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.u8BuffLvl = Convert.ToByte(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                data.i32Value = Convert.ToInt32(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null)
            {
                data.bCanExpired = Convert.ToBoolean(json["C06"]);
            }
            if (json.ContainsKey("C07") && json["C07"] != null)
            {
                data.i32RemainBuffTime = Convert.ToInt32(json["C07"]);
            }
        }
        /// <summary>
        /// This compact character snapshot is used inside defence records. Its five codes carry
        /// fields that CCharInfo also has, but under a different numbering, so the two maps are not
        /// interchangeable.
        /// </summary>
        public static void Serialize_CTeamCharInfo(CTeamCharInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i32CharID;
            json["C02"] = data.u8CurGrade;
            json["C03"] = data.u8CharLvl;
            json["C04"] = data.u8ReinforceLvl;
            json["C05"] = data.bIsAwakening;
        }

        public static void Deserialize_CTeamCharInfo(ref CTeamCharInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i32CharID = Convert.ToInt32(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.u8CurGrade = Convert.ToByte(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.u8CharLvl = Convert.ToByte(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.u8ReinforceLvl = Convert.ToByte(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                data.bIsAwakening = Convert.ToBoolean(json["C05"]);
            }
        }
        /// <summary>
        /// Writes the record with a nested list of team members under C10. Null members are
        /// skipped, so a team of three with one null writes two entries, and positions after the
        /// null shift down by one.
        /// </summary>
        public static void Serialize_CPvPBattleDefenceRecordInfo(CPvPBattleDefenceRecordInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i64RecordIdx;
            json["C02"] = data.I64OpponentPID;

            // A null nickname leaves C03 out, matching the player and friend writers.
            if (data.strNickName != null)
            {
                json["C03"] = data.strNickName;
            }

            json["C04"] = data.i32TeamPower;
            json["C05"] = data.bDefenceSuccess;
            json["C06"] = data.i32RewardGold;
            json["C07"] = data.bIsReward;
            json["C08"] = data.bIsRevenge;
            json["C09"] = data.i32ElapsePvPBattleTime;

            if (data.listTeamCharInfo != null)
            {
                List<object> _List = new List<object>();
                foreach (var _TeamCharInfo in data.listTeamCharInfo)
                {
                    if (_TeamCharInfo != null)
                    {
                        Dictionary<string, object> _Serialize = new Dictionary<string, object>();
                        Serialize_CTeamCharInfo(_TeamCharInfo, ref _Serialize);
                        _List.Add(_Serialize);
                    }
                }
                json["C10"] = _List;
            }
        }

        public static void Deserialize_CPvPBattleDefenceRecordInfo(ref CPvPBattleDefenceRecordInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i64RecordIdx = Convert.ToInt64(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.I64OpponentPID = Convert.ToInt64(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.strNickName = (string)json["C03"];
            }
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.i32TeamPower = Convert.ToInt32(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                data.bDefenceSuccess = Convert.ToBoolean(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null)
            {
                data.i32RewardGold = Convert.ToInt32(json["C06"]);
            }
            if (json.ContainsKey("C07") && json["C07"] != null)
            {
                data.bIsReward = Convert.ToBoolean(json["C07"]);
            }
            if (json.ContainsKey("C08") && json["C08"] != null)
            {
                data.bIsRevenge = Convert.ToBoolean(json["C08"]);
            }
            if (json.ContainsKey("C09") && json["C09"] != null)
            {
                data.i32ElapsePvPBattleTime = Convert.ToInt32(json["C09"]);
            }
            // A present C10 replaces the team list. Null elements are skipped on reading too, and
            // each kept element fills a new CTeamCharInfo before being appended in list order.
            if (json.ContainsKey("C10") && json["C10"] != null)
            {
                List<object> _List = (List<object>)json["C10"];
                data.listTeamCharInfo = new List<CTeamCharInfo>();
                foreach (var _TeamCharInfo in _List)
                {
                    Dictionary<string, object> _Charinfo = (Dictionary<string, object>)_TeamCharInfo;
                    if (_Charinfo != null)
                    {
                        CTeamCharInfo info = new CTeamCharInfo();
                        Deserialize_CTeamCharInfo(ref info, _Charinfo);
                        data.listTeamCharInfo.Add(info);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the progress type as its int value, between the mission ID and the current value.
        /// </summary>
        public static void Serialize_CMissionInfo(CMissionInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i32MissionID;
            json["C02"] = (int)data.eProgressType;
            json["C03"] = data.i32CurValue;
        }
        public static void Deserialize_CMissionInfo(ref CMissionInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i32MissionID = Convert.ToInt32(json["C01"]);
            }
            // The same boxed-long requirement as the buff type applies here; a value of any other
            // boxed numeric type throws InvalidCastException.
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.eProgressType = (EMISSION_PROGRESS_TYPE)((long)json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.i32CurValue = Convert.ToInt32(json["C03"]);
            }
        }
        /// <summary>
        /// Stores two enums by number, the game mode under C01 and the event type under C03.
        /// </summary>
        public static void Serialize_CEventInfo(CEventInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = (int)data.eGameMode;
            json["C02"] = data.i32ConditionValue;
            json["C03"] = (int)data.eEventType;
            json["C04"] = data.i16Value;
            json["C05"] = data.i32RemainEventTime;
        }

        public static void Deserialize_CEventInfo(ref CEventInfo data, Dictionary<string, object> json)
        {
            // Both enum reads here unbox from long. A numeric value matching no member is still
            // assigned, since a cast to an enum does not check whether the value is defined.
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.eGameMode = (EGAME_MODE)((long)json["C01"]);
            }

            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.i32ConditionValue = Convert.ToInt32(json["C02"]);
            }

            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.eEventType = (EEVENT_TYPE)((long)json["C03"]);
            }

            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.i16Value = Convert.ToInt16(json["C04"]);
            }

            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                data.i32RemainEventTime = Convert.ToInt32(json["C05"]);
            }
        }
        /// <summary>
        /// The attendance count is a byte, so counts above 255 cannot be represented; the payment
        /// type is stored as its int value.
        /// </summary>
        public static void Serialize_CAttendanceInfo(CAttendanceInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.u8AttendanceCnt;
            json["C02"] = (int)data.ePaymentType;
            json["C03"] = data.i32Value;
        }
        public static void Deserialize_CAttendanceInfo(ref CAttendanceInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.u8AttendanceCnt = Convert.ToByte(json["C01"]);
            }
            // Unboxes from long like the other enum reads, so a boxed int here throws
            // InvalidCastException.
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.ePaymentType = (EPAYMENT_TYPE)((long)json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.i32Value = Convert.ToInt32(json["C03"]);
            }
        }
        /// <summary>
        /// Writes six value fields unconditionally, so every death-match map carries C01 to C06.
        /// </summary>
        public static void Serialize_CDeathMatchInfo(CDeathMatchInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i32CurFloorID;
            json["C02"] = data.i32EndFloorID;
            json["C03"] = data.bIsReward;
            json["C04"] = data.u8MaxResetCnt;
            json["C05"] = data.u8ResetCnt;
            json["C06"] = data.i32DeathMatchPoint;
        }
        /// <summary>
        /// Because this reader overlays, missing codes leave the prior death-match state in place,
        /// including both reset counters and the reward flag.
        /// </summary>
        public static void Deserialize_CDeathMatchInfo(ref CDeathMatchInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i32CurFloorID = Convert.ToInt32(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.i32EndFloorID = Convert.ToInt32(json["C02"]);
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.bIsReward = Convert.ToBoolean(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.u8MaxResetCnt = Convert.ToByte(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                data.u8ResetCnt = Convert.ToByte(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null)
            {
                data.i32DeathMatchPoint = Convert.ToInt32(json["C06"]);
            }
        }
        /// <summary>
        /// Friend entries omit C02 when the nickname is null, and the PID is written as a 64-bit
        /// value under C01.
        /// </summary>
        public static void Serialize_CFriendInfo(CFriendInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i64PID;
            if (data.strNickName != null)
            {
                json["C02"] = data.strNickName;
            }
            json["C03"] = data.i32CharID;
            json["C04"] = data.u8CharLvl;
            json["C05"] = data.i32ElapseLastLoginTime;
            json["C06"] = data.u8CurGrade;
            json["C07"] = data.u8ReinforceLvl;
            json["C08"] = data.bIsAwakening;
        }

        /// <summary>
        /// Reads the friend codes back with the same present-and-non-null rule. The nickname under
        /// C02 must be a real string, or the cast throws.
        /// </summary>
        public static void Deserialize_CFriendInfo(ref CFriendInfo data, Dictionary<string, object> json)
        {
            if (json.ContainsKey("C01") && json["C01"] != null)
            {
                data.i64PID = Convert.ToInt64(json["C01"]);
            }
            if (json.ContainsKey("C02") && json["C02"] != null)
            {
                data.strNickName = (string)json["C02"];
            }
            if (json.ContainsKey("C03") && json["C03"] != null)
            {
                data.i32CharID = Convert.ToInt32(json["C03"]);
            }
            if (json.ContainsKey("C04") && json["C04"] != null)
            {
                data.u8CharLvl = Convert.ToByte(json["C04"]);
            }
            if (json.ContainsKey("C05") && json["C05"] != null)
            {
                data.i32ElapseLastLoginTime = Convert.ToInt32(json["C05"]);
            }
            if (json.ContainsKey("C06") && json["C06"] != null)
            {
                data.u8CurGrade = Convert.ToByte(json["C06"]);
            }
            if (json.ContainsKey("C07") && json["C07"] != null)
            {
                data.u8ReinforceLvl = Convert.ToByte(json["C07"]);
            }
            if (json.ContainsKey("C08") && json["C08"] != null)
            {
                data.bIsAwakening = Convert.ToBoolean(json["C08"]);
            }
        }
        /// <summary>
        /// Codes match CFriendInfo only for C01 and C02; from C03 on the meanings differ. For
        /// example, grade is C04 here but C06 in a friend entry, so a map from one type cannot be
        /// read as the other.
        /// </summary>
        public static void Serialize_CAcceptWaitingFriendInfo(CAcceptWaitingFriendInfo data, ref Dictionary<string, object> json)
        {
            json["C01"] = data.i64PID;
            if (data.strNickName != null)
            {
                json["C02"] = data.strNickName;
            }
            json["C03"] = data.i32CharID;
            json["C04"] = data.u8CurGrade;
            json["C05"] = data.u8ReinforceLvl;
            json["C06"] = data.bIsAwakening;
        }
    }
}
