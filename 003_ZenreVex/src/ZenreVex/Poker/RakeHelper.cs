/*
 * Estimates how much of a 4.5% rake, capped at 3, a pot increase adds; the static constructor sets
 * the rate and cap.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.Poker
{
    public static class RakeHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RakeHelper()
        {
            rakeRate = 0.045;
            maxRake = 3; //Maximum rake is 3 dollars
        }

        /// <summary>
        /// Treats curPot minus potDelta as the pot already raked. Example: curPot 80 and potDelta
        /// 20 give a prior rake of 2.7 and a delta rake of 0.9; their sum of 3.6 passes the cap, so
        /// only 0.3 is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetRakeApprox(double curPot, double potDelta)
        {
            var rake = (curPot - potDelta) * rakeRate;
            if (rake >= maxRake)
                return 0;

            var deltaRake = potDelta * rakeRate;

            if ((rake + deltaRake) >= maxRake)
                return maxRake - rake;

            return deltaRake;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetRakeApprox(double pot)
        {
            return RakeHelper.GetRakeApprox(pot, 0);
        }

        private static double rakeRate;
        private static double maxRake;
    }
}
