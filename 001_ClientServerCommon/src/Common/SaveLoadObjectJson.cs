using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>Saves and loads objects as JSON (Newtonsoft), keeping the concrete types of polymorphic members.</summary>
    public class SaveLoadObjectJson : SaveLoadObjectBase
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Formatting = Formatting.Indented
        };

        protected override void Write<T>(Stream stream, T obj)
        {
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
                writer.Write(JsonConvert.SerializeObject(obj, typeof(T), Settings));
        }

        protected override T Read<T>(Stream stream)
        {
            using (var reader = new StreamReader(stream))
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd(), Settings);
        }
    }
}
