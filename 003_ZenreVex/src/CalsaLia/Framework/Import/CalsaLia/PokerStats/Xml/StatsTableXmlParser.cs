/*
 * Defines a protobuf-serialized nickname cell content with an optional maximum length that never
 * reports itself as default.
 */
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class NicknameCellContent : TextCellContent
    {
        [ProtoMember(1)]
        public int? MaxLength { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsDefault()
        {
            // Always false, so even a cell whose MaxLength is null is not treated as default.
            return false;
        }
    }
}
