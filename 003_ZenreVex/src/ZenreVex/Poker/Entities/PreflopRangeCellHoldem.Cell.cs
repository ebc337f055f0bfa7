using System.Collections.Generic;
using ZenreVex.DataView;

namespace ZenreVex.Poker.Entities
{
    public partial class PreflopRangeCellHoldem
    {
        /// <summary>
        /// A cell of the 13x13 holdem grid: row/column are ranks from the ace; above the diagonal suited, below offsuit.
        /// </summary>
        public PreflopRangeCellHoldem(byte cellNmb)
        {
            this.cellNmb = cellNmb;
            row = cellNmb / 13;
            col = cellNmb % 13;
            isPair = row == col;
            isSuit = row < col;
            isOffsuit = row > col;
            weight = PreflopDiagramHelper.GetCellWeight(cellNmb);

            string abbr = PreflopDiagramHelper.ToPreflopCellAbbr(cellNmb);
            char high = abbr[0];
            char low = abbr[1];
            var suits = PreflopDiagramHelper.Suits;
            possibleHands = new List<string>();
            for (int i = 0; i < suits.Count; i++)
            {
                for (int j = 0; j < suits.Count; j++)
                {
                    if ((isPair && j <= i) || (isSuit && i != j) || (isOffsuit && i == j))
                        continue;

                    possibleHands.Add($"{high}{suits[i]}{low}{suits[j]}");
                }
            }
        }
    }
}
