/*
 * Holds what the stats display needs for one player, plus optional context from the current hand.
 * IsReg is resolved on first read and cached; Clone copies the public fields but not that cache,
 * and WithStatData changes this instance in place, returning it for chaining.
 */
using Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;

namespace ZenreVex.DataView {
  public class StatisticsViewData: ICloneable<StatisticsViewData> {
    //main parts for displaying stats
    public PlayersStatisticsData Psd;
    public int HandsCount;
    public GameTypeOption GameTypeOption;
    public GameTypeStatData GameTypeStatData;
    public List<NoteGroup> NoteGroups;

    //others
    public Hand CurrentHand;
    public PlayerInHand PlayerInHand;
    public PlayerNotes PlayerNotes;
    public StatData StatData;
    public HashSet<int> FilterIdsWithNotes;
    public PlayerDynamicDisplayData PlayerDynamicDisplayData;
    
    /// <summary>
    /// Null until IsReg is first read; later changes to CurrentHand or PlayerInHand don't reset it.
    /// </summary>
    private bool? _isReg;

    /// <summary>
    /// Falls back to the default value when Psd is null.
    /// </summary>
    public NicknameRoom Player => Psd?.Player ?? default(NicknameRoom);
    public string Nickname => Psd?.Player.Nickname;

    public bool IsReg {
      get {
        if (!_isReg.HasValue) {
          // Inside a non-dynamic hand with a known PlayerInHand, the player's own in-hand flag is
          // used; otherwise the helper decides from nickname, room and game type.
          _isReg = CurrentHand != null && !CurrentHand.IsDynamic && PlayerInHand != null ?
                     PlayerInHand?.IsReg : Workflow.Get<IRegHelper>().IsReg(Nickname, Player.Room, GameTypeOption);
        }

        return _isReg.Value;
      }
    }

    public StatisticsViewData Clone() {
      return new StatisticsViewData() {
        Psd = Psd,
        HandsCount = HandsCount,
        GameTypeOption = GameTypeOption,
        GameTypeStatData = GameTypeStatData,
        NoteGroups = NoteGroups,
        CurrentHand = CurrentHand,
        PlayerInHand = PlayerInHand,
        PlayerNotes = PlayerNotes,
        StatData = StatData,
        FilterIdsWithNotes = FilterIdsWithNotes,
        PlayerDynamicDisplayData = PlayerDynamicDisplayData
      };
    }

    public StatisticsViewData WithStatData(StatData statData) {
      StatData = statData;
      return this;
    }
  }
}
