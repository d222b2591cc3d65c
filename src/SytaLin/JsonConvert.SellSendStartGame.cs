/*
 * Converts shop-sale, social-point and game-start message objects to and from loosely typed
 * dictionaries of string keys and boxed values, with one Serialize_ and one Deserialize_ method
 * per message type. Each method first hands the inherited fields to the BaseRequest or BaseNotify
 * converter in GarmeLia.Common.JsonConvert. It then maps the message's own fields to positional
 * keys, R01 upward for requests and N01 upward for notifies, so the same key name means something
 * different in each message. Slot lists travel as lists of boxed shorts, and nested character,
 * mission and reward objects travel as nested dictionaries built by the Serialize_/Deserialize_
 * helpers of this partial class. The two methods of a pair must agree on every key, and when
 * reading, a missing or null key leaves the field as it was.
 */
using System;
using System.Collections.Generic;
using GarmeLia.Common;

namespace SytaLin
{
	public partial class JsonConvert
	{

		/// <summary>
		/// Writes into the caller's dictionary instead of building a new one, so keys already
		/// present stay unless a step below overwrites them. A null message returns before anything
		/// is written, which leaves json exactly as it came in.
		/// </summary>
		public static void Serialize_CSellEquipItemToShopNotify(CSellEquipItemToShopNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 // The as-cast gives null only when the object does not derive from BaseNotify. In
			 // that case the base fields are not written, but the message fields below still are.
			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 판매한 장비 슬롯번호 리스트
			if(data.listEquipSlot != null)
			{
				// Each short is boxed into a List<object> so the value matches the untyped shape
				// the dictionary carries. A null listEquipSlot leaves N01 out entirely, while an
				// empty list writes an empty N01, and the reader treats those two cases
				// differently.
				List<object> N01 = new List<object>();
				foreach(var equipSlot in data.listEquipSlot)
				{
					N01.Add(equipSlot);
				}
				json["N01"] = N01; /* List<short> */
			}
			
			
			// 판매 후 남은 재화 양
			json["N02"] = data.i32ReminGold; /* int */
		}

		/// <summary>
		/// Expects data to be an existing instance, because fields are assigned straight onto it.
		/// This method does not replace the reference passed by ref, so the caller keeps the same
		/// object with updated fields.
		/// </summary>
		public static void Deserialize_CSellEquipItemToShopNotify(ref CSellEquipItemToShopNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 판매한 장비 슬롯번호 리스트
			if (json.ContainsKey("N01") && (json["N01"] != null))
			{
				// The direct cast needs the stored value to be exactly a List<object>; any other
				// collection type throws InvalidCastException.
				List<object> N01 = (List<object>) json["N01"];
				// A fresh list replaces whatever listEquipSlot held, so decoded slots are not
				// appended to earlier contents.
				data.listEquipSlot = new List<short>();
				foreach(object equipSlot in N01)
				{
					// Convert.ToInt16 narrows whatever numeric box the dictionary holds. For
					// example, a long 7 becomes 7 and a double 3.6 rounds to 4, but 40000 lies
					// outside -32768..32767 and throws OverflowException.
					data.listEquipSlot.Add(System.Convert.ToInt16(equipSlot));
				}
			}
			
			
			// 판매 후 남은 재화 양
			if(json.ContainsKey("N02") && (json["N02"] != null))
				data.i32ReminGold = System.Convert.ToInt32(json["N02"]);
		}

		/// <summary>
		/// Request with a single count field. An int is written whenever data is non-null, so a
		/// count of 0 still produces R01 = 0 rather than leaving the key out.
		/// </summary>
		public static void Serialize_CSellEquipMaterialToShopRequest(CSellEquipMaterialToShopRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseRequest baseRequest =data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseRequest, ref json);
			
			
			// 판매할 장비의 소모 재료(린) 개수
			json["R01"] = data.i32SellEquipMaterialCnt; /* int */
		}

		/// <summary>
		/// A missing or null R01 leaves i32SellEquipMaterialCnt at its prior value on the passed
		/// instance instead of resetting it.
		/// </summary>
		public static void Deserialize_CSellEquipMaterialToShopRequest(ref CSellEquipMaterialToShopRequest data, Dictionary<string, object> json)
		{
			BaseRequest baseRequest = data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseRequest, json);

