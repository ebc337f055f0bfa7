/*
 * A cell content type with no data of its own beyond ProtoObject.
 */
namespace ConvertFrom2_0Lib.Old
{
    public class NotesIcon : ProtoObject
    {
    }
}
