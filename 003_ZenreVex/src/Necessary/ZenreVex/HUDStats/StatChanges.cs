/*
 * Applies an optional set of changes to a Filter, editing both its conditions and its display
 * name. Position changes go first, then the name is updated for whichever positions were given.
 * The ActionOnFilter callback runs next, followed by the bet-sizing and parameter name edits.
 * Name, when set, overrides the name at the end.
 */
using System;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using Common;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Packages
{
    public class StatChanges
    {
        public Positions? PlayerPositions;
        public Positions? VillainPositions;
        public Range PlayerStackRange;
        public Range VillainStackRange;
        public Range PlayerEffectiveStackRange;
        public Range VillainEffectiveStackRange;
        public Action<Filter> ActionOnFilter;

        public double? BetSizingLeft;
        public double? BetSizingRight;
        public string Parameter;
        public string Name;

        public void ApplyToFilter(Filter filter)
        {
            if (PlayerPositions != null)
            {
                filter.HandOptions.AddOrSet(HandOptionParameters.PlayersPosition, (int)PlayerPositions.Value);

                // The player's preflop actions are widened to every listed position, so the
                // player-position limit comes only from the hand option set above.
                filter.GetAllPlayerActions(Streets.Preflop).ForEach(x => x.Positions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB);
            }

            if (VillainPositions != null)
            {
                filter.GetAllActions(Streets.Preflop).Where(x => x.IsVillainsAction).ForEach(a => a.Positions = VillainPositions.Value);
                filter.GetFirstActions(x => x.IsVillainsAction, Streets.Preflop).ForEach(a => a.Positions = VillainPositions.Value);
            }

            // At most one of these three name helpers runs; with neither position set, the name is
            // left as it is.
            if (PlayerPositions != null && VillainPositions == null)
            {
                filter.Name = PackageNameHelper.SetPositions(PlayerPositions.Value, filter.Name);
            }
            else if (PlayerPositions != null && VillainPositions != null)
            {
                filter.Name = PackageNameHelper.SetPositionsVsPositions(PlayerPositions.Value, VillainPositions.Value, filter.Name);
            }
            else if (VillainPositions != null)
            {
                filter.Name = PackageNameHelper.SetVsPositions(VillainPositions.Value, filter.Name);
            }

            // The callback sees the position-adjusted filter, and any name it sets can still be
            // changed by the steps below.
            ActionOnFilter?.Invoke(filter);
            if (BetSizingLeft != null || BetSizingRight != null)
            {
                // A missing bound is left open: with only a left value of 3 the range is 3 to
                // +infinity, and with only a right value of 5 it is 0 to 5.
                filter.Name = PackageNameHelper.SetBetSizingInBB(BetSizingLeft ?? 0, BetSizingRight ?? double.PositiveInfinity, filter.Name);
            }

            if (Parameter != null)
            {
                filter.Name = PackageNameHelper.AddParameter(filter.Name, Parameter);
            }

            // этот параметр самый последний
            if (Name != null)
            {
                // This replaces every earlier name change, including any made by ActionOnFilter.
                filter.Name = Name;
            }
        }
    }
}
