/*
 * Converts message objects to and from string-keyed dictionaries that stand for JSON objects, with
 * one Serialize_ and one Deserialize_ method per message type. Each method first hands the object
 * to the shared BaseRequest or BaseNotify converter and then handles the type's own fields under
 * short keys: R01 upward for requests and N01 upward for notifies. Serializers write into a
 * dictionary the caller passes in. Deserializers read into an object the caller already holds.
 * Nested objects and list items go through the matching helpers of this partial class, each into
 * its own child dictionary.
 */
using System.Collections.Generic;
using GarmeLia.Common;

namespace SytaLin 
{
	public partial class JsonConvert
	{
		/// <summary>
		/// Writes nothing, not even the base fields, when data is null. The caller's dictionary is
		/// filled in place, so it must already exist.
		/// </summary>
		public static void Serialize_CViewRankingArenaTopRankInfoNotify(
			CViewRankingArenaTopRankInfoNotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			// The base fields go in first, so if the base writer used a key that this method also
			// sets, the assignment below replaces it.
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			// A null list leaves N01 out entirely, while an empty list writes an empty array. The
			// reader tells these apart by keeping or replacing its old list.
			if(data.listTopRankInfo != null)
			{
				var JsonList = new List<object>();

				foreach(var Data in data.listTopRankInfo)
				{
					// Null entries are dropped, so a list of three with one null serializes to two
					// dictionaries and the later items' positions shift down by one.
					if(Data == null) continue;

					var dict = new Dictionary<string, object>();
					Serialize_CRankingArenaRankerInfo(Data, ref dict);
					JsonList.Add(dict);
				}

				json["N01"] = JsonList;
			}
		}
	
		/// <summary>
		/// A key that is missing or null leaves the field's current value in place, so this merges
		/// into an existing object rather than resetting it. Data must not be null whenever any own
		/// key is present, because fields are assigned on it directly.
		/// </summary>
		public static void Deserialize_CViewRankingArenaTopRankInfoNotify(
			ref CViewRankingArenaTopRankInfoNotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				// The casts need the parser to have produced a List<object> of Dictionary<string,
				// object>. Any other shape throws InvalidCastException.
				List<object> RankingArenaRankerInfoList = (List<object>)json["N01"];
				// A present N01 replaces the previous list outright, even when the incoming array
				// is empty.
				data.listTopRankInfo = new List<CRankingArenaRankerInfo>();
				foreach (var item in RankingArenaRankerInfoList)
				{
					Dictionary<string, object> dicItem = (Dictionary<string, object>)item;
					// A null array element casts to a null dictionary and is skipped, matching the
					// writer, which never emits nulls.
					if(dicItem != null)
					{
						var Data = new CRankingArenaRankerInfo();
						Deserialize_CRankingArenaRankerInfo(ref Data, dicItem);
						data.listTopRankInfo.Add(Data);
					}
				}
			}
		}
	
		/// <summary>
		/// Same pattern with one nested object and three plain numbers.
		/// </summary>
		public static void Serialize_CLoadRankingArenaInfoNotify(
			CLoadRankingArenaInfoNotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			// The nested info is written only when set. The three numbers below are always
			// written, so a power of zero still appears as 0.
			if(data.cRankingArenaInfo != null)
			{
				var dict = new Dictionary<string, object>();
				Serialize_CRankingArenaInfo(data.cRankingArenaInfo, ref dict);
				json["N01"] = dict;
			}
			json["N03"] = data.i32DefenceTeamPower;
			json["N04"] = data.i32OffenseTeamPower;
			json["N05"] = data.i32RemainAttackerCoolTime;
		}
	
