/*
 * Declares a contract that turns preflop range hand-count info into a sequence of weighted preflop
 * cells.
 */
using ZenreVex.DataModel;

#pragma warning disable 1591
namespace ZenreVex.DataView.Services
{
    using ZenreVex.Poker;
    using System.Collections.Generic;
    using ZenreVex.DataModel;

    public interface IPreflopRangeWeighter
    {
        IEnumerable<WeightedPreflopCell> WeightPreflopCells(PreflopRangeHandsCountInfo range);
    }
}
#pragma warning restore 1591
