/*
 * Converts game request and notify message objects to and from string-keyed dictionaries of plain
 * values, so they can go through a JSON layer. Each message type has a Serialize/Deserialize pair:
 * the base part (BaseRequest or BaseNotify) goes through the GarmeLia.Common converter first, then
 * the type's own fields go under short keys, "R01", "R02"… for requests and "N01", "N02"… for
 * notifies. Nested message objects become nested dictionaries and lists become List<object>, each
 * built by the matching converter for the element type. Deserialization reads each key only if it
 * is present and non-null and otherwise leaves the field as it was, so a caller can pass a
 * pre-initialised object and get its defaults kept. The key numbers are the wire format, so
 * renumbering or reordering them breaks compatibility with the other side.
 */
using BraveRix;
using GarmeLia.Common;
using System.Collections.Generic;

namespace SytaLin
{
    public partial class JsonConvert
    {
	/// <summary>
	/// Writes a rune-combine result into json, which the caller supplies and which is filled in
	/// place rather than replaced.
	/// </summary>
	public static void Serialize_CCombineRuneItemNotify(CCombineRuneItemNotify data, ref Dictionary<string, object> json)
	{
	    // A null message leaves json untouched, not even the base keys are written.
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		// Base keys are written before the type's own keys, so if a base key ever matched one
		// below, the value set here would be overwritten.
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = data.bIsSuccess;
	    json["N02"] = data.bIsGreateSuccess;
	    json["N03"] = data.i32RemainGold;
	    // A null list writes no N04 key at all, which the deserializer treats as "keep the current
	    // value" rather than "empty list"; an empty list still writes N04 as an empty
	    // List<object>.
	    if (data.listDelRuneSlot!=null) {
		var list = new List<object>();
		foreach (var item in data.listDelRuneSlot) {
		    list.Add(item);
		}
		json["N04"] = list;
            }

	    // The nested rune info is flattened into its own fresh dictionary and stored as one value
	    // under N05; when it is null, N05 is left out.
	    if (data.cCombineRuneInfo!=null) {
		var item = new Dictionary<string, object>();
		Serialize_CRecvRuneItemInfo(data.cCombineRuneInfo, ref item);
		json["N05"] = item;
            }

	}

	/// <summary>
	/// Fills an existing message from json; fields are assigned directly on data, so the caller
	/// passes an instance, not null.
	/// </summary>
	public static void Deserialize_CCombineRuneItemNotify(ref CCombineRuneItemNotify data, Dictionary<string, object> json)
	{
	    {
		BaseNotify baseData = data;
		if (baseData != null) {
		    // Base fields are read from the same flat dictionary as the own fields, mirroring how
		    // Serialize merged them into one level.
		    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);
		}
	    }
	
	    // A key that is absent or holds null leaves the field at whatever value data already had.
	    if (json.ContainsKey("N01") && json["N01"]!=null) {
		// Convert.ToBoolean accepts a bool or a number (non-zero gives true), so either form from
		// the JSON parser works.
		data.bIsSuccess = System.Convert.ToBoolean(json["N01"]);
            }
	    if (json.ContainsKey("N02") && json["N02"]!=null) {
		data.bIsGreateSuccess = System.Convert.ToBoolean(json["N02"]);
            }
	    if (json.ContainsKey("N03") && json["N03"]!=null) {
		// Convert.ToInt32 accepts the long a JSON parser usually yields, but throws
		// OverflowException outside the int range, for example 3000000000.
		data.i32RemainGold = System.Convert.ToInt32(json["N03"]);
            }
	    if (json.ContainsKey("N04") && json["N04"]!=null) {
		// The value must already be a List<object>, otherwise the cast throws
		// InvalidCastException; a new list replaces any existing one, so entries are never merged.
		var list = (List<object>)json["N04"];
		data.listDelRuneSlot = new List<short>();
		foreach (var item in list) {
		    // Each entry is narrowed to short; 40000 would throw OverflowException, while 1200 is
		    // stored as 1200.
		    data.listDelRuneSlot.Add(System.Convert.ToInt16(item));
		}
            }
	    if (json.ContainsKey("N05") && json["N05"]!=null) {
		var item = (Dictionary<string, object>)json["N05"];
		// A fresh object is created and then filled through the ref field, so any nested info
		// already on data is discarded.
		data.cCombineRuneInfo = new CRecvRuneItemInfo();
		Deserialize_CRecvRuneItemInfo(ref data.cCombineRuneInfo, item);
	    }
	}

