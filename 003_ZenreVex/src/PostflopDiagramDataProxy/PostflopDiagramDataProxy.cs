/*
 * Holds postflop diagram cells, each tying a filter group to the ids of the hands it hit and to
 * their action profits, and answers lookups over them. Per-group queries use the first cell whose
 * FilterGroupId matches. Every returned hand or id is tagged by GetGroupForHand, which rescans all
 * cells for that id, so each hand id must sit in at most one cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataView.HandList;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataModel
{
  public class PostflopDiagramDataProxy
  {
    public List<PostflopDiagramCellDataProxy> ListCellDataProxies = new List<PostflopDiagramCellDataProxy>();
    public int TotalHands;
    public StatData StatData;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public FilterGroup GetGroupForHand(int handId)
    {
      // SingleOrDefault throws InvalidOperationException when two cells both list handId; a hand
      // listed in no cell yields null.
      PostflopDiagramCellDataProxy cellData = ListCellDataProxies.SingleOrDefault(x => x.ListHitedHandsIds.Contains(handId));

      if (cellData != null)
        return cellData.FilterGroup;

      return null;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<HandGrouped> GetAllHandsGrouped()
    {
      // Flattens every cell's ids, loads those hands from the database and pairs each loaded hand
      // with the group found for its IdInDatabase.
      return ListCellDataProxies.SelectMany(x => x.ListHitedHandsIds).ToHandsFromDatabase(true, true).Select(a => new HandGrouped(a, GetGroupForHand(a.IdInDatabase)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<HandIdGrouped> GetAllHandsIdsGrouped()
    {
      return ListCellDataProxies.SelectMany(x => x.ListHitedHandsIds).Select(a => new HandIdGrouped(a, GetGroupForHand(a)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<HandGrouped> GetHandsGrouped(int maxHandsPerGroup)
    {
      // Take applies per cell, so with maxHandsPerGroup 5 and three cells of 10 ids each, at most
      // 15 ids are loaded.
      return ListCellDataProxies.SelectMany(x => x.ListHitedHandsIds.Take(maxHandsPerGroup)).ToHandsFromDatabase(true, true).Select(a => new HandGrouped(a, GetGroupForHand(a.IdInDatabase)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<HandGrouped> GetHandsForGroup(int filterGroupId)
    {
      PostflopDiagramCellDataProxy cellData = ListCellDataProxies.FirstOrDefault(x => x.FilterGroupId == filterGroupId);

      // For an unknown filterGroupId the null-conditional returns null, not an empty sequence.
      return cellData?.ListHitedHandsIds.ToHandsFromDatabase(true, true).Select(a => new HandGrouped(a, GetGroupForHand(a.IdInDatabase)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<HandIdGrouped> GetHandsIdsForGroup(int filterGroupId)
    {
      PostflopDiagramCellDataProxy cellData = ListCellDataProxies.FirstOrDefault(x => x.FilterGroupId == filterGroupId);

      return cellData?.ListHitedHandsIds.Select(a => new HandIdGrouped(a, GetGroupForHand(a)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<double> GetActionProfits(int filterGroupId)
    {
      PostflopDiagramCellDataProxy cellData = ListCellDataProxies.FirstOrDefault(x => x.FilterGroupId == filterGroupId);

      return cellData?.ActionProfitsInHands;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PostflopDiagramCellDataProxy GetCellDataProxy(int filterGroupId)
    {
      return ListCellDataProxies.FirstOrDefault(x => x.FilterGroupId == filterGroupId);
    }
  }

  public class PostflopDiagramCellDataProxy
  {
    public int FilterGroupId;
    public FilterGroup FilterGroup;
    public int HitedHandsCount;
    public List<int> ListHitedHandsIds = new List<int>();
    public List<double> ActionProfitsInHands = new List<double>();
    public double ActionProfit;

    /// <summary>
    /// Divides by HitedHandsCount, not the list count: ActionProfit 12.5 over 5 hands gives 2.5,
    /// and a zero count gives NaN or infinity because the division is floating-point.
    /// </summary>
    public double ActionProfitAverage
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return ActionProfit / HitedHandsCount; }
    }
  }
}
