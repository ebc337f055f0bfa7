using System.IO;
using System.Xml.Serialization;

namespace Common
{
    /// <summary>Saves and loads objects as XML (XmlSerializer).</summary>
    public class SaveLoadObjectXML : SaveLoadObjectBase
    {
        protected override void Write<T>(Stream stream, T obj)
        {
            new XmlSerializer(typeof(T)).Serialize(stream, obj);
        }

        protected override T Read<T>(Stream stream)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }
}
