/*
 * Converts login and friend-list notifications between typed objects and loose trees of
 * Dictionary<string, object> and List<object> keyed by short codes such as "N01". Serialization
 * writes the inherited BaseNotify fields into the caller's dictionary first. It then adds one
 * coded entry per field of the derived class, handing each nested object to its own Serialize_
 * method in this partial class. Deserialization reverses the login mapping: it reads each code,
 * converts loosely typed values with Convert, and builds fresh nested objects through the matching
 * Deserialize_ methods. The codes must match between the two directions, because a value written
 * under one code and read under another is ignored.
 */
using System;
using System.Collections.Generic;

namespace SytaLin
{
    public partial class JsonConvert
    {
        /// <summary>
        /// Fills the caller's json instead of returning a new one, so entries already in it survive
        /// unless a code below overwrites them. Reference fields are written only when non-null,
        /// while value-type fields are always written, so a reader can tell an absent list from an
        /// empty one.
        /// </summary>
        public static void Serialize_CLoginNotify(CLoginNotify data, ref Dictionary<string, object> json)
        {
            // A null notification leaves json untouched, so the result gets no keys at all, not
            // even the base fields.
            if (data == null)
                return;

            {
                // Base fields go into the same dictionary before the derived codes, so if the base
                // serializer wrote a code that is also used below, the derived value written later
                // would replace it.
                GarmeLia.Common.BaseNotify parent = data as GarmeLia.Common.BaseNotify;

                if (parent != null)
                    GarmeLia.Common.JsonConvert.Serialize_BaseNotify(parent, ref json);
            }

            // Each list becomes a List<object> of per-item dictionaries. Null entries are dropped,
            // so a list of three players whose middle one is null comes out with two entries, and
            // the third player moves to index 1.
            if (data.listPlayerInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listPlayerInfo)
                {
                    if (item != null)
                    {
                        // A fresh dictionary per element keeps each player's fields separate;
                        // reusing one would make every slot of the list refer to the same object.
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CPlayerBaseInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                // The indexer is used instead of Add, so a key that is already present is
                // overwritten rather than raising ArgumentException.
                json["N01"] = __list;
            }

            if (data.cPlayerInfo != null)
            {
                // A nested single object is serialized into its own dictionary and stored as one
                // value, which gives the tree its nesting.
                Dictionary<string, object> __dic = new Dictionary<string, object>();
                Serialize_CPlayerInfo(data.cPlayerInfo, ref __dic);
                json["N02"] = __dic;
            }

            {
                // Bools and numbers are boxed into the object-typed dictionary as they are; false
                // and 0 are still written, unlike null references, which are skipped.
                json["N03"] = data.bIsOpenProfile;
            }

            {
                json["N04"] = data.bIsBlockMessage;
            }

            if (data.DicRemainSpecialActOpenSec != null)
            {
                // The map is copied into a new Dictionary<int, int> with integer keys. The
                // deserializer reads this code as Dictionary<string, object> and converts keys
                // back with Convert.ToInt32, so whatever carries the tree between the two must
                // turn the keys into strings.
                Dictionary<int, int> __dic = new Dictionary<int, int>();

                foreach (var item in data.DicRemainSpecialActOpenSec)
                {
                        // Add cannot meet a duplicate here, because the keys come from a source
                        // dictionary whose keys are unique.
                        __dic.Add(item.Key, item.Value);
                }

                json["N05"] = __dic;
            }

            if (data.DicRemainFixedGachaOpenSec != null)
            {
                Dictionary<int, int> __dic = new Dictionary<int, int>();

                foreach (var item in data.DicRemainFixedGachaOpenSec)
                {
                        __dic.Add(item.Key, item.Value);
                }

                json["N06"] = __dic;
            }

            // Character inventory uses the same list pattern; element order is kept, apart from
            // dropped nulls.
            if (data.listCharInvInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listCharInvInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CCharInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N07"] = __list;
            }

            if (data.DicEquipItemInvInfo != null)
            {
                // The values are equipment objects, so each one is serialized into its own nested
                // dictionary under the same short key.
                Dictionary<short, object> __dic = new Dictionary<short, object>();

                foreach (var item in data.DicEquipItemInvInfo)
                {
                    Dictionary<string, object> __val = new Dictionary<string, object>();
                    Serialize_CEquipItemInfo(item.Value, ref __val);
                    __dic.Add(item.Key, __val);
                }

                json["N08"] = __dic;
            }

            if (data.DicRuneItemInvInfo != null)
            {
                // Rune and skill-stone maps keep short keys, which the deserializer rebuilds with
                // Convert.ToInt16.
                Dictionary<short, int> __dic = new Dictionary<short, int>();

                foreach (var item in data.DicRuneItemInvInfo)
                {
                        __dic.Add(item.Key, item.Value);
                }

                json["N09"] = __dic;
            }

            if (data.listStageInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listStageInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CStageInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N10"] = __list;
            }

            if (data.listBuffInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listBuffInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CBuffInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N11"] = __list;
            }

            if (data.listCollectionCharInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listCollectionCharInfo)
                {
						// Collection entries are added directly without any conversion; the
						// deserializer reads them back with Convert.ToInt32.
						__list.Add(item);
                }

                json["N12"] = __list;
            }

            if (data.listPvPBattleDefenceRecordInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listPvPBattleDefenceRecordInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CPvPBattleDefenceRecordInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N13"] = __list;
            }

            if (data.DicBreakDownStressInfo != null)
            {
                Dictionary<int, int> __dic = new Dictionary<int, int>();

                foreach (var item in data.DicBreakDownStressInfo)
                {
                        __dic.Add(item.Key, item.Value);
                }

                json["N14"] = __dic;
            }

            if (data.listMissionInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listMissionInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CMissionInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N15"] = __list;
            }

            if (data.listEventInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listEventInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CEventInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N16"] = __list;
            }

            // Attendance, death-match and VIP data are single objects, so each one becomes one
            // nested dictionary rather than a list.
            if (data.cAttendanceInfo != null)
            {
                Dictionary<string, object> __dic = new Dictionary<string, object>();
                Serialize_CAttendanceInfo(data.cAttendanceInfo, ref __dic);
                json["N17"] = __dic;
            }

            if (data.cDeathMatchInfo != null)
            {
                Dictionary<string, object> __dic = new Dictionary<string, object>();
                Serialize_CDeathMatchInfo(data.cDeathMatchInfo, ref __dic);
                json["N18"] = __dic;
            }

            if (data.listAwakenMaterialInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listAwakenMaterialInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CAwakenMaterialInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N19"] = __list;
            }

            if (data.DicSkillStoneItemInvInfo != null)
            {
                Dictionary<short, int> __dic = new Dictionary<short, int>();

                foreach (var item in data.DicSkillStoneItemInvInfo)
                {
                        __dic.Add(item.Key, item.Value);
                }

                json["N20"] = __dic;
            }

            if (data.cVIPInfo != null)
            {
                Dictionary<string, object> __dic = new Dictionary<string, object>();
                Serialize_CVIPInfo(data.cVIPInfo, ref __dic);
                json["N21"] = __dic;
            }

            {
                // The mail count is stored as a boxed short; the deserializer accepts any numeric
                // value that fits in Int16.
                json["N22"] = data.i16MailCnt;
            }

            if (data.strCommunityServerURL != null)
            {
                // Only a null reference is skipped; an empty string is still written under its
                // code.
                json["N23"] = data.strCommunityServerURL;
            }

            if (data.strChattingServerURL != null)
            {
                json["N24"] = data.strChattingServerURL;
            }

            {
                json["N25"] = data.bIsReviewServer;
            }

            {
                // The enum is stored as its integer value, so the tree holds only plain numbers;
                // the deserializer turns it back into the enum by casting.
                json["N26"] = (int)data.PenaltyType;
            }

            {
                json["N27"] = data.i32RemainPenaltyTime;
            }

            {
                json["N28"] = data.i32ShardID;
            }

            {
                json["N29"] = data.i32GMTTime;
            }

            if (data.listPeriodProductInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listPeriodProductInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CPeriodProductInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N30"] = __list;
            }

            if (data.DicGameContentsConfig != null)
            {
                // The config map is keyed by strings, so its keys need no conversion in either
                // direction.
                Dictionary<string, bool> __dic = new Dictionary<string, bool>();

                foreach (var item in data.DicGameContentsConfig)
                {
                        __dic.Add(item.Key, item.Value);
                }

                json["N31"] = __dic;
            }

            if (data.listWebEventURL != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listWebEventURL)
                {
                    // Null URLs are skipped here, so the list that is read back can be shorter
                    // than the one sent.
                    if (item != null)
                    {
						__list.Add(item);
                    }
                }

                json["N32"] = __list;
            }

