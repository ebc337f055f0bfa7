/*
 * Wraps any value as a stat page item; the empty constructor leaves Child at its default.
 */
namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class StatPageItemContainer<T> : StatPageItem
    {
        public StatPageItemContainer(T child)
        {
            this.Child = child;
        }

        public StatPageItemContainer()
        {
        }

        [ProtoBuf.ProtoMember(1)]
        public T Child { get; set; }
    }
}
