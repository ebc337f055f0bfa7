/*
 * Groups the player, the stack sizes, the bet and the uncalled bet for one action as public
 * fields, which start at null or zero.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.ParseAndProcess
{
    public class CurrentActionData
    {
        public PlayerInHand Player = null;

        public double Stacksize = 0;
        public double InitialStacksizeOnStreet = 0;

        public double BetAmount = 0;
        public double UncalledBet = 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CurrentActionData()
        {
        }
    }
}
