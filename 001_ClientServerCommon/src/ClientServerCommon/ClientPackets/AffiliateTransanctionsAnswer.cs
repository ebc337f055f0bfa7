/*
 * Protobuf reply carrying an affiliate's transactions, with an Error string in field 2 to report a
 * failed lookup instead.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace ClientServerCommon
{
    [ProtoContract]
    [PacketType(PacketTypes.AffiliateTransanctionsAnswer)]
    public class AffiliateTransanctionsAnswer
    {
        [ProtoMember(1)]
        public List<AffiliateTransanctionData> Transanctions { get; set; }

        [ProtoMember(2)]
        public string Error { get; set; }
    }
}
