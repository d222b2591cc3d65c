/*
 * Converts game request and notify messages to and from loosely typed dictionaries shaped like
 * parsed JSON. For each message type the partial JsonConvert class has a Serialize_ method, a
 * Deserialize_ method, or both. Each method first passes the object, cast to BaseRequest or
 * BaseNotify, to the matching GarmeLia.Common.JsonConvert method so that inherited fields are
 * handled. It then reads or writes the type's own fields under short positional keys: R01, R02 and
 * so on for requests, N01, N02 and so on for notifies. Nested objects and lists of objects go
 * through the per-type methods of this same class, each into its own fresh dictionary. No state is
 * shared; serializers write into the caller's dictionary, and deserializers fill the caller's
 * existing object in place.
 */
namespace SytaLin
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;

    public partial class JsonConvert
    {
        /// <summary>
        /// Fills data in place from json. A field is set only when its key exists and maps to a
        /// non-null value, so a missing or null key keeps whatever the object already held. A list
        /// field whose key is present is replaced by a newly built list, not appended to.
        /// </summary>
        public static void Deserialize_CInviteFriendNotify(ref CInviteFriendNotify data,Dictionary<String,object> json) {
            // The as cast yields null when data is null or does not derive from BaseNotify; the
            // base fields are then skipped and only this type's keys are read.
            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if(Parent != null)
                GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref Parent, json);
			
			// N01 must hold a List<object>; any other value type makes the cast throw
			// InvalidCastException. Inside the list, a null element is added as null, while a
			// non-string element throws on the (String) cast.
			if(json.ContainsKey("N01") && json["N01"] != null) {
	            List<object> N01 = (List<object>)json["N01"];
                data.listInviteFriends = new List<String>();
	            foreach(var _item_n_ in N01)
	                data.listInviteFriends.Add((String)_item_n_);
			}
			// Convert.ToInt32 accepts a boxed long or double. A double is rounded to even, so 2.5
			// becomes 2 and 3.5 becomes 4, and a value outside the Int32 range throws
			// OverflowException.
			if(json.ContainsKey("N02") && json["N02"] != null)
				data.i32TotalInviteCnt = System.Convert.ToInt32(json["N02"]);
			// Each element must be a dictionary. A null element passes the cast and is skipped by
			// the check below, so an array of three entries with one null yields two rewards. A
			// non-dictionary element throws InvalidCastException.
			if(json.ContainsKey("N03") && json["N03"] != null) {
	            List<object> N03 = (List<object>)json["N03"];
                data.listRewardInfo = new List<CRewardInfo>();
	            foreach(var _item_n_ in N03) {
	                var _arr_n_ = (Dictionary<String,object>)_item_n_;
	                if(_arr_n_ != null) {
						CRewardInfo _val_n_ = new CRewardInfo();
				        Deserialize_CRewardInfo(ref _val_n_,_arr_n_);
						data.listRewardInfo.Add(_val_n_);
					}
	            }
			}
			// ToInt16 narrows to the range -32768 to 32767, so a count of 40000 throws
			// OverflowException instead of wrapping around.
			if(json.ContainsKey("N04") && json["N04"] != null)
				data.i16MailCnt = System.Convert.ToInt16(json["N04"]);
			// Uses the same element rules as N03: null entries are dropped, and each remaining
			// dictionary is filled into a new CMissionInfo by the per-type deserializer.
			if(json.ContainsKey("N05") && json["N05"] != null) {
	            List<object> N05 = (List<object>)json["N05"];
                data.listUpdateMissionInfo = new List<CMissionInfo>();
	            foreach(var _item_n_ in N05) {
	                var _arr_n_ = (Dictionary<String,object>)_item_n_;
	                if(_arr_n_ != null) {
						CMissionInfo _val_n_ = new CMissionInfo();
				        Deserialize_CMissionInfo(ref _val_n_,_arr_n_);
						data.listUpdateMissionInfo.Add(_val_n_);
					}
	            }
			}
		}


        /// <summary>
        /// Writes the request into the caller's dictionary and does nothing when data is null.
        /// Indexer assignment overwrites existing entries, so a base-class key with the same name
        /// would be replaced by the write below.
        /// </summary>
        public static void Serialize_CLoadFixedGachaCouponInfoForUserRequest(CLoadFixedGachaCouponInfoForUserRequest data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest(Parent, ref json);

            json["R01"] = data.i32FixedGachaCouponID;
        }

        /// <summary>
        /// Mirror of the serializer above. When R01 is absent or null, the object's current coupon
        /// id is kept.
        /// </summary>
        public static void Deserialize_CLoadFixedGachaCouponInfoForUserRequest(ref CLoadFixedGachaCouponInfoForUserRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref Parent, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i32FixedGachaCouponID = Convert.ToInt32(json["R01"]);
        }


        public static void Serialize_CLoadFixedGachaCouponInfoForUserNotify(CLoadFixedGachaCouponInfoForUserNotify data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify(Parent, ref json);

            json["N01"] = data.i32FixedGachaCouponID;
            // The source dictionary is copied entry by entry into a new Dictionary<byte, int>, so
            // later edits to DicFixedGachaInfo do not change the output. A null source leaves N02
            // out entirely.
            if (data.DicFixedGachaInfo != null)
            {
                Dictionary<byte, int> N02 = new Dictionary<byte, int>();
                foreach (var item in data.DicFixedGachaInfo)
                    N02.Add(item.Key, item.Value);

                json["N02"] = N02;
            }
        }

        public static void Deserialize_CLoadFixedGachaCouponInfoForUserNotify(ref CLoadFixedGachaCouponInfoForUserNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref Parent, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
                data.i32FixedGachaCouponID = Convert.ToInt32(json["N01"]);
            // On the reading side N02 must be a Dictionary<string, object>, the shape a JSON
            // object takes once parsed, because JSON keys are strings. Each key string is turned
            // back into a byte, so "7" becomes 7. A key of "300" throws OverflowException. Two
            // keys such as "7" and "07" both become 7, and the second Add then throws
            // ArgumentException.
            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                var N02 = (Dictionary<string, object>)json["N02"];
                data.DicFixedGachaInfo = new Dictionary<byte, int>();
                foreach (var _item_n_ in N02)
                    data.DicFixedGachaInfo.Add(Convert.ToByte(_item_n_.Key), Convert.ToInt32(_item_n_.Value));
            }
        }


        public static void Serialize_CMakeEquipItemRequest(CMakeEquipItemRequest data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest(Parent, ref json);

            // R01 is written unconditionally. Each Int16 slot is boxed into a List<object>. A null
            // list omits R02, while an empty list writes an empty array, which the reader turns
            // back into an empty list rather than leaving the field untouched.
            json["R01"] = data.i32RecipeID;
            if (data.listSubEquipSlot != null)
            {
                List<object> R02 = new List<object>();
                foreach (var item in data.listSubEquipSlot)
                    R02.Add(item);

                json["R02"] = R02;
            }
        }

        public static void Deserialize_CMakeEquipItemRequest(ref CMakeEquipItemRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref Parent, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i32RecipeID = Convert.ToInt32(json["R01"]);
            if (json.ContainsKey("R02") && json["R02"] != null)
            {
                var R02 = (List<object>)json["R02"];
                // The reader rebuilds the slots with ToInt16, which accepts any boxed numeric
                // type. A slot outside the Int16 range throws OverflowException.
                data.listSubEquipSlot = new List<Int16>();
                foreach (var _item_n_ in R02)
                    data.listSubEquipSlot.Add(Convert.ToInt16(_item_n_));
            }
        }


        public static void Serialize_CMakeEquipItemNotify(CMakeEquipItemNotify data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify(Parent, ref json);

            // The value-type fields are written unconditionally. The money type is stored as its
            // int value, not its name.
            json["N01"] = data.i16MakeEquipSlot;
            json["N02"] = data.i32MakeEquipID;
            json["N03"] = data.i64MakeItemDBID;
            // The deleted slots go into N04 only when the list is non-null. Each short is boxed
            // individually so the list stays List<object>.
            if (data.listDelEquipSlot != null)
            {
                List<object> N04 = new List<object>();
                foreach (var item in data.listDelEquipSlot)
                    N04.Add(item);

                json["N04"] = N04;
            }
            json["N05"] = data.i32EquipMaterialCnt;
            json["N06"] = (int)data.eMoneyType;
            json["N07"] = data.i32MoneyAmount;
        }

        public static void Deserialize_CMakeEquipItemNotify(ref CMakeEquipItemNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref Parent, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
                data.i16MakeEquipSlot = Convert.ToInt16(json["N01"]);
            if (json.ContainsKey("N02") && json["N02"] != null)
                data.i32MakeEquipID = Convert.ToInt32(json["N02"]);
            if (json.ContainsKey("N03") && json["N03"] != null)
                data.i64MakeItemDBID = Convert.ToInt64(json["N03"]);
            if (json.ContainsKey("N04") && json["N04"] != null)
            {
                var N04 = (List<object>)json["N04"];
                data.listDelEquipSlot = new List<Int16>();
                foreach (var _item_n_ in N04)
                    data.listDelEquipSlot.Add(Convert.ToInt16(_item_n_));
            }
            if (json.ContainsKey("N05") && json["N05"] != null)
                data.i32EquipMaterialCnt = Convert.ToInt32(json["N05"]);
            if (json.ContainsKey("N06") && json["N06"] != null)
                data.eMoneyType = (EMONEY_TYPE)((long)json["N06"]);
            if (json.ContainsKey("N07") && json["N07"] != null)
                data.i32MoneyAmount = Convert.ToInt32(json["N07"]);
        }


        /// <summary>
        /// Each recipe sub-info is serialized into its own nested dictionary. Null elements are
        /// skipped, so a list of four with one null produces a three-element R02.
        /// </summary>
        public static void Serialize_CMakeLegendCharRequest(CMakeLegendCharRequest data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest(Parent, ref json);

            json["R01"] = data.i32RecipeID;
            if (data.listMakeCharRecipeSubInfo != null)
            {
                List<object> R02 = new List<object>();
                foreach (var _item_n_ in data.listMakeCharRecipeSubInfo)
                {
                    if (_item_n_ != null)
                    {
                        Dictionary<string, object> _val_n_ = new Dictionary<string, object>();
                        Serialize_CMakeCharRecipeSubInfo(_item_n_, ref _val_n_);
                        R02.Add(_val_n_);
                    }
                }

                json["R02"] = R02;
            }
        }

        /// <summary>
        /// R02 is rebuilt by creating a new CMakeCharRecipeSubInfo per non-null dictionary and
        /// filling it through the per-type deserializer. A non-dictionary element throws
        /// InvalidCastException.
        /// </summary>
        public static void Deserialize_CMakeLegendCharRequest(ref CMakeLegendCharRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref Parent, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i32RecipeID = Convert.ToInt32(json["R01"]);
            if (json.ContainsKey("R02") && json["R02"] != null)
            {
                var R02 = (List<object>)json["R02"];
                data.listMakeCharRecipeSubInfo = new List<CMakeCharRecipeSubInfo>();
                foreach (var _item_n_ in R02)
                {
                    var _arr_n_ = (Dictionary<string, object>)_item_n_;
                    if (_arr_n_ != null)
                    {
                        CMakeCharRecipeSubInfo _val_n_ = new CMakeCharRecipeSubInfo();
                        Deserialize_CMakeCharRecipeSubInfo(ref _val_n_, _arr_n_);
                        data.listMakeCharRecipeSubInfo.Add(_val_n_);
                    }
                }
            }
        }


        public static void Serialize_CMakeLegendCharNotify(CMakeLegendCharNotify data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify(Parent, ref json);

            // The created character is nested as a separate dictionary under N01, and only when it
            // is set. Otherwise the key is absent and the reader keeps its existing value.
            if (data.cMakeCharInfo != null)
            {
                Dictionary<string, object> N01 = new Dictionary<string, object>();
                Serialize_CRecvCharInfo(data.cMakeCharInfo, ref N01);
                json["N01"] = N01;
            }
            if (data.listDelCharSlot != null)
            {
                List<object> N02 = new List<object>();
                foreach (var item in data.listDelCharSlot)
                    N02.Add(item);

                json["N02"] = N02;
            }
            // The money type and amount are written even when no character info is present.
            json["N03"] = (int)data.eMoneyType;
            json["N04"] = data.int32MoneyAmount;
        }

        public static void Deserialize_CMakeLegendCharNotify(ref CMakeLegendCharNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref Parent, json);

            // A fresh CRecvCharInfo replaces any existing one before it is filled. The field
            // itself is passed by ref, so the nested deserializer works directly on the object
            // stored in data.
            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                var N01 = (Dictionary<string, object>)json["N01"];
                data.cMakeCharInfo = new CRecvCharInfo();
                Deserialize_CRecvCharInfo(ref data.cMakeCharInfo, N01);
            }
            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                var N02 = (List<object>)json["N02"];
                data.listDelCharSlot = new List<Int16>();
                foreach (var _item_n_ in N02)
                    data.listDelCharSlot.Add(Convert.ToInt16(_item_n_));
            }
            // The enum cast has the same requirement as in the equip notify: a boxed Int64, or
            // InvalidCastException is thrown.
            if (json.ContainsKey("N03") && json["N03"] != null)
                data.eMoneyType = (EMONEY_TYPE)((long)json["N03"]);
            if (json.ContainsKey("N04") && json["N04"] != null)
                data.int32MoneyAmount = Convert.ToInt32(json["N04"]);
        }


        /// <summary>
        /// Both fields are value types and are written unconditionally, so a serialized request
        /// always carries R01 and R02.
        /// </summary>
        public static void Serialize_CPurchaseCharFromHiringShopRequest(CPurchaseCharFromHiringShopRequest data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest(Parent, ref json);

            json["R01"] = data.i32TabID;
            json["R02"] = data.bIsRePurchase;
        }

        public static void Deserialize_CPurchaseCharFromHiringShopRequest(ref CPurchaseCharFromHiringShopRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref Parent, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i32TabID = Convert.ToInt32(json["R01"]);
            // Convert.ToBoolean accepts a boxed bool, a number (where any nonzero value counts as
            // true), or the strings "True" and "False" in any letter case. Any other string throws
            // FormatException.
            if (json.ContainsKey("R02") && json["R02"] != null)
                data.bIsRePurchase = Convert.ToBoolean(json["R02"]);
        }


        /// <summary>
        /// Object-valued keys N01, N02, N05 and N06 are written only when their source is non-null.
        /// N03 and N04 are written unconditionally.
        /// </summary>
        public static void Serialize_CPurchaseCharFromHiringShopNotify(CPurchaseCharFromHiringShopNotify data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify(Parent, ref json);

            if (data.cHiringCharInfo != null)
            {
                Dictionary<string, object> N01 = new Dictionary<string, object>();
                Serialize_CRecvCharInfo(data.cHiringCharInfo, ref N01);
                json["N01"] = N01;
            }
            if (data.cResultInfo != null)
            {
                Dictionary<string, object> N02 = new Dictionary<string, object>();
                Serialize_CResultPaymentInfo(data.cResultInfo, ref N02);
                json["N02"] = N02;
            }
            json["N03"] = (int)data.eMoneyType;
            json["N04"] = data.i32MoneyAmount;
            // Mission updates follow the same list rule as recipe sub-infos: null elements are
            // dropped before writing.
            if (data.listUpdateMissionInfo != null)
            {
                List<object> N05 = new List<object>();
                foreach (var _item_n_ in data.listUpdateMissionInfo)
                {
                    if (_item_n_ != null)
                    {
                        Dictionary<string, object> _val_n_ = new Dictionary<string, object>();
                        Serialize_CMissionInfo(_item_n_, ref _val_n_);
                        N05.Add(_val_n_);
                    }
                }

                json["N05"] = N05;
            }
            if (data.cFreeGachaInfo != null)
            {
                Dictionary<string, object> N06 = new Dictionary<string, object>();
                Serialize_CFreeGachaInfo(data.cFreeGachaInfo, ref N06);
                json["N06"] = N06;
            }
        }

        /// <summary>
        /// Each nested object key, when present, replaces the target field with a new instance
        /// filled by its own deserializer. Keys that are absent keep the existing objects.
        /// </summary>
        public static void Deserialize_CPurchaseCharFromHiringShopNotify(ref CPurchaseCharFromHiringShopNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref Parent, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                var N01 = (Dictionary<string, object>)json["N01"];
                data.cHiringCharInfo = new CRecvCharInfo();
                Deserialize_CRecvCharInfo(ref data.cHiringCharInfo, N01);
            }
            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                var N02 = (Dictionary<string, object>)json["N02"];
                data.cResultInfo = new CResultPaymentInfo();
                Deserialize_CResultPaymentInfo(ref data.cResultInfo, N02);
            }
            if (json.ContainsKey("N03") && json["N03"] != null)
                data.eMoneyType = (EMONEY_TYPE)((long)json["N03"]);
            if (json.ContainsKey("N04") && json["N04"] != null)
                data.i32MoneyAmount = Convert.ToInt32(json["N04"]);
            if (json.ContainsKey("N05") && json["N05"] != null)
            {
                var N05 = (List<object>)json["N05"];
                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach (var _item_n_ in N05)
                {
                    var _arr_n_ = (Dictionary<string, object>)_item_n_;
                    if (_arr_n_ != null)
                    {
                        CMissionInfo _val_n_ = new CMissionInfo();
                        Deserialize_CMissionInfo(ref _val_n_, _arr_n_);
                        data.listUpdateMissionInfo.Add(_val_n_);
                    }
                }
            }
            // The free gacha info is read last, but because the keys are independent, their order
            // here does not affect the result.
            if (json.ContainsKey("N06") && json["N06"] != null)
            {
                var N06 = (Dictionary<string, object>)json["N06"];
                data.cFreeGachaInfo = new CFreeGachaInfo();
                Deserialize_CFreeGachaInfo(ref data.cFreeGachaInfo, N06);
            }
        }


        /// <summary>
        /// Uses the same two-key layout as the hiring-shop request: a tab id under R01 and a
        /// repurchase flag under R02.
        /// </summary>
        public static void Serialize_CPurchaseEquipItemFromEquipItemShopRequest(CPurchaseEquipItemFromEquipItemShopRequest data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest(Parent, ref json);

            json["R01"] = data.i32TabID;
            json["R02"] = data.bIsRePurchase;
        }

        public static void Deserialize_CPurchaseEquipItemFromEquipItemShopRequest(ref CPurchaseEquipItemFromEquipItemShopRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref Parent, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i32TabID = Convert.ToInt32(json["R01"]);
            if (json.ContainsKey("R02") && json["R02"] != null)
                data.bIsRePurchase = Convert.ToBoolean(json["R02"]);
        }


        /// <summary>
        /// Uses the hiring-shop notify layout, except that N01 and N02 carry equip-item and
        /// rune-item info instead of a character and a payment result.
        /// </summary>
        public static void Serialize_CPurchaseEquipItemFromEquipItemShopNotify(CPurchaseEquipItemFromEquipItemShopNotify data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify(Parent, ref json);

            if (data.cEquipItemInfo != null)
            {
                Dictionary<string, object> N01 = new Dictionary<string, object>();
                Serialize_CRecvEquipItemInfo(data.cEquipItemInfo, ref N01);
                json["N01"] = N01;
            }
            if (data.cRuneItemInfo != null)
            {
                Dictionary<string, object> N02 = new Dictionary<string, object>();
                Serialize_CRecvRuneItemInfo(data.cRuneItemInfo, ref N02);
                json["N02"] = N02;
            }
            json["N03"] = (int)data.eMoneyType;
            json["N04"] = data.i32MoneyAmount;
            if (data.listUpdateMissionInfo != null)
            {
                List<object> N05 = new List<object>();
                foreach (var _item_n_ in data.listUpdateMissionInfo)
                {
                    if (_item_n_ != null)
                    {
                        Dictionary<string, object> _val_n_ = new Dictionary<string, object>();
                        Serialize_CMissionInfo(_item_n_, ref _val_n_);
                        N05.Add(_val_n_);
                    }
                }

                json["N05"] = N05;
            }
            if (data.cFreeGachaInfo != null)
            {
                Dictionary<string, object> N06 = new Dictionary<string, object>();
                Serialize_CFreeGachaInfo(data.cFreeGachaInfo, ref N06);
                json["N06"] = N06;
            }
        }

        /// <summary>
        /// Reverses the serializer above key by key. The N03 enum again requires a boxed Int64.
        /// </summary>
        public static void Deserialize_CPurchaseEquipItemFromEquipItemShopNotify(ref CPurchaseEquipItemFromEquipItemShopNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref Parent, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
            {
                var N01 = (Dictionary<string, object>)json["N01"];
                data.cEquipItemInfo = new CRecvEquipItemInfo();
                Deserialize_CRecvEquipItemInfo(ref data.cEquipItemInfo, N01);
            }
            if (json.ContainsKey("N02") && json["N02"] != null)
            {
                var N02 = (Dictionary<string, object>)json["N02"];
                data.cRuneItemInfo = new CRecvRuneItemInfo();
                Deserialize_CRecvRuneItemInfo(ref data.cRuneItemInfo, N02);
            }
            if (json.ContainsKey("N03") && json["N03"] != null)
                data.eMoneyType = (EMONEY_TYPE)((long)json["N03"]);
            if (json.ContainsKey("N04") && json["N04"] != null)
                data.i32MoneyAmount = Convert.ToInt32(json["N04"]);
            if (json.ContainsKey("N05") && json["N05"] != null)
            {
                var N05 = (List<object>)json["N05"];
                data.listUpdateMissionInfo = new List<CMissionInfo>();
                foreach (var _item_n_ in N05)
                {
                    var _arr_n_ = (Dictionary<string, object>)_item_n_;
                    if (_arr_n_ != null)
                    {
                        CMissionInfo _val_n_ = new CMissionInfo();
                        Deserialize_CMissionInfo(ref _val_n_, _arr_n_);
                        data.listUpdateMissionInfo.Add(_val_n_);
                    }
                }
            }
            if (json.ContainsKey("N06") && json["N06"] != null)
            {
                var N06 = (Dictionary<string, object>)json["N06"];
                data.cFreeGachaInfo = new CFreeGachaInfo();
                Deserialize_CFreeGachaInfo(ref data.cFreeGachaInfo, N06);
            }
        }


        /// <summary>
        /// The request carries only the gold product id under R01.
        /// </summary>
        public static void Serialize_CPurchaseGoldFromGoldShopRequest(CPurchaseGoldFromGoldShopRequest data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest(Parent, ref json);

            json["R01"] = data.i32GoldID;
        }

        public static void Deserialize_CPurchaseGoldFromGoldShopRequest(ref CPurchaseGoldFromGoldShopRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref Parent, json);

            if (json.ContainsKey("R01") && json["R01"] != null)
                data.i32GoldID = Convert.ToInt32(json["R01"]);
        }


        /// <summary>
        /// Writes the remaining diamond and gold balances, both unconditionally.
        /// </summary>
        public static void Serialize_CPurchaseGoldFromGoldShopNotify(CPurchaseGoldFromGoldShopNotify data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify(Parent, ref json);

            json["N01"] = data.i32RemainDiamond;
            json["N02"] = data.i32RemainGold;
        }

        /// <summary>
        /// Each balance is updated only when its key is present and non-null, so a partial
        /// dictionary leaves the other balance unchanged.
        /// </summary>
        public static void Deserialize_CPurchaseGoldFromGoldShopNotify(ref CPurchaseGoldFromGoldShopNotify data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref Parent, json);

            if (json.ContainsKey("N01") && json["N01"] != null)
                data.i32RemainDiamond = Convert.ToInt32(json["N01"]);
            if (json.ContainsKey("N02") && json["N02"] != null)
                data.i32RemainGold = Convert.ToInt32(json["N02"]);
        }


        public static void Serialize_CPurchaseProductFromCashShopRequest(CPurchaseProductFromCashShopRequest data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseRequest(Parent, ref json);

            // The token is written only when non-null. A dictionary built from a token-less
            // request therefore has no R01, and the reader keeps its previous token.
            if (data.strPurchaseToken != null)
                json["R01"] = data.strPurchaseToken;
            // The purchase info is copied into a new Dictionary<string, string>, so later edits to
            // DicPurchaseInfo do not change the output.
            if (data.DicPurchaseInfo != null)
            {
                Dictionary<string, string> R02 = new Dictionary<string, string>();
                foreach (var item in data.DicPurchaseInfo)
                    R02.Add(item.Key, item.Value);

                json["R02"] = R02;
            }
            json["R03"] = data.bIsMonthlyLimited;
        }

        public static void Deserialize_CPurchaseProductFromCashShopRequest(ref CPurchaseProductFromCashShopRequest data, Dictionary<string, object> json)
        {
            GarmeLia.Common.BaseRequest Parent = data as GarmeLia.Common.BaseRequest;
            if (Parent != null) GarmeLia.Common.JsonConvert.Deserialize_BaseRequest(ref Parent, json);

            // The direct (String) cast requires a string value. A number stored under R01 throws
            // InvalidCastException instead of being converted.
            if (json.ContainsKey("R01") && json["R01"] != null)
                data.strPurchaseToken = (String)json["R01"];
            // Keys are kept as they are, and each value goes through Convert.ToString, so a parsed
            // number 5 becomes "5".
            if (json.ContainsKey("R02") && json["R02"] != null)
            {
                var R02 = (Dictionary<string, object>)json["R02"];
                data.DicPurchaseInfo = new Dictionary<string, string>();
                foreach (var _item_n_ in R02)
                    data.DicPurchaseInfo.Add(_item_n_.Key, Convert.ToString(_item_n_.Value));
            }
            if (json.ContainsKey("R03") && json["R03"] != null)
                data.bIsMonthlyLimited = Convert.ToBoolean(json["R03"]);
        }


        /// <summary>
        /// Value-type fields N03, N04, N06 and N08 are written unconditionally. The product id,
        /// payment result, VIP reward counts and mission list appear only when non-null.
        /// </summary>
        public static void Serialize_CPurchaseProductFromCashShopNotify(CPurchaseProductFromCashShopNotify data, ref Dictionary<string, object> json)
        {
            if (data == null) return;

            GarmeLia.Common.BaseNotify Parent = data as GarmeLia.Common.BaseNotify;
            if (Parent != null) GarmeLia.Common.JsonConvert.Serialize_BaseNotify(Parent, ref json);

            if (data.strProductID != null)
                json["N01"] = data.strProductID;
            if (data.cResultInfo != null)
            {
                Dictionary<string, object> N02 = new Dictionary<string, object>();
                Serialize_CResultPaymentInfo(data.cResultInfo, ref N02);
                json["N02"] = N02;
            }
            // The VIP level is boxed as a byte and the mail and monthly counts as shorts, so any
            // reader of this dictionary must convert them rather than unbox them as int.
            json["N03"] = data.u8VIPLvl;
            json["N04"] = data.i32VIPPoint;
            if (data.cVIPRewardContentsCntInfo != null)
            {
                Dictionary<string, object> N05 = new Dictionary<string, object>();
                Serialize_CVIPRewardContentsCntInfo(data.cVIPRewardContentsCntInfo, ref N05);
                json["N05"] = N05;
            }
            json["N06"] = data.i16MailCnt;
            // Null mission entries are skipped, as in the other notifies, so N07 may hold fewer
            // entries than listUpdateMissionInfo.
            if (data.listUpdateMissionInfo != null)
            {
                List<object> N07 = new List<object>();
                foreach (var _item_n_ in data.listUpdateMissionInfo)
                {
                    if (_item_n_ != null)
                    {
                        Dictionary<string, object> _val_n_ = new Dictionary<string, object>();
                        Serialize_CMissionInfo(_item_n_, ref _val_n_);
                        N07.Add(_val_n_);
                    }
                }

                json["N07"] = N07;
            }
            json["N08"] = data.i16MonthlyLimitCnt;
        }
    }
}