            {
                json["N33"] = data.i16LimitCnt;
            }

            {
                json["N34"] = data.i32RemainRefreshLimitTime;
            }

            if (data.DicMonthlyLimitedCashShopOpenSec != null)
            {
                Dictionary<int, int> __dic = new Dictionary<int, int>();

                foreach (var item in data.DicMonthlyLimitedCashShopOpenSec)
                {
                        __dic.Add(item.Key, item.Value);
                }

                json["N35"] = __dic;
            }

            {
                json["N36"] = data.i32CPICnt;
            }

            if (data.cProviderCheck != null)
            {
                Dictionary<string, object> __dic = new Dictionary<string, object>();
                Serialize_CProviderCheck(data.cProviderCheck, ref __dic);
                // The codes jump from N36 to N38: nothing is written under "N37", and the
                // deserializer reads nothing there either.
                json["N38"] = __dic;
            }

            if (data.cBoastInfo != null)
            {
                Dictionary<string, object> __dic = new Dictionary<string, object>();
                Serialize_CBoastInfo(data.cBoastInfo, ref __dic);
                json["N39"] = __dic;
            }

            if (data.listFreeGachaInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listFreeGachaInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CFreeGachaInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N40"] = __list;
            }

            {
                // Byte counters are boxed as byte; the deserializer accepts any number from 0 to
                // 255 through Convert.ToByte.
                json["N41"] = data.u8BattleforRevengeCnt;
            }

