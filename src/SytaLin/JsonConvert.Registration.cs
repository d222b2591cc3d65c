/*
 * Converts game data objects and request and notify messages to and from Dictionary<string,
 * object> trees keyed by short codes: C01-style keys for plain data, R01-style for requests and
 * N01-style for notifies. Each Serialize_ method writes one object's fields into a dictionary the
 * caller supplies, nesting a child dictionary for an embedded object. Each Deserialize_ method
 * reads the fields back, assigning a field only when its key is present with a non-null value.
 * Message methods first pass the shared base part to the GarmeLia.Common.JsonConvert base
 * converters and then handle their own keys, so one dictionary holds base and derived fields
 * together. A round trip only restores the fields when both methods of a pair use the same keys
 * and value types.
 */
namespace SytaLin
{
    using System.Collections.Generic;


    using BraveRix;

    using GarmeLia.Common;
    
    public partial class JsonConvert
    {

		/// <summary>
		/// Fills an existing object in place, so a field whose key is absent or null keeps whatever
		/// it held before, and a partial dictionary updates only what it carries. Convert.ToByte
		/// throws OverflowException outside 0 to 255, so a stored 300 fails rather than wrapping. A
		/// fractional value is rounded to the nearest even number, so 2.5 becomes 2 and 3.5 becomes
		/// 4.
		/// </summary>
		public static void Deserialize_CRankingArenaDailyCntInfo(ref CRankingArenaDailyCntInfo data, Dictionary<string, object> json)
		{
			if(json.ContainsKey("C01") && json["C01"] != null)
				data.u8MaxResetCnt = System.Convert.ToByte(json["C01"]);

			if(json.ContainsKey("C02") && json["C02"] != null)
				data.u8DailyResetCnt = System.Convert.ToByte(json["C02"]);

			if(json.ContainsKey("C03") && json["C03"] != null)
				data.u8DailyPlayCnt = System.Convert.ToByte(json["C03"]);

			if(json.ContainsKey("C04") && json["C04"] != null)
				data.i16DailyDefenceSuccessCnt = System.Convert.ToInt16(json["C04"]);

			if(json.ContainsKey("C05") && json["C05"] != null)
				data.u8DailyCoolTimeRemoveCnt = System.Convert.ToByte(json["C05"]);
		}

		/// <summary>
		/// Writes into the dictionary the caller passes without reassigning the ref. Entries under
		/// the same keys are overwritten and other keys are left as they are.
		/// </summary>
		public static void Serialize_CRankingArenaInfo(CRankingArenaInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i64PID;		
			// A null nickname writes no C02 entry at all. On reading back, the key is then missing
			// and the target's nickname keeps its previous value instead of becoming null.
			if(data.strNickName != null)
				json["C02"] = data.strNickName;		
			json["C03"] = data.i32Rank;		
			json["C04"] = data.i32ArenaPoint;		
			json["C05"] = data.i32MainCharID;		
			json["C06"] = data.u8DefenceTeamCnt;		
			// The daily counts go under C07 as a separate nested dictionary with its own C01 to
			// C05 keys, so they cannot clash with this object's keys. When the child is null, C07
			// is omitted.
			if(data.cDailyCntInfo != null)
			{
				var json_cDailyCntInfo = new Dictionary<string, object>();
				Serialize_CRankingArenaDailyCntInfo(data.cDailyCntInfo, ref json_cDailyCntInfo); 
				json["C07"] = json_cDailyCntInfo;
			}
			json["C08"] = data.bHasHistory;		
		}

