namespace ZenreVex.Replayer
{
    public partial class PotOdds
    {
        /// <summary>The amount to call against the pot it wins.</summary>
        public PotOdds(double numerator, double denominator)
        {
            _numerator = numerator;
            _denominator = denominator;
        }
    }
}
