namespace ZenreVex.Model
{
    public partial class ExpressionStat
    {
        public ExpressionStat()
        {
        }

        public ExpressionStat(StatisticalExpression expression)
        {
            Expression = expression;
        }
    }
}
