/*
 * Defines protobuf-serializable records for postflop diagram data. PostflopCellHandData packs a
 * hand's board group, vs-hero flag, date played and bet sizing into one int, and its getters
 * unpack those fields. PostflopDiagramData keeps one PostflopDiagramCellData per filter group,
 * each listing the hand ids that hit that group. AddHand fills these cells. GetDataForGroups
 * builds a proxy in which each hand is counted under only one group, and GetGroupId maps a hand
 * back to a group.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
  [ProtoBuf.ProtoContract]
  public struct PostflopCellHandData
  {
    [ProtoBuf.ProtoMember(1)]
    public ushort FilterGroupId;
    [ProtoBuf.ProtoMember(2)]
    public int HandId;
    [ProtoBuf.ProtoMember(3)]
    public int ExtraDataMask;
    [ProtoBuf.ProtoMember(4)]
    public float ActionProfit;

    /// <summary>
    /// The fields are pushed in order: bet sizing first, then board group, the vs-hero bit and the
    /// date. The first value pushed therefore lands highest, and BetSizingId reads it from offset
    /// 23.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PostflopCellHandData(ushort filterGroupId, int handid, ushort boardGroupId, bool vsHero, int datePlayed, int betSizingId,
        double actionProfit)
    {
      FilterGroupId = filterGroupId;
      HandId = handid;
      int mask = BitHelper.PushBits(betSizingId, boardGroupId, 8); //bits 15-22

      int iVsHero = vsHero ? 1 : 0;
      mask = BitHelper.PushBits(mask, iVsHero, 1); //bit 14 = vs hero
      ExtraDataMask = BitHelper.PushBits(mask, datePlayed, 14); //bits 00-13 
      // Stored as float, so the double profit loses precision.
      ActionProfit = (float) actionProfit;
    }

    public ushort BoardGroupId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        var value = BitHelper.GetBits(ExtraDataMask, 8, 15);
        return (ushort) value;
      }
    }

    public bool VsHero
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        var value = BitHelper.GetBits(ExtraDataMask, 1, 14);
        return value > 0;
      }
    }

    public short DatePlayed
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // 14 bits always fit in a short, so the cast keeps the value.
        var value = BitHelper.GetBits(ExtraDataMask, 14, 0); // Date Played
        return (short) value;
      }
    }

    public byte BetSizingId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        var value = BitHelper.GetBits(ExtraDataMask, 5, 23);
        return (byte) value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      // Resolves the short FilterGroupId through FilterGroupsIdRepository to show the FilterGroup
      // entity beside the raw id.
      return string.Format("handId = {0};filterGroup = {1};  filterGroupId = {2}; boardGroupId = {3}; vsHero = {4}; datePlayed={5}; betSizingId={6}",
          HandId, Workflow.Get<FilterGroupsIdRepository>().GetLongId(FilterGroupId).GetEntity<FilterGroup>(), FilterGroupId, BoardGroupId,
          VsHero, DatePlayed, BetSizingId);
    }
  }

  [ProtoBuf.ProtoContract]
  public class PostflopDiagramCellData
  {
    [ProtoBuf.ProtoMember(1)]
    public int FilterGroupId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Incremented on every AddHand hit, including a repeat of a hand already listed, so it can
    /// exceed ListAvailableHandsId.Count.
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public int HandsCount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    [ProtoBuf.ProtoMember(3)]
    public List<int> ListAvailableHandsId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
  }

  [ProtoBuf.ProtoContract]
  public class PostflopDiagramData
  {
    [ProtoBuf.ProtoMember(1)]
    public List<PostflopDiagramCellData> ListPostflopDiagramCellData { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    [ProtoBuf.ProtoMember(2)]
    public int TotalHands { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsEmpty()
    {
      // Judged only by TotalHands, not by whether any cells exist.
      return TotalHands == 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddHand(int handId, IEnumerable<int> listHitedGroups, bool insert)
    {
      // The whole body runs only when Logger.CheckTime(1500) returns true; otherwise the hand is
      // not recorded.
      if (Logger.CheckTime(1500))
      {
        foreach (var groupId in listHitedGroups)
        {
          // SingleOrDefault throws if two cells share a group id; creating cells only here keeps
          // one cell per group.
          var diagramCellData = ListPostflopDiagramCellData.SingleOrDefault(d => d.FilterGroupId == groupId);
          if (diagramCellData == null)
          {
            diagramCellData = new PostflopDiagramCellData { FilterGroupId = groupId, ListAvailableHandsId = new List<int>() };
            ListPostflopDiagramCellData.Add(diagramCellData);
          }
          // Counted before the duplicate check below.
          diagramCellData.HandsCount++;
          if (!diagramCellData.ListAvailableHandsId.Contains(handId))
          {
            if (insert)
            {
              // With insert set, the hand goes to the front of the list, so GetGroupId and
              // GetDataForGroups see it first.
              diagramCellData.ListAvailableHandsId.Insert(0, handId);
            }
            else
            {
              diagramCellData.ListAvailableHandsId.Add(handId);
            }
          }
          else
          {
            // On a repeated hand the method stops. Later groups are skipped and TotalHands is not
            // incremented, but earlier groups and this cell's HandsCount are already updated.
            return;
          }
        }
        TotalHands++;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PostflopDiagramDataProxy GetDataForGroups(IEnumerable<int> listGroups)
    {
      var postflopDiagramDataProxy = new PostflopDiagramDataProxy();
      var listAddedHands = new List<int>();
      foreach (var groupId in listGroups)
      {
        // A proxy is added for every requested group, even one with no stored cell.
        var cellDataProxy = new PostflopDiagramCellDataProxy { FilterGroupId = groupId };
        postflopDiagramDataProxy.ListCellDataProxies.Add(cellDataProxy);

        var data = ListPostflopDiagramCellData.SingleOrDefault(d => d.FilterGroupId == groupId);
        if (data != null)
        {
          // A hand counts only under the first group in listGroups that contains it. For groups
          // [A, B] with A = {1, 2} and B = {2, 3}, A gets 1 and 2, B gets 3, and TotalHands is 3.
          foreach (var id in data.ListAvailableHandsId.Where(id => !listAddedHands.Contains(id)))
          {
            listAddedHands.Add(id);
            cellDataProxy.ListHitedHandsIds.Add(id);
            cellDataProxy.HitedHandsCount++;
            postflopDiagramDataProxy.TotalHands++;
          }
        }
      }
      return postflopDiagramDataProxy;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetGroupId(int handId)
    {
      // Returns the group of the first cell in list order that contains the hand, or 0 when no
      // cell holds it.
      foreach (var data in from x in ListPostflopDiagramCellData where x.ListAvailableHandsId.Contains(handId) select x)
      {
        return data.FilterGroupId;
      }
      return 0;
    }
  }
}
