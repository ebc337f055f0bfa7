namespace ZenreVex.Model
{
    public partial class ExpressionStat
    {
        public ExpressionStat()
        {
            Expression = new StatisticalExpression();
        }

        public ExpressionStat(StatisticalExpression expression)
        {
            Expression = expression;
        }
    }
}
