using System;
using Newtonsoft.Json;

namespace GBT_Comm_Fun
{
    /// <summary>
    /// The JSON the host and the plug-ins exchange: an object of the given type to text and back.
    /// </summary>
    public static class Json_Fun
    {
        public static string Get_Json_String(object o, Type t)
        {
            return JsonConvert.SerializeObject(o, t, null);
        }

        public static object From_Json_String(string s, Type t)
        {
            return JsonConvert.DeserializeObject(s, t);
        }
    }
}
