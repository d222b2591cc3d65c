/*
 * Converts request and notify packet objects to and from trees built from Dictionary<string,
 * object>, List<object> and boxed primitive values. Each packet type has a Serialize method that
 * writes into a dictionary the caller supplies, and a Deserialize method that reads such a
 * dictionary back into an instance the caller already has. Both directions first pass the object
 * to the GarmeLia.Common converters for its BaseRequest or BaseNotify part. They then handle the
 * packet's own fields under short keys: R01 upward for requests and N01 upward for notifies.
 * Nested objects and list elements go through the matching Serialize_/Deserialize_ helpers of this
 * partial class, so a packet becomes a tree whose leaves are numbers, booleans and strings.
 */
namespace SytaLin
{
    using System.Collections.Generic;

    /// <summary>
    /// 패킷 Json Convert
    /// </summary>
    public partial class JsonConvert
    {
        /// <summary>
        /// Fills json with the base-notify keys, then N01 to N07. A null data returns before
        /// writing anything, so json is left untouched. Keys are written through the indexer, so an
        /// entry already present under the same key is overwritten rather than rejected. A null
        /// list or dictionary field is left out entirely, so a reader sees no key at all instead of
        /// an empty collection.
        /// </summary>
        public static void Serialize_CSyncContentsDataTimeNotify(CSyncContentsDataTimeNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            // The as cast yields null when data does not derive from BaseNotify. In that case the
            // base fields are skipped and only N01 onward are written.
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            // Numbers are stored boxed in the field's own type, such as short or byte. The reader
            // converts them back with System.Convert, which accepts any boxed numeric type; for
            // example, a boxed long 120 becomes the short 120.
            json["N01"] = data.i16StaminaCnt;
            json["N02"] = data.i16RemainChargeStaminaTime;
            json["N03"] = data.u8PvPBattleCnt;
            json["N04"] = data.i16RemainChargePvPBattleCntTime;
            // Each buff becomes its own nested dictionary. Null elements are dropped, so a list
            // [a, null, b] serializes to two entries, and every position after the null shifts
            // down by one.
            if (data.listBuffInfo != null)
            {
                var list = new List<object>();
                foreach (var element in data.listBuffInfo)
                {
                    if (element == null)
                        continue;
                    // A new dictionary for each element keeps each buff's keys separate. Reusing
                    // one dictionary would let later elements overwrite earlier ones, and every
                    // list entry would then point at the same object.
                    var elementData = new Dictionary<string, object>();
                    Serialize_CBuffInfo(element, ref elementData);
                    list.Add(elementData);
                }
                json["N05"] = list;
            }
            // The friend refresh entries follow the same pattern as the buff list, written under
            // N06 with null entries skipped.
            if (data.listRefreshFriendTimeInfo != null)
            {
                var list = new List<object>();
                foreach (var element in data.listRefreshFriendTimeInfo)
                {
                    if (element == null)
                        continue;
                    var elementData = new Dictionary<string, object>();
                    Serialize_CRefreshFriendTimeInfo(element, ref elementData);
                    list.Add(elementData);
                }
                json["N06"] = list;
            }
            // The dictionary is copied into a new Dictionary<int, int>, so later changes to
            // data.DicRemainSpecialActOpenTime do not reach json. Keys stay integers here, while
            // the deserializer casts N07 to Dictionary<string, object> and parses its keys from
            // strings.
            if (data.DicRemainSpecialActOpenTime != null)
            {
                var dict = new Dictionary<int, int>();
                foreach (var Kvp in data.DicRemainSpecialActOpenTime)
                {
                    // Add cannot hit a duplicate here, because the source dictionary already
                    // guarantees unique keys.
                    dict.Add(Kvp.Key, Kvp.Value);
                }
                json["N07"] = dict;
            }
        }

