/*
 * Converts PvP battle and character awaken/evolve message objects to and from loosely typed
 * Dictionary<string, object> trees keyed by short codes: R01, R02 and so on for request types, and
 * N01, N02 and so on for notify types. Each Serialize_ method returns at once on null data, hands
 * the object and the same dictionary to the GarmeLia.Common base serializer, then writes its own
 * keys. Each Deserialize_ method follows the same order to fill an existing instance. Nested lists
 * go through per-element helpers for CMissionInfo, CCharInfo, CPvPBattleDefenceRecordInfo and
 * CAwakenMaterialInfo, and each element becomes its own child dictionary. In every pair shown, the
 * serializer and deserializer use the same key for a field, so renumbering one side means
 * renumbering the other.
 */
using System;
using System.Collections.Generic;
using GarmeLia.Common;

namespace SytaLin {
    public partial class JsonConvert 
    {		
		/// <summary>
		/// Fills data from json, running the base notify step first and then reading N01 as the
		/// record index. data must be non-null: a null data skips the base step, then throws
		/// NullReferenceException once N01 is present. json must also be non-null, because
		/// ContainsKey is called on it. If N01 is absent or null, i64RecordIdx keeps its earlier
		/// value. Convert.ToInt64 accepts a boxed long, an int, a double or a numeric string; a
		/// double such as 7.5 rounds to even and gives 8.
		/// </summary>
		public static void Deserialize_CDeletePvPBattleDefenceRecordNotify(ref CDeletePvPBattleDefenceRecordNotify data, Dictionary<string, object> json)
		{
			// base_data is a separate local passed by ref, so if the base deserializer reassigns
			// it, data still points at the original object.
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref base_data, json);
			}

