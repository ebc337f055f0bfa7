using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using System.Runtime.CompilerServices;

namespace ZenreVex
{
    public class HitedHandEventArgs : EventArgs
    {
        public Hand Hand;
        public Filter Filter;
        public List<PlayerHitResult> PlayersResults;

        /// <summary>
        /// Returns the first player with a hit, otherwise with a case, otherwise with an opp, or null if none found.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayerHitResult GetBestResult()
        {
            PlayerHitResult hitedHudPlayer = null, caseHudPlayer;

            var result = PlayersResults.FirstOrDefault(x => x.HitCaseOpp.Hit);
            if (result != null)
                return result;

            caseHudPlayer = PlayersResults.FirstOrDefault(x => x.HitCaseOpp.Case);
            if (caseHudPlayer != null)
                return caseHudPlayer;

            hitedHudPlayer = PlayersResults.FirstOrDefault(x => x.HitCaseOpp.Opp);

            if (hitedHudPlayer == null)
                return null;

            return hitedHudPlayer;
        }
    }
}
