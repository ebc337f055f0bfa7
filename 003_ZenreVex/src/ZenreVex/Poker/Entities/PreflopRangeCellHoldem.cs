/*
 * Describes one cell of a Hold'em preflop range grid through read-only values: its number, grid
 * row and column, pair, suited and offsuit flags, a weight and a list of hand strings. Every field
 * is readonly, so a cell does not change after construction.
 */
using ZenreVex.DataView;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenreVex.Poker.Entities
{
    public partial class PreflopRangeCellHoldem
    {
        readonly byte cellNmb;
        readonly bool isPair;
        readonly int row;
        readonly int col;
        readonly bool isSuit;
        readonly bool isOffsuit;
        readonly int weight;
        readonly List<string> possibleHands;

        public byte CellNmb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cellNmb; }
        }

        /// <summary>
        /// The int is narrowed to a byte before being passed on to the constructor that takes a
        /// byte. In the default unchecked context only the low eight bits survive, so 256 becomes
        /// cell 0 and 300 becomes cell 44.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PreflopRangeCellHoldem(int cellNmb)
            : this((byte)cellNmb)
        {
        }

        public bool IsPair
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isPair; }
        }

        public int Row
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return row; }
        }

        public int Column
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return col; }
        }

        public bool IsSuit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSuit; }
        }

        public bool IsOffsuit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isOffsuit; }
        }
        public int Weight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return weight; }
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so changes made through it alter this
        /// cell's hands.
        /// </summary>
        public List<string> PossibleHands
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return possibleHands; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // The text comes from the helper's abbreviation of the cell number alone, not from the
            // other fields.
            return PreflopDiagramHelper.ToPreflopCellAbbr(CellNmb);
        }
    }
}
