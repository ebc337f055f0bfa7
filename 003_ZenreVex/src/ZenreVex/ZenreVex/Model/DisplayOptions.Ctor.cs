using System.Collections.Generic;
using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
  public partial class DisplayOptions
  {
    /// <summary>
    /// Options that show a cell to everyone, as IsDefault reads them: every range from zero to infinity, the players'
    /// counts from 2 to 10 (the editor caps them so), all positions, every street, no filters and no rooms.
    /// </summary>
    public DisplayOptions()
    {
      InitialPlayersRange = new Range(2, 10);
      PlayersLeftRange = new Range(2, 10);
      BBRange = Range.ZeroToInf;
      InitialStacksizeInMRange = Range.ZeroToInf;
      EffInitialStacksizeInMRange = Range.ZeroToInf;
      InitialStacksizeInBBRange = Range.ZeroToInf;
      EffInitialStacksizeInBBRange = Range.ZeroToInf;
      HandsRange = Range.ZeroToInf;
      HerosInitialStacksizeInBBRange = Range.ZeroToInf;
      HerosInitialStacksizeInMRange = Range.ZeroToInf;
      Ante = Range.ZeroToInf;
      EffInitialStackVsHeroInBB = Range.ZeroToInf;
      EffInitialStackVsHeroInM = Range.ZeroToInf;
      Chipsum = Range.ZeroToInf;
      EffStackOnFirstActionRange = Range.ZeroToInf;
      EffStackOnFirstActionAmongVpipedRange = Range.ZeroToInf;
      Opportunities = Range.ZeroToInf;
      EffInitialStackAmongNextPlayersInBB = Range.ZeroToInf;
      EffInitialStackAmongNextPlayersInM = Range.ZeroToInf;
      Position = Positions.All;
      HerosPosition = Positions.All;
      ShowOnPreflop = true;
      ShowOnFlop = true;
      ShowOnTurn = true;
      ShowOnRiver = true;
      FiltersToHit = new List<int>();
      ExcludingFilters = new List<int>();
    }
  }
}
