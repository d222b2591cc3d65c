/*
 * Converts friend, equipment, rune, skill-stone, boast, death-match and content-check request and
 * notify messages between typed objects and the string-keyed dictionaries that a JSON layer reads
 * and writes. Each Serialize method returns at once on null data. Otherwise it lets the
 * GarmeLia.Common base converter write the base-class fields into the same dictionary, then writes
 * its own fields under short positional keys: R01 upward for requests and N01 upward for notifies.
 * Each Deserialize method follows the same order and assigns a field only when its key is present
 * and not null, so absent keys leave whatever the object already held. Nested objects and lists go
 * through the per-type helpers of this partial class, one dictionary per element.
 */
using UnityEngine;
using System.Collections.Generic;
using BraveRix;
using GarmeLia.Common;

namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Fills the four friend lists of a friends-load notify, after the base-notify fields have
		/// been read from the same dictionary.
		/// </summary>
		public static void Deserialize_CLoadFriendsInfoNotify(ref CLoadFriendsInfoNotify data, Dictionary<string, object> json)
		{
            // The cast gives the same object seen as its base type. The base converter gets this
            // local by ref, so a reassignment inside it would not reach data.
            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _super, json);
            }

            // An absent or null N01 leaves listFriendInfo untouched. A present one always replaces
            // it with a fresh list, so an empty array clears the previous entries.
            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                // This direct cast throws InvalidCastException if the parser delivered anything
                // other than a List<object> for this key.
                List<object> listObj = (List<object>)json["N01"];
                data.listFriendInfo = new List<CFriendInfo>();
                foreach(object obj in listObj)
                {
                    // Elements must be dictionaries. A null element gives a null pairs and is
                    // skipped, so three elements with one null yield a list of two, while a
                    // non-dictionary element throws InvalidCastException.
                    var pairs = (Dictionary<string, object>)obj;
                    if (pairs != null)
                    {
                        // Each element gets a new instance, which the type's own helper fills
                        // through ref before it is added.
                        var tempData = new CFriendInfo();
                        JsonConvert.Deserialize_CFriendInfo(ref tempData, pairs);
                        data.listFriendInfo.Add(tempData);
                    }
                }
            }

            // Waiting-to-accept entries follow the same rules as N01: the list is replaced only
            // when the key holds a non-null list, and null elements are dropped.
            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                List<object> listObj = (List<object>)json["N02"];
                data.listAcceptWaitingFriendInfo = new List<CAcceptWaitingFriendInfo>();
                foreach(object obj in listObj)
                {
                    var pairs = (Dictionary<string, object>)obj;
                    if (pairs != null)
                    {
                        var tempData = new CAcceptWaitingFriendInfo();
                        JsonConvert.Deserialize_CAcceptWaitingFriendInfo(ref tempData, pairs);
                        data.listAcceptWaitingFriendInfo.Add(tempData);
                    }
                }
            }

            // Refresh-time entries under N03 are read the same way, each into its own new
            // CRefreshFriendTimeInfo.
            if (json.ContainsKey("N03") && json["N03"] != null)
            {
                List<object> listObj = (List<object>)json["N03"];
                data.listRefreshFriendTimeInfo = new List<CRefreshFriendTimeInfo>();
                foreach(object obj in listObj)
                {
                    var pairs = (Dictionary<string, object>)obj;
                    if (pairs != null)
                    {
                        var tempData = new CRefreshFriendTimeInfo();
                        JsonConvert.Deserialize_CRefreshFriendTimeInfo(ref tempData, pairs);
                        data.listRefreshFriendTimeInfo.Add(tempData);
                    }
                }
            }

            // N04 holds plain strings rather than nested objects, so each element is cast and
            // added directly, without a helper.
            if (json.ContainsKey("N04") && json["N04"] != null)
            {
                List<object> listObj = (List<object>)json["N04"];
                data.listInviteFriends = new List<string>();
                foreach(object obj in listObj)
                {
                    // Unlike the object lists, null elements are kept here, because casting null
                    // to string succeeds and adds a null entry. Any element that is not a string
                    // throws InvalidCastException.
                    data.listInviteFriends.Add((string)obj);
                }
            }
        }

		/// <summary>
		/// Writes the base-request fields, then the player level under R01.
		/// </summary>
		public static void Serialize_CRecommendFriendListRequest(CRecommendFriendListRequest data, ref Dictionary<string, object> json)
		{
			// Null data writes nothing and leaves json exactly as it was passed in.
			if(data == null)
			{
				return;
			}

            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                // The base fields go first into the same dictionary, so the caller receives one
                // flat map holding both the base keys and the derived keys.
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_super, ref json);
            }
			// The level is stored as a boxed byte. The matching Deserialize reads it back through
			// Convert.ToByte, which accepts this box or any other numeric box.
			json["R01"] = data.u8PlayerLvl;
		}

		/// <summary>
		/// Reads the base-request fields, then R01 into the player level.
		/// </summary>
		public static void Deserialize_CRecommendFriendListRequest(ref CRecommendFriendListRequest data, Dictionary<string, object> json)
		{
            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _super, json);
            }
            // A missing or null R01 keeps the level already in data, so reading into a reused
            // object can leave a stale value.
            if (json.ContainsKey("R01") && json["R01"] != null)
            {
                // Convert.ToByte accepts any numeric box. A parsed long 45 gives 45, but 300 or -1
                // throws OverflowException, and a double such as 2.5 rounds to even, giving 2.
                data.u8PlayerLvl = System.Convert.ToByte(json["R01"]);
            }
        }

		/// <summary>
		/// Writes each recommended friend as its own nested dictionary inside a list under N01.
		/// </summary>
		public static void Serialize_CRecommendFriendListNotify(CRecommendFriendListNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_super, ref json);
            }

			// A null list writes no N01 at all, while an empty list writes an empty one. On
			// reading, the first keeps the field as it was and the second replaces it with an
			// empty list.
			if(data.listRecommendFriendInfo != null)
			{
				List<object> listObj = new List<object>();
				foreach(var itr in data.listRecommendFriendInfo)
				{
					// Null entries are dropped, so the list [a, null, b] is written as two
					// dictionaries and read back as two items.
					if(itr != null)
					{
						Dictionary<string, object> pairs = new Dictionary<string, object>();
						JsonConvert.Serialize_CRecommendFriend(itr, ref pairs);
						listObj.Add(pairs);
					}
				}
				// The key is set only after the loop, so N01 never holds a partly built list.
				json["N01"] = listObj;
			}
		}

		/// <summary>
		/// Rebuilds the recommended-friend list from N01, one new CRecommendFriend for each
		/// dictionary element.
		/// </summary>
		public static void Deserialize_CRecommendFriendListNotify(ref CRecommendFriendListNotify data, Dictionary<string, object> json)
		{
            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _super, json);
            }

            // Only a present, non-null N01 replaces listRecommendFriendInfo. Otherwise the
            // existing list, or null, stays.
            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                List<object> listObj = (List<object>)json["N01"];
                data.listRecommendFriendInfo = new List<CRecommendFriend>();
                foreach(object obj in listObj)
                {
                    // The explicit cast throws on a non-dictionary element. A null element is
                    // skipped, not added.
                    var pairs = (Dictionary<string, object>)obj;
                    if (pairs != null)
                    {
                        var tempData = new CRecommendFriend();
                        JsonConvert.Deserialize_CRecommendFriend(ref tempData, pairs);
                        data.listRecommendFriendInfo.Add(tempData);
                    }
                }
            }
        }

		/// <summary>
		/// Sends the id of the friend to accept under R01, as a boxed long.
		/// </summary>
		public static void Serialize_CAcceptGameFriendRequest(CAcceptGameFriendRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_super, ref json);
            }
			json["R01"] = data.i64FriendPID;
		}

		/// <summary>
		/// Reads the friend id back from R01 after the base-request fields.
		/// </summary>
		public static void Deserialize_CAcceptGameFriendRequest(ref CAcceptGameFriendRequest data, Dictionary<string, object> json)
		{
            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _super, json);
            }
            if (json.ContainsKey("R01") && json["R01"] != null)
            {
                // Convert.ToInt64 accepts any numeric box, so a parser that gives int, long or
                // double all work. A double is rounded to the nearest integer, with halves going
                // to even.
                data.i64FriendPID = System.Convert.ToInt64(json["R01"]);
            }
        }

		/// <summary>
		/// Writes the accepted friend as one nested dictionary under N01 and the updated missions
		/// as a list under N02. Each part is omitted when its field is null.
		/// </summary>
		public static void Serialize_CAcceptGameFriendNotify(CAcceptGameFriendNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_super, ref json);
            }

			// A null friend writes no N01, and the reader then leaves its cFriendInfo untouched.
			if(data.cFriendInfo != null)
			{
				Dictionary<string, object> pairs = new Dictionary<string, object>();
				JsonConvert.Serialize_CFriendInfo(data.cFriendInfo, ref pairs);
				json["N01"] = pairs;
			}
			// Mission entries that are null are dropped, so N02 may hold fewer dictionaries than
			// the source list has items.
			if(data.listUpdateMissionInfo != null)
			{
				List<object> listObj = new List<object>();
				foreach(var itr in data.listUpdateMissionInfo)
				{
					if(itr != null)
					{
						Dictionary<string, object> pairs = new Dictionary<string, object>();
						JsonConvert.Serialize_CMissionInfo(itr, ref pairs);
						listObj.Add(pairs);
					}
				}
				json["N02"] = listObj;
			}
		}

		/// <summary>
		/// Reads the accepted friend from N01 and the updated missions from N02, each only when the
		/// key holds a non-null value.
		/// </summary>
		public static void Deserialize_CAcceptGameFriendNotify(ref CAcceptGameFriendNotify data, Dictionary<string, object> json)
		{
            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _super, json);
            }

            // N01 must be a dictionary, or the cast throws. A fresh CFriendInfo replaces any
            // existing one before the helper fills it.
            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                Dictionary<string, object> pairs = (Dictionary<string, object>)json["N01"];
                data.cFriendInfo = new CFriendInfo();
                // The field itself is passed by ref, so if the helper swaps the instance, the new
                // one is what ends up stored in data.
                JsonConvert.Deserialize_CFriendInfo(ref data.cFriendInfo, pairs);
            }

            // Mission updates are rebuilt into a new list, with null elements skipped and
            // non-dictionary elements throwing.
            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                List<object> listObj = (List<object>)json["N02"];
                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach(object obj in listObj)
                {
                    var pairs = (Dictionary<string, object>)obj;
                    if (pairs != null)
                    {
                        var tempData = new CMissionInfo();
                        JsonConvert.Deserialize_CMissionInfo(ref tempData, pairs);
                        data.listUpdateMissionInfo.Add(tempData);
                    }
                }
            }
        }

		/// <summary>
		/// Identifies an equip action by character slot (R01) and equipment slot (R02). Both are
		/// 16-bit values.
		/// </summary>
		public static void Serialize_CAttachEquipItemRequest(CAttachEquipItemRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_super, ref json);
            }
			json["R01"] = data.i16CharSlot;
			json["R02"] = data.i16EquipSlot;
		}

		/// <summary>
		/// Reads both slots back, each independently, so a dictionary with only R02 updates just
		/// the equipment slot.
		/// </summary>
		public static void Deserialize_CAttachEquipItemRequest(ref CAttachEquipItemRequest data, Dictionary<string, object> json)
		{
            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _super, json);
            }
            if (json.ContainsKey("R01") && json["R01"] != null)
            {
                // Convert.ToInt16 throws OverflowException outside -32768 to 32767, so a slot
                // value of 40000 fails instead of wrapping.
                data.i16CharSlot = System.Convert.ToInt16(json["R01"]);
            }
            if (json.ContainsKey("R02") && json["R02"] != null)
            {
                data.i16EquipSlot = System.Convert.ToInt16(json["R02"]);
            }
        }

		/// <summary>
		/// Writes the outcome of an equip: both slots, the equipment type, the equip id and the
		/// item DB id. When present, the detached item goes under N06.
		/// </summary>
		public static void Serialize_CAttachEquipItemNotify(CAttachEquipItemNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_super, ref json);
            }
			json["N01"] = data.i16CharSlot;
			json["N02"] = data.i16EquipSlot;
			// The enum goes out as its int value. The reader converts it back by unboxing to long
			// and then casting to the enum.
			json["N03"] = (int)data.eEquipType;
			json["N04"] = data.i32EquipID;
			json["N05"] = data.i64ItemDBID;
			// A null detached-item entry writes no N06, and the reader then keeps its own
			// cDetachEquipItemInfo.
			if(data.cDetachEquipItemInfo != null)
			{
				Dictionary<string, object> pairs = new Dictionary<string, object>();
				JsonConvert.Serialize_CDetachEquipItemInfo(data.cDetachEquipItemInfo, ref pairs);
				json["N06"] = pairs;
			}
		}

		/// <summary>
		/// Reads the equip outcome. Scalar keys N01 to N05 come first, and the optional nested
		/// detached item comes last.
		/// </summary>
		public static void Deserialize_CAttachEquipItemNotify(ref CAttachEquipItemNotify data, Dictionary<string, object> json)
		{
            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _super, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                data.i16CharSlot = System.Convert.ToInt16(json["N01"]);
            }

            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                data.i16EquipSlot = System.Convert.ToInt16(json["N02"]);
            }

            if (json.ContainsKey("N03") && json["N03"] != null)
            {
                // Unlike the Convert calls, this unbox needs the stored object to be exactly a
                // boxed long, as a parser that reads every integer as long would give. A boxed int
                // or double throws InvalidCastException. The enum cast does no range check, so an
                // undefined number is kept as it is.
                data.eEquipType = (EEQUIP_TYPE)(long)json["N03"];
            }

            if (json.ContainsKey("N04") && json["N04"] != null)
            {
                data.i32EquipID = System.Convert.ToInt32(json["N04"]);
            }

            if (json.ContainsKey("N05") && json["N05"] != null)
            {
                data.i64ItemDBID = System.Convert.ToInt64(json["N05"]);
            }

            // N06 must be a dictionary. A new CDetachEquipItemInfo is created and filled by ref
            // through its helper.
            if (json.ContainsKey("N06") && json["N06"] != null)
            {
                Dictionary<string, object> pairs = (Dictionary<string, object>)json["N06"];
                data.cDetachEquipItemInfo = new CDetachEquipItemInfo();
                JsonConvert.Deserialize_CDetachEquipItemInfo(ref data.cDetachEquipItemInfo, pairs);
            }
        }

		/// <summary>
		/// Targets a rune by item DB id (R01), rune index (R02, one byte) and rune slot (R03,
		/// 16-bit).
		/// </summary>
		public static void Serialize_CAttachRuneItemRequest(CAttachRuneItemRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_super, ref json);
            }
			json["R01"] = data.i64ItemDBID;
			json["R02"] = data.u8RuneIdx;
			json["R03"] = data.i16RuneSlot;
		}

		/// <summary>
		/// Reads the three rune keys back. Each one that is missing or null leaves its field
		/// unchanged.
		/// </summary>
		public static void Deserialize_CAttachRuneItemRequest(ref CAttachRuneItemRequest data, Dictionary<string, object> json)
		{
            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _super, json);
            }
            if (json.ContainsKey("R01") && json["R01"] != null)
            {
                data.i64ItemDBID = System.Convert.ToInt64(json["R01"]);
            }
            if (json.ContainsKey("R02") && json["R02"] != null)
            {
                // The index must fit in a byte. A value of 256 or a negative value throws
                // OverflowException.
                data.u8RuneIdx = System.Convert.ToByte(json["R02"]);
            }
            if (json.ContainsKey("R03") && json["R03"] != null)
            {
                data.i16RuneSlot = System.Convert.ToInt16(json["R03"]);
            }
        }

		/// <summary>
		/// Always writes N01 to N06 as scalars, so zero values are still sent. N07 carries the
		/// mission updates only when that list is not null.
		/// </summary>
		public static void Serialize_CAttachRuneItemNotify(CAttachRuneItemNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_super, ref json);
            }
			json["N01"] = data.i64ItemDBID;
			json["N02"] = data.u8RuneIdx;
			json["N03"] = data.i16RuneSlot;
			json["N04"] = data.i32RuneID;
			json["N05"] = data.i32RuneData;
			json["N06"] = data.i32RemainGold;
			if(data.listUpdateMissionInfo != null)
			{
				List<object> listObj = new List<object>();
				foreach(var itr in data.listUpdateMissionInfo)
				{
					if(itr != null)
					{
						Dictionary<string, object> pairs = new Dictionary<string, object>();
						JsonConvert.Serialize_CMissionInfo(itr, ref pairs);
						listObj.Add(pairs);
					}
				}
				json["N07"] = listObj;
			}
		}

		/// <summary>
		/// Reads the rune-attach result and then any mission updates. Scalar keys are independent
		/// of one another.
		/// </summary>
		public static void Deserialize_CAttachRuneItemNotify(ref CAttachRuneItemNotify data, Dictionary<string, object> json)
		{
            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _super, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                data.i64ItemDBID = System.Convert.ToInt64(json["N01"]);
            }

            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                data.u8RuneIdx = System.Convert.ToByte(json["N02"]);
            }

            if (json.ContainsKey("N03") && json["N03"] != null)
            {
                data.i16RuneSlot = System.Convert.ToInt16(json["N03"]);
            }

            if (json.ContainsKey("N04") && json["N04"] != null)
            {
                data.i32RuneID = System.Convert.ToInt32(json["N04"]);
            }

            if (json.ContainsKey("N05") && json["N05"] != null)
            {
                data.i32RuneData = System.Convert.ToInt32(json["N05"]);
            }

            if (json.ContainsKey("N06") && json["N06"] != null)
            {
                data.i32RemainGold = System.Convert.ToInt32(json["N06"]);
            }

            // Mission updates replace the existing list only when N07 holds a non-null list. Null
            // elements are skipped.
            if (json.ContainsKey("N07") && json["N07"] != null)
            {
                List<object> listObj = (List<object>)json["N07"];
                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach(object obj in listObj)
                {
                    var pairs = (Dictionary<string, object>)obj;
                    if (pairs != null)
                    {
                        var tempData = new CMissionInfo();
                        JsonConvert.Deserialize_CMissionInfo(ref tempData, pairs);
                        data.listUpdateMissionInfo.Add(tempData);
                    }
                }
            }
        }

		/// <summary>
		/// Identifies a skill-stone attach by character slot (R01), skill id (R02) and stone slot
		/// (R03).
		/// </summary>
		public static void Serialize_CAttachStoneItemRequest(CAttachStoneItemRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_super, ref json);
            }
			json["R01"] = data.i16CharSlot;
			json["R02"] = data.i32SkillID;
			json["R03"] = data.i16SkillStoneSlot;
		}

		/// <summary>
		/// Reads the three stone-attach keys back, each only when it is present and not null.
		/// </summary>
		public static void Deserialize_CAttachStoneItemRequest(ref CAttachStoneItemRequest data, Dictionary<string, object> json)
		{
            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _super, json);
            }
            if (json.ContainsKey("R01") && json["R01"] != null)
            {
                data.i16CharSlot = System.Convert.ToInt16(json["R01"]);
            }
            if (json.ContainsKey("R02") && json["R02"] != null)
            {
                data.i32SkillID = System.Convert.ToInt32(json["R02"]);
            }
            if (json.ContainsKey("R03") && json["R03"] != null)
            {
                data.i16SkillStoneSlot = System.Convert.ToInt16(json["R03"]);
            }
        }

		/// <summary>
		/// Writes the stone slot, stone id, skill level and remaining gold as scalars. N05 carries
		/// the mission updates only when they are not null.
		/// </summary>
		public static void Serialize_CAttachStoneItemNotify(CAttachStoneItemNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_super, ref json);
            }
			json["N01"] = data.i16SkillStoneSlot;
			json["N02"] = data.i32SkillStoneID;
			json["N03"] = data.i16SkillLvl;
			json["N04"] = data.i32RemainGold;
			if(data.listUpdateMissionInfo != null)
			{
				List<object> listObj = new List<object>();
				foreach(var itr in data.listUpdateMissionInfo)
				{
					if(itr != null)
					{
						Dictionary<string, object> pairs = new Dictionary<string, object>();
						JsonConvert.Serialize_CMissionInfo(itr, ref pairs);
						listObj.Add(pairs);
					}
				}
				json["N05"] = listObj;
			}
		}

		/// <summary>
		/// Reads the stone-attach result. The skill level goes through Convert.ToInt16, so values
		/// above 32767 throw.
		/// </summary>
		public static void Deserialize_CAttachStoneItemNotify(ref CAttachStoneItemNotify data, Dictionary<string, object> json)
		{
            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _super, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                data.i16SkillStoneSlot = System.Convert.ToInt16(json["N01"]);
            }

            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                data.i32SkillStoneID = System.Convert.ToInt32(json["N02"]);
            }

            if (json.ContainsKey("N03") && json["N03"] != null)
            {
                data.i16SkillLvl = System.Convert.ToInt16(json["N03"]);
            }

            if (json.ContainsKey("N04") && json["N04"] != null)
            {
                data.i32RemainGold = System.Convert.ToInt32(json["N04"]);
            }

            // N05 is rebuilt as a new mission list, one CMissionInfo for each dictionary element.
            if (json.ContainsKey("N05") && json["N05"] != null)
            {
                List<object> listObj = (List<object>)json["N05"];
                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach(object obj in listObj)
                {
                    var pairs = (Dictionary<string, object>)obj;
                    if (pairs != null)
                    {
                        var tempData = new CMissionInfo();
                        JsonConvert.Deserialize_CMissionInfo(ref tempData, pairs);
                        data.listUpdateMissionInfo.Add(tempData);
                    }
                }
            }
        }

		/// <summary>
		/// Carries only the boast type, sent under R01 as its int value.
		/// </summary>
		public static void Serialize_CBoastToFriendRequest(CBoastToFriendRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_super, ref json);
            }
			json["R01"] = (int)data.eBoastType;
		}

		/// <summary>
		/// Reads the boast type back from R01 after the base-request fields.
		/// </summary>
		public static void Deserialize_CBoastToFriendRequest(ref CBoastToFriendRequest data, Dictionary<string, object> json)
		{
            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _super, json);
            }
            if (json.ContainsKey("R01") && json["R01"] != null)
            {
                // Same unbox rule as the other enums: R01 must hold a boxed long, or the unbox
                // throws InvalidCastException.
                data.eBoastType = (EBOAST_TYPE)(long)json["R01"];
            }
        }

		/// <summary>
		/// Writes the boast info under N01 only when it is present. The remaining gold under N02 is
		/// always written, even when it is zero.
		/// </summary>
		public static void Serialize_CBoastToFriendNotify(CBoastToFriendNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_super, ref json);
            }

			if(data.cBoastInfo != null)
			{
				Dictionary<string, object> pairs = new Dictionary<string, object>();
				JsonConvert.Serialize_CBoastInfo(data.cBoastInfo, ref pairs);
				json["N01"] = pairs;
			}
			json["N02"] = data.i32RemainGold;
		}

		/// <summary>
		/// Reads the optional nested boast info, then the remaining gold.
		/// </summary>
		public static void Deserialize_CBoastToFriendNotify(ref CBoastToFriendNotify data, Dictionary<string, object> json)
		{
            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _super, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                // N01 must be a dictionary. A new CBoastInfo replaces the old one and is filled
                // through ref to the field.
                Dictionary<string, object> pairs = (Dictionary<string, object>)json["N01"];
                data.cBoastInfo = new CBoastInfo();
                JsonConvert.Deserialize_CBoastInfo(ref data.cBoastInfo, pairs);
            }

            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                data.i32RemainGold = System.Convert.ToInt32(json["N02"]);
            }
        }

		/// <summary>
		/// Writes the reset count as a byte under N01 and the floor id under N02. Both are always
		/// present when data is not null.
		/// </summary>
		public static void Serialize_CResetDeathMatchInfoNotify(CResetDeathMatchInfoNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_super, ref json);
            }
			json["N01"] = data.u8ResetCnt;
			json["N02"] = data.i32FloorID;
		}

		/// <summary>
		/// Reads the reset count and floor id. Either key may be missing, and its field then keeps
		/// its prior value.
		/// </summary>
		public static void Deserialize_CResetDeathMatchInfoNotify(ref CResetDeathMatchInfoNotify data, Dictionary<string, object> json)
		{
            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _super, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                // The reset count must lie within 0 to 255. For example, a parsed 3 gives 3, while
                // 256 throws OverflowException.
                data.u8ResetCnt = System.Convert.ToByte(json["N01"]);
            }

            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                data.i32FloorID = System.Convert.ToInt32(json["N02"]);
            }
        }

		/// <summary>
		/// Sends ten keys, R01 to R10: the game type as an int, then the character slot, id, level,
		/// reinforce level and five combat stats.
		/// </summary>
		public static void Serialize_CCheckValidContentsDataRequest(CCheckValidContentsDataRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_super, ref json);
            }
			// The enum is written as int, while the reader unboxes a long. Only a parser that
			// turns the int into a boxed long makes the value readable.
			json["R01"] = (int)data.eGameType;
			json["R02"] = data.i16CharSlot;
			json["R03"] = data.i32CharID;
			json["R04"] = data.u8CharLvl;
			json["R05"] = data.u8ReinforceLvl;
			json["R06"] = data.i32AttackPower;
			json["R07"] = data.i32DefencePower;
			json["R08"] = data.i32AttackSpeed;
			json["R09"] = data.i32CriticalRate;
			json["R10"] = data.i32CriticalPower;
		}

		/// <summary>
		/// Reads each of the ten keys on its own, so a dictionary holding only R06 updates just the
		/// attack power and leaves the other fields alone.
		/// </summary>
		public static void Deserialize_CCheckValidContentsDataRequest(ref CCheckValidContentsDataRequest data, Dictionary<string, object> json)
		{
            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _super, json);
            }
            if (json.ContainsKey("R01") && json["R01"] != null)
            {
                // The value must be a boxed long, or the unbox throws. Any number is accepted as
                // an EGAME_TYPE, whether or not it is defined.
                data.eGameType = (EGAME_TYPE)(long)json["R01"];
            }
            if (json.ContainsKey("R02") && json["R02"] != null)
            {
                data.i16CharSlot = System.Convert.ToInt16(json["R02"]);
            }
            if (json.ContainsKey("R03") && json["R03"] != null)
            {
                data.i32CharID = System.Convert.ToInt32(json["R03"]);
            }
            if (json.ContainsKey("R04") && json["R04"] != null)
            {
                // The character level and reinforce level are bytes, so each must lie within 0 to
                // 255, or Convert.ToByte throws.
                data.u8CharLvl = System.Convert.ToByte(json["R04"]);
            }
            if (json.ContainsKey("R05") && json["R05"] != null)
            {
                data.u8ReinforceLvl = System.Convert.ToByte(json["R05"]);
            }
            if (json.ContainsKey("R06") && json["R06"] != null)
            {
                data.i32AttackPower = System.Convert.ToInt32(json["R06"]);
            }
            if (json.ContainsKey("R07") && json["R07"] != null)
            {
                data.i32DefencePower = System.Convert.ToInt32(json["R07"]);
            }
            if (json.ContainsKey("R08") && json["R08"] != null)
            {
                data.i32AttackSpeed = System.Convert.ToInt32(json["R08"]);
            }
            if (json.ContainsKey("R09") && json["R09"] != null)
            {
                data.i32CriticalRate = System.Convert.ToInt32(json["R09"]);
            }
            if (json.ContainsKey("R10") && json["R10"] != null)
            {
                data.i32CriticalPower = System.Convert.ToInt32(json["R10"]);
            }
        }

		/// <summary>
		/// Names the two slots to combine: the main slot under R01 and the sub slot under R02.
		/// </summary>
		public static void Serialize_CCombineEquipItemRequest(CCombineEquipItemRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_super, ref json);
            }
			json["R01"] = data.i16MainSlot;
			json["R02"] = data.i16SubSlot;
		}

		/// <summary>
		/// Reads the main and sub slot back, each as a 16-bit value.
		/// </summary>
		public static void Deserialize_CCombineEquipItemRequest(ref CCombineEquipItemRequest data, Dictionary<string, object> json)
		{
            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _super, json);
            }
            if (json.ContainsKey("R01") && json["R01"] != null)
            {
                data.i16MainSlot = System.Convert.ToInt16(json["R01"]);
            }
            if (json.ContainsKey("R02") && json["R02"] != null)
            {
                data.i16SubSlot = System.Convert.ToInt16(json["R02"]);
            }
        }

		/// <summary>
		/// Always writes seven scalars: the new equip's slot, id and DB id, both source slots, the
		/// remaining material count and the remaining gold.
		/// </summary>
		public static void Serialize_CCombineEquipItemNotify(CCombineEquipItemNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_super, ref json);
            }
			json["N01"] = data.i16CombineEquipSlot;
			json["N02"] = data.i32CombineEquipID;
			json["N03"] = data.i64CombineEquipDBID;
			json["N04"] = data.i16MainSlot;
			json["N05"] = data.i16SubSlot;
			json["N06"] = data.i32RemainEquipMaterialCnt;
			json["N07"] = data.i32RemainGold;
		}

		/// <summary>
		/// Reads the combine result key by key. A missing key leaves that field as it was, so
		/// reusing an object can mix old and new values.
		/// </summary>
		public static void Deserialize_CCombineEquipItemNotify(ref CCombineEquipItemNotify data, Dictionary<string, object> json)
		{
            BaseNotify _super = (BaseNotify)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _super, json);
            }

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                data.i16CombineEquipSlot = System.Convert.ToInt16(json["N01"]);
            }

            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                data.i32CombineEquipID = System.Convert.ToInt32(json["N02"]);
            }

            if (json.ContainsKey("N03") && json["N03"] != null)
            {
                // The DB id is read as 64-bit, so large ids are read whole, whether the parser
                // boxed them as long or as int.
                data.i64CombineEquipDBID = System.Convert.ToInt64(json["N03"]);
            }

            if (json.ContainsKey("N04") && json["N04"] != null)
            {
                data.i16MainSlot = System.Convert.ToInt16(json["N04"]);
            }

            if (json.ContainsKey("N05") && json["N05"] != null)
            {
                data.i16SubSlot = System.Convert.ToInt16(json["N05"]);
            }

            if (json.ContainsKey("N06") && json["N06"] != null)
            {
                data.i32RemainEquipMaterialCnt = System.Convert.ToInt32(json["N06"]);
            }

            if (json.ContainsKey("N07") && json["N07"] != null)
            {
                data.i32RemainGold = System.Convert.ToInt32(json["N07"]);
            }
        }

		/// <summary>
		/// Uses the same two-key layout as the equip combine request: the main slot under R01 and
		/// the sub slot under R02.
		/// </summary>
		public static void Serialize_CCombineRuneItemRequest(CCombineRuneItemRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_super, ref json);
            }
			json["R01"] = data.i16MainSlot;
			json["R02"] = data.i16SubSlot;
		}

		/// <summary>
		/// Reads the two rune slots back. Either may be absent and is then left unchanged.
		/// </summary>
		public static void Deserialize_CCombineRuneItemRequest(ref CCombineRuneItemRequest data, Dictionary<string, object> json)
		{
            BaseRequest _super = (BaseRequest)data;
            if(_super != null)
            {
                GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _super, json);
            }
            if (json.ContainsKey("R01") && json["R01"] != null)
            {
                data.i16MainSlot = System.Convert.ToInt16(json["R01"]);
            }
            if (json.ContainsKey("R02") && json["R02"] != null)
            {
                data.i16SubSlot = System.Convert.ToInt16(json["R02"]);
            }
        }
	}
}
