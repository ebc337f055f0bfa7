namespace Common
{
    /// <summary>Character tests of the hand history readers.</summary>
    public static class CharExtensions
    {
        public static bool IsDigit(this char c)
        {
            return c >= '0' && c <= '9';
        }

        public static bool IsNonZeroDigit(this char c)
        {
            return c >= '1' && c <= '9';
        }

        public static bool IsPointOrComma(this char c)
        {
            return c == '.' || c == ',';
        }

        public static bool IsDigitPointOrComma(this char c)
        {
            return c.IsDigit() || c.IsPointOrComma();
        }

        /// <summary>The sign of a currency that amounts are written with ($, €, £).</summary>
        public static bool IsCurrencyChar(this char c)
        {
            return c == '$' || c == '€' || c == '£';
        }
    }
}
