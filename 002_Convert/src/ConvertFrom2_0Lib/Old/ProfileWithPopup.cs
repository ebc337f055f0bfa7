/*
 * A MultiEntity subtype whose only serialized member is one Popup.
 */
namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class ProfileWithPopup : MultiEntity
    {
        [ProtoBuf.ProtoMember(1)]
        public Popup Popup { get; set; }
    }
}
