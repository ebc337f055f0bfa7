using System.IO;
using ProtoBuf;

namespace Common.ObjectCopier
{
    /// <summary>Deep copy through a protobuf round trip (the type needs a ProtoContract).</summary>
    public class ObjectCopierProto : IObjectCopier
    {
        public T Clone<T>(T source)
        {
            if (source == null)
                return default(T);

            using (var stream = new MemoryStream())
            {
                Serializer.NonGeneric.Serialize(stream, source);
                stream.Position = 0;
                return (T)Serializer.NonGeneric.Deserialize(source.GetType(), stream);
            }
        }
    }
}
