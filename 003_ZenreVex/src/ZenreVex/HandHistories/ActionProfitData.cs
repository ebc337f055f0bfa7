/*
 * Holds action profit results. ActionProfitData keeps a profit, its dispersion and per-hand
 * profits, while ActionProfitHandCount accumulates a running total and a hand count.
 */
using System.Collections.Generic;

namespace ZenreVex.DataModel
{
    public class ActionProfitData
    {
        public double ActionProfit;
        public double Dispersion;
        public List<double> ProfitByHands;
    }

    public class ActionProfitHandCount
    {
        public double ActionProfitAverage => TotalActionProfit / HandsCount;
        public double TotalActionProfit;
        public int HandsCount;

        /// <summary>
        /// Returns the same instance so calls can be chained. The average is NaN until the first
        /// increment.
        /// </summary>
        public ActionProfitHandCount Increment(double actionProfit)
        {
            TotalActionProfit += actionProfit;
            HandsCount++;

            return this;
        }
    }
}