        /// <summary>
        /// Reads json back into the existing data instance. There is no null check on data, so the
        /// caller must pass a live object. A key that is missing or holds null leaves the current
        /// field value as it is, so a partial packet changes only the fields it carries.
        /// </summary>
        public static void Deserialize_CSyncContentsDataTimeNotify(ref CSyncContentsDataTimeNotify data, Dictionary<string, object> json)
        {
            // The base-notify fields are restored from the same dictionary before N01 onward. Base
            // keys and this type's keys therefore live in one flat set of keys.
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            // Convert.ToInt16 throws OverflowException for values outside the short range, such as
            // 40000, and FormatException for non-numeric strings. Fields assigned before such a
            // throw keep their new values; the fields after it are never read.
            if (json.ContainsKey("N01") && json["N01"] != null)
                data.i16StaminaCnt = System.Convert.ToInt16(json["N01"]);
            if (json.ContainsKey("N02") && json["N02"] != null)
                data.i16RemainChargeStaminaTime = System.Convert.ToInt16(json["N02"]);
            if (json.ContainsKey("N03") && json["N03"] != null)
                data.u8PvPBattleCnt = System.Convert.ToByte(json["N03"]);
            if (json.ContainsKey("N04") && json["N04"] != null)
                data.i16RemainChargePvPBattleCntTime = System.Convert.ToInt16(json["N04"]);
            // A present N05 replaces listBuffInfo with a fresh list rather than merging into the
            // old one. The cast requires the value to be exactly a List<object>; any other
            // container type throws InvalidCastException.
            if (json.ContainsKey("N05") && json["N05"] != null)
            {
                var list = (List<object>)json["N05"];
                data.listBuffInfo = new List<CBuffInfo>();
                foreach (var element in list)
                {
                    // An element that is not a dictionary throws InvalidCastException at this
                    // cast. A null element passes the cast and is skipped by the next check, so
                    // the rebuilt list can be shorter than the JSON list.
                    var elementData = (Dictionary<string, object>)element;
                    if (elementData == null)
                        continue;
                    // Each buff is built into a fresh CBuffInfo and added only after the helper
                    // returns. If the helper replaces the instance through ref, the replacement is
                    // the object that gets stored.
                    CBuffInfo child = new CBuffInfo();
                    Deserialize_CBuffInfo(ref child, elementData);
                    data.listBuffInfo.Add(child);
                }
            }
            if (json.ContainsKey("N06") && json["N06"] != null)
            {
                var list = (List<object>)json["N06"];
                data.listRefreshFriendTimeInfo = new List<CRefreshFriendTimeInfo>();
                foreach (var element in list)
                {
                    var elementData = (Dictionary<string, object>)element;
                    if (elementData == null)
                        continue;
                    CRefreshFriendTimeInfo child = new CRefreshFriendTimeInfo();
                    Deserialize_CRefreshFriendTimeInfo(ref child, elementData);
                    data.listRefreshFriendTimeInfo.Add(child);
                }
            }
            if (json.ContainsKey("N07") && json["N07"] != null)
            {
                // Object keys arrive as strings, so each key is parsed with Convert.ToInt32; for
                // example, "7" becomes 7. A non-numeric key throws FormatException.
                var dict = (Dictionary<string, object>)json["N07"];
                data.DicRemainSpecialActOpenTime = new Dictionary<int, int>();
                foreach (var Kvp in dict)
                {
                    // Add throws ArgumentException when two keys parse to the same number, such as
                    // "7" and "07" both becoming 7. Values go through Convert.ToInt32, so a boxed
                    // long 300 becomes the int 300.
                    data.DicRemainSpecialActOpenTime.Add(System.Convert.ToInt32(Kvp.Key), System.Convert.ToInt32(Kvp.Value));
                }
            }
        }

        /// <summary>
        /// Writes the base-request keys and then the friend id under R01.
        /// </summary>
        public static void Serialize_CTakeFriendRequest(CTakeFriendRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(childData, ref json);

            json["R01"] = data.i64FriendPID;
        }

        /// <summary>
        /// Mirrors Serialize_CTakeFriendRequest. Without an R01 key, i64FriendPID keeps whatever
        /// value it already had.
        /// </summary>
        public static void Deserialize_CTakeFriendRequest(ref CTakeFriendRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref childData, json);

            // Convert.ToInt64 accepts any boxed number. A double with a fraction is rounded to the
            // nearest integer, with ties going to the even number, so 2.5 becomes 2 and 3.5
            // becomes 4.
            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i64FriendPID = System.Convert.ToInt64(json["R01"]);
        }

