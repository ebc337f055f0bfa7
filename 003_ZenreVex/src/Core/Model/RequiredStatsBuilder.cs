/*
 * Turns a RequiredStats value into a StatBuilder chain: a villain raise as the first non-fold
 * action from the button, then the player's fold, call or raise from the big or small blind.
 * Values with no case throw NotImplementedException.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Model
{
    public class RequiredStatsBuilder
    {
        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatBuilder Build(RequiredStats stat)
        {
            switch (stat)
            {
                case RequiredStats.FoldToStealBBvsBTN:
                    // Each pair of cases differs only in its last step, FromBB or FromSB, after
                    // the same villain and player-action prefix.
                    return StatBuilder.Create(null).VillainRaises.FirstNonFoldAction.FromBTN.PlayerFolds.FromBB;
                case RequiredStats.FoldToStealSBvsBTN:
                    return StatBuilder.Create(null).VillainRaises.FirstNonFoldAction.FromBTN.PlayerFolds.FromSB;
                case RequiredStats.CallToStealBBvsBTN:
                    return StatBuilder.Create(null).VillainRaises.FirstNonFoldAction.FromBTN.PlayerCalls.FromBB;
                case RequiredStats.CallToStealSBvsBTN:
                    return StatBuilder.Create(null).VillainRaises.FirstNonFoldAction.FromBTN.PlayerCalls.FromSB;
                case RequiredStats.RaiseToStealBBvsBTN:
                    return StatBuilder.Create(null).VillainRaises.FirstNonFoldAction.FromBTN.PlayerRaises.FromBB;
                case RequiredStats.RaiseToStealSBvsBTN:
                    return StatBuilder.Create(null).VillainRaises.FirstNonFoldAction.FromBTN.PlayerRaises.FromSB;
                default:
                    // Any enum value without a case lands here, including integers cast to
                    // RequiredStats that name no member.
                    throw new NotImplementedException($"Building required stat {stat} is not implemented");
            }

        }

        #endregion
    }
}
