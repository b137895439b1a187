/*
 * Wraps Newtonsoft.Json conversion so that a serialization or parse error is logged and turned
 * into a fallback value instead of an exception.
 */
using Newtonsoft.Json;

namespace VeldaRen
{
    public class JsonCvtUtil
    {
        #region 物件轉字串(SerializeObject)、字串轉物件(DeserializeObject)
        /// <summary>
        /// Returns the JSON text, or null after logging when JsonConvert throws.
        /// </summary>
        public static string SerializeObject<T>(T t)
        {
            try
            {
                return JsonConvert.SerializeObject(t);
            }
            catch (System.Exception ee)
            {
                LogUtil.Error("JsonCvtUtil", "SerializeObject fail:" + ee.Message);
                return null;
            }
        }
        /// <summary>
        /// Returns the parsed object, or default(T) after logging on failure: null for reference
        /// types, zero or false for value types.
        /// </summary>
        public static T DeserializeObject<T>(string sJsonData)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(sJsonData);
            }
            catch (System.Exception ee)
            {
                LogUtil.Error("JsonCvtUtil", "DeserializeObject fail:" + ee.Message);
                return default(T);
            }
        }
        #endregion 物件轉字串(SerializeObject)、字串轉物件(DeserializeObject)
    }
}
