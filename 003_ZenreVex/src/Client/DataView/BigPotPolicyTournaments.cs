/*
 * Classifies a tournament hand as a big win or big loss: the sign of AmountWon picks the side, and
 * a shared big-pot test decides the size.
 */
using ZenreVex.DataModel;
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public class BigPotPolicyTournaments : IBigPotPolicy
    {
        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool IsBigWin(ReportHandData reportHandData)
        {
            return reportHandData.AmountWon > 0 && IsBigPot(reportHandData);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool IsBigLoss(ReportHandData reportHandData)
        {
            return reportHandData.AmountWon < 0 && IsBigPot(reportHandData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsBigPot(ReportHandData reportHandData)
        {
            if ((double)reportHandData.AmountWon / reportHandData.InitialStackSize > 0.3)
                return true;

            // Besides a stack ratio beyond 0.3 in either direction, a swing of more than 20 big
            // blinds counts as big. For example, AmountWon -400 on InitialStackSize 1000 gives
            // -0.4, which makes it a big loss.
            return Math.Abs(reportHandData.AmountWonInBb) > 20.0 || (double) reportHandData.AmountWon / reportHandData.InitialStackSize < -0.3;
        }
    }
}
