/*
 * Orders HandInTabsData rows by their EvNetWon value, in the direction held in SortDirection.
 */
using ZenreVex.Common;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public class HandsInTabEvNetWonSorter : ICustomSorter, IComparer
    {
        private ListSortDirection sortDirection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(object x, object y)
        {
            // Casting throws InvalidCastException for any argument that is not HandInTabsData.
            HandInTabsData handInTabsData1 = (HandInTabsData) x;
            HandInTabsData handInTabsData2 = (HandInTabsData) y;
            // Descending returns x's value compared with y's; otherwise the operands swap. So
            // EvNetWon 2.5 against 4.0 gives -1 when Descending and 1 otherwise.
            if (this.SortDirection == ListSortDirection.Descending)
            {
                double evNetWon = handInTabsData1.EvNetWon;
                return evNetWon.CompareTo(handInTabsData2.EvNetWon);
            }
            double evNetWon1 = handInTabsData2.EvNetWon;
            return evNetWon1.CompareTo(handInTabsData1.EvNetWon);
        }

        /// <summary>
        /// Read on every comparison, so changing it between sorts flips the order without a new
        /// sorter.
        /// </summary>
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