		public static void Deserialize_CLoadRankingArenaInfoNotify(
			ref CLoadRankingArenaInfoNotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				Dictionary<string, object> cRankingArenaInfoDict = (Dictionary<string, object>)json["N01"];
				// A fresh object is created before it is filled, so values from an earlier nested
				// instance do not carry over.
				data.cRankingArenaInfo = new CRankingArenaInfo();
				Deserialize_CRankingArenaInfo(ref data.cRankingArenaInfo, cRankingArenaInfoDict);
			}
			if(json.ContainsKey("N03") && json["N03"] != null)
			{
				// Convert.ToInt32 accepts a boxed long, a double or a numeric string. A double is
				// rounded to even (2.5 gives 2, 3.5 gives 4), and anything outside the int range,
				// such as 3000000000, throws OverflowException.
				data.i32DefenceTeamPower = System.Convert.ToInt32(json["N03"]);
			}
			if(json.ContainsKey("N04") && json["N04"] != null)
			{
				data.i32OffenseTeamPower = System.Convert.ToInt32(json["N04"]);
			}
			if(json.ContainsKey("N05") && json["N05"] != null)
			{
				data.i32RemainAttackerCoolTime = System.Convert.ToInt32(json["N05"]);
			}
		}
	
		/// <summary>
		/// The request carries only the product id under R01, after the base fields.
		/// </summary>
		public static void Serialize_CPurchaseProductFromRankingArenaShopRequest(
			CPurchaseProductFromRankingArenaShopRequest data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(BaseRequest, ref json);

			json["R01"] = data.i32ID;
		}
	
		public static void Deserialize_CPurchaseProductFromRankingArenaShopRequest(
			ref CPurchaseProductFromRankingArenaShopRequest data, Dictionary<string, object> json)
		{
			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref BaseRequest, json);

			if(json.ContainsKey("R01") && json["R01"] != null)
			{
				data.i32ID = System.Convert.ToInt32(json["R01"]);
			}
		}
	
		/// <summary>
		/// The remaining point total is always written. Result and buff info appear only when they
		/// are set.
		/// </summary>
		public static void Serialize_CPurchaseProductFromRankingArenaShopNotify(
			CPurchaseProductFromRankingArenaShopNotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			json["N01"] = data.i32RemainRankingArenaPoint;
			if(data.cResultInfo != null)
			{
				var dict = new Dictionary<string, object>();
				Serialize_CResultPaymentInfo(data.cResultInfo, ref dict);
				json["N02"] = dict;
			}
			if(data.cBuffInfo != null)
			{
				var dict = new Dictionary<string, object>();
				Serialize_CBuffInfo(data.cBuffInfo, ref dict);
				json["N03"] = dict;
			}
		}
	
		/// <summary>
		/// Each nested block is rebuilt from scratch when its key is present and left untouched
		/// when its key is absent.
		/// </summary>
		public static void Deserialize_CPurchaseProductFromRankingArenaShopNotify(
			ref CPurchaseProductFromRankingArenaShopNotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				data.i32RemainRankingArenaPoint = System.Convert.ToInt32(json["N01"]);
			}
			if(json.ContainsKey("N02") && json["N02"] != null)
			{
				Dictionary<string, object> cResultInfoDict = (Dictionary<string, object>)json["N02"];
				data.cResultInfo = new CResultPaymentInfo();
				Deserialize_CResultPaymentInfo(ref data.cResultInfo, cResultInfoDict);
			}
			if(json.ContainsKey("N03") && json["N03"] != null)
			{
				Dictionary<string, object> cBuffInfoDict = (Dictionary<string, object>)json["N03"];
				data.cBuffInfo = new CBuffInfo();
				Deserialize_CBuffInfo(ref data.cBuffInfo, cBuffInfoDict);
			}
		}
	
		/// <summary>
		/// Same key layout as the ranking arena shop request: only the id, under R01.
		/// </summary>
		public static void Serialize_CPurchaseProductFromDeathMatchShopRequest(
			CPurchaseProductFromDeathMatchShopRequest data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(BaseRequest, ref json);

			json["R01"] = data.i32ID;
		}
	
		public static void Deserialize_CPurchaseProductFromDeathMatchShopRequest(
			ref CPurchaseProductFromDeathMatchShopRequest data, Dictionary<string, object> json)
		{
			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref BaseRequest, json);

			if(json.ContainsKey("R01") && json["R01"] != null)
			{
				data.i32ID = System.Convert.ToInt32(json["R01"]);
			}
		}
	
		public static void Serialize_CPurchaseProductFromDeathMatchShopNotify(
			CPurchaseProductFromDeathMatchShopNotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			// N01 carries this message's point balance. The keys match the ranking arena shop
			// notify, so the two dictionaries have the same shape and differ only in which type
			// reads them.
			json["N01"] = data.i32RemainDeathMatchPoint;
			if(data.cResultInfo != null)
			{
				var dict = new Dictionary<string, object>();
				Serialize_CResultPaymentInfo(data.cResultInfo, ref dict);
				json["N02"] = dict;
			}
			if(data.cBuffInfo != null)
			{
				var dict = new Dictionary<string, object>();
				Serialize_CBuffInfo(data.cBuffInfo, ref dict);
				json["N03"] = dict;
			}
		}
	
		/// <summary>
		/// Reads back the same three keys, with the same rules for absent keys and nested objects.
		/// </summary>
		public static void Deserialize_CPurchaseProductFromDeathMatchShopNotify(
			ref CPurchaseProductFromDeathMatchShopNotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				data.i32RemainDeathMatchPoint = System.Convert.ToInt32(json["N01"]);
			}
			if(json.ContainsKey("N02") && json["N02"] != null)
			{
				Dictionary<string, object> cResultInfoDict = (Dictionary<string, object>)json["N02"];
				data.cResultInfo = new CResultPaymentInfo();
				Deserialize_CResultPaymentInfo(ref data.cResultInfo, cResultInfoDict);
			}
			if(json.ContainsKey("N03") && json["N03"] != null)
			{
				Dictionary<string, object> cBuffInfoDict = (Dictionary<string, object>)json["N03"];
				data.cBuffInfo = new CBuffInfo();
				Deserialize_CBuffInfo(ref data.cBuffInfo, cBuffInfoDict);
			}
		}
	
		/// <summary>
		/// Only the tutorial id travels, under R01.
		/// </summary>
		public static void Serialize_CProgressTutorialRequest(
			CProgressTutorialRequest data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(BaseRequest, ref json);

			json["R01"] = data.i32TutorialID;
		}
	
		public static void Deserialize_CProgressTutorialRequest(
			ref CProgressTutorialRequest data, Dictionary<string, object> json)
		{
			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref BaseRequest, json);

			if(json.ContainsKey("R01") && json["R01"] != null)
			{
				data.i32TutorialID = System.Convert.ToInt32(json["R01"]);
			}
		}
	
		public static void Serialize_CRewardReviewRequest(
			CRewardReviewRequest data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(BaseRequest, ref json);

			// The enum travels as its int value, so a member with value 2 is written as the number
			// 2.
			json["R01"] = (int)data.eReviewType;
		}
	
		public static void Deserialize_CRewardReviewRequest(
			ref CRewardReviewRequest data, Dictionary<string, object> json)
		{
			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref BaseRequest, json);

			if(json.ContainsKey("R01") && json["R01"] != null)
			{
				// This unboxes rather than converting, so it succeeds only when the stored object
				// is a boxed long. A boxed int, which is what the serializer above stores, would
				// throw InvalidCastException, so the dictionary must come from a parser that
				// yields long integers.
				data.eReviewType = (EREVIEW_TYPE)((long)json["R01"]);
			}
		}
	
		public static void Serialize_CRewardReviewNotify(
			CRewardReviewNotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			// Writes the enum as an int and the 16-bit mail count as a short.
			json["N01"] = (int)data.eReviewType;
			json["N02"] = data.i16MailCnt;
		}
	
		public static void Deserialize_CRewardReviewNotify(
			ref CRewardReviewNotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				data.eReviewType = (EREVIEW_TYPE)((long)json["N01"]);
			}
			if(json.ContainsKey("N02") && json["N02"] != null)
			{
				// ToInt16 throws OverflowException above 32767, so a mail count of 40000 cannot be
				// read.
				data.i16MailCnt = System.Convert.ToInt16(json["N02"]);
			}
		}
	
		/// <summary>
		/// Always writes the id, the store type as an int, the client version and the local time.
		/// The language code is written only when it is set.
		/// </summary>
		public static void Serialize_CNoticeCheckRequest(
			CNoticeCheckRequest data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(BaseRequest, ref json);

			json["R01"] = data.i64PID;
			json["R02"] = (int)data.StoreType;
			json["R03"] = data.i32ClientVersion;
			// When the language code is null its key is omitted, and the reader then leaves its
			// field as it was.
			if(data.strLanguageCode != null)
				json["R04"] = data.strLanguageCode;
			// The time is stored as a DateTime value, not as a string.
			json["R05"] = data.dtLocalTime;
		}
	
		public static void Deserialize_CNoticeCheckRequest(
			ref CNoticeCheckRequest data, Dictionary<string, object> json)
		{
			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref BaseRequest, json);

			if(json.ContainsKey("R01") && json["R01"] != null)
			{
				data.i64PID = System.Convert.ToInt64(json["R01"]);
			}
			if(json.ContainsKey("R02") && json["R02"] != null)
			{
				// The store type follows the same long-unboxing rule as the review type.
				data.StoreType = (BraveRix.eStoreType)((long)json["R02"]);
			}
			if(json.ContainsKey("R03") && json["R03"] != null)
			{
				data.i32ClientVersion = System.Convert.ToInt32(json["R03"]);
			}
			if(json.ContainsKey("R04") && json["R04"] != null)
			{
				data.strLanguageCode = (string)json["R04"];
			}
			if(json.ContainsKey("R05") && json["R05"] != null)
			{
				// Convert.ToDateTime passes a DateTime through unchanged and parses a string with
				// the current culture, so the text form must suit the reading machine's culture
				// settings.
				data.dtLocalTime = System.Convert.ToDateTime(json["R05"]);
			}
		}
	
		public static void Serialize_CNotifyCheckNotify(
			CNotifyCheckNotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			if(data.DicNoticeURL != null)
			{
				// The source pairs are copied into a new dictionary with the same int keys. Add
				// cannot meet a duplicate here, because the source keys are already unique.
				var DicNoticeURLList = new Dictionary<int, string>();

				foreach (var item in data.DicNoticeURL)
				{
					DicNoticeURLList.Add(item.Key, item.Value);
				}

				json["N01"] = DicNoticeURLList;
			}
			if(data.DicEventURL != null)
			{
				var DicEventURLList = new Dictionary<int, string>();

				foreach (var item in data.DicEventURL)
				{
					DicEventURLList.Add(item.Key, item.Value);
				}

				json["N02"] = DicEventURLList;
			}
		}
	
		/// <summary>
		/// Both URL maps are rebuilt from scratch whenever their key is present.
		/// </summary>
		public static void Deserialize_CNotifyCheckNotify(
			ref CNotifyCheckNotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				// On the way back the keys are read as strings, as JSON object keys are text, and
				// are converted to int, so "12" becomes 12.
				var DicNoticeURLList = (Dictionary<string, object>)json["N01"];
				data.DicNoticeURL = new Dictionary<int, string>();
				// Add throws ArgumentException if two keys convert to the same int, such as "7"
				// and "07". A non-numeric key throws FormatException.
				foreach (var item in DicNoticeURLList)
					data.DicNoticeURL.Add(System.Convert.ToInt32(item.Key), System.Convert.ToString(item.Value));
			}
			if(json.ContainsKey("N02") && json["N02"] != null)
			{
				var DicEventURLList = (Dictionary<string, object>)json["N02"];
				data.DicEventURL = new Dictionary<int, string>();
				foreach (var item in DicEventURLList)
					data.DicEventURL.Add(System.Convert.ToInt32(item.Key), System.Convert.ToString(item.Value));
			}
		}
	
		public static void Serialize_CRewardCPINotify(
			CRewardCPINotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			// Both counts are always written, including zero.
			json["N01"] = data.i32CPICnt;
			json["N02"] = data.i16MailCnt;
		}
	
		public static void Deserialize_CRewardCPINotify(
			ref CRewardCPINotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				data.i32CPICnt = System.Convert.ToInt32(json["N01"]);
			}
			if(json.ContainsKey("N02") && json["N02"] != null)
			{
				// Reading the mail count is subject to the same 16-bit range as the review notify.
				data.i16MailCnt = System.Convert.ToInt16(json["N02"]);
			}
		}
	
		public static void Serialize_CChangeNickNameRequest(
			CChangeNickNameRequest data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(BaseRequest, ref json);

			// The nickname is left out when null, so a present R01 means a string was set.
			if(data.strNickName != null)
				json["R01"] = data.strNickName;
		}
	
		public static void Deserialize_CChangeNickNameRequest(
			ref CChangeNickNameRequest data, Dictionary<string, object> json)
		{
			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref BaseRequest, json);

			if(json.ContainsKey("R01") && json["R01"] != null)
			{
				// This is a direct cast, so a non-string value throws InvalidCastException instead
				// of being converted.
				data.strNickName = (string)json["R01"];
			}
		}
	
		public static void Serialize_CChangeNickNameNotify(
			CChangeNickNameNotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			// The nickname is written only when set, while the diamond balance is always written.
			if(data.strNickName != null)
				json["N01"] = data.strNickName;
			json["N02"] = data.i32RemainDiamond;
		}
	
		public static void Deserialize_CChangeNickNameNotify(
			ref CChangeNickNameNotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				data.strNickName = (string)json["N01"];
			}
			if(json.ContainsKey("N02") && json["N02"] != null)
			{
				data.i32RemainDiamond = System.Convert.ToInt32(json["N02"]);
			}
		}
	
		public static void Serialize_CStartGameForBattleforRevengeRequest(
			CStartGameForBattleforRevengeRequest data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(BaseRequest, ref json);

			// The flag is stored as a bool.
			json["R01"] = data.blsIsCash;
		}
	
		public static void Deserialize_CStartGameForBattleforRevengeRequest(
			ref CStartGameForBattleforRevengeRequest data, Dictionary<string, object> json)
		{
			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref BaseRequest, json);

			if(json.ContainsKey("R01") && json["R01"] != null)
			{
				// Convert.ToBoolean accepts a bool, any number (nonzero counts as true), or the
				// strings "True" and "False" in any letter case.
				data.blsIsCash = System.Convert.ToBoolean(json["R01"]);
			}
		}
	
		public static void Serialize_CStartGameForBattleforRevengeNotify(
			CStartGameForBattleforRevengeNotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			// The game token and diamond count are always written. The leader character info is
			// written only when it is set.
			json["N01"] = data.i32GameToken;
			json["N02"] = data.i32RemainDiamond;
			if(data.cLeaderCharInfo != null)
			{
				var dict = new Dictionary<string, object>();
				Serialize_CCharInfo(data.cLeaderCharInfo, ref dict);
				json["N03"] = dict;
			}
		}
	
		public static void Deserialize_CStartGameForBattleforRevengeNotify(
			ref CStartGameForBattleforRevengeNotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				data.i32GameToken = System.Convert.ToInt32(json["N01"]);
			}
			if(json.ContainsKey("N02") && json["N02"] != null)
			{
				data.i32RemainDiamond = System.Convert.ToInt32(json["N02"]);
			}
			if(json.ContainsKey("N03") && json["N03"] != null)
			{
				Dictionary<string, object> cLeaderCharInfoDict = (Dictionary<string, object>)json["N03"];
				data.cLeaderCharInfo = new CCharInfo();
				// A new character object replaces any earlier one before the nested reader fills
				// it.
				Deserialize_CCharInfo(ref data.cLeaderCharInfo, cLeaderCharInfoDict);
			}
		}
	
		public static void Serialize_CEndGameForBattleforRevengeRequest(
			CEndGameForBattleforRevengeRequest data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseRequest(BaseRequest, ref json);

			// The game token goes under R01 and the gold under R02. Gold is a 16-bit field, so it
			// ranges from -32768 to 32767.
			json["R01"] = data.i32GameToken;
			json["R02"] = data.i16RewardGold;
		}
	
		public static void Deserialize_CEndGameForBattleforRevengeRequest(
			ref CEndGameForBattleforRevengeRequest data, Dictionary<string, object> json)
		{
			BaseRequest BaseRequest = data as BaseRequest;
			if(BaseRequest != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref BaseRequest, json);

			if(json.ContainsKey("R01") && json["R01"] != null)
			{
				data.i32GameToken = System.Convert.ToInt32(json["R01"]);
			}
			if(json.ContainsKey("R02") && json["R02"] != null)
			{
				// A gold value outside the 16-bit range makes ToInt16 throw OverflowException.
				data.i16RewardGold = System.Convert.ToInt16(json["R02"]);
			}
		}
	
		public static void Serialize_CEndGameForBattleforRevengeNotify(
			CEndGameForBattleforRevengeNotify data, ref Dictionary<string, object> json)
		{
			if(data == null) return;

			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Serialize_BaseNotify(BaseNotify, ref json);

			json["N01"] = data.i32RemainGold;
			// The three counters are stored as bytes.
			json["N02"] = data.u8BattleforRevengeCnt;
			json["N03"] = data.u8BattleforRevengeCntForCash;
			json["N04"] = data.u8BattleforRevengeWinCnt;
		}
	
		public static void Deserialize_CEndGameForBattleforRevengeNotify(
			ref CEndGameForBattleforRevengeNotify data, Dictionary<string, object> json)
		{
			BaseNotify BaseNotify = data as BaseNotify;
			if(BaseNotify != null)
				GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref BaseNotify, json);

			if(json.ContainsKey("N01") && json["N01"] != null)
			{
				data.i32RemainGold = System.Convert.ToInt32(json["N01"]);
			}
			if(json.ContainsKey("N02") && json["N02"] != null)
			{
				// ToByte accepts 0 to 255. A value of 256, or any negative value, throws
				// OverflowException, and the same holds for N03 and N04.
				data.u8BattleforRevengeCnt = System.Convert.ToByte(json["N02"]);
			}
			if(json.ContainsKey("N03") && json["N03"] != null)
			{
				data.u8BattleforRevengeCntForCash = System.Convert.ToByte(json["N03"]);
			}
			if(json.ContainsKey("N04") && json["N04"] != null)
			{
				data.u8BattleforRevengeWinCnt = System.Convert.ToByte(json["N04"]);
			}
		}
	}
}
