/*
 * Converts a set of request and notify messages to and from loosely typed string-keyed
 * dictionaries, using short codes as keys: R01, R02… for request types and N01, N02… for notify
 * types. The messages cover stage results, inventory slot expansion, friend search and invites,
 * purchase tokens and character growth. Each serializer returns at once on a null message, lets
 * the shared BaseRequest or BaseNotify converter fill the same dictionary first, and then adds its
 * own keys. Nested objects and lists become fresh dictionaries and List<object> values, built
 * through the matching Serialize_ helpers. Each deserializer also runs the base converter first,
 * then copies only keys that are present and non-null, so missing fields keep whatever the target
 * object already held. Key codes are numbered per message rather than globally, so both sides must
 * share each message's own table.
 */
namespace SytaLin {
    using GarmeLia.Common;
    using System.Collections.Generic;
    using System;
    
    
    public partial class JsonConvert
    {
        /// <summary>
        /// Fills an existing notify in place, so the caller must pass a constructed object: the
        /// null test only guards the base step, and every later field write goes through data. In
        /// this message the reward block sits under N04 and the mission list under N05. The story
        /// mode notify below puts a clear count at N04 and shifts those two blocks up by one code.
        /// </summary>
        public static void Deserialize_CEndGameForSpecialModeNotify(ref CEndGameForSpecialModeNotify data, System.Collections.Generic.Dictionary<string, object> json) {
        // Upcasting lets the shared base converter set the inherited fields; both variables refer
        // to the same instance, so its field writes land on data.
        GarmeLia.Common.BaseNotify dataObject2 = data;
        if (dataObject2 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref dataObject2, json);
    }
        // ContainsKey is tested first because the Dictionary indexer throws KeyNotFoundException
        // on a missing key. The null test makes an explicit null behave like an absent key,
        // leaving the field unchanged.
        if ((json.ContainsKey("N01")) && json["N01"] != null) {
        // Convert.ToInt32 accepts any boxed numeric type or a numeric string. A fractional double
        // rounds to nearest even (2.5 gives 2, 3.5 gives 4), and a value outside the Int32 range
        // throws OverflowException.
        data.i32ActID = System.Convert.ToInt32(json["N01"]);
    }
        if ((json.ContainsKey("N02")) && json["N02"] != null) {
        data.i32StageID = System.Convert.ToInt32(json["N02"]);
    }
        if ((json.ContainsKey("N03")) && json["N03"] != null) {
        // The enum is read by unboxing to long, which only succeeds when the stored object is
        // exactly a boxed long. A boxed int or double here throws InvalidCastException, unlike the
        // Convert calls used for the plain numeric fields.
        data.eStageClearType = (ESTAGE_CLEAR_TYPE)(long)json["N03"];
    }
        if ((json.ContainsKey("N04")) && json["N04"] != null) {
        // The reward block must itself be a string-keyed dictionary or this cast throws
        // InvalidCastException. A fresh CProvideRewardsInfo is created before filling, so any
        // earlier reward content is replaced rather than merged.
        System.Collections.Generic.Dictionary<System.String, System.Object> tmpN04 = (System.Collections.Generic.Dictionary<System.String, System.Object>)json["N04"];
        data.cRewardInfo = new CProvideRewardsInfo();
        Deserialize_CProvideRewardsInfo(ref data.cRewardInfo, tmpN04);
    }
        if ((json.ContainsKey("N05")) && json["N05"] != null) {
        // A present N05 replaces the mission list wholesale. Each element must be a dictionary,
        // and null elements are dropped, so three entries with one null yield a list of two
        // CMissionInfo objects.
        System.Collections.Generic.List<System.Object> tmpN05 = (System.Collections.Generic.List<System.Object>)json["N05"];
        data.listUpdateMissionInfo = new System.Collections.Generic.List<CMissionInfo>();
        foreach (System.Object val in tmpN05) {
    System.Collections.Generic.Dictionary<System.String, System.Object> tmpVal = (System.Collections.Generic.Dictionary<System.String, System.Object>)val;
                    if (tmpVal != null) {
                        CMissionInfo newVal = new CMissionInfo();
                        Deserialize_CMissionInfo(ref newVal, tmpVal);
                        data.listUpdateMissionInfo.Add(newVal);
                    }
    }
    }
    }
        /// <summary>
        /// All seven fields are value types, so every key from R01 to R07 is always written, even
        /// when its value is zero. Values are boxed at their declared width: short for R05, byte
        /// for R06 and R07.
        /// </summary>
        public static void Serialize_CEndGameForStoryModeRequest(CEndGameForStoryModeRequest data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        // A null message leaves the caller's dictionary untouched, including the base fields.
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseRequest dataObject3 = data;
        if (dataObject3 != null)
        {
        // Base fields are written first, so any key they share with R01 to R07 would be
        // overwritten by the assignments that follow.
        GarmeLia.Common.JsonConvert.Serialize_BaseRequest(dataObject3, ref json);
    }
        json["R01"] = data.i32GameToken;
        json["R02"] = data.i32ActID;
        json["R03"] = data.i32StageID;
        // The enum is stored as its underlying int value rather than as a name.
        json["R04"] = (int)data.eStageClearType;
        json["R05"] = data.i16ClearTime;
        json["R06"] = data.u8ClearNPCCnt;
        json["R07"] = data.u8ClearBossCnt;
    }
        /// <summary>
        /// Uses the same R01 to R07 table as the serializer above, with every key optional. For
        /// example, a dictionary carrying only R02 and R03 changes just the act and stage ids,
        /// leaving the token, clear time and counts as they were.
        /// </summary>
        public static void Deserialize_CEndGameForStoryModeRequest(ref CEndGameForStoryModeRequest data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseRequest dataObject4 = data;
        if (dataObject4 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref dataObject4, json);
    }
        if ((json.ContainsKey("R01")) && json["R01"] != null) {
        data.i32GameToken = System.Convert.ToInt32(json["R01"]);
    }
        if ((json.ContainsKey("R02")) && json["R02"] != null) {
        data.i32ActID = System.Convert.ToInt32(json["R02"]);
    }
        if ((json.ContainsKey("R03")) && json["R03"] != null) {
        data.i32StageID = System.Convert.ToInt32(json["R03"]);
    }
        if ((json.ContainsKey("R04")) && json["R04"] != null) {
        data.eStageClearType = (ESTAGE_CLEAR_TYPE)(long)json["R04"];
    }
        if ((json.ContainsKey("R05")) && json["R05"] != null) {
        // ToInt16 limits the clear time to -32768..32767; an input such as 40000 throws
        // OverflowException instead of wrapping.
        data.i16ClearTime = System.Convert.ToInt16(json["R05"]);
    }
        if ((json.ContainsKey("R06")) && json["R06"] != null) {
        // Both counts are bytes, so 0..255 convert, while 256 or any negative number throws
        // OverflowException.
        data.u8ClearNPCCnt = System.Convert.ToByte(json["R06"]);
    }
        if ((json.ContainsKey("R07")) && json["R07"] != null) {
        data.u8ClearBossCnt = System.Convert.ToByte(json["R07"]);
    }
    }
        /// <summary>
        /// Writes codes N01 to N08. The scalar keys are always present, but N05 and N06 appear only
        /// when the reward object or mission list is non-null, so a reader must treat their absence
        /// as no data rather than as an error.
        /// </summary>
        public static void Serialize_CEndGameForStoryModeNotify(CEndGameForStoryModeNotify data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseNotify dataObject5 = data;
        if (dataObject5 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseNotify(dataObject5, ref json);
    }
        json["N01"] = data.i32ActID;
        json["N02"] = data.i32StageID;
        json["N03"] = (int)data.eStageClearType;
        json["N04"] = data.i32ClearCnt;
        // The reward object is converted into its own dictionary and nested under N05, so the
        // result is a tree of dictionaries rather than a flat map.
        if (data.cRewardInfo != null) {
            System.Collections.Generic.Dictionary<string, System.Object> cRewardInfoDic = new System.Collections.Generic.Dictionary<string, System.Object>();
            Serialize_CProvideRewardsInfo(data.cRewardInfo, ref cRewardInfoDic);
            json["N05"] = cRewardInfoDic;
        }
        if (data.listUpdateMissionInfo != null) {
            System.Collections.Generic.List<System.Object> listUpdateMissionInfoJson = new System.Collections.Generic.List<System.Object>();
            // Null entries are skipped, so the written list can be shorter than the source list.
            // An empty source list still produces an empty N06 list, which differs from a null
            // list, where N06 is omitted.
            foreach (CMissionInfo listUpdateMissionInfoIter in data.listUpdateMissionInfo) {
                if (listUpdateMissionInfoIter != null) {
                    System.Collections.Generic.Dictionary<string, System.Object> listUpdateMissionInfoIterJson = new System.Collections.Generic.Dictionary<string, System.Object>();
                    Serialize_CMissionInfo(listUpdateMissionInfoIter, ref listUpdateMissionInfoIterJson);
                    listUpdateMissionInfoJson.Add(listUpdateMissionInfoIterJson);
                }
            }
            json["N06"] = listUpdateMissionInfoJson;
        }
        json["N07"] = data.i16MailCnt;
        // The flag is boxed as a bool; the reader below converts it back with Convert.ToBoolean.
        json["N08"] = data.bClearGMRefreshTime;
    }
        /// <summary>
        /// Reads the N01 to N08 table written above. N05 is decoded through
        /// Deserialize_CProvideRewardsInfo into a fresh object, and N06 is decoded element by
        /// element through Deserialize_CMissionInfo.
        /// </summary>
        public static void Deserialize_CEndGameForStoryModeNotify(ref CEndGameForStoryModeNotify data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseNotify dataObject6 = data;
        if (dataObject6 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref dataObject6, json);
    }
        if ((json.ContainsKey("N01")) && json["N01"] != null) {
        data.i32ActID = System.Convert.ToInt32(json["N01"]);
    }
        if ((json.ContainsKey("N02")) && json["N02"] != null) {
        data.i32StageID = System.Convert.ToInt32(json["N02"]);
    }
        if ((json.ContainsKey("N03")) && json["N03"] != null) {
        data.eStageClearType = (ESTAGE_CLEAR_TYPE)(long)json["N03"];
    }
        if ((json.ContainsKey("N04")) && json["N04"] != null) {
        // Here N04 is the clear count, whereas the special mode notify uses N04 for the reward
        // dictionary; the codes are not shared between messages.
        data.i32ClearCnt = System.Convert.ToInt32(json["N04"]);
    }
        if ((json.ContainsKey("N05")) && json["N05"] != null) {
        System.Collections.Generic.Dictionary<System.String, System.Object> tmpN05 = (System.Collections.Generic.Dictionary<System.String, System.Object>)json["N05"];
        data.cRewardInfo = new CProvideRewardsInfo();
        Deserialize_CProvideRewardsInfo(ref data.cRewardInfo, tmpN05);
    }
        if ((json.ContainsKey("N06")) && json["N06"] != null) {
        System.Collections.Generic.List<System.Object> tmpN06 = (System.Collections.Generic.List<System.Object>)json["N06"];
        data.listUpdateMissionInfo = new System.Collections.Generic.List<CMissionInfo>();
        foreach (System.Object val in tmpN06) {
    System.Collections.Generic.Dictionary<System.String, System.Object> tmpVal = (System.Collections.Generic.Dictionary<System.String, System.Object>)val;
                    if (tmpVal != null) {
                        CMissionInfo newVal = new CMissionInfo();
                        Deserialize_CMissionInfo(ref newVal, tmpVal);
                        data.listUpdateMissionInfo.Add(newVal);
                    }
    }
    }
        if ((json.ContainsKey("N07")) && json["N07"] != null) {
        // The mail count must fit a short (-32768..32767) or Convert throws OverflowException.
        data.i16MailCnt = System.Convert.ToInt16(json["N07"]);
    }
        if ((json.ContainsKey("N08")) && json["N08"] != null) {
        // Convert.ToBoolean accepts a bool, any number (non-zero is true), or the strings True and
        // False in any letter case; any other string throws FormatException.
        data.bClearGMRefreshTime = System.Convert.ToBoolean(json["N08"]);
    }
    }
        /// <summary>
        /// Writes the new slot cap under N01 as a byte, the remaining currency under N02, and the
        /// updated missions under N03 when that list is non-null. The equip, rune and skill stone
        /// notifies below use the same N01 to N03 layout, each with its own cap field.
        /// </summary>
        public static void Serialize_CExpandCharInventoryNotify(CExpandCharInventoryNotify data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseNotify dataObject7 = data;
        if (dataObject7 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseNotify(dataObject7, ref json);
    }
        json["N01"] = data.u8MaxCharInvCnt;
        json["N02"] = data.i32RemainDiamond;
        if (data.listUpdateMissionInfo != null) {
            System.Collections.Generic.List<System.Object> listUpdateMissionInfoJson = new System.Collections.Generic.List<System.Object>();
            // Each mission becomes a separate dictionary through Serialize_CMissionInfo, and null
            // entries are left out of the list.
            foreach (CMissionInfo listUpdateMissionInfoIter in data.listUpdateMissionInfo) {
                if (listUpdateMissionInfoIter != null) {
                    System.Collections.Generic.Dictionary<string, System.Object> listUpdateMissionInfoIterJson = new System.Collections.Generic.Dictionary<string, System.Object>();
                    Serialize_CMissionInfo(listUpdateMissionInfoIter, ref listUpdateMissionInfoIterJson);
                    listUpdateMissionInfoJson.Add(listUpdateMissionInfoIterJson);
                }
            }
            json["N03"] = listUpdateMissionInfoJson;
        }
    }
        /// <summary>
        /// The N01 cap must fit a byte (0..255) or Convert throws OverflowException. A present N03
        /// replaces the mission list even when that list is empty.
        /// </summary>
        public static void Deserialize_CExpandCharInventoryNotify(ref CExpandCharInventoryNotify data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseNotify dataObject8 = data;
        if (dataObject8 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref dataObject8, json);
    }
        if ((json.ContainsKey("N01")) && json["N01"] != null) {
        data.u8MaxCharInvCnt = System.Convert.ToByte(json["N01"]);
    }
        if ((json.ContainsKey("N02")) && json["N02"] != null) {
        data.i32RemainDiamond = System.Convert.ToInt32(json["N02"]);
    }
        if ((json.ContainsKey("N03")) && json["N03"] != null) {
        System.Collections.Generic.List<System.Object> tmpN03 = (System.Collections.Generic.List<System.Object>)json["N03"];
        data.listUpdateMissionInfo = new System.Collections.Generic.List<CMissionInfo>();
        foreach (System.Object val in tmpN03) {
    System.Collections.Generic.Dictionary<System.String, System.Object> tmpVal = (System.Collections.Generic.Dictionary<System.String, System.Object>)val;
                    if (tmpVal != null) {
                        CMissionInfo newVal = new CMissionInfo();
                        Deserialize_CMissionInfo(ref newVal, tmpVal);
                        data.listUpdateMissionInfo.Add(newVal);
                    }
    }
    }
    }
        /// <summary>
        /// Uses the same layout as the character inventory notify: N01 is the equip slot cap, N02
        /// the remaining currency, and N03 the optional mission list.
        /// </summary>
        public static void Serialize_CExpandEquipItemInventoryNotify(CExpandEquipItemInventoryNotify data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseNotify dataObject9 = data;
        if (dataObject9 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseNotify(dataObject9, ref json);
    }
        json["N01"] = data.u8MaxEquipInvCnt;
        json["N02"] = data.i32RemainDiamond;
        if (data.listUpdateMissionInfo != null) {
            System.Collections.Generic.List<System.Object> listUpdateMissionInfoJson = new System.Collections.Generic.List<System.Object>();
            foreach (CMissionInfo listUpdateMissionInfoIter in data.listUpdateMissionInfo) {
                if (listUpdateMissionInfoIter != null) {
                    System.Collections.Generic.Dictionary<string, System.Object> listUpdateMissionInfoIterJson = new System.Collections.Generic.Dictionary<string, System.Object>();
                    Serialize_CMissionInfo(listUpdateMissionInfoIter, ref listUpdateMissionInfoIterJson);
                    listUpdateMissionInfoJson.Add(listUpdateMissionInfoIterJson);
                }
            }
            json["N03"] = listUpdateMissionInfoJson;
        }
    }
        /// <summary>
        /// Reads N01 to N03 as written above, applying only keys that exist with non-null values.
        /// </summary>
        public static void Deserialize_CExpandEquipItemInventoryNotify(ref CExpandEquipItemInventoryNotify data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseNotify dataObject10 = data;
        if (dataObject10 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref dataObject10, json);
    }
        if ((json.ContainsKey("N01")) && json["N01"] != null) {
        data.u8MaxEquipInvCnt = System.Convert.ToByte(json["N01"]);
    }
        if ((json.ContainsKey("N02")) && json["N02"] != null) {
        data.i32RemainDiamond = System.Convert.ToInt32(json["N02"]);
    }
        if ((json.ContainsKey("N03")) && json["N03"] != null) {
        System.Collections.Generic.List<System.Object> tmpN03 = (System.Collections.Generic.List<System.Object>)json["N03"];
        data.listUpdateMissionInfo = new System.Collections.Generic.List<CMissionInfo>();
        foreach (System.Object val in tmpN03) {
    System.Collections.Generic.Dictionary<System.String, System.Object> tmpVal = (System.Collections.Generic.Dictionary<System.String, System.Object>)val;
                    if (tmpVal != null) {
                        CMissionInfo newVal = new CMissionInfo();
                        Deserialize_CMissionInfo(ref newVal, tmpVal);
                        data.listUpdateMissionInfo.Add(newVal);
                    }
    }
    }
    }
        /// <summary>
        /// Uses the same N01 to N03 layout, with the rune slot cap under N01.
        /// </summary>
        public static void Serialize_CExpandRuneItemInventoryNotify(CExpandRuneItemInventoryNotify data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseNotify dataObject11 = data;
        if (dataObject11 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseNotify(dataObject11, ref json);
    }
        json["N01"] = data.u8MaxRuneInvCnt;
        json["N02"] = data.i32RemainDiamond;
        if (data.listUpdateMissionInfo != null) {
            System.Collections.Generic.List<System.Object> listUpdateMissionInfoJson = new System.Collections.Generic.List<System.Object>();
            foreach (CMissionInfo listUpdateMissionInfoIter in data.listUpdateMissionInfo) {
                if (listUpdateMissionInfoIter != null) {
                    System.Collections.Generic.Dictionary<string, System.Object> listUpdateMissionInfoIterJson = new System.Collections.Generic.Dictionary<string, System.Object>();
                    Serialize_CMissionInfo(listUpdateMissionInfoIter, ref listUpdateMissionInfoIterJson);
                    listUpdateMissionInfoJson.Add(listUpdateMissionInfoIterJson);
                }
            }
            json["N03"] = listUpdateMissionInfoJson;
        }
    }
        /// <summary>
        /// Reads the rune cap as a byte, the currency as an int, and the missions into a new list;
        /// elements in that list must be dictionaries.
        /// </summary>
        public static void Deserialize_CExpandRuneItemInventoryNotify(ref CExpandRuneItemInventoryNotify data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseNotify dataObject12 = data;
        if (dataObject12 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref dataObject12, json);
    }
        if ((json.ContainsKey("N01")) && json["N01"] != null) {
        data.u8MaxRuneInvCnt = System.Convert.ToByte(json["N01"]);
    }
        if ((json.ContainsKey("N02")) && json["N02"] != null) {
        data.i32RemainDiamond = System.Convert.ToInt32(json["N02"]);
    }
        if ((json.ContainsKey("N03")) && json["N03"] != null) {
        System.Collections.Generic.List<System.Object> tmpN03 = (System.Collections.Generic.List<System.Object>)json["N03"];
        data.listUpdateMissionInfo = new System.Collections.Generic.List<CMissionInfo>();
        foreach (System.Object val in tmpN03) {
    System.Collections.Generic.Dictionary<System.String, System.Object> tmpVal = (System.Collections.Generic.Dictionary<System.String, System.Object>)val;
                    if (tmpVal != null) {
                        CMissionInfo newVal = new CMissionInfo();
                        Deserialize_CMissionInfo(ref newVal, tmpVal);
                        data.listUpdateMissionInfo.Add(newVal);
                    }
    }
    }
    }
        /// <summary>
        /// Uses the same N01 to N03 layout, with the skill stone slot cap under N01.
        /// </summary>
        public static void Serialize_CExpandSkillStoneItemInventoryNotify(CExpandSkillStoneItemInventoryNotify data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseNotify dataObject13 = data;
        if (dataObject13 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseNotify(dataObject13, ref json);
    }
        json["N01"] = data.u8MaxSkillStoneInvCnt;
        json["N02"] = data.i32RemainDiamond;
        if (data.listUpdateMissionInfo != null) {
            System.Collections.Generic.List<System.Object> listUpdateMissionInfoJson = new System.Collections.Generic.List<System.Object>();
            foreach (CMissionInfo listUpdateMissionInfoIter in data.listUpdateMissionInfo) {
                if (listUpdateMissionInfoIter != null) {
                    System.Collections.Generic.Dictionary<string, System.Object> listUpdateMissionInfoIterJson = new System.Collections.Generic.Dictionary<string, System.Object>();
                    Serialize_CMissionInfo(listUpdateMissionInfoIter, ref listUpdateMissionInfoIterJson);
                    listUpdateMissionInfoJson.Add(listUpdateMissionInfoIterJson);
                }
            }
            json["N03"] = listUpdateMissionInfoJson;
        }
    }
        /// <summary>
        /// Reads the skill stone cap, the currency and the optional mission list, following the
        /// same rules as the other expansion readers.
        /// </summary>
        public static void Deserialize_CExpandSkillStoneItemInventoryNotify(ref CExpandSkillStoneItemInventoryNotify data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseNotify dataObject14 = data;
        if (dataObject14 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref dataObject14, json);
    }
        if ((json.ContainsKey("N01")) && json["N01"] != null) {
        data.u8MaxSkillStoneInvCnt = System.Convert.ToByte(json["N01"]);
    }
        if ((json.ContainsKey("N02")) && json["N02"] != null) {
        data.i32RemainDiamond = System.Convert.ToInt32(json["N02"]);
    }
        if ((json.ContainsKey("N03")) && json["N03"] != null) {
        System.Collections.Generic.List<System.Object> tmpN03 = (System.Collections.Generic.List<System.Object>)json["N03"];
        data.listUpdateMissionInfo = new System.Collections.Generic.List<CMissionInfo>();
        foreach (System.Object val in tmpN03) {
    System.Collections.Generic.Dictionary<System.String, System.Object> tmpVal = (System.Collections.Generic.Dictionary<System.String, System.Object>)val;
                    if (tmpVal != null) {
                        CMissionInfo newVal = new CMissionInfo();
                        Deserialize_CMissionInfo(ref newVal, tmpVal);
                        data.listUpdateMissionInfo.Add(newVal);
                    }
    }
    }
    }
        /// <summary>
        /// Adds only the nickname. When it is null, R01 is omitted altogether, so a reader finds an
        /// absent key rather than a stored null.
        /// </summary>
        public static void Serialize_CFindGameFriendRequest(CFindGameFriendRequest data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseRequest dataObject15 = data;
        if (dataObject15 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseRequest(dataObject15, ref json);
    }
        if (data.strNickName != null) {
            json["R01"] = data.strNickName;
        }
    }
        public static void Deserialize_CFindGameFriendRequest(ref CFindGameFriendRequest data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseRequest dataObject16 = data;
        if (dataObject16 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref dataObject16, json);
    }
        if ((json.ContainsKey("R01")) && json["R01"] != null) {
        // The direct string cast requires R01 to hold a string; a number stored there throws
        // InvalidCastException rather than being formatted as text.
        data.strNickName = (string)json["R01"];
    }
    }
        /// <summary>
        /// Writes the friend id under N01 and the optional nickname under N02. The character id,
        /// level, grade and reinforce level fill N03 to N06 and are always written.
        /// </summary>
        public static void Serialize_CFindGameFriendNotify(CFindGameFriendNotify data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseNotify dataObject17 = data;
        if (dataObject17 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseNotify(dataObject17, ref json);
    }
        // The id is boxed as a long, so it keeps its full 64-bit width.
        json["N01"] = data.i64FriendPID;
        if (data.strFriendNickName != null) {
            json["N02"] = data.strFriendNickName;
        }
        json["N03"] = data.i32CharID;
        json["N04"] = data.u8CharLvl;
        json["N05"] = data.u8CurGrade;
        json["N06"] = data.u8ReinforceLvl;
    }
        public static void Deserialize_CFindGameFriendNotify(ref CFindGameFriendNotify data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseNotify dataObject18 = data;
        if (dataObject18 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref dataObject18, json);
    }
        if ((json.ContainsKey("N01")) && json["N01"] != null) {
        // ToInt64 covers the full 64-bit range, so ids that a parser returns as long pass through
        // unchanged, while a double is rounded to the nearest whole number.
        data.i64FriendPID = System.Convert.ToInt64(json["N01"]);
    }
        if ((json.ContainsKey("N02")) && json["N02"] != null) {
        data.strFriendNickName = (string)json["N02"];
    }
        if ((json.ContainsKey("N03")) && json["N03"] != null) {
        data.i32CharID = System.Convert.ToInt32(json["N03"]);
    }
        if ((json.ContainsKey("N04")) && json["N04"] != null) {
        data.u8CharLvl = System.Convert.ToByte(json["N04"]);
    }
        if ((json.ContainsKey("N05")) && json["N05"] != null) {
        data.u8CurGrade = System.Convert.ToByte(json["N05"]);
    }
        if ((json.ContainsKey("N06")) && json["N06"] != null) {
        data.u8ReinforceLvl = System.Convert.ToByte(json["N06"]);
    }
    }
        /// <summary>
        /// Writes the product id under R01 only when it is set. The monthly-limit flag under R02 is
        /// always written, so a false flag is still sent explicitly.
        /// </summary>
        public static void Serialize_CGeneratePurchaseTokenFromCashShopRequest(CGeneratePurchaseTokenFromCashShopRequest data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseRequest dataObject19 = data;
        if (dataObject19 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseRequest(dataObject19, ref json);
    }
        if (data.strProductID != null) {
            json["R01"] = data.strProductID;
        }
        json["R02"] = data.bIsMonthlyLimited;
    }
        public static void Deserialize_CGeneratePurchaseTokenFromCashShopRequest(ref CGeneratePurchaseTokenFromCashShopRequest data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseRequest dataObject20 = data;
        if (dataObject20 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref dataObject20, json);
    }
        if ((json.ContainsKey("R01")) && json["R01"] != null) {
        // The product id must be stored as a string; any other type throws InvalidCastException.
        data.strProductID = (string)json["R01"];
    }
        if ((json.ContainsKey("R02")) && json["R02"] != null) {
        data.bIsMonthlyLimited = System.Convert.ToBoolean(json["R02"]);
    }
    }
        /// <summary>
        /// Only the token is added, and N01 is omitted when the token is null.
        /// </summary>
        public static void Serialize_CGeneratePurchaseTokenFromCashShopNotify(CGeneratePurchaseTokenFromCashShopNotify data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseNotify dataObject21 = data;
        if (dataObject21 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseNotify(dataObject21, ref json);
    }
        if (data.strPurchaseToken != null) {
            json["N01"] = data.strPurchaseToken;
        }
    }
        /// <summary>
        /// A missing or null N01 leaves strPurchaseToken unchanged, so a reused message object can
        /// still hold the token from an earlier reply.
        /// </summary>
        public static void Deserialize_CGeneratePurchaseTokenFromCashShopNotify(ref CGeneratePurchaseTokenFromCashShopNotify data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseNotify dataObject22 = data;
        if (dataObject22 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref dataObject22, json);
    }
        if ((json.ContainsKey("N01")) && json["N01"] != null) {
        data.strPurchaseToken = (string)json["N01"];
    }
    }
        /// <summary>
        /// Sends the main slot under R01 and the sub slots under R02 as a flat list of shorts. The
        /// items are value types, so there is nothing to filter, and their order follows the source
        /// list.
        /// </summary>
        public static void Serialize_CGrowCharRequest(CGrowCharRequest data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseRequest dataObject23 = data;
        if (dataObject23 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseRequest(dataObject23, ref json);
    }
        json["R01"] = data.i16MainCharSlot;
        if (data.listSubCharSlotInfo != null) {
            System.Collections.Generic.List<System.Object> listSubCharSlotInfoJson = new System.Collections.Generic.List<System.Object>();
            foreach (short listSubCharSlotInfoIter in data.listSubCharSlotInfo) {
                listSubCharSlotInfoJson.Add(listSubCharSlotInfoIter);
            }
            json["R02"] = listSubCharSlotInfoJson;
        }
    }
        public static void Deserialize_CGrowCharRequest(ref CGrowCharRequest data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseRequest dataObject24 = data;
        if (dataObject24 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref dataObject24, json);
    }
        if ((json.ContainsKey("R01")) && json["R01"] != null) {
        data.i16MainCharSlot = System.Convert.ToInt16(json["R01"]);
    }
        if ((json.ContainsKey("R02")) && json["R02"] != null) {
        System.Collections.Generic.List<System.Object> tmpR02 = (System.Collections.Generic.List<System.Object>)json["R02"];
        data.listSubCharSlotInfo = new System.Collections.Generic.List<System.Int16>();
        foreach (System.Object val in tmpR02) {
    // Each element goes through Convert.ToInt16, so boxed long or double values from a parser are
    // accepted. For example, [3, 7] stored as longs becomes shorts 3 and 7, while 70000 would
    // throw OverflowException.
    data.listSubCharSlotInfo.Add(System.Convert.ToInt16(val));
    }
    }
    }
        /// <summary>
        /// Codes N03, N07 and N08 are unused here. The level info goes to N02, the sub character
        /// list to N04, the bonus enum to N05, the remaining gold to N06, and the missions to N09.
        /// The reader below uses exactly these codes.
        /// </summary>
        public static void Serialize_CGrowCharNotify(CGrowCharNotify data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseNotify dataObject25 = data;
        if (dataObject25 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseNotify(dataObject25, ref json);
    }
        json["N01"] = data.i16MainCharSlot;
        if (data.cCharLevelInfo != null) {
            System.Collections.Generic.Dictionary<string, System.Object> cCharLevelInfoDic = new System.Collections.Generic.Dictionary<string, System.Object>();
            Serialize_CCharLevelInfo(data.cCharLevelInfo, ref cCharLevelInfoDic);
            json["N02"] = cCharLevelInfoDic;
        }
        if (data.listSubCharInfo != null) {
            System.Collections.Generic.List<System.Object> listSubCharInfoJson = new System.Collections.Generic.List<System.Object>();
            // Sub character entries are shorts, copied in their original order.
            foreach (short listSubCharInfoIter in data.listSubCharInfo) {
                listSubCharInfoJson.Add(listSubCharInfoIter);
            }
            json["N04"] = listSubCharInfoJson;
        }
        // The bonus type is written as the enum's underlying int value.
        json["N05"] = (int)data.eGrowCharBonusType;
        json["N06"] = data.i32RemainGold;
        if (data.listUpdateMissionInfo != null) {
            System.Collections.Generic.List<System.Object> listUpdateMissionInfoJson = new System.Collections.Generic.List<System.Object>();
            foreach (CMissionInfo listUpdateMissionInfoIter in data.listUpdateMissionInfo) {
                if (listUpdateMissionInfoIter != null) {
                    System.Collections.Generic.Dictionary<string, System.Object> listUpdateMissionInfoIterJson = new System.Collections.Generic.Dictionary<string, System.Object>();
                    Serialize_CMissionInfo(listUpdateMissionInfoIter, ref listUpdateMissionInfoIterJson);
                    listUpdateMissionInfoJson.Add(listUpdateMissionInfoIterJson);
                }
            }
            json["N09"] = listUpdateMissionInfoJson;
        }
    }
        public static void Deserialize_CGrowCharNotify(ref CGrowCharNotify data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseNotify dataObject26 = data;
        if (dataObject26 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref dataObject26, json);
    }
        if ((json.ContainsKey("N01")) && json["N01"] != null) {
        data.i16MainCharSlot = System.Convert.ToInt16(json["N01"]);
    }
        if ((json.ContainsKey("N02")) && json["N02"] != null) {
        System.Collections.Generic.Dictionary<System.String, System.Object> tmpN02 = (System.Collections.Generic.Dictionary<System.String, System.Object>)json["N02"];
        data.cCharLevelInfo = new CCharLevelInfo();
        // The level info is rebuilt as a new object and filled by its own converter, replacing any
        // earlier instance.
        Deserialize_CCharLevelInfo(ref data.cCharLevelInfo, tmpN02);
    }
        if ((json.ContainsKey("N04")) && json["N04"] != null) {
        System.Collections.Generic.List<System.Object> tmpN04 = (System.Collections.Generic.List<System.Object>)json["N04"];
        data.listSubCharInfo = new System.Collections.Generic.List<System.Int16>();
        foreach (System.Object val in tmpN04) {
    data.listSubCharInfo.Add(System.Convert.ToInt16(val));
    }
    }
        if ((json.ContainsKey("N05")) && json["N05"] != null) {
        // As with the clear type, this unboxing succeeds only when N05 holds a boxed long.
        data.eGrowCharBonusType = (EGROW_CHAR_BONUS_TYPE)(long)json["N05"];
    }
        if ((json.ContainsKey("N06")) && json["N06"] != null) {
        data.i32RemainGold = System.Convert.ToInt32(json["N06"]);
    }
        if ((json.ContainsKey("N09")) && json["N09"] != null) {
        System.Collections.Generic.List<System.Object> tmpN09 = (System.Collections.Generic.List<System.Object>)json["N09"];
        data.listUpdateMissionInfo = new System.Collections.Generic.List<CMissionInfo>();
        foreach (System.Object val in tmpN09) {
    System.Collections.Generic.Dictionary<System.String, System.Object> tmpVal = (System.Collections.Generic.Dictionary<System.String, System.Object>)val;
                    if (tmpVal != null) {
                        CMissionInfo newVal = new CMissionInfo();
                        Deserialize_CMissionInfo(ref newVal, tmpVal);
                        data.listUpdateMissionInfo.Add(newVal);
                    }
    }
    }
    }
        /// <summary>
        /// Builds R01 from the friend id strings and leaves out null entries. A null list omits R01
        /// entirely, while an empty list sends an empty one.
        /// </summary>
        public static void Serialize_CInviteFriendRequest(CInviteFriendRequest data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseRequest dataObject27 = data;
        if (dataObject27 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseRequest(dataObject27, ref json);
    }
        if (data.listFriendUID != null) {
            System.Collections.Generic.List<System.Object> listFriendUIDJson = new System.Collections.Generic.List<System.Object>();
            foreach (string listFriendUIDIter in data.listFriendUID) {
                if (listFriendUIDIter != null) {
                    listFriendUIDJson.Add(listFriendUIDIter);
                }
            }
            json["R01"] = listFriendUIDJson;
        }
    }
        public static void Deserialize_CInviteFriendRequest(ref CInviteFriendRequest data, System.Collections.Generic.Dictionary<string, object> json) {
        GarmeLia.Common.BaseRequest dataObject28 = data;
        if (dataObject28 != null)
        {
        GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref dataObject28, json);
    }
        if ((json.ContainsKey("R01")) && json["R01"] != null) {
        System.Collections.Generic.List<System.Object> tmpR01 = (System.Collections.Generic.List<System.Object>)json["R01"];
        data.listFriendUID = new System.Collections.Generic.List<System.String>();
        foreach (System.Object val in tmpR01) {
    // Elements are cast to string with no null check, so a null element is kept as a null entry,
    // whereas the serializer drops such entries. A non-string element throws InvalidCastException.
    data.listFriendUID.Add((string)val);
    }
    }
    }
        /// <summary>
        /// Writes the invited ids (N01), total invite count (N02), rewards (N03), mail count (N04)
        /// and missions (N05). N01, N03 and N05 are omitted when their lists are null; N02 and N04
        /// are always written, even when zero.
        /// </summary>
        public static void Serialize_CInviteFriendNotify(CInviteFriendNotify data, ref System.Collections.Generic.Dictionary<string, System.Object> json) {
        if (data == null) {
            return;
        }
        GarmeLia.Common.BaseNotify dataObject29 = data;
        if (dataObject29 != null)
        {
        GarmeLia.Common.JsonConvert.Serialize_BaseNotify(dataObject29, ref json);
    }
        if (data.listInviteFriends != null) {
            System.Collections.Generic.List<System.Object> listInviteFriendsJson = new System.Collections.Generic.List<System.Object>();
            foreach (string listInviteFriendsIter in data.listInviteFriends) {
                if (listInviteFriendsIter != null) {
                    listInviteFriendsJson.Add(listInviteFriendsIter);
                }
            }
            json["N01"] = listInviteFriendsJson;
        }
        json["N02"] = data.i32TotalInviteCnt;
        if (data.listRewardInfo != null) {
            System.Collections.Generic.List<System.Object> listRewardInfoJson = new System.Collections.Generic.List<System.Object>();
            foreach (CRewardInfo listRewardInfoIter in data.listRewardInfo) {
                // Each reward is serialized into its own dictionary by Serialize_CRewardInfo, and
                // null rewards are skipped.
                if (listRewardInfoIter != null) {
                    System.Collections.Generic.Dictionary<string, System.Object> listRewardInfoIterJson = new System.Collections.Generic.Dictionary<string, System.Object>();
                    Serialize_CRewardInfo(listRewardInfoIter, ref listRewardInfoIterJson);
                    listRewardInfoJson.Add(listRewardInfoIterJson);
                }
            }
            json["N03"] = listRewardInfoJson;
        }
        json["N04"] = data.i16MailCnt;
        if (data.listUpdateMissionInfo != null) {
            System.Collections.Generic.List<System.Object> listUpdateMissionInfoJson = new System.Collections.Generic.List<System.Object>();
            foreach (CMissionInfo listUpdateMissionInfoIter in data.listUpdateMissionInfo) {
                if (listUpdateMissionInfoIter != null) {
                    System.Collections.Generic.Dictionary<string, System.Object> listUpdateMissionInfoIterJson = new System.Collections.Generic.Dictionary<string, System.Object>();
                    Serialize_CMissionInfo(listUpdateMissionInfoIter, ref listUpdateMissionInfoIterJson);
                    listUpdateMissionInfoJson.Add(listUpdateMissionInfoIterJson);
                }
            }
            json["N05"] = listUpdateMissionInfoJson;
        }
    }
}
}
