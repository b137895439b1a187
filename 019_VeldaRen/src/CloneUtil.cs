/*
 * Copies an object by serializing it to JSON with Newtonsoft.Json and deserializing it as a new T.
 * The copy holds only what the serializer writes and reads. Any exception is logged through
 * LogUtil.Error and gives null.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace VeldaRen
{
    public class CloneUtil
    {
        public static T DeepClone<T>(T source) where T : class
        {
            try
            {
                string sJson = JsonConvert.SerializeObject(source);
                T dest = JsonConvert.DeserializeObject<T>(sJson);
                return dest;
            }catch(Exception ex)
            {
                LogUtil.Error("CloneUtil", "DeepClone fail:" + ex.Message);
                return null;
            }
        }
    }
}
