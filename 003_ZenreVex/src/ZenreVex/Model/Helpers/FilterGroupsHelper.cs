/*
 * Extension that passes each group's Abbreviation to AggregateToStr with a comma-and-space
 * separator.
 */
namespace ZenreVex.Model.Helpers
{
    public static class FilterGroupsHelper
    {
        public static string ToRangeString(this System.Collections.Generic.IEnumerable<FilterGroup> groups)
        {
            return global::Common.LinqExtensions.AggregateToStr(groups, x => x.Abbreviation, ", ");
        }
    }
}
