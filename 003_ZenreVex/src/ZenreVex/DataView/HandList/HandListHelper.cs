/*
 * Picks how a hand list is grouped from the ConfigPopupsOnStats thresholds. Fewer hands than the
 * minimum give one hand per line, totals up to the maximum give fixed-size groups, and larger
 * totals give no list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.Controls;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using Microsoft.Win32;

namespace ZenreVex.DataView.HandList
{
  public class HandListHelper
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<HandGrouped> GetHandsGrouped(PostflopDiagramDataProxy data)
    {
      // Null data yields null, the same result as an over-large total, so callers must treat null
      // as "no list".
      if (data == null)
        return null;

      var minHands = ConfigPopupsOnStats.I.MinHandsCountToGroup;
      var maxHands = ConfigPopupsOnStats.I.MaxHandsCountToGroup;
      var handsPerGroup = ConfigPopupsOnStats.I.HandsPerGroup;
      var totalHands = data.TotalHands;

      // Keep a single hand per line
      if (minHands > totalHands) return data.GetAllHandsGrouped();

      // With a maximum of 500, a total of 501 returns null, while 500 is still grouped.
      if (totalHands > maxHands) return null;

      // Show a max number of hands per line
      return data.GetHandsGrouped(handsPerGroup);
    }
  }
}
