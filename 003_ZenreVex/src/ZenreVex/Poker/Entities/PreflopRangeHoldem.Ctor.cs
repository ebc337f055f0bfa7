using System.Linq;

namespace ZenreVex.Poker.Entities
{
    public partial class PreflopRangeHoldem
    {
        public PreflopRangeHoldem()
        {
        }

        /// <param name="range">169 cells of the preflop grid, true for the hands in the range</param>
        public PreflopRangeHoldem(bool[] range)
        {
            PreflopHandNumbers = ToHandNumbers(range).ToList();
        }
    }
}