        /// <summary>
        /// Writes N01 to N07. A null strProfileURL omits N03, a null cLeaderCharInfo omits N06, and
        /// a null mission list omits N07. The remaining keys are always written.
        /// </summary>
        public static void Serialize_CTakeFriendNotify(CTakeFriendNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            json["N01"] = data.u8DailyTakeFriendCnt;
            json["N02"] = data.i64FriendPID;
            if (data.strProfileURL != null)
                json["N03"] = data.strProfileURL;
            // The enum is stored as its int value. The matching reader unboxes N04 as a long, so
            // the dictionary it reads must hold a boxed long there; a boxed int throws
            // InvalidCastException.
            json["N04"] = (int)data.eRefreshFriendType;
            json["N05"] = data.i32RemainRefreshTime;
            if (data.cLeaderCharInfo != null)
            {
                var elementData = new Dictionary<string, object>();
                Serialize_CCharInfo(data.cLeaderCharInfo, ref elementData);
                json["N06"] = elementData;
            }
            if (data.listUpdateMissionInfo != null)
            {
                var list = new List<object>();
                foreach (var element in data.listUpdateMissionInfo)
                {
                    if (element == null)
                        continue;
                    var elementData = new Dictionary<string, object>();
                    Serialize_CMissionInfo(element, ref elementData);
                    list.Add(elementData);
                }
                json["N07"] = list;
            }
        }

        /// <summary>
        /// Reads the same N01 to N07 keys that Serialize_CTakeFriendNotify writes, each one only
        /// when it is present and not null.
        /// </summary>
        public static void Deserialize_CTakeFriendNotify(ref CTakeFriendNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
                data.u8DailyTakeFriendCnt = System.Convert.ToByte(json["N01"]);
            if (json.ContainsKey("N02") && json["N02"] != null)
                data.i64FriendPID = System.Convert.ToInt64(json["N02"]);
            // This direct string cast throws InvalidCastException if N03 holds anything but a
            // string. The numeric fields, by contrast, go through Convert and tolerate other
            // numeric types.
            if (json.ContainsKey("N03") && json["N03"] != null)
                data.strProfileURL = (string)json["N03"];
            // (long) is an unboxing cast, not a conversion. It succeeds only when the stored
            // object is exactly a boxed long; for example, 2L becomes the enum value 2, while a
            // boxed int or double throws. A number with no named enum member is still assigned as
            // it is.
            if (json.ContainsKey("N04") && json["N04"] != null)
                data.eRefreshFriendType = (EREFRESH_FRIEND_TYPE)((long)json["N04"]);
            if (json.ContainsKey("N05") && json["N05"] != null)
                data.i32RemainRefreshTime = System.Convert.ToInt32(json["N05"]);
            if (json.ContainsKey("N06") && json["N06"] != null)
            {
                // A fresh CCharInfo replaces any existing leader info before it is filled. The
                // field itself is passed by ref, so the helper can swap in another instance.
                var elementData = (Dictionary<string, object>)json["N06"];
                data.cLeaderCharInfo = new CCharInfo();
                Deserialize_CCharInfo(ref data.cLeaderCharInfo, elementData);
            }
            if (json.ContainsKey("N07") && json["N07"] != null)
            {
                var list = (List<object>)json["N07"];
                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach (var element in list)
                {
                    var elementData = (Dictionary<string, object>)element;
                    if (elementData == null)
                        continue;
                    CMissionInfo child = new CMissionInfo();
                    Deserialize_CMissionInfo(ref child, elementData);
                    data.listUpdateMissionInfo.Add(child);
                }
            }
        }

        /// <summary>
        /// Writes the base-request keys, the character slot under R01 and the party index enum as
        /// an int under R02.
        /// </summary>
        public static void Serialize_CUpdatePartyInfoRequest(CUpdatePartyInfoRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(childData, ref json);

            json["R01"] = data.i16CharSlot;
            json["R02"] = (int)data.eUpdatePartyIdx;
        }

        public static void Deserialize_CUpdatePartyInfoRequest(ref CUpdatePartyInfoRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref childData, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i16CharSlot = System.Convert.ToInt16(json["R01"]);
            if (json.ContainsKey("R02") && json["R02"] != null)
                data.eUpdatePartyIdx = (EPARTY_INDEX)((long)json["R02"]);
        }

        public static void Serialize_CUpdatePartyInfoNotify(CUpdatePartyInfoNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            // Keys stay short, and each EPARTY_INDEX value is stored as its int. Everything is
            // copied into a new dictionary, so json does not share data.DicUpdatePartyInfo.
            if (data.DicUpdatePartyInfo != null)
            {
                var dict = new Dictionary<short, int>();
                foreach (var Kvp in data.DicUpdatePartyInfo)
                {
                    dict.Add(Kvp.Key, (int)Kvp.Value);
                }
                json["N01"] = dict;
            }
        }

