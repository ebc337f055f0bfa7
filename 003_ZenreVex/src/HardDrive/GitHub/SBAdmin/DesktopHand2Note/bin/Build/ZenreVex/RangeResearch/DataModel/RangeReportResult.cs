/*
 * Defines the protobuf header and data of a range report run, plus a plain pair holding both. The
 * data can be cut into chunks of its stat data and rebuilt from those chunks. The found players
 * and processed count travel only with the first chunk, and the rebuild takes them from the first
 * entry.
 */
using ZenreVex.DataModel;
using ZenreVex.Poker;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.RangeResearch
{
  [ProtoContract]
  public partial class RangeReportResultHeader
  {
    [ProtoMember(1)]
    public RangeReport Report;
    
    [ProtoMember(2)]
    public int PlayersProcessed;

    [ProtoMember(3)]
    public int PlayersFound;

    [ProtoMember(4)]
    public int PlayersLoaded;

    [ProtoMember(5)]
    public bool IsSavedAsLargeObjects;

    // id Объектов, если они записаны так. Используется если IsSavedAsLargeObjects true
    [ProtoMember(6)]
    public List<uint> LargeObjectIds;
  }

  [ProtoContract]
  public partial class RangeReportResultData
  {
    [ProtoMember(1)]
    public List<NicknameRoom> FoundPlayers;

    [ProtoMember(2)]
    public int PlayersProcessed;

    [ProtoMember(3)]
    public GameTypeStatData Data;

    /// <summary>
    /// FoundPlayers must be set; chunks after the first one from SplitOn leave it null.
    /// </summary>
    public int PlayersFound => FoundPlayers.Count;

    /// <summary>
    /// Lazy: each chunk is built only as the caller enumerates. For example, three chunks give one
    /// with players, count and Data, then two that carry only Data.
    /// </summary>
    public IEnumerable<RangeReportResultData> SplitOn(int chunksCount)
    {
      bool first = true;
      foreach (var chunk in Data.SplitOn(chunksCount))
      {
        var clone = new RangeReportResultData()
        {
          Data = chunk,

        };
        if(first)
        {
          first = false;
          clone.FoundPlayers = FoundPlayers;
          clone.PlayersProcessed = PlayersProcessed;
        }
        yield return clone;
      }
    }

    /// <summary>
    /// datas must hold at least one entry, and that entry must be the first chunk, because its
    /// players and count are taken as the totals for the whole result.
    /// </summary>
    public static RangeReportResultData FromSplittedData(List<RangeReportResultData> datas)
    {
      return new RangeReportResultData()
        {
          PlayersProcessed = datas[0].PlayersProcessed,
          FoundPlayers = datas[0].FoundPlayers,
          Data = GameTypeStatData.FromSplitedData(datas.Select(x => x.Data))
        };
    }
  }

  public class RangeReportResult
  {
    public RangeReportResultHeader Header;
    public RangeReportResultData Data;
  }

}
