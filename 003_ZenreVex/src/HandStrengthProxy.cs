/*
 * Holds a hand strength expression and its named cells. RequiresKnowCards is true when any cell
 * requires known cards.
 */
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Model;
using System.Runtime.CompilerServices;

namespace ZenreVex
{
    public partial class HandStrengthProxy
    {
        public string Exression;
        public bool IsSingleCellExpression;
        public Dictionary<string, HandStrengthCardCell> Cells;

        /// <summary>
        /// Stays null until first read, then caches the result, so later changes to Cells are not
        /// reflected.
        /// </summary>
        private bool? _requiresKnowCards;

        public bool RequiresKnowCards
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!_requiresKnowCards.HasValue)
                    _requiresKnowCards = Cells.Values.Any(x => x.RequiresKnowCards);

                return _requiresKnowCards.Value;
            }
        }
    }
}
