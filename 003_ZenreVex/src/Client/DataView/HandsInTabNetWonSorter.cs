/*
 * Orders HandInTabsData rows by NetWon, with the operand order chosen by SortDirection.
 */
using ZenreVex.Common;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView;

public class HandsInTabNetWonSorter : ICustomSorter, IComparer
{
    private ListSortDirection sortDirection;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Compare(object x, object y)
    {
        // Both casts throw InvalidCastException on other types.
        HandInTabsData handInTabsData1 = (HandInTabsData)x;
        HandInTabsData handInTabsData2 = (HandInTabsData)y;
        // Descending gives x.NetWon.CompareTo(y.NetWon) and other directions swap the operands, so
        // NetWon -10 against 30 yields -1 when Descending and 1 otherwise. double.CompareTo places
        // NaN before all numbers.
        if (this.SortDirection == ListSortDirection.Descending)
        {
            double netWon = handInTabsData1.NetWon;
            return netWon.CompareTo(handInTabsData2.NetWon);
        }
        double netWon1 = handInTabsData2.NetWon;
        return netWon1.CompareTo(handInTabsData1.NetWon);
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
