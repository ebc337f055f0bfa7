/*
 * Extracts the part of a packed board bit mask that belongs to one street.
 */
using System;
using System.Runtime.CompilerServices;

using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

using Common;

namespace ZenreVex
{
        public class MaskHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            public static ulong GetStreetBoardMask(Streets street, ulong boardMask)
            {
                switch (street)
                {
                    case Streets.Flop:
                        // Shifting left by 26 drops the top 26 bits. Streets other than the three
                        // handled here throw ArgumentException.
                        return boardMask << 26;
                    case Streets.Turn:
                        // Shifting left and then right by 13 clears the top 13 bits and keeps the
                        // rest in place.
                        return (boardMask << 13) >> 13;
                    case Streets.River:
                        // Shifting right by 26 drops the low 26 bits.
                        return boardMask >> 26;
                    default:
                        throw new ArgumentException();
                }
            }
        }
}