		public static void Deserialize_CRankingArenaInfo(ref CRankingArenaInfo data, Dictionary<string, object> json)
		{
			if(json.ContainsKey("C01") && json["C01"] != null)
				data.i64PID = System.Convert.ToInt64(json["C01"]);

			// This is a direct cast, so the stored value must already be a string; a number stored
			// here throws InvalidCastException.
			if(json.ContainsKey("C02") && json["C02"] != null)
				data.strNickName = (string)json["C02"];

			if(json.ContainsKey("C03") && json["C03"] != null)
				data.i32Rank = System.Convert.ToInt32(json["C03"]);

			if(json.ContainsKey("C04") && json["C04"] != null)
				data.i32ArenaPoint = System.Convert.ToInt32(json["C04"]);

			if(json.ContainsKey("C05") && json["C05"] != null)
				data.i32MainCharID = System.Convert.ToInt32(json["C05"]);

			if(json.ContainsKey("C06") && json["C06"] != null)
				data.u8DefenceTeamCnt = System.Convert.ToByte(json["C06"]);

			// The nested value must be a Dictionary<string, object> for the cast to succeed. A
			// fresh child object replaces any existing one before it is filled, so any count
			// missing from the nested dictionary ends up at its default rather than at its prior
			// value.
			if(json.ContainsKey("C07") && json["C07"] != null)
			{
				var dic_json_cDailyCntInfo = (Dictionary<string, object>)json["C07"];			
				data.cDailyCntInfo = new CRankingArenaDailyCntInfo();
				Deserialize_CRankingArenaDailyCntInfo(ref data.cDailyCntInfo, dic_json_cDailyCntInfo); 
			}

			if(json.ContainsKey("C08") && json["C08"] != null)
				data.bHasHistory = System.Convert.ToBoolean(json["C08"]);
		}

		public static void Serialize_CPeriodProductInfo(CPeriodProductInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.i32ProductID;		
			// Enums are stored as their integer value, so renumbering the enum changes what
			// previously written dictionaries decode to.
			json["C02"] = (int)data.eProductType;		
			json["C03"] = data.i32RemainExpireTime;		
		}

		public static void Deserialize_CPeriodProductInfo(ref CPeriodProductInfo data, Dictionary<string, object> json)
		{
			if(json.ContainsKey("C01") && json["C01"] != null)
				data.i32ProductID = System.Convert.ToInt32(json["C01"]);

			// This is an unbox, not a conversion, so the stored object must be a boxed long; a
			// boxed int or double throws InvalidCastException. The number is not checked against
			// the enum's defined members, so an undefined value is kept as it is.
			if(json.ContainsKey("C02") && json["C02"] != null)
				data.eProductType = (EPRODUCT_TYPE)(long)json["C02"];

			if(json.ContainsKey("C03") && json["C03"] != null)
				data.i32RemainExpireTime = System.Convert.ToInt32(json["C03"]);
		}

		public static void Serialize_CCharExtraInfo(CCharExtraInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.u8CharLvl;		
			json["C02"] = data.u8ReinforceLvl;		
			json["C03"] = data.bIsAwakening;		
		}

		public static void Deserialize_CCharExtraInfo(ref CCharExtraInfo data, Dictionary<string, object> json)
		{
			if(json.ContainsKey("C01") && json["C01"] != null)
				data.u8CharLvl = System.Convert.ToByte(json["C01"]);

			if(json.ContainsKey("C02") && json["C02"] != null)
				data.u8ReinforceLvl = System.Convert.ToByte(json["C02"]);

			// Convert.ToBoolean accepts a bool, a number (zero is false, anything else true), or
			// the strings True and False in any letter case; any other string throws
			// FormatException.
			if(json.ContainsKey("C03") && json["C03"] != null)
				data.bIsAwakening = System.Convert.ToBoolean(json["C03"]);
		}

		public static void Serialize_CProviderCheck(CProviderCheck data, ref Dictionary<string, object> json)
		{
			// Each string is written only when it is non-null, while the integer category is
			// always written, so even a category of 0 appears under C02.
			if(data.strPromoCode != null)
				json["C01"] = data.strPromoCode;		
			json["C02"] = data.i32Category;		
			if(data.strCategoryValue != null)
				json["C03"] = data.strCategoryValue;		
			if(data.strBannerImgURL != null)
				json["C04"] = data.strBannerImgURL;		
			if(data.strBannerMarketLinkURL != null)
				json["C05"] = data.strBannerMarketLinkURL;		
		}