	/// <summary>
	/// Writes a request that names one friend by player id under R01.
	/// </summary>
	public static void Serialize_CDeleteAcceptWaitingGameFriendRequest(CDeleteAcceptWaitingGameFriendRequest data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseRequest baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseData, ref json);
	    }

	    json["R01"] = data.i64FriendPID;
	}

	public static void Deserialize_CDeleteAcceptWaitingGameFriendRequest(ref CDeleteAcceptWaitingGameFriendRequest data, Dictionary<string, object> json)
	{
	    {
		BaseRequest baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("R01") && json["R01"]!=null) {
		// The id is widened or narrowed to long with Convert, so an int or long from the parser
		// both work.
		data.i64FriendPID = System.Convert.ToInt64(json["R01"]);
            }
	}

	/// <summary>
	/// Notify counterpart of the request above; the same field travels under N01 instead of R01
	/// because notifies use the N prefix.
	/// </summary>
	public static void Serialize_CDeleteAcceptWaitingGameFriendNotify(CDeleteAcceptWaitingGameFriendNotify data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = data.i64FriendPID;
	}

	public static void Deserialize_CDeleteAcceptWaitingGameFriendNotify(ref CDeleteAcceptWaitingGameFriendNotify data, Dictionary<string, object> json)
	{
	    {
		BaseNotify baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("N01") && json["N01"]!=null) {
		data.i64FriendPID = System.Convert.ToInt64(json["N01"]);
            }
	}

	/// <summary>
	/// Same single-id layout as the accept-waiting request, but a separate message type with its
	/// own pair of methods.
	/// </summary>
	public static void Serialize_CDeleteGameFriendRequest(CDeleteGameFriendRequest data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseRequest baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseData, ref json);
	    }

	    json["R01"] = data.i64FriendPID;
	}

	public static void Deserialize_CDeleteGameFriendRequest(ref CDeleteGameFriendRequest data, Dictionary<string, object> json)
	{
	    {
		BaseRequest baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("R01") && json["R01"]!=null) {
		data.i64FriendPID = System.Convert.ToInt64(json["R01"]);
            }
	}

	public static void Serialize_CDeleteGameFriendNotify(CDeleteGameFriendNotify data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = data.i64FriendPID;
	    // The count is a byte field and is stored boxed as a byte, which a JSON writer emits as a
	    // plain number.
	    json["N02"] = data.u8DailyDelGameFriendCnt;
	}

	public static void Deserialize_CDeleteGameFriendNotify(ref CDeleteGameFriendNotify data, Dictionary<string, object> json)
	{
	    {
		BaseNotify baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("N01") && json["N01"]!=null) {
		data.i64FriendPID = System.Convert.ToInt64(json["N01"]);
            }
	    if (json.ContainsKey("N02") && json["N02"]!=null) {
		// Convert.ToByte accepts 0 through 255; a value such as 256 or -1 throws
		// OverflowException.
		data.u8DailyDelGameFriendCnt = System.Convert.ToByte(json["N02"]);
            }
	}

	/// <summary>
	/// Writes an unequip request: a character slot and which equipment type to remove.
	/// </summary>
	public static void Serialize_CDetachEquipItemRequest(CDetachEquipItemRequest data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseRequest baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseData, ref json);
	    }

	    json["R01"] = data.i16CharSlot;
	    // The enum is stored as its int value, so the wire carries a number, not a name.
	    json["R02"] = (int)data.eEquipType;
	}

	public static void Deserialize_CDetachEquipItemRequest(ref CDetachEquipItemRequest data, Dictionary<string, object> json)
	{
	    {
		BaseRequest baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("R01") && json["R01"]!=null) {
		data.i16CharSlot = System.Convert.ToInt16(json["R01"]);
            }
	    if (json.ContainsKey("R02") && json["R02"]!=null) {
		// The unboxing cast only succeeds when the stored object is a boxed long, as a JSON parser
		// giving 64-bit integers produces; a boxed int, like the one Serialize stores, is not
		// accepted by this cast.
		data.eEquipType = (EEQUIP_TYPE)(long)json["R02"];
            }
	}

	/// <summary>
	/// Unequip result: the slot and type from the request plus the equipment slot, equipment id and
	/// item database id.
	/// </summary>
	public static void Serialize_CDetachEquipItemNotify(CDetachEquipItemNotify data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = data.i16CharSlot;
	    json["N02"] = (int)data.eEquipType;
	    json["N03"] = data.i16EquipSlot;
	    json["N04"] = data.i32EquipID;
	    json["N05"] = data.i64ItemDBID;
	}

	public static void Deserialize_CDetachEquipItemNotify(ref CDetachEquipItemNotify data, Dictionary<string, object> json)
	{
	    {
		BaseNotify baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("N01") && json["N01"]!=null) {
		data.i16CharSlot = System.Convert.ToInt16(json["N01"]);
            }
	    if (json.ContainsKey("N02") && json["N02"]!=null) {
		// Same boxed-long requirement as the request's enum field.
		data.eEquipType = (EEQUIP_TYPE)(long)json["N02"];
            }
	    if (json.ContainsKey("N03") && json["N03"]!=null) {
		data.i16EquipSlot = System.Convert.ToInt16(json["N03"]);
            }
	    if (json.ContainsKey("N04") && json["N04"]!=null) {
		data.i32EquipID = System.Convert.ToInt32(json["N04"]);
            }
	    if (json.ContainsKey("N05") && json["N05"]!=null) {
		data.i64ItemDBID = System.Convert.ToInt64(json["N05"]);
            }
	}

	/// <summary>
	/// Stone-detach request: a character slot and a skill id.
	/// </summary>
	public static void Serialize_CDetachStoneItemRequest(CDetachStoneItemRequest data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseRequest baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseData, ref json);
	    }

	    json["R01"] = data.i16CharSlot;
	    json["R02"] = data.i32SkillID;
	}

	public static void Deserialize_CDetachStoneItemRequest(ref CDetachStoneItemRequest data, Dictionary<string, object> json)
	{
	    {
		BaseRequest baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("R01") && json["R01"]!=null) {
		data.i16CharSlot = System.Convert.ToInt16(json["R01"]);
            }
	    if (json.ContainsKey("R02") && json["R02"]!=null) {
		data.i32SkillID = System.Convert.ToInt32(json["R02"]);
            }
	}

	/// <summary>
	/// Stone-detach result under N01 to N04, ending with the remaining diamond count.
	/// </summary>
	public static void Serialize_CDetachStoneItemNotify(CDetachStoneItemNotify data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = data.i16SkillStoneSlot;
	    json["N02"] = data.i32SkillStoneID;
	    json["N03"] = data.i16SkillLvl;
	    json["N04"] = data.i32RemainDiamond;
	}

	public static void Deserialize_CDetachStoneItemNotify(ref CDetachStoneItemNotify data, Dictionary<string, object> json)
	{
	    {
		BaseNotify baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("N01") && json["N01"]!=null) {
		data.i16SkillStoneSlot = System.Convert.ToInt16(json["N01"]);
            }
	    if (json.ContainsKey("N02") && json["N02"]!=null) {
		data.i32SkillStoneID = System.Convert.ToInt32(json["N02"]);
            }
	    if (json.ContainsKey("N03") && json["N03"]!=null) {
		// Skill level is narrowed to short, so the value must fit -32768 to 32767.
		data.i16SkillLvl = System.Convert.ToInt16(json["N03"]);
            }
	    if (json.ContainsKey("N04") && json["N04"]!=null) {
		data.i32RemainDiamond = System.Convert.ToInt32(json["N04"]);
            }
	}

	/// <summary>
	/// Rune-detach request: the item's database id and a byte rune index, which must fit 0 to 255
	/// when read back.
	/// </summary>
	public static void Serialize_CDetachRuneItemRequest(CDetachRuneItemRequest data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseRequest baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseData, ref json);
	    }

	    json["R01"] = data.i64ItemDBID;
	    json["R02"] = data.u8RuneIdx;
	}

	public static void Deserialize_CDetachRuneItemRequest(ref CDetachRuneItemRequest data, Dictionary<string, object> json)
	{
	    {
		BaseRequest baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("R01") && json["R01"]!=null) {
		data.i64ItemDBID = System.Convert.ToInt64(json["R01"]);
            }
	    if (json.ContainsKey("R02") && json["R02"]!=null) {
		data.u8RuneIdx = System.Convert.ToByte(json["R02"]);
            }
	}

	/// <summary>
	/// Rune-detach result: item id, rune index and slot, rune id and the remaining gold.
	/// </summary>
	public static void Serialize_CDetachRuneItemNotify(CDetachRuneItemNotify data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = data.i64ItemDBID;
	    json["N02"] = data.u8RuneIdx;
	    json["N03"] = data.i16RuneSlot;
	    json["N04"] = data.i32RuneID;
	    json["N05"] = data.i32RemainGold;
	}

	public static void Deserialize_CDetachRuneItemNotify(ref CDetachRuneItemNotify data, Dictionary<string, object> json)
	{
	    {
		BaseNotify baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("N01") && json["N01"]!=null) {
		data.i64ItemDBID = System.Convert.ToInt64(json["N01"]);
            }
	    if (json.ContainsKey("N02") && json["N02"]!=null) {
		data.u8RuneIdx = System.Convert.ToByte(json["N02"]);
            }
	    if (json.ContainsKey("N03") && json["N03"]!=null) {
		data.i16RuneSlot = System.Convert.ToInt16(json["N03"]);
            }
	    if (json.ContainsKey("N04") && json["N04"]!=null) {
		data.i32RuneID = System.Convert.ToInt32(json["N04"]);
            }
	    if (json.ContainsKey("N05") && json["N05"]!=null) {
		data.i32RemainGold = System.Convert.ToInt32(json["N05"]);
            }
	}

	/// <summary>
	/// Dismantle request: the equipment slot and a bool flag under R02.
	/// </summary>
	public static void Serialize_CDismantleEquipItemRequest(CDismantleEquipItemRequest data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseRequest baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseData, ref json);
	    }

	    json["R01"] = data.i16EquipSlot;
	    json["R02"] = data.bIs2thAgree;
	}

	public static void Deserialize_CDismantleEquipItemRequest(ref CDismantleEquipItemRequest data, Dictionary<string, object> json)
	{
	    {
		BaseRequest baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("R01") && json["R01"]!=null) {
		data.i16EquipSlot = System.Convert.ToInt16(json["R01"]);
            }
	    if (json.ContainsKey("R02") && json["R02"]!=null) {
		data.bIs2thAgree = System.Convert.ToBoolean(json["R02"]);
            }
	}

	/// <summary>
	/// Dismantle result with material counts, an optional nested rune info under N04 and a list of
	/// updated missions under N05.
	/// </summary>
	public static void Serialize_CDismantleEquipItemNotify(CDismantleEquipItemNotify data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = data.i16EquipSlot;
	    json["N02"] = data.i32IncEquipMaterialCnt;
	    json["N03"] = data.i32RemainEquipMaterialCnt;
	    if (data.cRuneInfo!=null) {
		var item = new Dictionary<string, object>();
		Serialize_CRecvRuneItemInfo(data.cRuneInfo, ref item);
		json["N04"] = item;
            }

	    // Null entries are skipped, so the written list can be shorter than the source; for
	    // example three missions with one null give two dictionaries.
	    if (data.listUpdateMissionInfo!=null) {
		var list = new List<object>();
		foreach (var item in data.listUpdateMissionInfo) {
		if (item!=null) {
		    var itemObj = new Dictionary<string, object>();
		    Serialize_CMissionInfo(item, ref itemObj);
		    list.Add(itemObj);
                }
		}
		json["N05"] = list;
            }

	}

	/// <summary>
	/// Reads the dismantle result; the rune info and the mission list are each rebuilt from scratch
	/// when their key is present.
	/// </summary>
	public static void Deserialize_CDismantleEquipItemNotify(ref CDismantleEquipItemNotify data, Dictionary<string, object> json)
	{
	    {
		BaseNotify baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("N01") && json["N01"]!=null) {
		data.i16EquipSlot = System.Convert.ToInt16(json["N01"]);
            }
	    if (json.ContainsKey("N02") && json["N02"]!=null) {
		data.i32IncEquipMaterialCnt = System.Convert.ToInt32(json["N02"]);
            }
	    if (json.ContainsKey("N03") && json["N03"]!=null) {
		data.i32RemainEquipMaterialCnt = System.Convert.ToInt32(json["N03"]);
            }
	    if (json.ContainsKey("N04") && json["N04"]!=null) {
		var item = (Dictionary<string, object>)json["N04"];
		data.cRuneInfo = new CRecvRuneItemInfo();
		Deserialize_CRecvRuneItemInfo(ref data.cRuneInfo, item);
	    }
	    if (json.ContainsKey("N05") && json["N05"]!=null) {
		var list = (List<object>)json["N05"];
		data.listUpdateMissionInfo = new List<CMissionInfo>();
		foreach (var item in list) {
		    // Each entry must be a Dictionary<string, object>; any other type throws
		    // InvalidCastException, while a null entry passes the cast and is then skipped.
		    var itemObj = (Dictionary<string, object>)item;
		if (itemObj!=null) {
		    var t = new CMissionInfo();
		    Deserialize_CMissionInfo(ref t, itemObj);
		    // Missions are appended in list order, so the result keeps the order they were sent
		    // in, minus nulls.
		    data.listUpdateMissionInfo.Add(t);
        	}
		}
	    }
	}

	/// <summary>
	/// End-of-game request for this mode: a game token plus a sticker id, reward gold and two clear
	/// counts.
	/// </summary>
	public static void Serialize_CEndGameForBreakDownStressRequest(CEndGameForBreakDownStressRequest data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseRequest baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseData, ref json);
	    }

	    json["R01"] = data.i32GameToken;
	    json["R02"] = data.i32StickerID;
	    // The reward gold is a short field, so on reading it must fit -32768 to 32767; 40000 would
	    // throw OverflowException.
	    json["R03"] = data.i16RewardGold;
	    json["R04"] = data.i16ClearNPCCnt;
	    json["R05"] = data.i16ClearObjectCnt;
	}

	public static void Deserialize_CEndGameForBreakDownStressRequest(ref CEndGameForBreakDownStressRequest data, Dictionary<string, object> json)
	{
	    {
		BaseRequest baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("R01") && json["R01"]!=null) {
		data.i32GameToken = System.Convert.ToInt32(json["R01"]);
            }
	    if (json.ContainsKey("R02") && json["R02"]!=null) {
		data.i32StickerID = System.Convert.ToInt32(json["R02"]);
            }
	    if (json.ContainsKey("R03") && json["R03"]!=null) {
		data.i16RewardGold = System.Convert.ToInt16(json["R03"]);
            }
	    if (json.ContainsKey("R04") && json["R04"]!=null) {
		data.i16ClearNPCCnt = System.Convert.ToInt16(json["R04"]);
            }
	    if (json.ContainsKey("R05") && json["R05"]!=null) {
		data.i16ClearObjectCnt = System.Convert.ToInt16(json["R05"]);
            }
	}

	/// <summary>
	/// Result for the same mode: remaining gold, an optional nested buff under N02 and an optional
	/// mission list under N03.
	/// </summary>
	public static void Serialize_CEndGameForBreakDownStressNotify(CEndGameForBreakDownStressNotify data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = data.i32RemainGold;
	    // When there is no buff, N02 is left out and a receiver keeps its current buff value.
	    if (data.cBuffInfo!=null) {
		var item = new Dictionary<string, object>();
		Serialize_CBuffInfo(data.cBuffInfo, ref item);
		json["N02"] = item;
            }

	    if (data.listUpdateMissionInfo!=null) {
		var list = new List<object>();
		foreach (var item in data.listUpdateMissionInfo) {
		if (item!=null) {
		    var itemObj = new Dictionary<string, object>();
		    Serialize_CMissionInfo(item, ref itemObj);
		    list.Add(itemObj);
                }
		}
		json["N03"] = list;
            }

	}

	/// <summary>
	/// Mirrors the serializer: each nested part is rebuilt only when its key is present and
	/// non-null.
	/// </summary>
	public static void Deserialize_CEndGameForBreakDownStressNotify(ref CEndGameForBreakDownStressNotify data, Dictionary<string, object> json)
	{
	    {
		BaseNotify baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("N01") && json["N01"]!=null) {
		data.i32RemainGold = System.Convert.ToInt32(json["N01"]);
            }
	    if (json.ContainsKey("N02") && json["N02"]!=null) {
		var item = (Dictionary<string, object>)json["N02"];
		data.cBuffInfo = new CBuffInfo();
		Deserialize_CBuffInfo(ref data.cBuffInfo, item);
	    }
	    if (json.ContainsKey("N03") && json["N03"]!=null) {
		var list = (List<object>)json["N03"];
		data.listUpdateMissionInfo = new List<CMissionInfo>();
		foreach (var item in list) {
		    // Entries that are not dictionaries throw on the cast; null entries are dropped by the
		    // check below.
		    var itemObj = (Dictionary<string, object>)item;
		if (itemObj!=null) {
		    var t = new CMissionInfo();
		    Deserialize_CMissionInfo(ref t, itemObj);
		    data.listUpdateMissionInfo.Add(t);
        	}
		}
	    }
	}

	/// <summary>
	/// Death-match end request: the game token and the stage-clear result as an enum value.
	/// </summary>
	public static void Serialize_CEndGameForDeathMatchRequest(CEndGameForDeathMatchRequest data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseRequest baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseData, ref json);
	    }

	    json["R01"] = data.i32GameToken;
	    json["R02"] = (int)data.eStageClearType;
	}

	public static void Deserialize_CEndGameForDeathMatchRequest(ref CEndGameForDeathMatchRequest data, Dictionary<string, object> json)
	{
	    {
		BaseRequest baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("R01") && json["R01"]!=null) {
		data.i32GameToken = System.Convert.ToInt32(json["R01"]);
            }
	    if (json.ContainsKey("R02") && json["R02"]!=null) {
		// Requires a boxed long, like every enum read in this class.
		data.eStageClearType = (ESTAGE_CLEAR_TYPE)(long)json["R02"];
            }
	}

	/// <summary>
	/// Death-match result; its keys go N01, N02, N04, N05 with no N03, and the deserializer reads
	/// the same set, so both sides must keep that gap.
	/// </summary>
	public static void Serialize_CEndGameForDeathMatchNotify(CEndGameForDeathMatchNotify data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = (int)data.eStageClearType;
	    json["N02"] = data.i32NextFloorID;
	    json["N04"] = data.i32RemainGold;
	    json["N05"] = data.i32RemainDeathMatchPoint;
	}

	public static void Deserialize_CEndGameForDeathMatchNotify(ref CEndGameForDeathMatchNotify data, Dictionary<string, object> json)
	{
	    {
		BaseNotify baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("N01") && json["N01"]!=null) {
		// Enum read via the boxed-long cast; any other boxed numeric type throws
		// InvalidCastException.
		data.eStageClearType = (ESTAGE_CLEAR_TYPE)(long)json["N01"];
            }
	    if (json.ContainsKey("N02") && json["N02"]!=null) {
		data.i32NextFloorID = System.Convert.ToInt32(json["N02"]);
            }
	    if (json.ContainsKey("N04") && json["N04"]!=null) {
		data.i32RemainGold = System.Convert.ToInt32(json["N04"]);
            }
	    if (json.ContainsKey("N05") && json["N05"]!=null) {
		data.i32RemainDeathMatchPoint = System.Convert.ToInt32(json["N05"]);
            }
	}

	/// <summary>
	/// Special-mode end request: game token, act and stage ids, clear type, clear time and two byte
	/// counters for cleared NPCs and bosses.
	/// </summary>
	public static void Serialize_CEndGameForSpecialModeRequest(CEndGameForSpecialModeRequest data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseRequest baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseData, ref json);
	    }

	    json["R01"] = data.i32GameToken;
	    json["R02"] = data.i32ActID;
	    json["R03"] = data.i32StageID;
	    json["R04"] = (int)data.eStageClearType;
	    json["R05"] = data.i16ClearTime;
	    json["R06"] = data.u8ClearNPCCnt;
	    // Both counters are bytes, so a receiver reading them back requires values from 0 to 255.
	    json["R07"] = data.u8ClearBossCnt;
	}

	public static void Deserialize_CEndGameForSpecialModeRequest(ref CEndGameForSpecialModeRequest data, Dictionary<string, object> json)
	{
	    {
		BaseRequest baseData = data;
		if (baseData != null) {
		    GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);
		}
	    }
	
	    if (json.ContainsKey("R01") && json["R01"]!=null) {
		data.i32GameToken = System.Convert.ToInt32(json["R01"]);
            }
	    if (json.ContainsKey("R02") && json["R02"]!=null) {
		data.i32ActID = System.Convert.ToInt32(json["R02"]);
            }
	    if (json.ContainsKey("R03") && json["R03"]!=null) {
		data.i32StageID = System.Convert.ToInt32(json["R03"]);
            }
	    if (json.ContainsKey("R04") && json["R04"]!=null) {
		// Same boxed-long requirement as the other enum fields.
		data.eStageClearType = (ESTAGE_CLEAR_TYPE)(long)json["R04"];
            }
	    if (json.ContainsKey("R05") && json["R05"]!=null) {
		// Clear time is narrowed to short, so it must lie between -32768 and 32767 or Convert
		// throws.
		data.i16ClearTime = System.Convert.ToInt16(json["R05"]);
            }
	    if (json.ContainsKey("R06") && json["R06"]!=null) {
		data.u8ClearNPCCnt = System.Convert.ToByte(json["R06"]);
            }
	    if (json.ContainsKey("R07") && json["R07"]!=null) {
		data.u8ClearBossCnt = System.Convert.ToByte(json["R07"]);
            }
	}

	/// <summary>
	/// Special-mode result: act and stage ids, clear type as int, an optional nested reward info
	/// under N04 and an optional mission list under N05.
	/// </summary>
	public static void Serialize_CEndGameForSpecialModeNotify(CEndGameForSpecialModeNotify data, ref Dictionary<string, object> json)
	{
	    if (data == null) return;

	    BaseNotify baseData = data;
	    if (baseData != null) {
		GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseData, ref json);
	    }

	    json["N01"] = data.i32ActID;
	    json["N02"] = data.i32StageID;
	    json["N03"] = (int)data.eStageClearType;
	    // The reward info becomes one nested dictionary; when it is null, N04 is left out
	    // entirely.
	    if (data.cRewardInfo!=null) {
		var item = new Dictionary<string, object>();
		Serialize_CProvideRewardsInfo(data.cRewardInfo, ref item);
		json["N04"] = item;
            }

	    // As in the other notifies, null missions are skipped, so the list under N05 holds only
	    // the non-null entries, in source order.
	    if (data.listUpdateMissionInfo!=null) {
		var list = new List<object>();
		foreach (var item in data.listUpdateMissionInfo) {
		if (item!=null) {
		    var itemObj = new Dictionary<string, object>();
		    Serialize_CMissionInfo(item, ref itemObj);
		    list.Add(itemObj);
                }
		}
		json["N05"] = list;
            }

	}
    }
}