			// 판매할 장비의 소모 재료(린) 개수
			if(json.ContainsKey("R01") && (json["R01"] != null))
				data.i32SellEquipMaterialCnt = System.Convert.ToInt32(json["R01"]);
		}

		/// <summary>
		/// Both counters are plain ints written without a null check, so output from a non-null
		/// message always contains N01 and N02 along with whatever the base converter adds.
		/// </summary>
		public static void Serialize_CSellEquipMaterialToShopNotify(CSellEquipMaterialToShopNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 판매 후 남은 제작 재료(린) 개수
			json["N01"] = data.i32RemainEquipMaterialCnt; /* int */
			
			
			// 판매 후 남은 재화 양
			json["N02"] = data.i32RemainGold; /* int */
		}

		/// <summary>
		/// Each key is read on its own: a dictionary with N01 but no N02 updates only
		/// i32RemainEquipMaterialCnt and keeps the current i32RemainGold.
		/// </summary>
		public static void Deserialize_CSellEquipMaterialToShopNotify(ref CSellEquipMaterialToShopNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 판매 후 남은 제작 재료(린) 개수
			if(json.ContainsKey("N01") && (json["N01"] != null))
				data.i32RemainEquipMaterialCnt = System.Convert.ToInt32(json["N01"]);
			
			
			// 판매 후 남은 재화 양
			if(json.ContainsKey("N02") && (json["N02"] != null))
				data.i32RemainGold = System.Convert.ToInt32(json["N02"]);
		}

		/// <summary>
		/// Equipment slots and rune slots go under separate keys, R01 and R02, and each key is left
		/// out when its list is null. Duplicate slot numbers are copied as they are, with no
		/// filtering or sorting.
		/// </summary>
		public static void Serialize_CSellEquipNRuneItemToShopRequest(CSellEquipNRuneItemToShopRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseRequest baseRequest =data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseRequest, ref json);
			
			
			// 판매할 장비 슬롯번호 리스트
			if(data.listEquipSlot != null)
			{
				List<object> R01 = new List<object>();
				foreach(var equipSlot in data.listEquipSlot)
				{
					// Elements are appended in iteration order, so the slot order in R01 matches
					// listEquipSlot.
					R01.Add(equipSlot);
				}
				json["R01"] = R01; /* List<short> */
			}
			
			
			// 판매할 룬 슬롯번호 리스트
			if(data.listRuneSlot != null)
			{
				// The rune list follows the same boxing rule as R01 and is independent of it; a
				// null equipment list does not stop R02 from being written.
				List<object> R02 = new List<object>();
				foreach(var runeSlot in data.listRuneSlot)
				{
					R02.Add(runeSlot);
				}
				json["R02"] = R02; /* List<short> */
			}
		}

		/// <summary>
		/// Each list is rebuilt only when its own key is present. A dictionary carrying only R02
		/// therefore replaces listRuneSlot and keeps the caller's existing listEquipSlot.
		/// </summary>
		public static void Deserialize_CSellEquipNRuneItemToShopRequest(ref CSellEquipNRuneItemToShopRequest data, Dictionary<string, object> json)
		{
			BaseRequest baseRequest = data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseRequest, json);

			// 판매할 장비 슬롯번호 리스트
			if (json.ContainsKey("R01") && (json["R01"] != null))
			{
				// Both list keys must hold a List<object> of numeric boxes; a non-numeric element
				// such as a nested dictionary makes Convert.ToInt16 throw InvalidCastException.
				List<object> R01 = (List<object>) json["R01"];
				data.listEquipSlot = new List<short>();
				foreach(object equipSlot in R01)
				{
					data.listEquipSlot.Add(System.Convert.ToInt16(equipSlot));
				}
			}
			
			
			// 판매할 룬 슬롯번호 리스트
			if (json.ContainsKey("R02") && (json["R02"] != null))
			{
				List<object> R02 = (List<object>) json["R02"];
				data.listRuneSlot = new List<short>();
				foreach(object runeSlot in R02)
				{
					data.listRuneSlot.Add(System.Convert.ToInt16(runeSlot));
				}
			}
		}

		/// <summary>
		/// The two slot lists take N01 and N02, so the remaining-gold value moves to N03 here,
		/// whereas it sits under N02 in the equipment-only notify. The key is fixed by position in
		/// the message, not by field name.
		/// </summary>
		public static void Serialize_CSellEquipNRuneItemToShopNotify(CSellEquipNRuneItemToShopNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 판매한 장비 슬롯번호 리스트
			if(data.listEquipSlot != null)
			{
				List<object> N01 = new List<object>();
				foreach(var equipSlot in data.listEquipSlot)
				{
					N01.Add(equipSlot);
				}
				// N01 is assigned only inside the null check, so a notify with no equipment list
				// still writes N02 and N03 with unchanged key names.
				json["N01"] = N01; /* List<short> */
			}
			
			
			// 판매한 룬 슬롯번호 리스트
			if(data.listRuneSlot != null)
			{
				List<object> N02 = new List<object>();
				foreach(var runeSlot in data.listRuneSlot)
				{
					N02.Add(runeSlot);
				}
				json["N02"] = N02; /* List<short> */
			}
			
			
			// 판매 후 남은 재화 양
			json["N03"] = data.i32RemainGold; /* int */
		}

		/// <summary>
		/// The reader mirrors the writer's layout: N01 and N02 rebuild the two lists, and N03 fills
		/// i32RemainGold. Keys that are absent leave the matching field untouched.
		/// </summary>
		public static void Deserialize_CSellEquipNRuneItemToShopNotify(ref CSellEquipNRuneItemToShopNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 판매한 장비 슬롯번호 리스트
			if (json.ContainsKey("N01") && (json["N01"] != null))
			{
				List<object> N01 = (List<object>) json["N01"];
				data.listEquipSlot = new List<short>();
				foreach(object equipSlot in N01)
				{
					data.listEquipSlot.Add(System.Convert.ToInt16(equipSlot));
				}
			}
			
			
			// 판매한 룬 슬롯번호 리스트
			if (json.ContainsKey("N02") && (json["N02"] != null))
			{
				List<object> N02 = (List<object>) json["N02"];
				data.listRuneSlot = new List<short>();
				foreach(object runeSlot in N02)
				{
					data.listRuneSlot.Add(System.Convert.ToInt16(runeSlot));
				}
			}
			
			
			// 판매 후 남은 재화 양
			if(json.ContainsKey("N03") && (json["N03"] != null))
				data.i32RemainGold = System.Convert.ToInt32(json["N03"]);
		}

		/// <summary>
		/// Same shape as the equipment-slot request, with one list of stone slot numbers under R01
		/// and nothing else beyond the base fields.
		/// </summary>
		public static void Serialize_CSellStoneItemToShopRequest(CSellStoneItemToShopRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseRequest baseRequest =data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseRequest, ref json);
			
			
			// 판매할 이모티콘 슬롯번호 리스트
			if(data.listStoneSlot != null)
			{
				List<object> R01 = new List<object>();
				foreach(var stoneSlot in data.listStoneSlot)
				{
					R01.Add(stoneSlot);
				}
				json["R01"] = R01; /* List<short> */
			}
		}

		/// <summary>
		/// A present R01 that holds an empty list sets listStoneSlot to a new empty list. An absent
		/// R01 keeps whatever listStoneSlot referenced before, including null.
		/// </summary>
		public static void Deserialize_CSellStoneItemToShopRequest(ref CSellStoneItemToShopRequest data, Dictionary<string, object> json)
		{
			BaseRequest baseRequest = data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseRequest, json);

			// 판매할 이모티콘 슬롯번호 리스트
			if (json.ContainsKey("R01") && (json["R01"] != null))
			{
				List<object> R01 = (List<object>) json["R01"];
				data.listStoneSlot = new List<short>();
				foreach(object stoneSlot in R01)
				{
					data.listStoneSlot.Add(System.Convert.ToInt16(stoneSlot));
				}
			}
		}

		/// <summary>
		/// Writes the stone slot list under N01 only when it is non-null, and the remaining gold
		/// under N02 whether or not the list was written.
		/// </summary>
		public static void Serialize_CSellStoneItemToShopNotify(CSellStoneItemToShopNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 판매한 이모티콘 슬롯번호 리스트
			if(data.listStoneSlot != null)
			{
				List<object> N01 = new List<object>();
				foreach(var stoneSlot in data.listStoneSlot)
				{
					N01.Add(stoneSlot);
				}
				json["N01"] = N01; /* List<short> */
			}
			
			
			// 판매 후 남은 재화 양
			json["N02"] = data.i32RemainGold; /* int */
		}

		/// <summary>
		/// Reading order matches writing order, but the steps do not depend on each other; N02 is
		/// applied even when N01 is missing.
		/// </summary>
		public static void Deserialize_CSellStoneItemToShopNotify(ref CSellStoneItemToShopNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 판매한 이모티콘 슬롯번호 리스트
			if (json.ContainsKey("N01") && (json["N01"] != null))
			{
				List<object> N01 = (List<object>) json["N01"];
				data.listStoneSlot = new List<short>();
				foreach(object stoneSlot in N01)
				{
					data.listStoneSlot.Add(System.Convert.ToInt16(stoneSlot));
				}
			}
			
			
			// 판매 후 남은 재화 양
			if(json.ContainsKey("N02") && (json["N02"] != null))
				data.i32RemainGold = System.Convert.ToInt32(json["N02"]);
		}

		/// <summary>
		/// The friend ID is boxed as a long, so its full 64-bit range is stored in the dictionary
		/// without narrowing.
		/// </summary>
		public static void Serialize_CSendSocialPointToFriendRequest(CSendSocialPointToFriendRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseRequest baseRequest =data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseRequest, ref json);
			
			
			// 받을 친구 ID
			json["R01"] = data.i64FriendPID; /* long */
		}

		/// <summary>
		/// Convert.ToInt64 accepts int, long or double boxes. A double above about 9.22e18 falls
		/// outside the long range and throws OverflowException.
		/// </summary>
		public static void Deserialize_CSendSocialPointToFriendRequest(ref CSendSocialPointToFriendRequest data, Dictionary<string, object> json)
		{
			BaseRequest baseRequest = data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseRequest, json);

			// 받을 친구 ID
			if(json.ContainsKey("R01") && (json["R01"] != null))
				data.i64FriendPID = System.Convert.ToInt64(json["R01"]);
		}

		/// <summary>
		/// The refresh type is cast to int before storing, so the dictionary holds a plain number
		/// rather than an enum box. The mail count goes in as a boxed short, and only the mission
		/// list is optional.
		/// </summary>
		public static void Serialize_CSendSocialPointToFriendNotify(CSendSocialPointToFriendNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 소셜포인트 주기 후 잔여 횟수
			json["N01"] = data.i32RemainSocialPoint; /* int */
			
			
			// 받아준 친구
			json["N02"] = data.i64FriendPID; /* long */
			
			
			// 추천친구 리스트 갱신
			json["N03"] = (int) data.eRefreshFriendType; /* EREFRESH_FRIEND_TYPE */
			
			
			// 추천친구 리스트 갱신 딜레이타임 (초)
			json["N04"] = data.i32RemainRefreshTime; /* int */
			
			
			// 수신한 메일 수량
			json["N05"] = data.i16MailCnt; /* short */
			
			
			// 업데이트 될 미션 정보 리스트 (0이면 업데이트 가지 않음)
			if(data.listUpdateMissionInfo != null)
			{
				List<object> N06 = new List<object>();
				foreach(var missionInfo in data.listUpdateMissionInfo)
				{
					// Null mission entries are dropped rather than written as null, so the written
					// list can be shorter than listUpdateMissionInfo. For example, [A, null, B]
					// becomes two dictionaries, and B moves from index 2 to index 1.
					if (missionInfo != null)
					{
						// Each mission gets its own new dictionary, filled by
						// Serialize_CMissionInfo, so no two entries share a dictionary.
						Dictionary<string, object> missionJson = new Dictionary<string, object>();
						Serialize_CMissionInfo(missionInfo, ref missionJson);
						N06.Add(missionJson);
					}
				}
				json["N06"] = N06; /* List<CMissionInfo> */
			}
		}

		/// <summary>
		/// N03 is unboxed with a (long) cast before the enum conversion. That explicit unbox
		/// requires the stored box to be exactly a long, and a boxed int or short there throws
		/// InvalidCastException. The other numeric fields go through System.Convert, which accepts
		/// any numeric box.
		/// </summary>
		public static void Deserialize_CSendSocialPointToFriendNotify(ref CSendSocialPointToFriendNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 소셜포인트 주기 후 잔여 횟수
			if(json.ContainsKey("N01") && (json["N01"] != null))
				data.i32RemainSocialPoint = System.Convert.ToInt32(json["N01"]);
			
			
			// 받아준 친구
			if(json.ContainsKey("N02") && (json["N02"] != null))
				data.i64FriendPID = System.Convert.ToInt64(json["N02"]);
			
			
			// 추천친구 리스트 갱신
			if(json.ContainsKey("N03") && (json["N03"] != null))
				data.eRefreshFriendType = (EREFRESH_FRIEND_TYPE) ((long) json["N03"]);
			
			
			// 추천친구 리스트 갱신 딜레이타임 (초)
			if(json.ContainsKey("N04") && (json["N04"] != null))
				data.i32RemainRefreshTime = System.Convert.ToInt32(json["N04"]);
			
			
			// 수신한 메일 수량
			if(json.ContainsKey("N05") && (json["N05"] != null))
				data.i16MailCnt = System.Convert.ToInt16(json["N05"]);
			
			
			// 업데이트 될 미션 정보 리스트 (0이면 업데이트 가지 않음)
			if (json.ContainsKey("N06") && (json["N06"] != null))
			{
				List<object> N06 = (List<object>) json["N06"];
				data.listUpdateMissionInfo = new List<CMissionInfo>();
				foreach(object item in N06)
				{
					// A null element casts to null and is skipped below. An element that is not a
					// Dictionary<string, object> throws InvalidCastException and stops the whole
					// read partway, leaving fields read so far already updated.
					Dictionary<string, object> missionJson = (Dictionary<string, object>) item;
					if (missionJson != null)
					{
						// A new CMissionInfo is created for each entry and filled in place by
						// Deserialize_CMissionInfo before it is added, so entries share no object.
						CMissionInfo missionInfo = new CMissionInfo();
						Deserialize_CMissionInfo(ref missionInfo, missionJson);
						data.listUpdateMissionInfo.Add(missionInfo);
					}
				}
			}
		}

		/// <summary>
		/// The only field beyond the base notify is the remaining social-point count, written as an
		/// int under N01.
		/// </summary>
		public static void Serialize_CSendSocialPointToMeNotify(CSendSocialPointToMeNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 소셜포인트 주기 후 잔여 횟수
			json["N01"] = data.i32RemainSocialPoint; /* int */
		}

		/// <summary>
		/// When N01 is missing or null, i32RemainSocialPoint keeps its earlier value.
		/// </summary>
		public static void Deserialize_CSendSocialPointToMeNotify(ref CSendSocialPointToMeNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 소셜포인트 주기 후 잔여 횟수
			if(json.ContainsKey("N01") && (json["N01"] != null))
				data.i32RemainSocialPoint = System.Convert.ToInt32(json["N01"]);
		}

		/// <summary>
		/// The single request field i32StickerID goes under R01.
		/// </summary>
		public static void Serialize_CStartGameForBreakDownStressRequest(CStartGameForBreakDownStressRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseRequest baseRequest =data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseRequest, ref json);
			
			
			// 해소할 스톤 ID
			json["R01"] = data.i32StickerID; /* int */
		}

		public static void Deserialize_CStartGameForBreakDownStressRequest(ref CStartGameForBreakDownStressRequest data, Dictionary<string, object> json)
		{
			BaseRequest baseRequest = data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseRequest, json);

			// 해소할 스톤 ID
			if(json.ContainsKey("R01") && (json["R01"] != null))
				data.i32StickerID = System.Convert.ToInt32(json["R01"]);
		}

		/// <summary>
		/// The three scalars N01 to N03 are written whenever data is non-null. The leader character
		/// under N04 is written only when cLeaderCharInfo is set.
		/// </summary>
		public static void Serialize_CStartGameForBreakDownStressNotify(CStartGameForBreakDownStressNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 해소할 스톤 ID
			json["N01"] = data.i32StickerID; /* int */
			
			
			// 해소 가능한 스트레스 포인트
			json["N02"] = data.i16StressPoint; /* short */
			
			
			// 게임 토큰
			json["N03"] = data.i32GameToken; /* int */
			
			
			// 리더 캐릭터 정보
			if(data.cLeaderCharInfo != null)
			{
				// The nested character becomes its own dictionary, filled by Serialize_CCharInfo
				// and stored as one value under N04, not flattened into json.
				Dictionary<string, object> N04 = new Dictionary<string, object>();
				Serialize_CCharInfo(data.cLeaderCharInfo, ref N04);
				json["N04"] = N04; /* CCharInfo */
			}
		}

		/// <summary>
		/// The int and short fields accept any numeric box through System.Convert. The leader key,
		/// when present, must hold a nested dictionary.
		/// </summary>
		public static void Deserialize_CStartGameForBreakDownStressNotify(ref CStartGameForBreakDownStressNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 해소할 스톤 ID
			if(json.ContainsKey("N01") && (json["N01"] != null))
				data.i32StickerID = System.Convert.ToInt32(json["N01"]);
			
			
			// 해소 가능한 스트레스 포인트
			if(json.ContainsKey("N02") && (json["N02"] != null))
				data.i16StressPoint = System.Convert.ToInt16(json["N02"]);
			
			
			// 게임 토큰
			if(json.ContainsKey("N03") && (json["N03"] != null))
				data.i32GameToken = System.Convert.ToInt32(json["N03"]);
			
			
			// 리더 캐릭터 정보
			if (json.ContainsKey("N04") && (json["N04"] != null))
			{
				// The cast requires N04 to hold a Dictionary<string, object>, the shape the
				// matching serializer writes for a nested object.
				Dictionary<string, object> N04 = (Dictionary<string, object>) json["N04"];
				// A new CCharInfo replaces any earlier leader before Deserialize_CCharInfo fills
				// it. Passing the field by ref means the field still holds the result even if that
				// helper assigns a different instance.
				data.cLeaderCharInfo = new CCharInfo();
				Deserialize_CCharInfo(ref data.cLeaderCharInfo, N04);
			}
		}

		/// <summary>
		/// Writes the game token and floor ID as ints, then two optional lists of nested objects:
		/// party characters under N03 and missions under N04. Each list skips null elements on its
		/// own.
		/// </summary>
		public static void Serialize_CStartGameForDeathMatchNotify(CStartGameForDeathMatchNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 게임 토큰
			json["N01"] = data.i32GameToken; /* int */
			
			
			// 진행된 Floor ID
			json["N02"] = data.i32FloorID; /* int */
			
			
			// 게임에 참여한 파티 캐릭터 목록
			if(data.listPartyCharInfo != null)
			{
				List<object> N03 = new List<object>();
				foreach(var charInfo in data.listPartyCharInfo)
				{
					if (charInfo != null)
					{
						Dictionary<string, object> charJson = new Dictionary<string, object>();
						// Each character is serialized into a separate dictionary, and the list
						// keeps the order of listPartyCharInfo minus any null entries.
						Serialize_CCharInfo(charInfo, ref charJson);
						N03.Add(charJson);
					}
				}
				json["N03"] = N03; /* List<CCharInfo> */
			}
			
			
			// 업데이트 될 미션 정보 리스트 (0이면 업데이트 가지 않음)
			if(data.listUpdateMissionInfo != null)
			{
				List<object> N04 = new List<object>();
				foreach(var missionInfo in data.listUpdateMissionInfo)
				{
					if (missionInfo != null)
					{
						Dictionary<string, object> missionJson = new Dictionary<string, object>();
						Serialize_CMissionInfo(missionInfo, ref missionJson);
						N04.Add(missionJson);
					}
				}
				json["N04"] = N04; /* List<CMissionInfo> */
			}
		}

		/// <summary>
		/// Each list key, when present, replaces the field with a freshly built list. Missing keys
		/// leave the earlier lists as they were.
		/// </summary>
		public static void Deserialize_CStartGameForDeathMatchNotify(ref CStartGameForDeathMatchNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 게임 토큰
			if(json.ContainsKey("N01") && (json["N01"] != null))
				data.i32GameToken = System.Convert.ToInt32(json["N01"]);
			
			
			// 진행된 Floor ID
			if(json.ContainsKey("N02") && (json["N02"] != null))
				data.i32FloorID = System.Convert.ToInt32(json["N02"]);
			
			
			// 게임에 참여한 파티 캐릭터 목록
			if (json.ContainsKey("N03") && (json["N03"] != null))
			{
				List<object> N03 = (List<object>) json["N03"];
				data.listPartyCharInfo = new List<CCharInfo>();
				foreach(object item in N03)
				{
					// Null elements are skipped, so a stored list of three dictionaries with one
					// null produces two CCharInfo objects.
					Dictionary<string, object> charJson = (Dictionary<string, object>) item;
					if (charJson != null)
					{
						CCharInfo charInfo = new CCharInfo();
						Deserialize_CCharInfo(ref charInfo, charJson);
						data.listPartyCharInfo.Add(charInfo);
					}
				}
			}
			
			
			// 업데이트 될 미션 정보 리스트 (0이면 업데이트 가지 않음)
			if (json.ContainsKey("N04") && (json["N04"] != null))
			{
				List<object> N04 = (List<object>) json["N04"];
				data.listUpdateMissionInfo = new List<CMissionInfo>();
				foreach(object item in N04)
				{
					Dictionary<string, object> missionJson = (Dictionary<string, object>) item;
					if (missionJson != null)
					{
						CMissionInfo missionInfo = new CMissionInfo();
						Deserialize_CMissionInfo(ref missionInfo, missionJson);
						data.listUpdateMissionInfo.Add(missionInfo);
					}
				}
			}
		}

		/// <summary>
		/// Writes the act and stage IDs under R01 and R02, the same key layout as the story-mode
		/// start request.
		/// </summary>
		public static void Serialize_CStartGameForSpecialModeRequest(CStartGameForSpecialModeRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseRequest baseRequest =data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseRequest, ref json);
			
			
			// 요청한 스페셜모드 ID
			json["R01"] = data.i32ActID; /* int */
			
			
			// 플레이할 Stage ID
			json["R02"] = data.i32StageID; /* int */
		}

		/// <summary>
		/// R01 and R02 are read independently; a request carrying only R02 updates i32StageID and
		/// keeps i32ActID.
		/// </summary>
		public static void Deserialize_CStartGameForSpecialModeRequest(ref CStartGameForSpecialModeRequest data, Dictionary<string, object> json)
		{
			BaseRequest baseRequest = data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseRequest, json);

			// 요청한 스페셜모드 ID
			if(json.ContainsKey("R01") && (json["R01"] != null))
				data.i32ActID = System.Convert.ToInt32(json["R01"]);
			
			
			// 플레이할 Stage ID
			if(json.ContainsKey("R02") && (json["R02"] != null))
				data.i32StageID = System.Convert.ToInt32(json["R02"]);
		}

		/// <summary>
		/// Stamina, recharge time and stress are stored as shorts under N02 to N04, the party list
		/// under N05, the optional reward under N06, and the daily count under N07. N07 is written
		/// even when N06 is left out, so later keys keep fixed names.
		/// </summary>
		public static void Serialize_CStartGameForSpecialModeNotify(CStartGameForSpecialModeNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 게임 토큰
			json["N01"] = data.i32GameToken; /* int */
			
			
			// 남은 Life
			json["N02"] = data.i16Stamina; /* short */
			
			
			// Life 충전 남은 시간 (초)
			json["N03"] = data.i16RemainChargeStaminaTime; /* short */
			
			
			// 유저의 StressPoint
			json["N04"] = data.i16StressPoint; /* short */
			
			
			// 게임에 참여한 파티 캐릭터 목록
			if(data.listPartyCharInfo != null)
			{
				List<object> N05 = new List<object>();
				foreach(var charInfo in data.listPartyCharInfo)
				{
					if (charInfo != null)
					{
						Dictionary<string, object> charJson = new Dictionary<string, object>();
						Serialize_CCharInfo(charInfo, ref charJson);
						N05.Add(charJson);
					}
				}
				json["N05"] = N05; /* List<CCharInfo> */
			}
			
			
			// 미리 받은 스테이지 보상
			if(data.cReservedStageRewardInfo != null)
			{
				// The reward object is serialized into its own dictionary only when
				// cReservedStageRewardInfo is non-null; otherwise N06 is absent.
				Dictionary<string, object> N06 = new Dictionary<string, object>();
				Serialize_CReservedStageRewardInfo(data.cReservedStageRewardInfo, ref N06);
				json["N06"] = N06; /* CReservedStageRewardInfo */
			}
			
			
			// 일일 스페셜 스테이지 횟수
			json["N07"] = data.i16DailySpecialStageCnt; /* short */
		}

		/// <summary>
		/// The short fields go through Convert.ToInt16, so a stored value outside -32768..32767,
		/// such as a recharge time of 40000 seconds, throws OverflowException and stops the read
		/// there.
		/// </summary>
		public static void Deserialize_CStartGameForSpecialModeNotify(ref CStartGameForSpecialModeNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 게임 토큰
			if(json.ContainsKey("N01") && (json["N01"] != null))
				data.i32GameToken = System.Convert.ToInt32(json["N01"]);
			
			
			// 남은 Life
			if(json.ContainsKey("N02") && (json["N02"] != null))
				data.i16Stamina = System.Convert.ToInt16(json["N02"]);
			
			
			// Life 충전 남은 시간 (초)
			if(json.ContainsKey("N03") && (json["N03"] != null))
				data.i16RemainChargeStaminaTime = System.Convert.ToInt16(json["N03"]);
			
			
			// 유저의 StressPoint
			if(json.ContainsKey("N04") && (json["N04"] != null))
				data.i16StressPoint = System.Convert.ToInt16(json["N04"]);
			
			
			// 게임에 참여한 파티 캐릭터 목록
			if (json.ContainsKey("N05") && (json["N05"] != null))
			{
				List<object> N05 = (List<object>) json["N05"];
				data.listPartyCharInfo = new List<CCharInfo>();
				foreach(object item in N05)
				{
					Dictionary<string, object> charJson = (Dictionary<string, object>) item;
					if (charJson != null)
					{
						CCharInfo charInfo = new CCharInfo();
						Deserialize_CCharInfo(ref charInfo, charJson);
						data.listPartyCharInfo.Add(charInfo);
					}
				}
			}
			
			
			// 미리 받은 스테이지 보상
			if (json.ContainsKey("N06") && (json["N06"] != null))
			{
				// N06 must hold a Dictionary<string, object>. A new CReservedStageRewardInfo
				// replaces the earlier one and is filled through a ref to the field.
				Dictionary<string, object> N06 = (Dictionary<string, object>) json["N06"];
				data.cReservedStageRewardInfo = new CReservedStageRewardInfo();
				Deserialize_CReservedStageRewardInfo(ref data.cReservedStageRewardInfo, N06);
			}
			
			
			// 일일 스페셜 스테이지 횟수
			if(json.ContainsKey("N07") && (json["N07"] != null))
				data.i16DailySpecialStageCnt = System.Convert.ToInt16(json["N07"]);
		}

		/// <summary>
		/// Act ID under R01 and stage ID under R02, mirroring the special-mode request so both
		/// requests share one key layout.
		/// </summary>
		public static void Serialize_CStartGameForStoryModeRequest(CStartGameForStoryModeRequest data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseRequest baseRequest =data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(baseRequest, ref json);
			
			
			// 요청한 Act ID
			json["R01"] = data.i32ActID; /* int */
			
			
			// 플레이할 Stage ID
			json["R02"] = data.i32StageID; /* int */
		}

		/// <summary>
		/// Reads back the two IDs written by the story-mode serializer; either may be missing
		/// without affecting the other.
		/// </summary>
		public static void Deserialize_CStartGameForStoryModeRequest(ref CStartGameForStoryModeRequest data, Dictionary<string, object> json)
		{
			BaseRequest baseRequest = data as BaseRequest;
			if(baseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseRequest, json);

			// 요청한 Act ID
			if(json.ContainsKey("R01") && (json["R01"] != null))
				data.i32ActID = System.Convert.ToInt32(json["R01"]);
			
			
			// 플레이할 Stage ID
			if(json.ContainsKey("R02") && (json["R02"] != null))
				data.i32StageID = System.Convert.ToInt32(json["R02"]);
		}

		/// <summary>
		/// Uses the same N01 to N06 layout as the special-mode notify but has no daily count, so a
		/// reader expecting N07 finds none here.
		/// </summary>
		public static void Serialize_CStartGameForStoryModeNotify(CStartGameForStoryModeNotify data, ref Dictionary<string, object> json)
		{
			if(data == null)
			{
				return;
			}

			 BaseNotify baseNotify =data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(baseNotify, ref json);
			
			
			// 게임 토큰
			json["N01"] = data.i32GameToken; /* int */
			
			
			// 남은 Life
			json["N02"] = data.i16Stamina; /* short */
			
			
			// Life 충전 남은 시간 (초)
			json["N03"] = data.i16RemainChargeStaminaTime; /* short */
			
			
			// 유저의 StressPoint
			json["N04"] = data.i16StressPoint; /* short */
			
			
			// 게임에 참여한 파티 캐릭터 목록
			if(data.listPartyCharInfo != null)
			{
				// Null party entries are skipped, so N05 can hold fewer dictionaries than
				// listPartyCharInfo has elements.
				List<object> N05 = new List<object>();
				foreach(var charInfo in data.listPartyCharInfo)
				{
					if (charInfo != null)
					{
						Dictionary<string, object> charJson = new Dictionary<string, object>();
						Serialize_CCharInfo(charInfo, ref charJson);
						N05.Add(charJson);
					}
				}
				json["N05"] = N05; /* List<CCharInfo> */
			}
			
			
			// 미리 받은 스테이지 보상
			if(data.cReservedStageRewardInfo != null)
			{
				Dictionary<string, object> N06 = new Dictionary<string, object>();
				Serialize_CReservedStageRewardInfo(data.cReservedStageRewardInfo, ref N06);
				json["N06"] = N06; /* CReservedStageRewardInfo */
			}
		}

		/// <summary>
		/// Mirrors the serializer: scalars from N01 to N04, then the party list and the optional
		/// reward. Any key that is absent leaves its field unchanged.
		/// </summary>
		public static void Deserialize_CStartGameForStoryModeNotify(ref CStartGameForStoryModeNotify data, Dictionary<string, object> json)
		{
			BaseNotify baseNotify = data as BaseNotify;
			if(baseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseNotify, json);

			// 게임 토큰
			if(json.ContainsKey("N01") && (json["N01"] != null))
				data.i32GameToken = System.Convert.ToInt32(json["N01"]);
			
			
			// 남은 Life
			if(json.ContainsKey("N02") && (json["N02"] != null))
				data.i16Stamina = System.Convert.ToInt16(json["N02"]);
			
			
			// Life 충전 남은 시간 (초)
			if(json.ContainsKey("N03") && (json["N03"] != null))
				data.i16RemainChargeStaminaTime = System.Convert.ToInt16(json["N03"]);
			
			
			// 유저의 StressPoint
			if(json.ContainsKey("N04") && (json["N04"] != null))
				data.i16StressPoint = System.Convert.ToInt16(json["N04"]);
			
			
			// 게임에 참여한 파티 캐릭터 목록
			if (json.ContainsKey("N05") && (json["N05"] != null))
			{
				List<object> N05 = (List<object>) json["N05"];
				data.listPartyCharInfo = new List<CCharInfo>();
				foreach(object item in N05)
				{
					// An element that is not a Dictionary<string, object> throws
					// InvalidCastException; a null element is skipped.
					Dictionary<string, object> charJson = (Dictionary<string, object>) item;
					if (charJson != null)
					{
						CCharInfo charInfo = new CCharInfo();
						Deserialize_CCharInfo(ref charInfo, charJson);
						data.listPartyCharInfo.Add(charInfo);
					}
				}
			}
			
			
			// 미리 받은 스테이지 보상
			if (json.ContainsKey("N06") && (json["N06"] != null))
			{
				// The reward key, when present, replaces cReservedStageRewardInfo with a new
				// object filled by Deserialize_CReservedStageRewardInfo. When the key is absent,
				// the earlier reward stays.
				Dictionary<string, object> N06 = (Dictionary<string, object>) json["N06"];
				data.cReservedStageRewardInfo = new CReservedStageRewardInfo();
				Deserialize_CReservedStageRewardInfo(ref data.cReservedStageRewardInfo, N06);
			}
		}
	}
}