		public static void Deserialize_CProviderCheck(ref CProviderCheck data, Dictionary<string, object> json)
		{
			if(json.ContainsKey("C01") && json["C01"] != null)
				data.strPromoCode = (string)json["C01"];

			if(json.ContainsKey("C02") && json["C02"] != null)
				data.i32Category = System.Convert.ToInt32(json["C02"]);

			if(json.ContainsKey("C03") && json["C03"] != null)
				data.strCategoryValue = (string)json["C03"];

			if(json.ContainsKey("C04") && json["C04"] != null)
				data.strBannerImgURL = (string)json["C04"];

			if(json.ContainsKey("C05") && json["C05"] != null)
				data.strBannerMarketLinkURL = (string)json["C05"];
		}

		public static void Serialize_CBoastInfo(CBoastInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.u8DailyPvPBattleWinCnt;		
			json["C02"] = data.u8DailyMissionCompleteCnt;		
			json["C03"] = data.u8DailyRankingArenaWinCnt;		
		}

		/// <summary>
		/// Follows the same rules as the other readers: only present, non-null keys are assigned,
		/// and byte conversion throws for values above 255 or below 0.
		/// </summary>
		public static void Deserialize_CBoastInfo(ref CBoastInfo data, Dictionary<string, object> json)
		{
			if(json.ContainsKey("C01") && json["C01"] != null)
				data.u8DailyPvPBattleWinCnt = System.Convert.ToByte(json["C01"]);

			if(json.ContainsKey("C02") && json["C02"] != null)
				data.u8DailyMissionCompleteCnt = System.Convert.ToByte(json["C02"]);

			if(json.ContainsKey("C03") && json["C03"] != null)
				data.u8DailyRankingArenaWinCnt = System.Convert.ToByte(json["C03"]);
		}

		public static void Serialize_CFreeGachaInfo(CFreeGachaInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = (int)data.eFreeGachaType;		
			json["C02"] = data.i32ID;		
			json["C03"] = data.i32RemainRefreshTime;		
		}

		public static void Deserialize_CFreeGachaInfo(ref CFreeGachaInfo data, Dictionary<string, object> json)
		{
			// Unboxes like the other enum reads, so the stored value must be a boxed long.
			if(json.ContainsKey("C01") && json["C01"] != null)
				data.eFreeGachaType = (EFREE_GACHA_TYPE)(long)json["C01"];

			if(json.ContainsKey("C02") && json["C02"] != null)
				data.i32ID = System.Convert.ToInt32(json["C02"]);

			if(json.ContainsKey("C03") && json["C03"] != null)
				data.i32RemainRefreshTime = System.Convert.ToInt32(json["C03"]);
		}

		/// <summary>
		/// Both slot numbers are bytes, so reading back a slot value above 255 throws
		/// OverflowException instead of truncating.
		/// </summary>
		public static void Serialize_CMakeCharRecipeSubInfo(CMakeCharRecipeSubInfo data, ref Dictionary<string, object> json)
		{
			json["C01"] = data.u8RecipeSlot;		
			json["C02"] = data.u8CharSlot;		
			json["C03"] = data.i32CharID;		
		}

		public static void Deserialize_CMakeCharRecipeSubInfo(ref CMakeCharRecipeSubInfo data, Dictionary<string, object> json)
		{
			if(json.ContainsKey("C01") && json["C01"] != null)
				data.u8RecipeSlot = System.Convert.ToByte(json["C01"]);

			if(json.ContainsKey("C02") && json["C02"] != null)
				data.u8CharSlot = System.Convert.ToByte(json["C02"]);

			if(json.ContainsKey("C03") && json["C03"] != null)
				data.i32CharID = System.Convert.ToInt32(json["C03"]);
		}



