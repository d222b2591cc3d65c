/*
 * Maps BaseNotify to and from a JSON dictionary under short keys: _E for the error code, _M for
 * the message and _R for the result. The string overload builds a new dictionary and serializes it
 * with MiniJSON. The ref overload writes the same keys into the caller's dictionary, so other
 * fields can share it.
 */
using System.Collections.Generic;
using MiniJSON;

namespace GarmeLia.Common
{
    /// <summary>
    /// Json轉換
    /// </summary>
    public class JsonConvert
    {

        #region [BaseRequest序列與反序列化]

        public static void Serialize_BaseRequest(BaseRequest data, ref Dictionary<string, object> json)
        {
            
        }

        public static void Deserialize_BaseRequest(ref BaseRequest data, Dictionary<string, object> json)
        {
            
        }

        #endregion

        #region [BaseNotify序列與反序列化]

        public static string Serialize_BaseNotify(BaseNotify data)
        {
            Dictionary<string, object> json = new Dictionary<string, object>();

            json["_E"] = data.ErrorCode;
            json["_M"] = data.ErrorMessage;
            json["_R"] = data.Result;

            return Json.Serialize(json);
        }

        public static void Serialize_BaseNotify(BaseNotify data, ref Dictionary<string, object> json)
        {
            json["_E"] = data.ErrorCode;
            json["_M"] = data.ErrorMessage;
            json["_R"] = data.Result;
        }

        /// <summary>
        /// MiniJSON parses whole numbers as long, so the error code must be unboxed as long before
        /// it is narrowed to int, because a direct (int) cast of the boxed value would throw
        /// InvalidCastException.
        /// </summary>
        public static void Deserialize_BaseNotify(ref BaseNotify data, Dictionary<string, object> json)
        {
            // A missing key throws KeyNotFoundException.
            data.ErrorCode = (int)(long)json["_E"];
            data.ErrorMessage = (string)json["_M"];
            data.Result = (bool)json["_R"];
        }
        #endregion
    }
}
