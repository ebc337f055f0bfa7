/*
 * Turns a FilterGroup into the FilterGroupProxy used during import. It keeps the group and its
 * short id and resolves the linked filter's proxy by id through FilterCheckProxyProvider. A null
 * group throws.
 */
namespace ZenreVex.Import
{
    using System;
    using global::Common;
    using ZenreVex.Model;

    public class FilterGroupProxyConverter : IConverter<FilterGroup, FilterGroupProxy>
    {
        public FilterGroupProxy Convert(FilterGroup filterGroup)
        {
            if (filterGroup == null)
            {
                throw new ArgumentNullException(nameof(filterGroup));
            }

            return new FilterGroupProxy
            {
                FilterGroup = filterGroup,
                ShortId = filterGroup.ShortId,
                FilterCheckProxy = Workflow.Get<FilterCheckProxyProvider>().GetProxyReference(filterGroup.FilterId)
            };
        }
    }
}