		/// <summary>
		/// A null message writes nothing and leaves the dictionary untouched. Otherwise only the
		/// base request part is written, because this message adds no fields of its own.
		/// </summary>
		public static void Serialize_NoneRequest(NoneRequest data, ref Dictionary<string, object> json)
		{
		    if(data==null)
		        return;
		    if((BaseRequest)data!=null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest((BaseRequest)data, ref json);		
		}	
		
		/// <summary>
		/// Copies the message into a local of the base type so that it can be passed by ref. The
		/// base converter fills the shared object through that reference, but data does not see a
		/// new object if the converter assigns one to baseData. When data is null the base step is
		/// skipped.
		/// </summary>
		public static void Deserialize_NoneRequest(ref NoneRequest data, Dictionary<string, object> json)
		{
		    BaseRequest baseData = data;
		    if(baseData!=null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);		
		}

		/// <summary>
		/// Mirrors the request version for notifies: a null message returns early, and otherwise
		/// only the base notify fields are written.
		/// </summary>
		public static void Serialize_NoneNotify(NoneNotify data, ref Dictionary<string, object> json)
		{
		    if(data==null)
		        return;
		    if((BaseNotify)data!=null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify((BaseNotify)data, ref json);		
		}	
		
		public static void Deserialize_NoneNotify(ref NoneNotify data, Dictionary<string, object> json)
		{
		    BaseNotify baseData = data;
		    if(baseData!=null) GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);		
		}

		/// <summary>
		/// The base request fields are written first, then this message's keys R01 to R10, with R05
		/// neither written nor read by this pair. Null strings are skipped, while the shard ID,
		/// platform, store type and local time are always present.
		/// </summary>
		public static void Serialize_CRegistrationRequest(CRegistrationRequest data, ref Dictionary<string, object> json)
		{
		    if(data==null)
		        return;
		    if((BaseRequest)data!=null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest((BaseRequest)data, ref json);		
		    json["R01"] = data.i32ShardID;		
		    json["R02"] = (int)data.ePlatformType;		
		    if(data.strUID != null)
		    	json["R03"] = data.strUID;		
		    if(data.strName != null)
		    	json["R04"] = data.strName;		
		    if(data.strProfileURL != null)
		    	json["R06"] = data.strProfileURL;		
		    json["R07"] = (int)data.storeType;		
		    if(data.strLanguageCode != null)
		    	json["R08"] = data.strLanguageCode;		
		    // The DateTime is stored as a DateTime object, not as text; turning it into text is
		    // left to whatever later writes the dictionary out.
		    json["R09"] = data.dtLocalTime;		
		    if(data.strDeviceID != null)
		    	json["R10"] = data.strDeviceID;		
		}	
		
		public static void Deserialize_CRegistrationRequest(ref CRegistrationRequest data, Dictionary<string, object> json)
		{
		    BaseRequest baseData = data;
		    if(baseData!=null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);		
		    if(json.ContainsKey("R01") && json["R01"] != null)
		    	data.i32ShardID = System.Convert.ToInt32(json["R01"]);		
		    if(json.ContainsKey("R02") && json["R02"] != null)
		    	data.ePlatformType = (EPLATFORM_TYPE)(long)json["R02"];		
		    if(json.ContainsKey("R03") && json["R03"] != null)
		    	data.strUID = (string)json["R03"];		
		    if(json.ContainsKey("R04") && json["R04"] != null)
		    	data.strName = (string)json["R04"];		
		    if(json.ContainsKey("R06") && json["R06"] != null)
		    	data.strProfileURL = (string)json["R06"];		
		    if(json.ContainsKey("R07") && json["R07"] != null)
		    	data.storeType = (eStoreType)(long)json["R07"];		
		    if(json.ContainsKey("R08") && json["R08"] != null)
		    	data.strLanguageCode = (string)json["R08"];		
		    // Convert.ToDateTime returns a stored DateTime as it is and parses a string using the
		    // current culture, so text written under one culture can fail or read differently
		    // under another. A stored number throws InvalidCastException.
		    if(json.ContainsKey("R09") && json["R09"] != null)
		    	data.dtLocalTime = System.Convert.ToDateTime(json["R09"]);		
		    if(json.ContainsKey("R10") && json["R10"] != null)
		    	data.strDeviceID = (string)json["R10"];		
		}

		/// <summary>
		/// Notify fields use N-prefixed keys after the base notify part. Only the three strings are
		/// optional, so the PID, the open-profile flag and the GMT value are always present.
		/// </summary>
		public static void Serialize_CRegistrationNotify(CRegistrationNotify data, ref Dictionary<string, object> json)
		{
		    if(data==null)
		        return;
		    if((BaseNotify)data!=null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify((BaseNotify)data, ref json);		
		    json["N01"] = (int)data.ePlatformType;		
		    json["N02"] = data.i64PID;		
		    if(data.strUID != null)
		    	json["N03"] = data.strUID;		
		    if(data.strName != null)
		    	json["N04"] = data.strName;		
		    if(data.strNickName != null)
		    	json["N05"] = data.strNickName;		
		    json["N06"] = data.bIsOpenProfile;		
		    json["N07"] = data.i32GMTTime;		
		}	
		
		/// <summary>
		/// Reads the base notify part first, then N01 to N07, assigning each field only when its
		/// key is present and non-null.
		/// </summary>
		public static void Deserialize_CRegistrationNotify(ref CRegistrationNotify data, Dictionary<string, object> json)
		{
		    BaseNotify baseData = data;
		    if(baseData!=null) GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);		
		    if(json.ContainsKey("N01") && json["N01"] != null)
		    	data.ePlatformType = (EPLATFORM_TYPE)(long)json["N01"];		
		    if(json.ContainsKey("N02") && json["N02"] != null)
		    	data.i64PID = System.Convert.ToInt64(json["N02"]);		
		    if(json.ContainsKey("N03") && json["N03"] != null)
		    	data.strUID = (string)json["N03"];		
		    if(json.ContainsKey("N04") && json["N04"] != null)
		    	data.strName = (string)json["N04"];		
		    if(json.ContainsKey("N05") && json["N05"] != null)
		    	data.strNickName = (string)json["N05"];		
		    if(json.ContainsKey("N06") && json["N06"] != null)
		    	data.bIsOpenProfile = System.Convert.ToBoolean(json["N06"]);		
		    if(json.ContainsKey("N07") && json["N07"] != null)
		    	data.i32GMTTime = System.Convert.ToInt32(json["N07"]);		
		}

		/// <summary>
		/// Carries the shard, PID, platform and UID fields also used by registration and login, but
		/// numbers its keys differently. Here R02 holds the PID, while in registration R02 holds
		/// the platform, so each dictionary must be read with its own method.
		/// </summary>
		public static void Serialize_CCheckUserTypeRequest(CCheckUserTypeRequest data, ref Dictionary<string, object> json)
		{
		    if(data==null)
		        return;
		    if((BaseRequest)data!=null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest((BaseRequest)data, ref json);		
		    json["R01"] = data.i32ShardID;		
		    json["R02"] = data.i64PID;		
		    json["R03"] = (int)data.ePlatformType;		
		    if(data.strUID != null)
		    	json["R04"] = data.strUID;		
		    json["R05"] = data.bIsReplace;		
		}	
		
		public static void Deserialize_CCheckUserTypeRequest(ref CCheckUserTypeRequest data, Dictionary<string, object> json)
		{
		    BaseRequest baseData = data;
		    if(baseData!=null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);		
		    if(json.ContainsKey("R01") && json["R01"] != null)
		    	data.i32ShardID = System.Convert.ToInt32(json["R01"]);		
		    if(json.ContainsKey("R02") && json["R02"] != null)
		    	data.i64PID = System.Convert.ToInt64(json["R02"]);		
		    if(json.ContainsKey("R03") && json["R03"] != null)
		    	data.ePlatformType = (EPLATFORM_TYPE)(long)json["R03"];		
		    if(json.ContainsKey("R04") && json["R04"] != null)
		    	data.strUID = (string)json["R04"];		
		    if(json.ContainsKey("R05") && json["R05"] != null)
		    	data.bIsReplace = System.Convert.ToBoolean(json["R05"]);		
		}

		/// <summary>
		/// Writes only the base notify part plus the PID under N01 and the user type as an integer
		/// under N02.
		/// </summary>
		public static void Serialize_CCheckUserTypeNotify(CCheckUserTypeNotify data, ref Dictionary<string, object> json)
		{
		    if(data==null)
		        return;
		    if((BaseNotify)data!=null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify((BaseNotify)data, ref json);		
		    json["N01"] = data.i64PID;		
		    json["N02"] = (int)data.UserType;		
		}	
		
		public static void Deserialize_CCheckUserTypeNotify(ref CCheckUserTypeNotify data, Dictionary<string, object> json)
		{
		    BaseNotify baseData = data;
		    if(baseData!=null) GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref baseData, json);		
		    if(json.ContainsKey("N01") && json["N01"] != null)
		    	data.i64PID = System.Convert.ToInt64(json["N01"]);		
		    // The user type is unboxed from a long, matching the other enum reads; a boxed int
		    // throws.
		    if(json.ContainsKey("N02") && json["N02"] != null)
		    	data.UserType = (eUserType)(long)json["N02"];		
		}

		/// <summary>
		/// Repeats several registration fields under different numbers. Here R05 is the store type
		/// and R07 the device ID, whereas registration uses R07 and R10 for these.
		/// </summary>
		public static void Serialize_CLoginRequest(CLoginRequest data, ref Dictionary<string, object> json)
		{
		    if(data==null)
		        return;
		    if((BaseRequest)data!=null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest((BaseRequest)data, ref json);		
		    json["R01"] = data.i32ShardID;		
		    json["R02"] = data.i64PID;		
		    if(data.strName != null)
		    	json["R03"] = data.strName;		
		    if(data.strProfileURL != null)
		    	json["R04"] = data.strProfileURL;		
		    json["R05"] = (int)data.StoreType;		
		    if(data.strLanguageCode != null)
		    	json["R06"] = data.strLanguageCode;		
		    if(data.strDeviceID != null)
		    	json["R07"] = data.strDeviceID;		
		    if(data.strInstallAppName != null)
		    	json["R08"] = data.strInstallAppName;		
		}	
		
		/// <summary>
		/// Reads the base request part first, then R01 to R08, each only when present and non-null;
		/// string keys must hold actual strings.
		/// </summary>
		public static void Deserialize_CLoginRequest(ref CLoginRequest data, Dictionary<string, object> json)
		{
		    BaseRequest baseData = data;
		    if(baseData!=null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref baseData, json);		
		    if(json.ContainsKey("R01") && json["R01"] != null)
		    	data.i32ShardID = System.Convert.ToInt32(json["R01"]);		
		    if(json.ContainsKey("R02") && json["R02"] != null)
		    	data.i64PID = System.Convert.ToInt64(json["R02"]);		
		    if(json.ContainsKey("R03") && json["R03"] != null)
		    	data.strName = (string)json["R03"];		
		    if(json.ContainsKey("R04") && json["R04"] != null)
		    	data.strProfileURL = (string)json["R04"];		
		    // The store type is unboxed from a long, so the stored object must be a boxed long,
		    // not an int.
		    if(json.ContainsKey("R05") && json["R05"] != null)
		    	data.StoreType = (eStoreType)(long)json["R05"];		
		    if(json.ContainsKey("R06") && json["R06"] != null)
		    	data.strLanguageCode = (string)json["R06"];		
		    if(json.ContainsKey("R07") && json["R07"] != null)
		    	data.strDeviceID = (string)json["R07"];		
		    if(json.ContainsKey("R08") && json["R08"] != null)
		    	data.strInstallAppName = (string)json["R08"];		
		}



    }
}
