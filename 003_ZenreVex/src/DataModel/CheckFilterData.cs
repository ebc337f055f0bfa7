/*
 * Holds the raw counters and per-hand context that filter checks work with. BaseStats keeps
 * preflop counts and turns them into percentages only when read. CheckFilterData carries one
 * player's view of one hand, and its Clone gives a shallow copy. BetSizingCheckData pairs a
 * bet-sizing option with case and opportunity flags.
 */
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// Stores only counts; every rate below is computed on each read, so updating a counter changes
    /// the rate right away.
    /// </summary>
    public class BaseStats
    {
        public int Hands;
        public int VpipCases;
        public int PfrCases;
        public int VpipOpps;
        public int LimpCases;
        public int LimpOpps;

        public double Vpip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The guard checks only the case counter, so no cases gives 0 and never a
                // division. For example, 12 cases over 40 opportunities gives 30.
                if (VpipCases <= 0)
                    return 0D;
                else
                    return VpipCases * 100D / VpipOpps;
            }
        }

        public double Pfr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The divisor is VpipOpps, so this rate shares VPIP's opportunity count. For
                // example, 6 cases over 40 opportunities gives 15.
                if (PfrCases <= 0)
                    return 0D;
                else
                    return PfrCases * 100D / VpipOpps;
            }
        }

        public double Limp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike the two rates above, this one divides by its own LimpOpps counter.
                if (LimpCases <= 0)
                    return 0D;
                else
                    return LimpCases * 100D / LimpOpps;
            }
        }
    }

    public class CheckFilterData
    {
        public HitCaseOpp HitCaseOpp;
        public List<ushort> HitedGroups;
        public List<ushort> HitedBoardGroups;
        public bool IsVsHero;
        public ActionTypes? NextHerosActionType;
        public ActionTypes? NextVillainsActionType;
        public ActionInHand NextHerosAction;
        public ActionInHand NextVillainsAction;
        public ActionTypes HitedActionType;
        public ActionInHand HitedAction;
        public bool IsPreflopFilter;
        public Hand Hand;
        public PlayerInHand PlayerInHand;
        public int DaysToKeepExtraStat;
        public double ActionProfit;
        public double AmountWon;
        public ActionTypes? LastHerosActionTypeInFilter;
        public List<PlayerInHand> PlayersInHand;
        public Filter Filter;
        public List<BetSizingCheckData> BetSizingData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckFilterData Clone()
        {
            // This is a shallow copy: the list fields are assigned rather than copied, so the
            // clone and the original share the same lists, and a change made through one shows
            // through the other.
            return new CheckFilterData()
            {
                HitCaseOpp = HitCaseOpp,
                HitedGroups = HitedGroups,
                HitedBoardGroups = HitedBoardGroups,
                IsVsHero = IsVsHero,
                NextHerosActionType = NextHerosActionType,
                NextVillainsActionType = NextVillainsActionType,
                NextHerosAction = NextHerosAction,
                NextVillainsAction = NextVillainsAction,
                HitedActionType = HitedActionType,
                HitedAction = HitedAction,
                IsPreflopFilter = IsPreflopFilter,
                Hand = Hand,
                PlayerInHand = PlayerInHand,
                DaysToKeepExtraStat = DaysToKeepExtraStat,
                ActionProfit = ActionProfit,
                LastHerosActionTypeInFilter = LastHerosActionTypeInFilter,
                PlayersInHand = PlayersInHand,
                Filter = Filter,
                BetSizingData = BetSizingData,
                AmountWon = AmountWon
            };
        }
    }

    public partial class BetSizingCheckData
    {
        public int Id;
        /// <summary>
        /// Case and Opp are separate flags, so a record can mark an opportunity without a case.
        /// </summary>
        public bool Case;
        public bool Opp;
        public BetSizingOption BetSizingOption;
    }
}
