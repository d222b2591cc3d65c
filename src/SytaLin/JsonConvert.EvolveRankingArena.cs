/*
 * Converts request and notify message objects to and from string-keyed dictionaries of boxed
 * values. There is one static Serialize_ and/or Deserialize_ method per message type, all in the
 * partial JsonConvert class. Every method first hands the object, viewed as BaseRequest or
 * BaseNotify, to the matching GarmeLia.Common.JsonConvert method for the inherited fields. It then
 * writes or reads the message's own fields under positional keys: R01, R02… for requests and N01,
 * N02… for notifies. Nested object lists pass through per-element methods such as
 * Serialize_CMissionInfo, and each element becomes its own dictionary inside a List<object>.
 * Serializers skip null objects, strings and lists. Deserializers leave a field unchanged when its
 * key is missing or null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using BraveRix;
using GarmeLia.Common;
namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Fills an existing CEvolveCharNotify in place, so data must be non-null. The base step is
		/// silently skipped when the as-cast yields null, but the field assignments that follow
		/// dereference data directly. Fields whose keys are absent or null keep their prior values.
		/// </summary>
		public static void Deserialize_CEvolveCharNotify(ref CEvolveCharNotify data, Dictionary<string , object> json)
		{
			// Base fields are read through a BaseNotify view of the same object. The ref argument
			// refers to this local, so if the callee replaced the reference, data itself would not
			// change.
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				// Convert.ToInt16 accepts any boxed numeric type or numeric string. A value
				// outside -32768..32767, such as 40000, throws OverflowException instead of
				// wrapping, and fields already assigned above stay assigned.
				data.i16MainSlot = Convert.ToInt16(json["N01" ]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null)
			{
				// Convert.ToByte throws OverflowException outside 0..255, so a grade of 256 or -1
				// stops the method here with the main slot already set.
				data.u8CurGrade = Convert.ToByte(json["N02" ]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null)
			{
				data.u8CharLvl = Convert.ToByte(json["N03" ]);
			}
			if (json.ContainsKey("N04") && json["N04"] != null)
			{
				data.u8ReinforcerLvl = Convert.ToByte(json["N04" ]);
			}
			if (json.ContainsKey("N05") && json["N05"] != null)
			{
				// The direct cast needs the value to be exactly a List<object>; an array or other
				// collection throws InvalidCastException. The field is replaced with a new list
				// rather than appended to, so an empty list on the wire gives an empty, non-null
				// field.
				List<System.Object> _resultListOpenSkill = (List<System.Object>)json["N05"];
				data.listOpenSkill = new List<Int32>();
				foreach (System.Object _resultItem in _resultListOpenSkill)
				{
					// Each element is converted on its own. A fractional double is rounded to even
					// by Convert.ToInt32, so 2.5 becomes 2 and 3.5 becomes 4.
					data.listOpenSkill.Add(Convert.ToInt32(_resultItem));
				}
			}
			if (json.ContainsKey("N06") && json["N06"] != null)
			{
				List<System.Object> _resultListSubSlot = (List<System.Object>)json["N06"];
				data.listSubSlot = new List<Int16>();
				foreach (System.Object _resultItem in _resultListSubSlot)
				{
					// Same per-element conversion as above, narrowed to Int16, so every sub-slot
					// value must fit -32768..32767.
					data.listSubSlot.Add(Convert.ToInt16(_resultItem));
				}
			}
			if (json.ContainsKey("N07") && json["N07"] != null)
			{
				data.i32RemainGold = Convert.ToInt32(json["N07" ]);
			}
			if (json.ContainsKey("N08") && json["N08"] != null)
			{
				// Mission updates arrive as a list of nested dictionaries, one per CMissionInfo.
				List<System.Object> _resultListUpdateMissionInfo = (List<System.Object>)json["N08"];
				data.listUpdateMissionInfo = new List<CMissionInfo>();
				foreach (System.Object _resultItem in _resultListUpdateMissionInfo)
				{
					// A null element casts to a null dictionary and is skipped, so the rebuilt
					// list can be shorter than the wire list. An element that is not a dictionary
					// throws InvalidCastException.
					Dictionary<string , object> _resultContainerMissionInfo = (Dictionary<string , object> )_resultItem;
					if (_resultContainerMissionInfo != null)
					{
						// A new CMissionInfo per element means Deserialize_CMissionInfo always
						// fills a blank object, and entries never share state.
						CMissionInfo _CMissionInfoItem = new CMissionInfo();
						Deserialize_CMissionInfo(ref _CMissionInfoItem, _resultContainerMissionInfo);
						data.listUpdateMissionInfo.Add(_CMissionInfoItem);
					}
				}
			}
		}
	}
	
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes the request into json, which the caller must supply as a non-null dictionary. The
		/// method only adds entries and never reassigns the ref parameter. A null data returns
		/// before anything is written, base fields included.
		/// </summary>
		public static void Serialize_CExchangeAwakeMaterialRequest(CExchangeAwakeMaterialRequest data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseRequest _resultBaseRequest = data as BaseRequest;
			if (_resultBaseRequest != null)
			{
				// Base fields go in first. The keys below use the indexer, so a same-named key
				// already present would be overwritten rather than duplicated.
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_resultBaseRequest, ref json);
			}
			// The enum is stored as its numeric value boxed as int; for example, a member whose
			// value is 3 becomes the boxed Int32 3.
			json["R01"] = (int)data.eElementalType;
			// Stored as a boxed byte, not widened to int.
			json["R02"] = data.u8Grade;
		}
		
		/// <summary>
		/// Mirror of the serializer above: it reads R01 and R02 back onto an existing, non-null
		/// request object.
		/// </summary>
		public static void Deserialize_CExchangeAwakeMaterialRequest(ref CExchangeAwakeMaterialRequest data, Dictionary<string , object> json)
		{
			BaseRequest _resultBaseNotify = data as BaseRequest;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("R01") && json["R01"] != null)
			{
				// Unboxing with (long) succeeds only when the stored object is a boxed Int64; a
				// boxed Int32 or double throws InvalidCastException. The long is then cast to the
				// enum with no range check, so a number that matches no member is kept as is.
				data.eElementalType = (EELEMENTAL_TYPE)(long)json["R01" ];
			}
			if (json.ContainsKey("R02") && json["R02"] != null)
			{
				data.u8Grade = Convert.ToByte(json["R02" ]);
			}
		}
	}
}

namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes remaining awaken materials, remaining gold and updated missions. Gold is always
		/// written. Each list is optional, and a null list leaves its key out of json entirely.
		/// </summary>
		public static void Serialize_CExChangeAwakeMaterialNotify(CExChangeAwakeMaterialNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			if (data.listRemainAwakeMaterialInfo != null)
			{
				// Each material becomes its own dictionary inside a List<object>, which is the
				// shape the matching deserializer casts N01 to.
				List<System.Object> _resultListRemainAwakeMaterialInfo = new List<System.Object>();
				foreach (CAwakenMaterialInfo listRemainAwakeMaterialInfoItem in data.listRemainAwakeMaterialInfo)
				{
					// Null entries are dropped, so a source list of three materials with one null
					// produces a two-element list.
					if (listRemainAwakeMaterialInfoItem != null)
					{
						Dictionary<string , object> _resultcontainerCAwakenMaterialInfo = new Dictionary<string , object>();
						Serialize_CAwakenMaterialInfo(listRemainAwakeMaterialInfoItem, ref _resultcontainerCAwakenMaterialInfo);
						_resultListRemainAwakeMaterialInfo.Add(_resultcontainerCAwakenMaterialInfo);
					}
				}
				// N01 is assigned only after the loop finishes, so if an element serializer
				// throws, json gets no partial list.
				json["N01"] = _resultListRemainAwakeMaterialInfo;
			}
			json["N02"] = data.i32RemainGold;
			if (data.listUpdateMissionInfo != null)
			{
				List<System.Object> _resultListUpdateMissionInfo = new List<System.Object>();
				foreach (CMissionInfo listUpdateMissionInfoItem in data.listUpdateMissionInfo)
				{
					if (listUpdateMissionInfoItem != null)
					{
						Dictionary<string , object> _resultcontainerCMissionInfo = new Dictionary<string , object>();
						Serialize_CMissionInfo(listUpdateMissionInfoItem, ref _resultcontainerCMissionInfo);
						_resultListUpdateMissionInfo.Add(_resultcontainerCMissionInfo);
					}
				}
				// Same build-then-assign pattern as N01, applied to the mission list.
				json["N03"] = _resultListUpdateMissionInfo;
			}
		}
		
		/// <summary>
		/// Rebuilds both lists from nested dictionaries on a non-null target. A missing or null N01
		/// or N03 keeps the old list, while a present but empty one replaces it with an empty list.
		/// </summary>
		public static void Deserialize_CExChangeAwakeMaterialNotify(ref CExChangeAwakeMaterialNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				// The previous listRemainAwakeMaterialInfo is discarded and a new list is filled,
				// so entries never accumulate across calls.
				List<System.Object> _resultListRemainAwakeMaterialInfo = (List<System.Object>)json["N01"];
				data.listRemainAwakeMaterialInfo = new List<CAwakenMaterialInfo>();
				foreach (System.Object _resultItem in _resultListRemainAwakeMaterialInfo)
				{
					Dictionary<string , object> _resultContainerCAwakenMaterialInfo = (Dictionary<string , object> )_resultItem;
					if (_resultContainerCAwakenMaterialInfo != null)
					{
						CAwakenMaterialInfo _CAwakenMaterialInfoItem = new CAwakenMaterialInfo();
						Deserialize_CAwakenMaterialInfo(ref _CAwakenMaterialInfoItem, _resultContainerCAwakenMaterialInfo);
						data.listRemainAwakeMaterialInfo.Add(_CAwakenMaterialInfoItem);
					}
				}
			}
			if (json.ContainsKey("N02") && json["N02"] != null)
			{
				// Gold is always written by the serializer, but here it keeps its old value when
				// N02 is absent or null.
				data.i32RemainGold = Convert.ToInt32(json["N02" ]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null)
			{
				List<System.Object> _resultListUpdateMissionInfo = (List<System.Object>)json["N03"];
				data.listUpdateMissionInfo = new List<CMissionInfo>();
				foreach (System.Object _resultItem in _resultListUpdateMissionInfo)
				{
					Dictionary<string , object> _resultContainerMissionInfo = (Dictionary<string , object> )_resultItem;
					if (_resultContainerMissionInfo != null)
					{
						CMissionInfo _CMissionInfoItem = new CMissionInfo();
						Deserialize_CMissionInfo(ref _CMissionInfoItem, _resultContainerMissionInfo);
						data.listUpdateMissionInfo.Add(_CMissionInfoItem);
					}
				}
			}
		}
	}
}
namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Carries a single 64-bit id under R01, boxed as long.
		/// </summary>
		public static void Serialize_CLoginForCommunityRequest(CLoginForCommunityRequest data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseRequest _resultBaseRequest = data as BaseRequest;
			if (_resultBaseRequest != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_resultBaseRequest, ref json);
			}
			json["R01"] = data.i64PID;
		}
		
		public static void Deserialize_CLoginForCommunityRequest(ref CLoginForCommunityRequest data, Dictionary<string , object> json)
		{
			BaseRequest _resultBaseNotify = data as BaseRequest;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("R01") && json["R01"] != null)
			{
				// Convert.ToInt64 accepts any boxed numeric type. This is looser than the enum
				// reads in this class, which need an exact boxed long.
				data.i64PID = Convert.ToInt64(json["R01" ]);
			}
		}
	}
}
namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// The platform type is always written as int. The UID is written only when non-null, so a
		/// null UID produces no R02 key.
		/// </summary>
		public static void Serialize_CIsExistPlatformUserRequest(CIsExistPlatformUserRequest data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseRequest _resultBaseRequest = data as BaseRequest;
			if (_resultBaseRequest != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_resultBaseRequest, ref json);
			}
			json["R01"] = (int)data.ePlatformType;
			if (data.strUID != null)
			{
				json["R02" ] = data.strUID;
			}
		}
		
		public static void Deserialize_CIsExistPlatformUserRequest(ref CIsExistPlatformUserRequest data, Dictionary<string , object> json)
		{
			BaseRequest _resultBaseNotify = data as BaseRequest;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("R01") && json["R01"] != null)
			{
				// Same exact-boxed-long requirement as the other enum reads: a boxed int here
				// throws InvalidCastException.
				data.ePlatformType = (EPLATFORM_TYPE)(long)json["R01" ];
			}
			if (json.ContainsKey("R02") && json["R02"] != null)
			{
				// The cast needs an actual string; a number stored under R02 throws
				// InvalidCastException instead of being converted.
				data.strUID = (string)json["R02" ];
			}
		}
	}
}

namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// The existence flag (boxed bool) and player level (boxed byte) are always written. The
		/// nickname is written only when non-null.
		/// </summary>
		public static void Serialize_CIsExistPlatformUserNotify(CIsExistPlatformUserNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			json["N01"] = data.bIsExistUser;
			if (data.strNickName != null)
			{
				json["N02" ] = data.strNickName;
			}
			json["N03"] = data.u8PlayerLvl;
		}
		
		public static void Deserialize_CIsExistPlatformUserNotify(ref CIsExistPlatformUserNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				// Convert.ToBoolean maps numbers by non-zero, so 0 gives false and 1 or 5 give
				// true. It parses "True" and "False" case-insensitively, and other strings throw
				// FormatException.
				data.bIsExistUser = Convert.ToBoolean(json["N01" ]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null)
			{
				// Requires a real string under N02, as with strUID above.
				data.strNickName = (string)json["N02" ];
			}
			if (json.ContainsKey("N03") && json["N03"] != null)
			{
				// The level must fit 0..255; 300 throws OverflowException after the flag and
				// nickname are already set.
				data.u8PlayerLvl = Convert.ToByte(json["N03" ]);
			}
		}
	}
}

namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes a single mail count as a boxed Int16 under N01 after the base fields.
		/// </summary>
		public static void Serialize_CRecvDailyVIPRewardNotify(CRecvDailyVIPRewardNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			json["N01"] = data.i16MailCnt;
		}
		
		public static void Deserialize_CRecvDailyVIPRewardNotify(ref CRecvDailyVIPRewardNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				// Convert.ToInt16 on 70000 throws OverflowException; on a missing key the count
				// keeps its earlier value.
				data.i16MailCnt = Convert.ToInt16(json["N01" ]);
			}
		}
	}
}
namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes the ranker entries under N01, each through Serialize_CRankingArenaRankerInfo. A
		/// null list writes only the base fields.
		/// </summary>
		public static void Serialize_CMatchingRankingArenaNotify(CMatchingRankingArenaNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			if (data.listMatchingInfo != null)
			{
				List<System.Object> _resultListMatchingInfo = new List<System.Object>();
				foreach (CRankingArenaRankerInfo listMatchingInfoItem in data.listMatchingInfo)
				{
					if (listMatchingInfoItem != null)
					{
						Dictionary<string , object> _resultcontainerCRankingArenaRankerInfo = new Dictionary<string , object>();
						// A fresh dictionary per entry keeps each ranker's keys separate inside
						// the outer list.
						Serialize_CRankingArenaRankerInfo(listMatchingInfoItem, ref _resultcontainerCRankingArenaRankerInfo);
						_resultListMatchingInfo.Add(_resultcontainerCRankingArenaRankerInfo);
					}
				}
				json["N01"] = _resultListMatchingInfo;
			}
		}
		
		/// <summary>
		/// Replaces listMatchingInfo with a new list built from the nested dictionaries under N01,
		/// skipping null elements.
		/// </summary>
		public static void Deserialize_CMatchingRankingArenaNotify(ref CMatchingRankingArenaNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				List<System.Object> _resultListMatchingInfo = (List<System.Object>)json["N01"];
				data.listMatchingInfo = new List<CRankingArenaRankerInfo>();
				foreach (System.Object _resultItem in _resultListMatchingInfo)
				{
					Dictionary<string , object> _resultContainerRankingArenaRankerInfo = (Dictionary<string , object> )_resultItem;
					if (_resultContainerRankingArenaRankerInfo != null)
					{
						CRankingArenaRankerInfo _CRankingArenaRankerInfoItem = new CRankingArenaRankerInfo();
						// The shared per-element reader fills a newly created
						// CRankingArenaRankerInfo, so no entry reuses another's object.
						Deserialize_CRankingArenaRankerInfo(ref _CRankingArenaRankerInfoItem, _resultContainerRankingArenaRankerInfo);
						data.listMatchingInfo.Add(_CRankingArenaRankerInfoItem);
					}
				}
			}
		}
	}
	
	public partial class JsonConvert
	{
		/// <summary>
		/// The opponent id is always written. The offense team is a flat list of Int16 values,
		/// boxed directly rather than nested as dictionaries.
		/// </summary>
		public static void Serialize_CStartGameForRankingArenaRequest(CStartGameForRankingArenaRequest data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseRequest _resultBaseRequest = data as BaseRequest;
			if (_resultBaseRequest != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_resultBaseRequest, ref json);
			}
			json["R01"] = data.i64OpponentPID;
			if (data.listOffenseTeamInfo != null)
			{
				List<System.Object> _resultListOffenseTeamInfo = new List<System.Object>();
				foreach (Int16 listOffenseTeamInfoItem in data.listOffenseTeamInfo)
				{
					// Each Int16 is boxed as Int16. Value-type elements have no null case, so
					// nothing is skipped and the count is preserved.
					_resultListOffenseTeamInfo.Add(listOffenseTeamInfoItem);
				}
				json["R02"] = _resultListOffenseTeamInfo;
			}
		}
		
		public static void Deserialize_CStartGameForRankingArenaRequest(ref CStartGameForRankingArenaRequest data, Dictionary<string , object> json)
		{
			BaseRequest _resultBaseNotify = data as BaseRequest;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("R01") && json["R01"] != null)
			{
				// Accepts any numeric boxing for the opponent id, since Convert.ToInt64 widens
				// int, short or byte.
				data.i64OpponentPID = Convert.ToInt64(json["R01" ]);
			}
			if (json.ContainsKey("R02") && json["R02"] != null)
			{
				// The cast to List<object> must succeed, and each element must then fit Int16.
				List<System.Object> _resultListOffenseTeamInfo = (List<System.Object>)json["R02"];
				data.listOffenseTeamInfo = new List<Int16>();
				foreach (System.Object _resultItem in _resultListOffenseTeamInfo)
				{
					data.listOffenseTeamInfo.Add(Convert.ToInt16(_resultItem));
				}
			}
		}
	}
}

namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes the game token and remaining play count on every call, then up to three optional
		/// object lists. These are the player's offense team and the opponent's defence team, both
		/// as CCharInfo dictionaries, and the updated missions.
		/// </summary>
		public static void Serialize_CStartGameForRankingArenaNotify(CStartGameForRankingArenaNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			json["N01"] = data.i32GameToken;
			// Boxed as byte, so a reader that needs int must convert, as the matching deserializer
			// does with Convert.ToByte.
			json["N02"] = data.u8RemainPlayCnt;
			if (data.listPlayerOffenseTeamInfo != null)
			{
				List<System.Object> _resultListPlayerOffenseTeamInfo = new List<System.Object>();
				foreach (CCharInfo listPlayerOffenseTeamInfoItem in data.listPlayerOffenseTeamInfo)
				{
					if (listPlayerOffenseTeamInfoItem != null)
					{
						Dictionary<string , object> _resultcontainerCCharInfo = new Dictionary<string , object>();
						Serialize_CCharInfo(listPlayerOffenseTeamInfoItem, ref _resultcontainerCCharInfo);
						_resultListPlayerOffenseTeamInfo.Add(_resultcontainerCCharInfo);
					}
				}
				// Set only after all offense entries are serialized.
				json["N03"] = _resultListPlayerOffenseTeamInfo;
			}
			if (data.listOpponentDefenceTeamInfo != null)
			{
				List<System.Object> _resultListOpponentDefenceTeamInfo = new List<System.Object>();
				foreach (CCharInfo listOpponentDefenceTeamInfoItem in data.listOpponentDefenceTeamInfo)
				{
					if (listOpponentDefenceTeamInfoItem != null)
					{
						Dictionary<string , object> _resultcontainerCCharInfo = new Dictionary<string , object>();
						// The defence team uses the same CCharInfo serializer as the offense team;
						// only the key, N04 instead of N03, tells them apart.
						Serialize_CCharInfo(listOpponentDefenceTeamInfoItem, ref _resultcontainerCCharInfo);
						_resultListOpponentDefenceTeamInfo.Add(_resultcontainerCCharInfo);
					}
				}
				json["N04"] = _resultListOpponentDefenceTeamInfo;
			}
			if (data.listUpdateMissionInfo != null)
			{
				List<System.Object> _resultListUpdateMissionInfo = new List<System.Object>();
				foreach (CMissionInfo listUpdateMissionInfoItem in data.listUpdateMissionInfo)
				{
					if (listUpdateMissionInfoItem != null)
					{
						Dictionary<string , object> _resultcontainerCMissionInfo = new Dictionary<string , object>();
						Serialize_CMissionInfo(listUpdateMissionInfoItem, ref _resultcontainerCMissionInfo);
						_resultListUpdateMissionInfo.Add(_resultcontainerCMissionInfo);
					}
				}
				// Missions follow under N05; a null mission list leaves N05 out while N03 and N04
				// may still be present.
				json["N05"] = _resultListUpdateMissionInfo;
			}
		}
		
		/// <summary>
		/// Each list key rebuilds its own fresh list. Both team lists reuse Deserialize_CCharInfo,
		/// so swapping the N03 and N04 payloads would swap which team each field holds without any
		/// error.
		/// </summary>
		public static void Deserialize_CStartGameForRankingArenaNotify(ref CStartGameForRankingArenaNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				data.i32GameToken = Convert.ToInt32(json["N01" ]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null)
			{
				// The remaining play count must fit 0..255.
				data.u8RemainPlayCnt = Convert.ToByte(json["N02" ]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null)
			{
				List<System.Object> _resultListPlayerOffenseTeamInfo = (List<System.Object>)json["N03"];
				data.listPlayerOffenseTeamInfo = new List<CCharInfo>();
				foreach (System.Object _resultItem in _resultListPlayerOffenseTeamInfo)
				{
					Dictionary<string , object> _resultContainerCharInfo = (Dictionary<string , object> )_resultItem;
					if (_resultContainerCharInfo != null)
					{
						// A new CCharInfo per element keeps team members independent.
						CCharInfo _CCharInfoItem = new CCharInfo();
						Deserialize_CCharInfo(ref _CCharInfoItem, _resultContainerCharInfo);
						data.listPlayerOffenseTeamInfo.Add(_CCharInfoItem);
					}
				}
			}
			if (json.ContainsKey("N04") && json["N04"] != null)
			{
				List<System.Object> _resultListOpponentDefenceTeamInfo = (List<System.Object>)json["N04"];
				data.listOpponentDefenceTeamInfo = new List<CCharInfo>();
				foreach (System.Object _resultItem in _resultListOpponentDefenceTeamInfo)
				{
					Dictionary<string , object> _resultContainerCharInfo = (Dictionary<string , object> )_resultItem;
					if (_resultContainerCharInfo != null)
					{
						// Same element handling as the offense team, written into
						// listOpponentDefenceTeamInfo.
						CCharInfo _CCharInfoItem = new CCharInfo();
						Deserialize_CCharInfo(ref _CCharInfoItem, _resultContainerCharInfo);
						data.listOpponentDefenceTeamInfo.Add(_CCharInfoItem);
					}
				}
			}
			if (json.ContainsKey("N05") && json["N05"] != null)
			{
				List<System.Object> _resultListUpdateMissionInfo = (List<System.Object>)json["N05"];
				data.listUpdateMissionInfo = new List<CMissionInfo>();
				foreach (System.Object _resultItem in _resultListUpdateMissionInfo)
				{
					Dictionary<string , object> _resultContainerMissionInfo = (Dictionary<string , object> )_resultItem;
					if (_resultContainerMissionInfo != null)
					{
						CMissionInfo _CMissionInfoItem = new CMissionInfo();
						// Mission entries are filled the same way as in the other notifies of this
						// class.
						Deserialize_CMissionInfo(ref _CMissionInfoItem, _resultContainerMissionInfo);
						data.listUpdateMissionInfo.Add(_CMissionInfoItem);
					}
				}
			}
		}
	}
	
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes the token and win flag, both value types, so both keys are always present. The
		/// token is boxed as int and the flag as bool.
		/// </summary>
		public static void Serialize_CEndGameForRankingArenaRequest(CEndGameForRankingArenaRequest data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseRequest _resultBaseRequest = data as BaseRequest;
			if (_resultBaseRequest != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_resultBaseRequest, ref json);
			}
			json["R01"] = data.i32GameToken;
			json["R02"] = data.bIsWin;
		}
		
		public static void Deserialize_CEndGameForRankingArenaRequest(ref CEndGameForRankingArenaRequest data, Dictionary<string , object> json)
		{
			BaseRequest _resultBaseNotify = data as BaseRequest;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("R01") && json["R01"] != null)
			{
				// Convert.ToInt32 lets a token stored as long round-trip as long as it fits the
				// Int32 range.
				data.i32GameToken = Convert.ToInt32(json["R01" ]);
			}
			if (json.ContainsKey("R02") && json["R02"] != null)
			{
				// A numeric 0 reads as false and any other number reads as true.
				data.bIsWin = Convert.ToBoolean(json["R02" ]);
			}
		}
	}
}

namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// All three result fields are value types, so N01 through N03 are written on every
		/// non-null call.
		/// </summary>
		public static void Serialize_CEndGameForRankingArenaNotify(CEndGameForRankingArenaNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			json["N01"] = data.bIsWin;
			json["N02"] = data.i32Rank;
			json["N03"] = data.i3RemainAttakerCoolTime;
		}
		
		public static void Deserialize_CEndGameForRankingArenaNotify(ref CEndGameForRankingArenaNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				data.bIsWin = Convert.ToBoolean(json["N01" ]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null)
			{
				// Read as Int32; a rank above 2147483647 throws OverflowException.
				data.i32Rank = Convert.ToInt32(json["N02" ]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null)
			{
				// Read with Convert.ToInt32 into the field as it is named, so the value must fit
				// the Int32 range.
				data.i3RemainAttakerCoolTime = Convert.ToInt32(json["N03" ]);
			}
		}
	}
}

namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Three counters: the play count and reset count are boxed as byte, and the remaining
		/// diamonds are boxed as int.
		/// </summary>
		public static void Serialize_CResetRankingArenaPlayCntNotify(CResetRankingArenaPlayCntNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			json["N01"] = data.u8RemainPlayCnt;
			json["N02"] = data.u8ResetCnt;
			json["N03"] = data.i32RemainDiamond;
		}
		
		public static void Deserialize_CResetRankingArenaPlayCntNotify(ref CResetRankingArenaPlayCntNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				// Both byte counters must fit 0..255, or Convert.ToByte throws OverflowException.
				data.u8RemainPlayCnt = Convert.ToByte(json["N01" ]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null)
			{
				data.u8ResetCnt = Convert.ToByte(json["N02" ]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null)
			{
				// Remaining diamonds are read with Convert.ToInt32, so a double such as 10.5
				// rounds to even, giving 10.
				data.i32RemainDiamond = Convert.ToInt32(json["N03" ]);
			}
		}
	}
}

namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes the removal count as a boxed byte and remaining diamonds as a boxed int, with no
		/// optional keys.
		/// </summary>
		public static void Serialize_CRemoveRankingArenaCoolTimeNotify(CRemoveRankingArenaCoolTimeNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			json["N01"] = data.u8RemoveCoolTimeCnt;
			json["N02"] = data.i32RemainDiamond;
		}
		
		public static void Deserialize_CRemoveRankingArenaCoolTimeNotify(ref CRemoveRankingArenaCoolTimeNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				// The removal count must fit 0..255; a missing key keeps the current count.
				data.u8RemoveCoolTimeCnt = Convert.ToByte(json["N01" ]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null)
			{
				data.i32RemainDiamond = Convert.ToInt32(json["N02" ]);
			}
		}
	}
}
namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes history entries under N01 through Serialize_CRankingArenaHistoryInfo, dropping
		/// null entries; a null list omits N01.
		/// </summary>
		public static void Serialize_CViewRankingArenaHistoryInfoNotify(CViewRankingArenaHistoryInfoNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			if (data.listHistoryInfo != null)
			{
				List<System.Object> _resultListHistoryInfo = new List<System.Object>();
				foreach (CRankingArenaHistoryInfo listHistoryInfoItem in data.listHistoryInfo)
				{
					if (listHistoryInfoItem != null)
					{
						Dictionary<string , object> _resultcontainerCRankingArenaHistoryInfo = new Dictionary<string , object>();
						Serialize_CRankingArenaHistoryInfo(listHistoryInfoItem, ref _resultcontainerCRankingArenaHistoryInfo);
						_resultListHistoryInfo.Add(_resultcontainerCRankingArenaHistoryInfo);
					}
				}
				// The list is assigned after the loop, so json never holds a partially built
				// history.
				json["N01"] = _resultListHistoryInfo;
			}
		}
		
		/// <summary>
		/// A present but empty N01 gives an empty, non-null listHistoryInfo, while a missing or
		/// null N01 keeps the old list.
		/// </summary>
		public static void Deserialize_CViewRankingArenaHistoryInfoNotify(ref CViewRankingArenaHistoryInfoNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				List<System.Object> _resultListHistoryInfo = (List<System.Object>)json["N01"];
				data.listHistoryInfo = new List<CRankingArenaHistoryInfo>();
				foreach (System.Object _resultItem in _resultListHistoryInfo)
				{
					Dictionary<string , object> _resultContainerRankingArenaHistoryInfo = (Dictionary<string , object> )_resultItem;
					if (_resultContainerRankingArenaHistoryInfo != null)
					{
						CRankingArenaHistoryInfo _CRankingArenaHistoryInfoItem = new CRankingArenaHistoryInfo();
						// Each history entry is read into a newly created
						// CRankingArenaHistoryInfo.
						Deserialize_CRankingArenaHistoryInfo(ref _CRankingArenaHistoryInfoItem, _resultContainerRankingArenaHistoryInfo);
						data.listHistoryInfo.Add(_CRankingArenaHistoryInfoItem);
					}
				}
			}
		}
	}
}
namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes one 64-bit history index under R01, boxed as long.
		/// </summary>
		public static void Serialize_CDeleteRankingArenaHistoryRequest(CDeleteRankingArenaHistoryRequest data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseRequest _resultBaseRequest = data as BaseRequest;
			if (_resultBaseRequest != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_resultBaseRequest, ref json);
			}
			json["R01"] = data.i64HistoryIdx;
		}
		
		public static void Deserialize_CDeleteRankingArenaHistoryRequest(ref CDeleteRankingArenaHistoryRequest data, Dictionary<string , object> json)
		{
			BaseRequest _resultBaseNotify = data as BaseRequest;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("R01") && json["R01"] != null)
			{
				// Convert.ToInt64 accepts any numeric boxing for the index.
				data.i64HistoryIdx = Convert.ToInt64(json["R01" ]);
			}
		}
	}
}

namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// The notify carries the same 64-bit index back, under N01 instead of R01.
		/// </summary>
		public static void Serialize_CDeleteRankingArenaHistoryNotify(CDeleteRankingArenaHistoryNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			json["N01"] = data.i64HistoryIdx;
		}
		
		public static void Deserialize_CDeleteRankingArenaHistoryNotify(ref CDeleteRankingArenaHistoryNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				// Same conversion as the request side, read from N01.
				data.i64HistoryIdx = Convert.ToInt64(json["N01" ]);
			}
		}
	}
}
namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Sends the defence team as a flat Int16 list under R01.
		/// </summary>
		public static void Serialize_CUpdateRankingArenaDefenceTeamInfoRequest(CUpdateRankingArenaDefenceTeamInfoRequest data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseRequest _resultBaseRequest = data as BaseRequest;
			if (_resultBaseRequest != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(_resultBaseRequest, ref json);
			}
			if (data.listDefenceTeamInfo != null)
			{
				List<System.Object> _resultListDefenceTeamInfo = new List<System.Object>();
				foreach (Int16 listDefenceTeamInfoItem in data.listDefenceTeamInfo)
				{
					_resultListDefenceTeamInfo.Add(listDefenceTeamInfoItem);
				}
				// A null list omits R01, while an empty list writes an empty List<object>. The
				// deserializer treats these differently: the first leaves the field alone and the
				// second assigns an empty list.
				json["R01"] = _resultListDefenceTeamInfo;
			}
		}
		
		public static void Deserialize_CUpdateRankingArenaDefenceTeamInfoRequest(ref CUpdateRankingArenaDefenceTeamInfoRequest data, Dictionary<string , object> json)
		{
			BaseRequest _resultBaseNotify = data as BaseRequest;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("R01") && json["R01"] != null)
			{
				// The value must be a List<object>; each element must then fit Int16.
				List<System.Object> _resultListDefenceTeamInfo = (List<System.Object>)json["R01"];
				data.listDefenceTeamInfo = new List<Int16>();
				foreach (System.Object _resultItem in _resultListDefenceTeamInfo)
				{
					data.listDefenceTeamInfo.Add(Convert.ToInt16(_resultItem));
				}
			}
		}
	}
}


namespace SytaLin
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Same defence-team list as the request, written under N01 after the base notify fields.
		/// </summary>
		public static void Serialize_CUpdateRankingArenaDefenceTeamInfoNotify(CUpdateRankingArenaDefenceTeamInfoNotify data, ref Dictionary<string , object> json)
		{
			if(data == null)
			{
				return;
			}
			GarmeLia.Common.BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(_resultBaseNotify, ref json);
			}
			if (data.listDefenceTeamInfo != null)
			{
				List<System.Object> _resultListDefenceTeamInfo = new List<System.Object>();
				foreach (Int16 listDefenceTeamInfoItem in data.listDefenceTeamInfo)
				{
					_resultListDefenceTeamInfo.Add(listDefenceTeamInfoItem);
				}
				// Elements stay boxed as Int16, matching the request's encoding.
				json["N01"] = _resultListDefenceTeamInfo;
			}
		}
		
		public static void Deserialize_CUpdateRankingArenaDefenceTeamInfoNotify(ref CUpdateRankingArenaDefenceTeamInfoNotify data, Dictionary<string , object> json)
		{
			BaseNotify _resultBaseNotify = data as BaseNotify;
			if (_resultBaseNotify != null)
			{
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref _resultBaseNotify, json);
			}
			if (json.ContainsKey("N01") && json["N01"] != null)
			{
				// Replaces listDefenceTeamInfo with a fresh list, so values from an earlier call
				// are not kept.
				List<System.Object> _resultListDefenceTeamInfo = (List<System.Object>)json["N01"];
				data.listDefenceTeamInfo = new List<Int16>();
				foreach (System.Object _resultItem in _resultListDefenceTeamInfo)
				{
					// Values outside -32768..32767 throw OverflowException partway through,
					// leaving the field holding the partly filled new list.
					data.listDefenceTeamInfo.Add(Convert.ToInt16(_resultItem));
				}
			}
		}
	}
}
