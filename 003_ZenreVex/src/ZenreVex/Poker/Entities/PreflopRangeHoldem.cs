/*
 * Holds a Hold'em preflop range as a set of hand-cell ids below 169, serialized through protobuf
 * as a byte list. The list is the stored form. Range is a 169-slot bool array built lazily from
 * the list on first read, and it is then used for constant-time membership tests. AddHandNumber
 * writes to both the list and the array so they stay in step. The list count and lookups in Range
 * drive IsEmpty, IsFull, IsAllPairs and equality.
 */
using System;
using ProtoBuf;
using System.Linq;
using Common;
using System.Collections.Generic;
using ZenreVex.DataView;
using System.Runtime.CompilerServices;

namespace ZenreVex.Poker.Entities
{
    [ProtoContract]
    public partial class PreflopRangeHoldem : IEquatable<PreflopRangeHoldem>
    {
        private List<byte> preflopHandNumbers;

        [ProtoMember(1)]
        public List<byte> PreflopHandNumbers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return preflopHandNumbers; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { preflopHandNumbers = value; }
        }

        /// <summary>
        /// Cache indexed by cell id. It stays null until Range is first read, when ToBoolArray
        /// fills it from the current list.
        /// </summary>
        private bool[] range;

        public bool[] Range
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return range ?? (range = ToBoolArray(PreflopHandNumbers)); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { range = value; }
        }

        public bool IsEmpty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PreflopHandNumbers.Count == 0; }
        }

        public bool IsFull
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PreflopHandNumbers.Count == 169; }
        }

        /// <summary>
        /// True only when the range is exactly the 13 pairs: once every pair cell is confirmed set,
        /// a count of 13 leaves no room for any other cell.
        /// </summary>
        public bool IsAllPairs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PreflopHandNumbers.Count == 13 && PreflopRangeHelper.EnumeratePairCellNumbers().All(a => Range[a]); }
        }

        /// <summary>
        /// A null list yields an all-false array. Repeated ids just set the same slot again, and an
        /// id of 169 or more throws IndexOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool[] ToBoolArray(List<byte> preflopHandsIds)
        {
            var b = new bool[169];
            if (preflopHandsIds != null)
                foreach (var id in preflopHandsIds)
                {
                    b[id] = true;
                }
            return b;
        }

        /// <summary>
        /// Yields the set indices in ascending order. Because this is an iterator, its argument
        /// checks run only when enumeration starts, not at the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<byte> ToHandNumbers(bool[] range)
        {
            if (range == null)
                throw new ArgumentNullException(nameof(range));

            if (range.Length != 169)
                throw new ArgumentException($"Preflop range should have length 169 but {range.Length}");

            for (int i = 0; i < range.Length; i++)
            {
                if (range[i])
                    yield return (byte)i;
            }
        }

        /// <summary>
        /// Returns false without any change if the cell is already present. This keeps the list
        /// free of duplicates, so its count equals the number of set cells, which IsFull and Equals
        /// depend on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddHandNumber(int handNumber)
        {
            if (handNumber >= 169)
                throw new ArgumentException($"Invalid Holdem preflop range hand number {handNumber}. Should be less than 169");

            if (Range[handNumber])
                return false;

            PreflopHandNumbers.Add((byte)handNumber);
            Range[handNumber] = true;

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToRangeString()
        {
            // A full range collapses to a single localized label. Otherwise the ids are ordered by
            // their negated value and joined as cell abbreviations separated by commas.
            if (IsFull)
                return Properties.Poker.AllHands;

            return PreflopHandNumbers.SortBy(x => -x).AggregateToStr(x => PreflopDiagramHelper.ToPreflopCellAbbr(x), ", ");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(PreflopRangeHoldem other)
        {
            if (other == null)
                return false;

            // Comparing counts first rejects ranges of different size before the cell-by-cell
            // check.
            return PreflopHandNumbers.Count == other.PreflopHandNumbers.Count && PreflopRangeHelper.AreRangesEqual(Range, other.Range);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Any object that is not a PreflopRangeHoldem, including null, compares unequal.
            return Equals(obj as PreflopRangeHoldem);
        }
    }
}
