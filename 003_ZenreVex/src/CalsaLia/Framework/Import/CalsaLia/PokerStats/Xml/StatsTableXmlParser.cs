using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.Multitabling.NewMultitabling;
using ZenreVex.ViewModel.StatisticsWindow;
using ProtoBuf;
using HorizontalAlignment = ZenreVex.Common.HorizontalAlignment;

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
            return false;
        }
    }
}
