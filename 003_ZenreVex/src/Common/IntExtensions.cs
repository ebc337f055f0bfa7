using ZenreVex.Common;

namespace Common
{
    public static class IntExtensions
    {
        /// <summary>A count written as DoubleExtensions.ToStringWithComma writes it ("1,250", "2M").</summary>
        public static string ToStringWithComma(this int value)
        {
            return ZenreVex.Common.DoubleExtensions.ToStringWithComma(value);
        }
    }
}
