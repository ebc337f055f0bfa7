namespace Common
{
    public static class StringRemove
    {
        /// <summary>The text without any occurrence of <paramref name="part"/>.</summary>
        public static string Remove(this string text, string part)
        {
            return string.IsNullOrEmpty(part) ? text : text.Replace(part, string.Empty);
        }
    }
}
