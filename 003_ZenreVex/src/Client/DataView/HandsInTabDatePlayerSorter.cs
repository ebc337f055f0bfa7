/*
 * Orders HandInTabsData rows by the date their hand was played, with the comparison direction set
 * through SortDirection.
 */
using ZenreVex.Common;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public class HandsInTabDatePlayerSorter : ICustomSorter, IComparer
    {
        private ListSortDirection sortDirection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(object x, object y)
        {
            // Both arguments must be HandInTabsData; any other object makes the cast throw
            // InvalidCastException.
            HandInTabsData handInTabsData1 = (HandInTabsData)x;
            HandInTabsData handInTabsData2 = (HandInTabsData)y;
            // Descending compares x with y directly, and any other direction swaps the operands.
            // So a hand from Monday compared with one from Tuesday gives -1 in the first case and
            // 1 in the second.
            if (this.SortDirection == ListSortDirection.Descending)
            {
                DateTime datePlayed = handInTabsData1.HandViewProps.Hand.DatePlayed;
                return datePlayed.CompareTo(handInTabsData2.HandViewProps.Hand.DatePlayed);
            }
            DateTime datePlayed1 = handInTabsData2.HandViewProps.Hand.DatePlayed;
            return datePlayed1.CompareTo(handInTabsData1.HandViewProps.Hand.DatePlayed);
        }

        public ListSortDirection SortDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.sortDirection;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.sortDirection = value;
            }
        }
    }
}
