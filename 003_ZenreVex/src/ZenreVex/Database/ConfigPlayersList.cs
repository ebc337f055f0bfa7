/*
 * Persisted players-list settings: the cash and tournament filters, an expanded flag and a
 * nullable cash selection. They are loaded once, on the first access of I.
 */
using ProtoBuf;

namespace ZenreVex.Database
{
    [ProtoContract]
    public class ConfigPlayersList : global::Common.SingleFileObject<ConfigPlayersList>
    {
        static ConfigPlayersList instance;

        [ProtoMember(1)]
        public PlayersCashFilter PlayersCashFilter;

        [ProtoMember(2)]
        public PlayersTournametnsFilter PlayersTournamentsFilter;

        /// <summary>
        /// IsRequired makes protobuf-net write this value even when it is false.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public bool IsExpanded;

        [ProtoMember(4)]
        public bool? IsCashSelected;

        public static new ConfigPlayersList I => instance ?? (instance = new ConfigPlayersList().Load());
    }
}
