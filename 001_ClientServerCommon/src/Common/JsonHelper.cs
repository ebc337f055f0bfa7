using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common
{
    public static class JsonHelper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Converters = { new StringEnumConverter() }
        };

        /// <summary>The object as readable JSON (enums by name, reference loops cut), for logs and messages.</summary>
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }

        public static string ToJson(object obj)
        {
            return Serialize(obj);
        }
    }
}
