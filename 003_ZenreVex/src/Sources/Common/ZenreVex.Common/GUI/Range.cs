namespace ZenreVex.Common
{
    public partial class Range
    {
        public Range(double left, double right)
        {
            Left = left;
            Right = right;
        }
    }
}
