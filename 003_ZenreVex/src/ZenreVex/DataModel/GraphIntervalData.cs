/*
 * Holds one graph interval's figures: a Date plus the hand count and winnings totals in money and
 * in big blinds, split into showdown and non-showdown winnings, with all-in EV alongside. It is a
 * plain data holder with no logic, so whatever fills it sets the properties directly.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
    public class GraphIntervalData
    {
        public DateTime Date;

        /// <summary>
        /// Every total here is an int, so unlike the double totals in WinGraphVector these can hold
        /// no fractional amounts.
        /// </summary>
        public int HandsCount { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        public int AmountWon { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        public int AmountWonWithoutSD { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        public int AmountWonOnSD { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        public int AllInEv { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        public int AmountWonInBB { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        public int AmountWonWithoutSDInBB { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        public int AmountWonOnSDInBB { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        public int AllInEvInBB { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphIntervalData()
        {
        }
    }
}
