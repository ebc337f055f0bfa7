namespace Common
{
    public static class CloneExtensions
    {
        /// <summary>Deep copy through a protobuf round trip.</summary>
        public static T CloneByProto<T>(this T source)
        {
            return new ObjectCopier.ObjectCopierProto().Clone(source);
        }
    }
}
