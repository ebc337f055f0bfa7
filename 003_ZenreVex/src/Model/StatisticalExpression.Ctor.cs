using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Model
{
    public partial class StatisticalExpression
    {
        public StatisticalExpression()
        {
            FiltersIds = new List<int>();
        }

        /// <param name="value">the expression, its filters named by id</param>
        /// <param name="filtersIds">the filters the expression uses</param>
        public StatisticalExpression(string value, int[] filtersIds)
        {
            Value = value;
            FiltersIds = filtersIds.Distinct().ToList();
        }
    }
}
