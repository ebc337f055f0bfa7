namespace Common
{
    public static partial class StringExtensions
    {
        /// <summary>The string without its last characters.</summary>
        public static string RemoveLast(this string str, int count)
        {
            return str.Substring(0, str.Length - count);
        }
    }
}