        public static void Deserialize_CUpdatePartyInfoNotify(ref CUpdatePartyInfoNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                // The cast requires N01 to be a Dictionary<string, object>. A present N01 replaces
                // DicUpdatePartyInfo entirely, even when the incoming dictionary is empty.
                var dict = (Dictionary<string, object>)json["N01"];
                data.DicUpdatePartyInfo = new Dictionary<short, EPARTY_INDEX>();
                foreach (var Kvp in dict)
                {
                    // Keys are parsed from strings with Convert.ToInt16, so "3" becomes 3 and
                    // "40000" throws OverflowException. Each value must be a boxed long to unbox
                    // into EPARTY_INDEX. Keys that parse to the same number make Add throw
                    // ArgumentException.
                    data.DicUpdatePartyInfo.Add(System.Convert.ToInt16(Kvp.Key), (EPARTY_INDEX)((long)Kvp.Value));
                }
            }
        }

        /// <summary>
        /// Writes the base-request keys, then the two config flags as plain bools under R01 and
        /// R02.
        /// </summary>
        public static void Serialize_CUpdateUserGameConfigRequest(CUpdateUserGameConfigRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(childData, ref json);

            json["R01"] = data.bIsOpenProfile;
            json["R02"] = data.bIsBlockMessage;
        }

        public static void Deserialize_CUpdateUserGameConfigRequest(ref CUpdateUserGameConfigRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref childData, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.bIsOpenProfile = System.Convert.ToBoolean(json["R01"]);
            if (json.ContainsKey("R02") && json["R02"] != null)
                data.bIsBlockMessage = System.Convert.ToBoolean(json["R02"]);
        }

        public static void Serialize_CUpdateUserGameConfigNotify(CUpdateUserGameConfigNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            // The notify carries the same two flags as the request, in the same order, under N01
            // and N02 instead of R01 and R02.
            json["N01"] = data.bIsOpenProfile;
            json["N02"] = data.bIsBlockMessage;
        }

        public static void Deserialize_CUpdateUserGameConfigNotify(ref CUpdateUserGameConfigNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
                data.bIsOpenProfile = System.Convert.ToBoolean(json["N01"]);
            if (json.ContainsKey("N02") && json["N02"] != null)
                data.bIsBlockMessage = System.Convert.ToBoolean(json["N02"]);
        }

        public static void Serialize_CUpgradeCharSkillRequest(CUpgradeCharSkillRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(childData, ref json);

            json["R01"] = data.i16CharSlot;
            json["R02"] = data.i32SkillID;
        }

        public static void Deserialize_CUpgradeCharSkillRequest(ref CUpgradeCharSkillRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref childData, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i16CharSlot = System.Convert.ToInt16(json["R01"]);
            if (json.ContainsKey("R02") && json["R02"] != null)
                data.i32SkillID = System.Convert.ToInt32(json["R02"]);
        }

        /// <summary>
        /// Writes the slot, skill, level and gold as numbers under N01 to N04, then the mission
        /// updates under N05 with null entries dropped.
        /// </summary>
        public static void Serialize_CUpgradeCharSkillNotify(CUpgradeCharSkillNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            json["N01"] = data.i16CharSlot;
            json["N02"] = data.u8SkillID;
            json["N03"] = data.u8SkillLvl;
            json["N04"] = data.i32RemainGold;
            if (data.listUpdateMissionInfo != null)
            {
                var list = new List<object>();
                foreach (var element in data.listUpdateMissionInfo)
                {
                    if (element == null)
                        continue;
                    var elementData = new Dictionary<string, object>();
                    Serialize_CMissionInfo(element, ref elementData);
                    list.Add(elementData);
                }
                json["N05"] = list;
            }
        }

        public static void Deserialize_CUpgradeCharSkillNotify(ref CUpgradeCharSkillNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
                data.i16CharSlot = System.Convert.ToInt16(json["N01"]);
            // N02 is read with Convert.ToInt32, so any value in the 32-bit range is accepted here,
            // while N03 goes through Convert.ToByte and throws above 255.
            if (json.ContainsKey("N02") && json["N02"] != null)
                data.u8SkillID = System.Convert.ToInt32(json["N02"]);
            if (json.ContainsKey("N03") && json["N03"] != null)
                data.u8SkillLvl = System.Convert.ToByte(json["N03"]);
            if (json.ContainsKey("N04") && json["N04"] != null)
                data.i32RemainGold = System.Convert.ToInt32(json["N04"]);
            if (json.ContainsKey("N05") && json["N05"] != null)
            {
                var list = (List<object>)json["N05"];
                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach (var element in list)
                {
                    var elementData = (Dictionary<string, object>)element;
                    if (elementData == null)
                        continue;
                    CMissionInfo child = new CMissionInfo();
                    Deserialize_CMissionInfo(ref child, elementData);
                    data.listUpdateMissionInfo.Add(child);
                }
            }
        }

        /// <summary>
        /// Has the same one-field shape as the other friend requests: the base keys, then the
        /// friend id under R01.
        /// </summary>
        public static void Serialize_CViewCharListForVisitFriendRequest(CViewCharListForVisitFriendRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(childData, ref json);

            json["R01"] = data.i64FriendPID;
        }

        public static void Deserialize_CViewCharListForVisitFriendRequest(ref CViewCharListForVisitFriendRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref childData, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i64FriendPID = System.Convert.ToInt64(json["R01"]);
        }

        public static void Serialize_CViewCharListForVisitFriendNotify(CViewCharListForVisitFriendNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            json["N01"] = data.i64FriendPID;
            // Each character goes through Serialize_CCharInfo, the same helper used for the single
            // leader entry in Serialize_CTakeFriendNotify, so list entries and the leader entry
            // share one layout.
            if (data.listCharInfo != null)
            {
                var list = new List<object>();
                foreach (var element in data.listCharInfo)
                {
                    if (element == null)
                        continue;
                    var elementData = new Dictionary<string, object>();
                    Serialize_CCharInfo(element, ref elementData);
                    list.Add(elementData);
                }
                json["N02"] = list;
            }
        }

        public static void Deserialize_CViewCharListForVisitFriendNotify(ref CViewCharListForVisitFriendNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
                data.i64FriendPID = System.Convert.ToInt64(json["N01"]);
            // Each entry must be a dictionary or null. The rebuilt list replaces listCharInfo and
            // leaves out the null entries.
            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                var list = (List<object>)json["N02"];
                data.listCharInfo = new List<CCharInfo>();
                foreach (var element in list)
                {
                    var elementData = (Dictionary<string, object>)element;
                    if (elementData == null)
                        continue;
                    CCharInfo child = new CCharInfo();
                    Deserialize_CCharInfo(ref child, elementData);
                    data.listCharInfo.Add(child);
                }
            }
        }

        /// <summary>
        /// Writes only the base keys and, when listMailBoxInfo is not null, the mailbox entries
        /// under N01.
        /// </summary>
        public static void Serialize_CViewMailBoxInfoNotify(CViewMailBoxInfoNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            if (data.listMailBoxInfo != null)
            {
                var list = new List<object>();
                foreach (var element in data.listMailBoxInfo)
                {
                    if (element == null)
                        continue;
                    var elementData = new Dictionary<string, object>();
                    Serialize_CMailBoxInfo(element, ref elementData);
                    list.Add(elementData);
                }
                json["N01"] = list;
            }
        }

        public static void Deserialize_CViewMailBoxInfoNotify(ref CViewMailBoxInfoNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            // An empty JSON list still replaces listMailBoxInfo with a new empty list. Only a
            // missing or null N01 keeps the old list.
            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                var list = (List<object>)json["N01"];
                data.listMailBoxInfo = new List<CMailBoxInfo>();
                foreach (var element in list)
                {
                    var elementData = (Dictionary<string, object>)element;
                    if (elementData == null)
                        continue;
                    CMailBoxInfo child = new CMailBoxInfo();
                    Deserialize_CMailBoxInfo(ref child, elementData);
                    data.listMailBoxInfo.Add(child);
                }
            }
        }

        public static void Serialize_CViewRankBreakDownStressInfoNotify(CViewRankBreakDownStressInfoNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            // The copy keeps byte keys. The reader parses them back from strings with
            // Convert.ToByte.
            if (data.DicRankBreakDownStress != null)
            {
                var dict = new Dictionary<byte, int>();
                foreach (var Kvp in data.DicRankBreakDownStress)
                {
                    dict.Add(Kvp.Key, Kvp.Value);
                }
                json["N01"] = dict;
            }
        }

        public static void Deserialize_CViewRankBreakDownStressInfoNotify(ref CViewRankBreakDownStressInfoNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                var dict = (Dictionary<string, object>)json["N01"];
                data.DicRankBreakDownStress = new Dictionary<byte, int>();
                foreach (var Kvp in dict)
                {
                    // Keys are parsed with Convert.ToByte, so "255" is the largest key accepted
                    // and "256" or "-1" throws OverflowException. Values go through
                    // Convert.ToInt32, and duplicate parsed keys make Add throw.
                    data.DicRankBreakDownStress.Add(System.Convert.ToByte(Kvp.Key), System.Convert.ToInt32(Kvp.Value));
                }
            }
        }

        public static void Serialize_CVisitFriendRequest(CVisitFriendRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(childData, ref json);

            json["R01"] = data.i64FriendPID;
        }

        public static void Deserialize_CVisitFriendRequest(ref CVisitFriendRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref childData, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i64FriendPID = System.Convert.ToInt64(json["R01"]);
        }

        public static void Serialize_CVisitFriendNotify(CVisitFriendNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            json["N01"] = data.i64FriendPID;
            // Writes the friend id, the friend's level and, when the list is not null, the party
            // characters under N03.
            json["N02"] = data.u8FriendPlayerLvl;
            if (data.listPartyCharInfo != null)
            {
                var list = new List<object>();
                foreach (var element in data.listPartyCharInfo)
                {
                    if (element == null)
                        continue;
                    var elementData = new Dictionary<string, object>();
                    Serialize_CCharInfo(element, ref elementData);
                    list.Add(elementData);
                }
                json["N03"] = list;
            }
        }

        public static void Deserialize_CVisitFriendNotify(ref CVisitFriendNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
                data.i64FriendPID = System.Convert.ToInt64(json["N01"]);
            // Convert.ToByte throws OverflowException for any value below 0 or above 255, such as
            // 300.
            if (json.ContainsKey("N02") && json["N02"] != null)
                data.u8FriendPlayerLvl = System.Convert.ToByte(json["N02"]);
            if (json.ContainsKey("N03") && json["N03"] != null)
            {
                var list = (List<object>)json["N03"];
                data.listPartyCharInfo = new List<CCharInfo>();
                foreach (var element in list)
                {
                    var elementData = (Dictionary<string, object>)element;
                    if (elementData == null)
                        continue;
                    CCharInfo child = new CCharInfo();
                    Deserialize_CCharInfo(ref child, elementData);
                    data.listPartyCharInfo.Add(child);
                }
            }
        }

        public static void Serialize_CAddRewardForNewPvPBattleNotify(CAddRewardForNewPvPBattleNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            json["N01"] = data.i32RemainDiamond;
            // The payment result is nested as one sub-dictionary under N02. The key is left out
            // when cResultInfo is null.
            if (data.cResultInfo != null)
            {
                var elementData = new Dictionary<string, object>();
                Serialize_CResultPaymentInfo(data.cResultInfo, ref elementData);
                json["N02"] = elementData;
            }
        }

        public static void Deserialize_CAddRewardForNewPvPBattleNotify(ref CAddRewardForNewPvPBattleNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref childData, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
                data.i32RemainDiamond = System.Convert.ToInt32(json["N01"]);
            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                // A present N02 always produces a new CResultPaymentInfo; the previous instance is
                // not reused. The field is passed by ref, so the helper can replace it.
                var elementData = (Dictionary<string, object>)json["N02"];
                data.cResultInfo = new CResultPaymentInfo();
                Deserialize_CResultPaymentInfo(ref data.cResultInfo, elementData);
            }
        }

        /// <summary>
        /// Writes the base-request keys, then the record index under R01.
        /// </summary>
        public static void Serialize_CDeletePvPBattleDefenceRecordRequest(CDeletePvPBattleDefenceRecordRequest data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(childData, ref json);

            json["R01"] = data.i64RecordIdx;
        }

        public static void Deserialize_CDeletePvPBattleDefenceRecordRequest(ref CDeletePvPBattleDefenceRecordRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest childData = data as GarmeLia.Common.BaseRequest;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref childData, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i64RecordIdx = System.Convert.ToInt64(json["R01"]);
        }

        /// <summary>
        /// Writes the base-notify keys and sends back the same record index under the notify key
        /// N01.
        /// </summary>
        public static void Serialize_CDeletePvPBattleDefenceRecordNotify(CDeletePvPBattleDefenceRecordNotify data, ref Dictionary<string, object> json)
        {
            if (data == null)
                return;
            GarmeLia.Common.BaseNotify childData = data as GarmeLia.Common.BaseNotify;
            if (childData != null)
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(childData, ref json);

            json["N01"] = data.i64RecordIdx;
        }
    }
}
