namespace Common
{
    public static partial class StringExtensions
    {
        /// <summary>The string cut to <paramref name="maxLength"/> characters, ending with "..." when it was longer.</summary>
        public static string CutOverflow(this string str, int maxLength)
        {
            if (str == null || str.Length <= maxLength)
                return str;

            return str.Substring(0, maxLength) + "...";
        }
    }
}
