/*
 * Maps a fold, call or raise action to the blind-versus-button steal stats, either as a pair
 * covering both blinds or as the single big blind or small blind stat. The three pairs are built
 * once in the static constructor and wrapped read-only, so every call returns the same instance
 * and callers cannot add or remove items. Each lookup tests fold, then call, then raise, and
 * throws InvalidOperationException for any other action type, naming that action in the message.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    public static class RequiredStatsHelper
    {
        /// <summary>
        /// Each pair holds the big blind stat at index 0 and the small blind stat at index 1.
        /// </summary>
        public static readonly ReadOnlyCollection<RequiredStats> FoldToStealStats;
        public static readonly ReadOnlyCollection<RequiredStats> CallToStealStats;
        public static readonly ReadOnlyCollection<RequiredStats> RaiseToStealStats;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static RequiredStatsHelper()
        {
            FoldToStealStats = new ReadOnlyCollection<RequiredStats>(new[] { RequiredStats.FoldToStealBBvsBTN, RequiredStats.FoldToStealSBvsBTN });
            CallToStealStats = new ReadOnlyCollection<RequiredStats>(new[] { RequiredStats.CallToStealBBvsBTN, RequiredStats.CallToStealSBvsBTN });
            RaiseToStealStats = new ReadOnlyCollection<RequiredStats>(new[] { RequiredStats.RaiseToStealBBvsBTN, RequiredStats.RaiseToStealSBvsBTN });
        }

        #region Methods

        /// <summary>
        /// This method is neccesary because stats 'Call to steal' and 'Raise to steal' don't exist yet.
        /// </summary>
        /// <param name="actionType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ReadOnlyCollection<RequiredStats> GetBlindsVsStealStats(Poker.ActionTypes actionType)
        {
            // For example, Fold returns FoldToStealStats, whose two items are FoldToStealBBvsBTN
            // and FoldToStealSBvsBTN.
            if (actionType == Poker.ActionTypes.Fold)
            {
                return FoldToStealStats;
            }
            if (actionType == Poker.ActionTypes.Call)
            {
                return CallToStealStats;
            }
            if (actionType == Poker.ActionTypes.Raise)
            {
                return RaiseToStealStats;
            }
            throw new InvalidOperationException("No blinds vs steal stats for action " + actionType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RequiredStats GetBlindsVsStealBbStat(Poker.ActionTypes actionType)
        {
            // Uses the same action-to-stat mapping as GetBlindsVsStealStats, but returns only the
            // big blind entry, which matches item 0 of that pair.
            if (actionType == Poker.ActionTypes.Fold)
            {
                return RequiredStats.FoldToStealBBvsBTN;
            }
            if (actionType == Poker.ActionTypes.Call)
            {
                return RequiredStats.CallToStealBBvsBTN;
            }
            if (actionType == Poker.ActionTypes.Raise)
            {
                return RequiredStats.RaiseToStealBBvsBTN;
            }
            throw new InvalidOperationException("No blinds vs steal BB for action " + actionType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RequiredStats GetBlindsVsStealSbStat(Poker.ActionTypes actionType)
        {
            // Returns the small blind entry, which matches item 1 of the pair that
            // GetBlindsVsStealStats gives for the same action.
            if (actionType == Poker.ActionTypes.Fold)
            {
                return RequiredStats.FoldToStealSBvsBTN;
            }
            if (actionType == Poker.ActionTypes.Call)
            {
                return RequiredStats.CallToStealSBvsBTN;
            }
            if (actionType == Poker.ActionTypes.Raise)
            {
                return RequiredStats.RaiseToStealSBvsBTN;
            }
            throw new InvalidOperationException("No blinds vs steal SB for action " + actionType);
        }

        #endregion
    }
}
