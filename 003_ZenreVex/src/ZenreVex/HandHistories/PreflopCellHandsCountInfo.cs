using ZenreVex.Poker.Entities;

namespace ZenreVex.DataModel
{
    public partial class PreflopCellHandsCountInfo
    {
        /// <summary>
        /// Hands seen in a cell; weighted by the cell's combinations (6 pairs, 4 suited, 12 offsuit).
        /// </summary>
        public PreflopCellHandsCountInfo(int handsCount, int cellNmb)
        {
            HandsCount = handsCount;
            Cell = new PreflopRangeCellHoldem(cellNmb);
            weightedHandsCount = (double)handsCount / Cell.Weight;
        }
    }
}
