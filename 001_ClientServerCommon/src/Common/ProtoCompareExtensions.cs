using System.Linq;

namespace Common
{
    public static class ProtoCompareExtensions
    {
        /// <summary>True when both serialize to the same protobuf bytes.</summary>
        public static bool EqualsByProto<T>(this T obj, T other)
        {
            if (obj == null || other == null)
                return obj == null && other == null;

            return ProtoHelper.SerializeToBytes(obj).SequenceEqual(ProtoHelper.SerializeToBytes(other));
        }
    }
}
