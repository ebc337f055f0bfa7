/*
 * Groups hand ids into preflop diagram cells keyed by the cell number derived from the pocket
 * cards, and AddHand raises each cell's count and the running total together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataModel
{
  [ProtoContract]
  public class PreflopDiagramData
  {
    [ProtoMember(1)]
    public List<PreflopDiagramCellData> ListCellData { get; set; }

    [ProtoMember(2)]
    public int TotalHands { get; set; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsEmpty()
    {
      return TotalHands == 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddHand(PocketCards cards, int handId, bool insert)
    {
      int cellNmb = cards.GetPreflopCellNmb();

      // SingleOrDefault expects at most one entry per cell number, and ListCellData must be
      // assigned before the first call.
      PreflopDiagramCellData cellData = ListCellData.SingleOrDefault(d => d.CellNmb == cellNmb);

      if (cellData == null)
      {
        cellData = new PreflopDiagramCellData()
        {
          CellNmb = cellNmb,
          ListAvailableHandsId = new List<int>()
        };

        ListCellData.Add(cellData);
      }

      // Duplicates are checked only within this cell, and are logged and rejected before any count
      // changes.
      if (cellData.ListAvailableHandsId.Contains(handId))
      {
        Logger.Main.LogError("trying to add duplicate hand into PreflopDiagramData");
        throw new DuplicateWaitObjectException();
      }        
      
      // With insert true the hand goes to the front of the cell's list, not the end.
      if(!insert)
        cellData.ListAvailableHandsId.Add(handId);
      else
        cellData.ListAvailableHandsId.Insert(0, handId);

      cellData.HandsCount++;
      TotalHands++;
    }
  }
}
