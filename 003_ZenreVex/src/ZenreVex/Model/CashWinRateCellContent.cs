/*
 * Text cell content for the cash win rate, whose IsDefault always returns false.
 */
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class CashWinRateCellContent : TextCellContent
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool IsDefault()
        {
            return false;
        }
    }
}