			// Both checks are needed. ContainsKey alone would let a stored null through, and
			// Convert.ToInt64(null) returns 0, which would overwrite the field with 0 instead of
			// leaving it as it was.
			if (json.ContainsKey("N01") && json["N01"] != null) {
				data.i64RecordIdx = Convert.ToInt64(json["N01"]);
			}

		}
		
		/// <summary>
		/// Writes the base request fields, then the game token as R01 and the win flag as R02,
		/// boxed as int and bool. The indexer overwrites keys with the same names that are already
		/// in json and leaves all other keys in place.
		/// </summary>
		public static void Serialize_CEndGameForPvPBattleRequest(CEndGameForPvPBattleRequest data, ref Dictionary<string, object> json)
		{          
			// Because this return comes before the base call, a null message adds no keys at all,
			// not even base fields.
			if(data == null) {
				return;
			}
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(base_data, ref json);
			}


			json["R01"] = data.i32GameToken;
			json["R02"] = data.bIsWin;

		}
		
		/// <summary>
		/// Reverses the serializer above. R01 goes through Convert.ToInt32, which throws
		/// OverflowException for a value outside Int32 such as 3000000000. R02 goes through
		/// Convert.ToBoolean, which accepts a bool, a number (zero is false, anything else true),
		/// or the strings "True" and "False" in any case.
		/// </summary>
		public static void Deserialize_CEndGameForPvPBattleRequest(ref CEndGameForPvPBattleRequest data, Dictionary<string, object> json)
		{
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref base_data, json);
			}

			if (json.ContainsKey("R01") && json["R01"] != null) {
				data.i32GameToken = Convert.ToInt32(json["R01"]);
			}
			if (json.ContainsKey("R02") && json["R02"] != null) {
				data.bIsWin = Convert.ToBoolean(json["R02"]);
			}

		}
		
		/// <summary>
		/// Writes the win flag as N01 and remaining gold as N02, and writes N03 only when the
		/// mission list is non-null. A null list leaves N03 out, and the reader then keeps its own
		/// list. An empty list writes an empty N03, and the reader replaces its list with an empty
		/// one.
		/// </summary>
		public static void Serialize_CEndGameForPvPBattleNotify(CEndGameForPvPBattleNotify data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(base_data, ref json);
			}


			json["N01"] = data.bIsWin;
			json["N02"] = data.i32RemainGold;
			
			if ( data.listUpdateMissionInfo!= null ) {
				List<object> listUpdateMissionInfo = new List<object>();
				foreach (var e2 in data.listUpdateMissionInfo) {
					// Null entries are dropped, so the written list can be shorter than the
					// source. For example, three missions with the middle one null serialize as
					// two child dictionaries, and positions after the gap shift down by one.
					if(e2 != null ) {
						Dictionary<string, object> jsonUpdateMissionInfo = new Dictionary<string, object>();
						// Each element gets its own new dictionary, so no child shares entries
						// with another child or with json.
						Serialize_CMissionInfo(e2, ref jsonUpdateMissionInfo);
						listUpdateMissionInfo.Add(jsonUpdateMissionInfo);
					}
				}
				json["N03"] = listUpdateMissionInfo;
			}

		}
		
		/// <summary>
		/// Reads N01 and N02 as scalars, then rebuilds listUpdateMissionInfo from N03. As in every
		/// Deserialize_ here, a failing conversion throws after the earlier fields are already set,
		/// leaving data partly filled.
		/// </summary>
		public static void Deserialize_CEndGameForPvPBattleNotify(ref CEndGameForPvPBattleNotify data, Dictionary<string, object> json)
		{
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref base_data, json);
			}

			if (json.ContainsKey("N01") && json["N01"] != null) {
				data.bIsWin = Convert.ToBoolean(json["N01"]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null) {
				data.i32RemainGold = Convert.ToInt32(json["N02"]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null) {
				// N03 must be a List<object>; any other collection type, such as an object array,
				// makes this cast throw InvalidCastException.
				List<object> listUpdateMissionInfo_temp = (List<object>)json["N03"];
				// A new list replaces the old one instead of appending to it, so deserializing
				// twice into the same object does not duplicate missions.
				data.listUpdateMissionInfo = new List<CMissionInfo>();
				foreach (var i in listUpdateMissionInfo_temp) {
					// Casting a null element gives null, which the check below skips. An element
					// that is not a Dictionary<string, object> throws InvalidCastException here
					// instead.
					var temp = (Dictionary<string, object>)i;
					if(temp != null) {
						// Each entry starts as a freshly constructed CMissionInfo and is then
						// filled by Deserialize_CMissionInfo, so fields missing from the child
						// dictionary keep whatever the constructor set.
						CMissionInfo new_temp = new CMissionInfo();
						Deserialize_CMissionInfo(ref new_temp, temp);
						data.listUpdateMissionInfo.Add(new_temp);
					}
				}
			}

		}
		
		/// <summary>
		/// Writes the battle counts, charge time and record count as N01–N04, then the defence
		/// records as N05. Byte and short fields are stored boxed at their own types, not widened.
		/// </summary>
		public static void Serialize_CLoadPvPBattleInfoNotify(CLoadPvPBattleInfoNotify data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(base_data, ref json);
			}


			json["N01"] = data.u8MaxPvPBattleCnt;
			json["N02"] = data.u8PvPBattleCnt;
			json["N03"] = data.i16RemainChargeTime;
			json["N04"] = data.i16DefenceRecordCnt;
			
			if ( data.listPvPBattleDefenceRecordInfo!= null ) {
				List<object> listPvPBattleDefenceRecordInfo = new List<object>();
				foreach (var e2 in data.listPvPBattleDefenceRecordInfo) {
					if(e2 != null ) {
						Dictionary<string, object> jsonPvPBattleDefenceRecordInfo = new Dictionary<string, object>();
						Serialize_CPvPBattleDefenceRecordInfo(e2, ref jsonPvPBattleDefenceRecordInfo);
						listPvPBattleDefenceRecordInfo.Add(jsonPvPBattleDefenceRecordInfo);
					}
				}
				json["N05"] = listPvPBattleDefenceRecordInfo;
			}

		}
		
		/// <summary>
		/// Reads N01–N04 into the count and time fields, then rebuilds the defence record list from
		/// N05. The list follows the same replace, null-skip and cast rules as the mission lists.
		/// </summary>
		public static void Deserialize_CLoadPvPBattleInfoNotify(ref CLoadPvPBattleInfoNotify data, Dictionary<string, object> json)
		{
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref base_data, json);
			}

			if (json.ContainsKey("N01") && json["N01"] != null) {
				// Convert.ToByte throws OverflowException outside 0–255, so an N01 of 256 or -1
				// stops the call at this point.
				data.u8MaxPvPBattleCnt = Convert.ToByte(json["N01"]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null) {
				data.u8PvPBattleCnt = Convert.ToByte(json["N02"]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null) {
				// Convert.ToInt16 limits N03 to -32768..32767; a remaining time of 40000 throws
				// OverflowException.
				data.i16RemainChargeTime = Convert.ToInt16(json["N03"]);
			}
			if (json.ContainsKey("N04") && json["N04"] != null) {
				data.i16DefenceRecordCnt = Convert.ToInt16(json["N04"]);
			}
			if (json.ContainsKey("N05") && json["N05"] != null) {
				List<object> listPvPBattleDefenceRecordInfo_temp = (List<object>)json["N05"];
				data.listPvPBattleDefenceRecordInfo = new List<CPvPBattleDefenceRecordInfo>();
				foreach (var i in listPvPBattleDefenceRecordInfo_temp) {
					var temp = (Dictionary<string, object>)i;
					if(temp != null) {
						CPvPBattleDefenceRecordInfo new_temp = new CPvPBattleDefenceRecordInfo();
						Deserialize_CPvPBattleDefenceRecordInfo(ref new_temp, temp);
						data.listPvPBattleDefenceRecordInfo.Add(new_temp);
					}
				}
			}

		}
		
		/// <summary>
		/// Writes the revenge flag as R01 and the record index as R02. The index is written whether
		/// or not bIsRevenge is set.
		/// </summary>
		public static void Serialize_CMatchingPvPBattleRequest(CMatchingPvPBattleRequest data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(base_data, ref json);
			}


			json["R01"] = data.bIsRevenge;
			json["R02"] = data.i64RecordIdx;

		}
		
		/// <summary>
		/// Reads R01 as a bool and R02 as a long. Each is skipped independently when absent, so a
		/// message with only R01 leaves i64RecordIdx unchanged.
		/// </summary>
		public static void Deserialize_CMatchingPvPBattleRequest(ref CMatchingPvPBattleRequest data, Dictionary<string, object> json)
		{
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref base_data, json);
			}

			if (json.ContainsKey("R01") && json["R01"] != null) {
				data.bIsRevenge = Convert.ToBoolean(json["R01"]);
			}
			if (json.ContainsKey("R02") && json["R02"] != null) {
				data.i64RecordIdx = Convert.ToInt64(json["R02"]);
			}

		}
		
		/// <summary>
		/// Writes the nickname as N03 only when it is non-null, so to the reader a null name and a
		/// missing key look the same. Team characters go out as N04 through Serialize_CCharInfo.
		/// Team power (N05) and gold (N06) come after the list and are always written.
		/// </summary>
		public static void Serialize_CMatchingPvPBattleNotify(CMatchingPvPBattleNotify data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(base_data, ref json);
			}


			json["N01"] = data.i32RewardGold;
			json["N02"] = data.i64OpponentPID;
			if (data.strNickName != null) {
				json["N03"] = data.strNickName;
			}
			
			if ( data.listMatchingTeamInfo!= null ) {
				List<object> listMatchingTeamInfo = new List<object>();
				foreach (var e2 in data.listMatchingTeamInfo) {
					if(e2 != null ) {
						Dictionary<string, object> jsonMatchingTeamInfo = new Dictionary<string, object>();
						Serialize_CCharInfo(e2, ref jsonMatchingTeamInfo);
						listMatchingTeamInfo.Add(jsonMatchingTeamInfo);
					}
				}
				json["N04"] = listMatchingTeamInfo;
			}
			json["N05"] = data.i32TeamPower;
			json["N06"] = data.i32RemainGold;

		}
		
		/// <summary>
		/// Reads reward gold, opponent id and nickname, rebuilds the team list from N04, then reads
		/// team power and remaining gold.
		/// </summary>
		public static void Deserialize_CMatchingPvPBattleNotify(ref CMatchingPvPBattleNotify data, Dictionary<string, object> json)
		{
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref base_data, json);
			}

			if (json.ContainsKey("N01") && json["N01"] != null) {
				data.i32RewardGold = Convert.ToInt32(json["N01"]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null) {
				data.i64OpponentPID = Convert.ToInt64(json["N02"]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null) {
				// This cast accepts only a string; a number stored under N03 throws
				// InvalidCastException instead of being converted.
				data.strNickName = (string)(json["N03"]);
			}
			if (json.ContainsKey("N04") && json["N04"] != null) {
				List<object> listMatchingTeamInfo_temp = (List<object>)json["N04"];
				data.listMatchingTeamInfo = new List<CCharInfo>();
				foreach (var i in listMatchingTeamInfo_temp) {
					var temp = (Dictionary<string, object>)i;
					if(temp != null) {
						CCharInfo new_temp = new CCharInfo();
						Deserialize_CCharInfo(ref new_temp, temp);
						data.listMatchingTeamInfo.Add(new_temp);
					}
				}
			}
			if (json.ContainsKey("N05") && json["N05"] != null) {
				data.i32TeamPower = Convert.ToInt32(json["N05"]);
			}
			if (json.ContainsKey("N06") && json["N06"] != null) {
				data.i32RemainGold = Convert.ToInt32(json["N06"]);
			}

		}
		
		/// <summary>
		/// Writes the base request fields and the record index as R01.
		/// </summary>
		public static void Serialize_CRewardPvPBattleDefenceRequest(CRewardPvPBattleDefenceRequest data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(base_data, ref json);
			}


			json["R01"] = data.i64RecordIdx;

		}
		
		/// <summary>
		/// Reads R01 through Convert.ToInt64. An absent key leaves i64RecordIdx at its earlier
		/// value, which is 0 on a new object unless the type sets another.
		/// </summary>
		public static void Deserialize_CRewardPvPBattleDefenceRequest(ref CRewardPvPBattleDefenceRequest data, Dictionary<string, object> json)
		{
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref base_data, json);
			}

			if (json.ContainsKey("R01") && json["R01"] != null) {
				data.i64RecordIdx = Convert.ToInt64(json["R01"]);
			}

		}
		
		/// <summary>
		/// Writes the record index as N01 and the remaining gold as N02, after the base notify
		/// fields.
		/// </summary>
		public static void Serialize_CRewardPvPBattleDefenceNotify(CRewardPvPBattleDefenceNotify data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(base_data, ref json);
			}


			json["N01"] = data.i64RecordIdx;
			json["N02"] = data.i32RemainGold;

		}
		
		/// <summary>
		/// Reads N01 as a long and N02 as an int, each only when present and non-null.
		/// </summary>
		public static void Deserialize_CRewardPvPBattleDefenceNotify(ref CRewardPvPBattleDefenceNotify data, Dictionary<string, object> json)
		{
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref base_data, json);
			}

			if (json.ContainsKey("N01") && json["N01"] != null) {
				data.i64RecordIdx = Convert.ToInt64(json["N01"]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null) {
				data.i32RemainGold = Convert.ToInt32(json["N02"]);
			}

		}
		
		/// <summary>
		/// Writes the start-of-game notice: five scalars as N01–N05, then team characters as N06
		/// and updated missions as N07. Each list is left out when its source list is null.
		/// </summary>
		public static void Serialize_CStartGameForPvPBattleNotify(CStartGameForPvPBattleNotify data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(base_data, ref json);
			}


			json["N01"] = data.i32GameToken;
			json["N02"] = data.u8RemainPvPBattleCnt;
			json["N03"] = data.i16RemainChargePvPBattleTime;
			json["N04"] = data.bIsRevenge;
			json["N05"] = data.i64RecordIdx;
			
			if ( data.listTeamInfo!= null ) {
				List<object> listTeamInfo = new List<object>();
				foreach (var e2 in data.listTeamInfo) {
					if(e2 != null ) {
						Dictionary<string, object> jsonTeamInfo = new Dictionary<string, object>();
						Serialize_CCharInfo(e2, ref jsonTeamInfo);
						listTeamInfo.Add(jsonTeamInfo);
					}
				}
				json["N06"] = listTeamInfo;
			}
			
			if ( data.listUpdateMissionInfo!= null ) {
				List<object> listUpdateMissionInfo = new List<object>();
				foreach (var e2 in data.listUpdateMissionInfo) {
					if(e2 != null ) {
						Dictionary<string, object> jsonUpdateMissionInfo = new Dictionary<string, object>();
						Serialize_CMissionInfo(e2, ref jsonUpdateMissionInfo);
						listUpdateMissionInfo.Add(jsonUpdateMissionInfo);
					}
				}
				json["N07"] = listUpdateMissionInfo;
			}

		}
		
		/// <summary>
		/// Reads the five scalars, then rebuilds listTeamInfo from N06 and listUpdateMissionInfo
		/// from N07 separately. If one key is absent, only that list keeps its earlier contents.
		/// </summary>
		public static void Deserialize_CStartGameForPvPBattleNotify(ref CStartGameForPvPBattleNotify data, Dictionary<string, object> json)
		{
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref base_data, json);
			}

			if (json.ContainsKey("N01") && json["N01"] != null) {
				data.i32GameToken = Convert.ToInt32(json["N01"]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null) {
				data.u8RemainPvPBattleCnt = Convert.ToByte(json["N02"]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null) {
				data.i16RemainChargePvPBattleTime = Convert.ToInt16(json["N03"]);
			}
			if (json.ContainsKey("N04") && json["N04"] != null) {
				data.bIsRevenge = Convert.ToBoolean(json["N04"]);
			}
			if (json.ContainsKey("N05") && json["N05"] != null) {
				data.i64RecordIdx = Convert.ToInt64(json["N05"]);
			}
			if (json.ContainsKey("N06") && json["N06"] != null) {
				List<object> listTeamInfo_temp = (List<object>)json["N06"];
				data.listTeamInfo = new List<CCharInfo>();
				foreach (var i in listTeamInfo_temp) {
					var temp = (Dictionary<string, object>)i;
					if(temp != null) {
						CCharInfo new_temp = new CCharInfo();
						Deserialize_CCharInfo(ref new_temp, temp);
						data.listTeamInfo.Add(new_temp);
					}
				}
			}
			if (json.ContainsKey("N07") && json["N07"] != null) {
				List<object> listUpdateMissionInfo_temp = (List<object>)json["N07"];
				data.listUpdateMissionInfo = new List<CMissionInfo>();
				foreach (var i in listUpdateMissionInfo_temp) {
					var temp = (Dictionary<string, object>)i;
					if(temp != null) {
						CMissionInfo new_temp = new CMissionInfo();
						Deserialize_CMissionInfo(ref new_temp, temp);
						data.listUpdateMissionInfo.Add(new_temp);
					}
				}
			}

		}
		
		/// <summary>
		/// Writes the character slot as R01 and the target party as R02.
		/// </summary>
		public static void Serialize_CUpdatePvPBattleTeamInfoRequest(CUpdatePvPBattleTeamInfoRequest data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(base_data, ref json);
			}


			json["R01"] = data.i16CharSlot;
			// The enum is written as its underlying numeric value boxed as int, not as its name.
			json["R02"] = (int) data.eUpdateTeamIdx;

		}
		
		public static void Deserialize_CUpdatePvPBattleTeamInfoRequest(ref CUpdatePvPBattleTeamInfoRequest data, Dictionary<string, object> json)
		{
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref base_data, json);
			}

			if (json.ContainsKey("R01") && json["R01"] != null) {
				data.i16CharSlot = Convert.ToInt16(json["R01"]);
			}
			if (json.ContainsKey("R02") && json["R02"] != null) {
				// Unboxing to long works only when the stored object is exactly a boxed Int64,
				// which a JSON parser that reads integers as long produces. A boxed int or a
				// double throws InvalidCastException. A number with no matching EPARTY_INDEX
				// member is still stored as that raw value.
				data.eUpdateTeamIdx = (EPARTY_INDEX) (long) (json["R02"]);
			}

		}
		
		/// <summary>
		/// Writes the per-slot party assignments as N01, only when the source dictionary is
		/// non-null.
		/// </summary>
		public static void Serialize_CUpdatePvPBattleTeamInfoNotify(CUpdatePvPBattleTeamInfoNotify data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(base_data, ref json);
			}


			if(data.DicUpdateTeamInfo != null) {
				// The copy is typed Dictionary<short, int>, not Dictionary<string, object>, so the
				// stored N01 keeps numeric keys. Each enum value is converted to its int value;
				// for example, slot 2 mapped to a member whose value is 1 is stored as {2: 1}.
				Dictionary<short, int> DicUpdateTeamInfo = new Dictionary<short, int>();
				foreach(var keyValuePair in data.DicUpdateTeamInfo) {
					DicUpdateTeamInfo.Add(keyValuePair.Key, (int)(keyValuePair.Value));
				}
				json["N01"]= DicUpdateTeamInfo;
			}

		}
		
		public static void Deserialize_CUpdatePvPBattleTeamInfoNotify(ref CUpdatePvPBattleTeamInfoNotify data, Dictionary<string, object> json)
		{
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref base_data, json);
			}

			if (json.ContainsKey("N01") && json["N01"] != null) {
				// N01 must be a Dictionary<string, object> whose keys are numeric strings. Each
				// key goes through Convert.ToInt16, so "3" becomes 3, while a non-numeric key
				// throws FormatException.
				Dictionary<string, object> DicUpdateTeamInfo_temp = (Dictionary<string, object>)json["N01"];
				data.DicUpdateTeamInfo = new Dictionary<short, EPARTY_INDEX>();
				foreach(var keyValuePair in DicUpdateTeamInfo_temp) {
					// Add throws ArgumentException when two keys convert to the same number, for
					// example "3" and "03". As in the request above, each value must be a boxed
					// long for the unboxing cast to succeed.
					data.DicUpdateTeamInfo.Add(Convert.ToInt16(keyValuePair.Key), (EPARTY_INDEX)(long)keyValuePair.Value);
				}
			}

		}
		
		/// <summary>
		/// Writes the defence record list as N01, with the same null-list and null-element handling
		/// as the other list writers.
		/// </summary>
		public static void Serialize_CViewPvPBattleDefenceRecordNotify(CViewPvPBattleDefenceRecordNotify data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(base_data, ref json);
			}

			
			if ( data.listPvPBattleDefenceRecordInfo!= null ) {
				List<object> listPvPBattleDefenceRecordInfo = new List<object>();
				foreach (var e2 in data.listPvPBattleDefenceRecordInfo) {
					if(e2 != null ) {
						Dictionary<string, object> jsonPvPBattleDefenceRecordInfo = new Dictionary<string, object>();
						Serialize_CPvPBattleDefenceRecordInfo(e2, ref jsonPvPBattleDefenceRecordInfo);
						listPvPBattleDefenceRecordInfo.Add(jsonPvPBattleDefenceRecordInfo);
					}
				}
				json["N01"] = listPvPBattleDefenceRecordInfo;
			}

		}
		
		/// <summary>
		/// Replaces listPvPBattleDefenceRecordInfo with a list built from N01, skipping null
		/// elements. The list is left as it was when N01 is absent.
		/// </summary>
		public static void Deserialize_CViewPvPBattleDefenceRecordNotify(ref CViewPvPBattleDefenceRecordNotify data, Dictionary<string, object> json)
		{
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref base_data, json);
			}

			if (json.ContainsKey("N01") && json["N01"] != null) {
				List<object> listPvPBattleDefenceRecordInfo_temp = (List<object>)json["N01"];
				data.listPvPBattleDefenceRecordInfo = new List<CPvPBattleDefenceRecordInfo>();
				foreach (var i in listPvPBattleDefenceRecordInfo_temp) {
					var temp = (Dictionary<string, object>)i;
					if(temp != null) {
						CPvPBattleDefenceRecordInfo new_temp = new CPvPBattleDefenceRecordInfo();
						Deserialize_CPvPBattleDefenceRecordInfo(ref new_temp, temp);
						data.listPvPBattleDefenceRecordInfo.Add(new_temp);
					}
				}
			}

		}
		
		/// <summary>
		/// Writes the character slot to awaken as R01.
		/// </summary>
		public static void Serialize_CAwakenCharRequest(CAwakenCharRequest data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(base_data, ref json);
			}


			json["R01"] = data.i16CharSlot;

		}
		
		/// <summary>
		/// Reads R01 through Convert.ToInt16, which throws OverflowException outside the short
		/// range.
		/// </summary>
		public static void Deserialize_CAwakenCharRequest(ref CAwakenCharRequest data, Dictionary<string, object> json)
		{
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref base_data, json);
			}

			if (json.ContainsKey("R01") && json["R01"] != null) {
				data.i16CharSlot = Convert.ToInt16(json["R01"]);
			}

		}
		
		/// <summary>
		/// Writes the slot, awakening flag and remaining gold as N01–N03, then the remaining
		/// awakening materials as N04 and updated missions as N05. Each list is written only when
		/// it is non-null.
		/// </summary>
		public static void Serialize_CAwakenCharNotify(CAwakenCharNotify data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(base_data, ref json);
			}


			json["N01"] = data.i16CharSlot;
			json["N02"] = data.bIsAwakening;
			json["N03"] = data.i32RemainGold;
			
			if ( data.listRemainMaterialInfo!= null ) {
				List<object> listRemainMaterialInfo = new List<object>();
				foreach (var e2 in data.listRemainMaterialInfo) {
					if(e2 != null ) {
						Dictionary<string, object> jsonRemainMaterialInfo = new Dictionary<string, object>();
						Serialize_CAwakenMaterialInfo(e2, ref jsonRemainMaterialInfo);
						listRemainMaterialInfo.Add(jsonRemainMaterialInfo);
					}
				}
				json["N04"] = listRemainMaterialInfo;
			}
			
			if ( data.listUpdateMissionInfo!= null ) {
				List<object> listUpdateMissionInfo = new List<object>();
				foreach (var e2 in data.listUpdateMissionInfo) {
					if(e2 != null ) {
						Dictionary<string, object> jsonUpdateMissionInfo = new Dictionary<string, object>();
						Serialize_CMissionInfo(e2, ref jsonUpdateMissionInfo);
						listUpdateMissionInfo.Add(jsonUpdateMissionInfo);
					}
				}
				json["N05"] = listUpdateMissionInfo;
			}

		}
		
		/// <summary>
		/// Reads N01–N03, then rebuilds the material list from N04 and the mission list from N05
		/// with the same replace and null-skip rules.
		/// </summary>
		public static void Deserialize_CAwakenCharNotify(ref CAwakenCharNotify data, Dictionary<string, object> json)
		{
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref base_data, json);
			}

			if (json.ContainsKey("N01") && json["N01"] != null) {
				data.i16CharSlot = Convert.ToInt16(json["N01"]);
			}
			if (json.ContainsKey("N02") && json["N02"] != null) {
				data.bIsAwakening = Convert.ToBoolean(json["N02"]);
			}
			if (json.ContainsKey("N03") && json["N03"] != null) {
				data.i32RemainGold = Convert.ToInt32(json["N03"]);
			}
			if (json.ContainsKey("N04") && json["N04"] != null) {
				List<object> listRemainMaterialInfo_temp = (List<object>)json["N04"];
				data.listRemainMaterialInfo = new List<CAwakenMaterialInfo>();
				foreach (var i in listRemainMaterialInfo_temp) {
					var temp = (Dictionary<string, object>)i;
					if(temp != null) {
						CAwakenMaterialInfo new_temp = new CAwakenMaterialInfo();
						Deserialize_CAwakenMaterialInfo(ref new_temp, temp);
						data.listRemainMaterialInfo.Add(new_temp);
					}
				}
			}
			if (json.ContainsKey("N05") && json["N05"] != null) {
				List<object> listUpdateMissionInfo_temp = (List<object>)json["N05"];
				data.listUpdateMissionInfo = new List<CMissionInfo>();
				foreach (var i in listUpdateMissionInfo_temp) {
					var temp = (Dictionary<string, object>)i;
					if(temp != null) {
						CMissionInfo new_temp = new CMissionInfo();
						Deserialize_CMissionInfo(ref new_temp, temp);
						data.listUpdateMissionInfo.Add(new_temp);
					}
				}
			}

		}
		
		public static void Serialize_CEvolveCharRequest(CEvolveCharRequest data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(base_data, ref json);
			}


			json["R01"] = data.i16MainSlot;
			
			// Slot numbers are copied one by one into a new List<object>, boxing each short. The
			// stored list therefore holds boxed Int16 values and does not share storage with the
			// source list.
			if(data.listSubSlot != null) {
				List<object> listSubSlot = new List<object>();
				foreach(var value in data.listSubSlot) {
					listSubSlot.Add(value);
				}
				json["R02"] = listSubSlot;
			}

		}
		
		public static void Deserialize_CEvolveCharRequest(ref CEvolveCharRequest data, Dictionary<string, object> json)
		{
			BaseRequest base_data = data as BaseRequest;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref base_data, json);
			}

			if (json.ContainsKey("R01") && json["R01"] != null) {
				data.i16MainSlot = Convert.ToInt16(json["R01"]);
			}

			if (json.ContainsKey("R02") && json["R02"] != null) {
				List<object> listSubSlot_temp = (List<object>)json["R02"];
				data.listSubSlot = new List<System.Int16>();
				foreach (var i in listSubSlot_temp) {
					// Each element is converted, not cast, so a long, int or double from a parser
					// all work. A null element becomes 0 because Convert.ToInt16(null) returns 0.
					// A value outside the Int16 range throws OverflowException.
					data.listSubSlot.Add(Convert.ToInt16(i));
				}
			}

		}
		
		/// <summary>
		/// Writes the evolve result: main slot, grade, level and reinforcement level as N01–N04,
		/// the skill and sub-slot lists as N05 and N06, gold as N07 and updated missions as N08.
		/// Readers find keys by name, so this order has no effect on them.
		/// </summary>
		public static void Serialize_CEvolveCharNotify(CEvolveCharNotify data, ref Dictionary<string, object> json)
		{          
			if(data == null) {
				return;
			}
			BaseNotify base_data = data as BaseNotify;
			if (base_data != null) {
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(base_data, ref json);
			}


			json["N01"] = data.i16MainSlot;
			json["N02"] = data.u8CurGrade;
			json["N03"] = data.u8CharLvl;
			json["N04"] = data.u8ReinforcerLvl;
			
			// Skills are copied element by element into a new List<object>, each boxed if it is a
			// value type, and null elements are not filtered out here.
			if(data.listOpenSkill != null) {
				List<object> listOpenSkill = new List<object>();
				foreach(var value in data.listOpenSkill) {
					listOpenSkill.Add(value);
				}
				json["N05"] = listOpenSkill;
			}
			
			if(data.listSubSlot != null) {
				List<object> listSubSlot = new List<object>();
				foreach(var value in data.listSubSlot) {
					listSubSlot.Add(value);
				}
				json["N06"] = listSubSlot;
			}
			json["N07"] = data.i32RemainGold;
			
			if ( data.listUpdateMissionInfo!= null ) {
				List<object> listUpdateMissionInfo = new List<object>();
				foreach (var e2 in data.listUpdateMissionInfo) {
					if(e2 != null ) {
						Dictionary<string, object> jsonUpdateMissionInfo = new Dictionary<string, object>();
						Serialize_CMissionInfo(e2, ref jsonUpdateMissionInfo);
						listUpdateMissionInfo.Add(jsonUpdateMissionInfo);
					}
				}
				json["N08"] = listUpdateMissionInfo;
			}

		}
    }
    
}