            {
                json["N42"] = data.u8BattleforRevengeCntForCash;
            }

            {
                json["N43"] = data.u8BattleforRevengeWinCnt;
            }


        }

        /// <summary>
        /// Fills the object passed in instead of creating one, so data must be non-null whenever
        /// json holds any code handled below. A code that is missing or null leaves its field with
        /// its previous value. A code that is present replaces its field with a newly built
        /// collection or object instead of merging into the old one.
        /// </summary>
        public static void Deserialize_CLoginNotify(ref CLoginNotify data, Dictionary<string, object> json)
        {
            {
                // parent is a local copy of the reference, so even if the base deserializer
                // reassigned it through ref, data would still point at the original object; the
                // base fields are filled in place on that object.
                GarmeLia.Common.BaseNotify parent = data as GarmeLia.Common.BaseNotify;

                if (parent != null)
                    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify( ref parent, json);
            }

            // ContainsKey avoids a KeyNotFoundException, and the null test skips an explicit null;
            // in both cases the field keeps its value.
            if (json.ContainsKey("N01") && json ["N01"] != null)
            {
                // This is a direct cast. If the value is not a List<object>, an
                // InvalidCastException ends the whole call: fields handled earlier stay set and
                // later codes are never read.
                List<object> __list = (List<object>)json ["N01"];
                data.listPlayerInfo = new List<CPlayerBaseInfo>();

                foreach (var item in __list)
                {
                    // Casting a null element to Dictionary succeeds and gives null, which the next
                    // check skips; any other element that is not a dictionary throws
                    // InvalidCastException.
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        // Each element gets a new instance, which the element deserializer fills
                        // through ref before it is appended.
                        var __temp = new CPlayerBaseInfo();
                        Deserialize_CPlayerBaseInfo(ref __temp, __dic);
                        data.listPlayerInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N02") && json ["N02"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N02"];
                data.cPlayerInfo = new CPlayerInfo();
                // The field itself is passed by ref, so the callee fills the instance created on
                // the line above and could also replace it.
                Deserialize_CPlayerInfo(ref data.cPlayerInfo, __dic);
            }

            if (json.ContainsKey("N03") && json ["N03"] != null)
            {
                // Convert.ToBoolean accepts a bool, a number (nonzero gives true), or the strings
                // "True" and "False" in any case; any other string throws FormatException.
                data.bIsOpenProfile = Convert.ToBoolean(json ["N03"]);
            }

            if (json.ContainsKey("N04") && json ["N04"] != null)
            {
                data.bIsBlockMessage = Convert.ToBoolean(json ["N04"]);
            }

            if (json.ContainsKey("N05") && json ["N05"] != null)
            {
                // Map keys arrive as strings, and each is parsed with Convert.ToInt32, so "15"
                // becomes 15.
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N05"];
                data.DicRemainSpecialActOpenSec = new Dictionary<int, int>();

                foreach (var item in __dic)
                {
						// Add throws ArgumentException when two string keys parse to the same
						// number; for example, "7" and "07" both give 7. A value stored as a
						// double is rounded to the nearest integer, with halves going to the even
						// neighbour, so 2.5 gives 2 and 3.5 gives 4.
						data.DicRemainSpecialActOpenSec.Add(Convert.ToInt32(item.Key), Convert.ToInt32(item.Value));
                }
            }

            if (json.ContainsKey("N06") && json ["N06"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N06"];
                data.DicRemainFixedGachaOpenSec = new Dictionary<int, int>();

                foreach (var item in __dic)
                {
						// Gacha timers follow the same rules as the map above: keys are parsed
						// from strings and values are converted to Int32.
						data.DicRemainFixedGachaOpenSec.Add(Convert.ToInt32(item.Key), Convert.ToInt32(item.Value));
                }
            }

            if (json.ContainsKey("N07") && json ["N07"] != null)
            {
                List<object> __list = (List<object>)json ["N07"];
                data.listCharInvInfo = new List<CCharInfo>();

                foreach (var item in __list)
                {
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        var __temp = new CCharInfo();
                        Deserialize_CCharInfo(ref __temp, __dic);
                        data.listCharInvInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N08") && json ["N08"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N08"];
                data.DicEquipItemInvInfo = new Dictionary<short, CEquipItemInfo>();

                foreach (var item in __dic)
                {
                    // Values must be nested dictionaries. A null value is skipped, so its key is
                    // missing from the rebuilt map.
                    Dictionary<string, object> __val = (Dictionary<string, object>)item.Value;
                    
                    if (__val != null)
                    {
                        var __temp = new CEquipItemInfo();
                        Deserialize_CEquipItemInfo(ref __temp, __val);
                        // Keys are parsed as Int16, so a key outside -32768 to 32767, such as
                        // "40000", throws OverflowException.
                        data.DicEquipItemInvInfo.Add(Convert.ToInt16(item.Key), __temp);
                    }
                }
            }

            if (json.ContainsKey("N09") && json ["N09"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N09"];
                data.DicRuneItemInvInfo = new Dictionary<short, int>();

                foreach (var item in __dic)
                {
						// Only the key is narrowed to Int16; the count stays a full Int32.
						data.DicRuneItemInvInfo.Add(Convert.ToInt16(item.Key), Convert.ToInt32(item.Value));
                }
            }

            if (json.ContainsKey("N10") && json ["N10"] != null)
            {
                List<object> __list = (List<object>)json ["N10"];
                data.listStageInfo = new List<CStageInfo>();

                foreach (var item in __list)
                {
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        var __temp = new CStageInfo();
                        Deserialize_CStageInfo(ref __temp, __dic);
                        data.listStageInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N11") && json ["N11"] != null)
            {
                List<object> __list = (List<object>)json ["N11"];
                data.listBuffInfo = new List<CBuffInfo>();

                foreach (var item in __list)
                {
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        var __temp = new CBuffInfo();
                        Deserialize_CBuffInfo(ref __temp, __dic);
                        data.listBuffInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N12") && json ["N12"] != null)
            {
                List<object> __list = (List<object>)json ["N12"];
                data.listCollectionCharInfo = new List<int>();

                foreach (var item in __list)
                {
						// Convert.ToInt32 turns a null element into 0 instead of skipping it, so a
						// null comes back as a zero entry.
						data.listCollectionCharInfo.Add(Convert.ToInt32(item));
                }
            }

            if (json.ContainsKey("N13") && json ["N13"] != null)
            {
                List<object> __list = (List<object>)json ["N13"];
                data.listPvPBattleDefenceRecordInfo = new List<CPvPBattleDefenceRecordInfo>();

                foreach (var item in __list)
                {
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        var __temp = new CPvPBattleDefenceRecordInfo();
                        Deserialize_CPvPBattleDefenceRecordInfo(ref __temp, __dic);
                        data.listPvPBattleDefenceRecordInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N14") && json ["N14"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N14"];
                data.DicBreakDownStressInfo = new Dictionary<int, int>();

                foreach (var item in __dic)
                {
						// Duplicate parsed keys throw here as in the other integer maps, which
						// stops the rest of the method.
						data.DicBreakDownStressInfo.Add(Convert.ToInt32(item.Key), Convert.ToInt32(item.Value));
                }
            }

            if (json.ContainsKey("N15") && json ["N15"] != null)
            {
                List<object> __list = (List<object>)json ["N15"];
                data.listMissionInfo = new List<CMissionInfo>();

                foreach (var item in __list)
                {
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        var __temp = new CMissionInfo();
                        Deserialize_CMissionInfo(ref __temp, __dic);
                        data.listMissionInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N16") && json ["N16"] != null)
            {
                List<object> __list = (List<object>)json ["N16"];
                data.listEventInfo = new List<CEventInfo>();

                foreach (var item in __list)
                {
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        var __temp = new CEventInfo();
                        Deserialize_CEventInfo(ref __temp, __dic);
                        data.listEventInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N17") && json ["N17"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N17"];
                data.cAttendanceInfo = new CAttendanceInfo();
                // The attendance object is created fresh even if data already held one, so earlier
                // attendance values are discarded, not merged.
                Deserialize_CAttendanceInfo(ref data.cAttendanceInfo, __dic);
            }

            if (json.ContainsKey("N18") && json ["N18"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N18"];
                data.cDeathMatchInfo = new CDeathMatchInfo();
                Deserialize_CDeathMatchInfo(ref data.cDeathMatchInfo, __dic);
            }

            if (json.ContainsKey("N19") && json ["N19"] != null)
            {
                List<object> __list = (List<object>)json ["N19"];
                data.listAwakenMaterialInfo = new List<CAwakenMaterialInfo>();

                foreach (var item in __list)
                {
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        var __temp = new CAwakenMaterialInfo();
                        Deserialize_CAwakenMaterialInfo(ref __temp, __dic);
                        data.listAwakenMaterialInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N20") && json ["N20"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N20"];
                data.DicSkillStoneItemInvInfo = new Dictionary<short, int>();

                foreach (var item in __dic)
                {
						// Negative keys such as "-1" parse to -1; only the Int16 range limits what
						// is accepted.
						data.DicSkillStoneItemInvInfo.Add(Convert.ToInt16(item.Key), Convert.ToInt32(item.Value));
                }
            }

            if (json.ContainsKey("N21") && json ["N21"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N21"];
                data.cVIPInfo = new CVIPInfo();
                Deserialize_CVIPInfo(ref data.cVIPInfo, __dic);
            }

            if (json.ContainsKey("N22") && json ["N22"] != null)
            {
                // The Int16 conversion throws OverflowException above 32767 instead of wrapping
                // around.
                data.i16MailCnt = Convert.ToInt16(json ["N22"]);
            }

            if (json.ContainsKey("N23") && json ["N23"] != null)
            {
                // A value that is not a string throws InvalidCastException here instead of being
                // converted with ToString.
                data.strCommunityServerURL = (string)json ["N23"];
            }

            if (json.ContainsKey("N24") && json ["N24"] != null)
            {
                data.strChattingServerURL = (string)json ["N24"];
            }

            if (json.ContainsKey("N25") && json ["N25"] != null)
            {
                data.bIsReviewServer = Convert.ToBoolean(json ["N25"]);
            }

            if (json.ContainsKey("N26") && json ["N26"] != null)
            {
                // Unlike the other numeric codes, this one unboxes directly to long, so the stored
                // object must be exactly a boxed long; a boxed int or double throws
                // InvalidCastException. The cast to ePenaltyType then takes any value without
                // checking that it names a member.
                data.PenaltyType = (ePenaltyType)(long)json ["N26"];
            }

            if (json.ContainsKey("N27") && json ["N27"] != null)
            {
                // A numeric string such as "120" parses to 120; an empty string throws
                // FormatException.
                data.i32RemainPenaltyTime = Convert.ToInt32(json ["N27"]);
            }

            if (json.ContainsKey("N28") && json ["N28"] != null)
            {
                data.i32ShardID = Convert.ToInt32(json ["N28"]);
            }

            if (json.ContainsKey("N29") && json ["N29"] != null)
            {
                data.i32GMTTime = Convert.ToInt32(json ["N29"]);
            }

            if (json.ContainsKey("N30") && json ["N30"] != null)
            {
                List<object> __list = (List<object>)json ["N30"];
                data.listPeriodProductInfo = new List<CPeriodProductInfo>();

                foreach (var item in __list)
                {
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        var __temp = new CPeriodProductInfo();
                        Deserialize_CPeriodProductInfo(ref __temp, __dic);
                        data.listPeriodProductInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N31") && json ["N31"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N31"];
                data.DicGameContentsConfig = new Dictionary<string, bool>();

                foreach (var item in __dic)
                {
						// Keys are already strings. The values go through Convert.ToBoolean, so 1
						// and "true" both give true.
						data.DicGameContentsConfig.Add((string)item.Key, Convert.ToBoolean(item.Value));
                }
            }

            if (json.ContainsKey("N32") && json ["N32"] != null)
            {
                List<object> __list = (List<object>)json ["N32"];
                data.listWebEventURL = new List<string>();

                foreach (var item in __list)
                {
						// Elements are cast, not converted: a null element is kept as a null
						// string, and a number throws InvalidCastException.
						data.listWebEventURL.Add((string)item);
                }
            }

            if (json.ContainsKey("N33") && json ["N33"] != null)
            {
                data.i16LimitCnt = Convert.ToInt16(json ["N33"]);
            }

            if (json.ContainsKey("N34") && json ["N34"] != null)
            {
                data.i32RemainRefreshLimitTime = Convert.ToInt32(json ["N34"]);
            }

            if (json.ContainsKey("N35") && json ["N35"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N35"];
                data.DicMonthlyLimitedCashShopOpenSec = new Dictionary<int, int>();

                foreach (var item in __dic)
                {
						// The shop timers use the same string-to-Int32 key parsing and
						// duplicate-key rule as the other integer maps.
						data.DicMonthlyLimitedCashShopOpenSec.Add(Convert.ToInt32(item.Key), Convert.ToInt32(item.Value));
                }
            }

            if (json.ContainsKey("N36") && json ["N36"] != null)
            {
                data.i32CPICnt = Convert.ToInt32(json ["N36"]);
            }

            if (json.ContainsKey("N38") && json ["N38"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N38"];
                data.cProviderCheck = new CProviderCheck();
                // As with the other single nested objects, a new instance is built first so the
                // callee always receives a non-null target.
                Deserialize_CProviderCheck(ref data.cProviderCheck, __dic);
            }

            if (json.ContainsKey("N39") && json ["N39"] != null)
            {
                Dictionary<string, object> __dic = (Dictionary<string, object>)json ["N39"];
                data.cBoastInfo = new CBoastInfo();
                Deserialize_CBoastInfo(ref data.cBoastInfo, __dic);
            }

            if (json.ContainsKey("N40") && json ["N40"] != null)
            {
                List<object> __list = (List<object>)json ["N40"];
                data.listFreeGachaInfo = new List<CFreeGachaInfo>();

                foreach (var item in __list)
                {
                    Dictionary<string, object> __dic = (Dictionary<string, object>)item;

                    if (__dic != null)
                    {
                        var __temp = new CFreeGachaInfo();
                        Deserialize_CFreeGachaInfo(ref __temp, __dic);
                        // Free gacha entries keep the order of the incoming list, apart from
                        // skipped nulls.
                        data.listFreeGachaInfo.Add(__temp);
                    }
                }
            }

            if (json.ContainsKey("N41") && json ["N41"] != null)
            {
                // Values above 255 or below 0 throw OverflowException; a double such as 3.6 is
                // first rounded to 4.
                data.u8BattleforRevengeCnt = Convert.ToByte(json ["N41"]);
            }

            if (json.ContainsKey("N42") && json ["N42"] != null)
            {
                data.u8BattleforRevengeCntForCash = Convert.ToByte(json ["N42"]);
            }

            if (json.ContainsKey("N43") && json ["N43"] != null)
            {
                // This is the last code read, and nothing is done after it; the base fields were
                // already filled at the start.
                data.u8BattleforRevengeWinCnt = Convert.ToByte(json ["N43"]);
            }

        }

        /// <summary>
        /// Writes a friend-list notification with the same rules as the login serializer: base
        /// fields go first into the caller's json, then codes "N01" to "N04" follow. Here those
        /// codes name friend lists, not login fields, so what a code means depends on the
        /// notification type.
        /// </summary>
        public static void Serialize_CLoadFriendsInfoNotify(CLoadFriendsInfoNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;

            {
                GarmeLia.Common.BaseNotify parent = data as GarmeLia.Common.BaseNotify;

                if (parent != null)
                    GarmeLia.Common.JsonConvert.Serialize_BaseNotify(parent, ref json);
            }

            // Null friends are dropped, so the written list can be shorter than the source and
            // later entries move to lower indices.
            if (data.listFriendInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listFriendInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CFriendInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N01"] = __list;
            }

            if (data.listAcceptWaitingFriendInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listAcceptWaitingFriendInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CAcceptWaitingFriendInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N02"] = __list;
            }

            // Refresh times are serialized element by element, like the other friend lists, with
            // each element in its own nested dictionary.
            if (data.listRefreshFriendTimeInfo != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listRefreshFriendTimeInfo)
                {
                    if (item != null)
                    {
                        Dictionary<string, object> __dic = new Dictionary<string, object>();
                        Serialize_CRefreshFriendTimeInfo(item, ref __dic);
                        __list.Add(__dic);
                    }
                }

                json["N03"] = __list;
            }

            if (data.listInviteFriends != null)
            {
                List<object> __list = new List<object>();

                foreach (var item in data.listInviteFriends)
                {
                    if (item != null)
                    {
						// Invite entries are added as they are after the null check, so whatever
						// type the list holds goes into the tree unconverted.
						__list.Add(item);
                    }
                }

                json["N04"] = __list;
            }
        }

    }
}
