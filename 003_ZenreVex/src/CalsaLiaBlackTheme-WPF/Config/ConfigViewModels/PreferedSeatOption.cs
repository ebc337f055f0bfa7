/*
 * Protobuf-serialized pair giving the preferred seat for tables of one size.
 */
using Common;
using ProtoBuf;

namespace ZenreVex.Config
{
    [ViewModel(typeof(PreferedSeatOptionViewModel))]
    [ProtoContract]
    public partial class PreferedSeatOption
    {
        [ProtoMember(1)]
        public int TableSize;
        [ProtoMember(2)]
        public int PreferedSeat;
    }
}
