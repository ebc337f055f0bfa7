using System;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Common
{
    /// <summary>protobuf-net helpers: packets with a Base128 length prefix (the field number is the packet id),
    /// plain bytes and Base64 strings.</summary>
    public static class ProtoHelper
    {
        public static byte[] SerializeWithLengthPrefix(object obj, int fieldNo)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.NonGeneric.SerializeWithLengthPrefix(stream, obj, PrefixStyle.Base128, fieldNo);
                return stream.ToArray();
            }
        }

        public static byte[] SerializeToBytes(this object obj)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.NonGeneric.Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        public static string SerializeToString(object obj)
        {
            return Convert.ToBase64String(SerializeToBytes(obj));
        }

        public static string SerializeToString(object obj, TypeModel model)
        {
            using (var stream = new MemoryStream())
            {
                model.Serialize(stream, obj);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static T Deserialize<T>(this byte[] data)
        {
            if (data == null)
                return default(T);

            using (var stream = new MemoryStream(data))
            {
                return Serializer.Deserialize<T>(stream);
            }
        }

        public static T Deserialize<T>(string data)
        {
            return Deserialize<T>(Convert.FromBase64String(data));
        }
    }
}
