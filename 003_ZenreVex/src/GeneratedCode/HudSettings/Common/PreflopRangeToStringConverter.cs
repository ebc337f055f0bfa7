/*
 * Lists the preflop cells whose flag is set, as comma-separated abbreviations in index order; the
 * value must be a bool array or the cast throws.
 */
namespace ZenreVex.Common
{
    using System;
    using System.Globalization;
    using global::Common;
    using DataView;

    public class PreflopRangeToStringConverter : MarkupConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool[] range = (bool[])value;

            // Starting from null rather than empty lets an empty or all-false range return null.
            // With two set flags the text is each abbreviation followed by a comma, and the final
            // comma is cut.
            string result = null;
            for (int i = 0; i < range.Length; ++i)
            {
                if (range[i])
                {
                    result += PreflopDiagramHelper.ToPreflopCellAbbr(i) + ",";
                }
            }

            if (result == null)
            {
                return null;
            }

            return result.CutLastChar();
        }
    }
}
