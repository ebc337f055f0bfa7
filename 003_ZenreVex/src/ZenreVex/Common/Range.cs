namespace ZenreVex.Common
{
    public partial class Range
    {
        public Range(double min, double max)
        {
            Left = min;
            Right = max;
        }
    }
}
