/*
 * A FilterCell subtype adding no members, so it carries exactly FilterCell's data.
 */
namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class PostflopDiagramCell : FilterCell
    {
    }
}
