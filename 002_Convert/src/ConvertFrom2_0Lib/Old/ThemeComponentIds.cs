namespace ConvertFrom2_0Lib.Old
{
    /// <summary>
    /// Ids of the theme components (fonts, colours) a table cell refers to.
    /// </summary>
    public static class ThemeComponentIds
    {
        /// <summary>
        /// The cell has its own value, not a theme component (the converter reads 0 as "no template").
        /// </summary>
        public const int NotSpecified = 0;
    }
}
