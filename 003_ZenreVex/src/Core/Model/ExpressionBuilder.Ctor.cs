using System.Collections.Generic;

namespace ZenreVex.Model
{
    public partial class ExpressionBuilder
    {
        public ExpressionBuilder()
        {
            filterIds = new List<int>();
        }

        /// <summary>Continues the expression of <paramref name="stat"/> (a clone, to be changed).</summary>
        public ExpressionBuilder(ExpressionStat stat)
        {
            previousExpression = stat.Expression?.Value;
            filterIds = new List<int>(stat.Expression?.FiltersIds ?? new List<int>());
            name = stat.Name;
        }
    }
}
