/*
 * Decides big wins and losses from the pot size in big blinds alone, with the sign of AmountWon
 * choosing win or loss; limit games use a lower threshold.
 */
using ZenreVex.DataModel;
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public class BitPotPolicyByPotSize : IBigPotPolicy
    {
        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool IsBigWin(ReportHandData reportHandData)
        {
            return reportHandData.AmountWon > 0 && IsBigPot(reportHandData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBigLoss(ReportHandData reportHandData)
        {
            return reportHandData.AmountWon < 0 && IsBigPot(reportHandData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsBigPot(ReportHandData reportHandData)
        {
            // Abs lets one threshold serve both sides: -25 bb becomes 25, which passes 20 in
            // non-limit games, while in limit games anything over 5 bb is big.
            double num = Math.Abs(reportHandData.AmountWonInBb);
            if (reportHandData.IsLimit)
                return num > 5.0;
            return num > 20.0;
        }
    }
}
