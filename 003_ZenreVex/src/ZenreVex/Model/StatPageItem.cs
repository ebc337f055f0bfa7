/*
 * Represents an item placed on a stat page, holding its bounds, display options, border and a
 * content object, and serialized with protobuf by field number. Queries for filters and required
 * stats are passed on to the content when it implements the matching interface, and are otherwise
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Model.Interfaces;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public partial class StatPageItem : ProtoObject, IHasFiltersToImport, IHasDisplayFilters, IHasRequiredStatsToImport
    {
        /// <summary>
        /// A new Guid is generated per instance, and deserialization can replace it with the stored
        /// value.
        /// </summary>
        [ProtoMember(1)]
        public Guid IdInPage = Guid.NewGuid();

        [ProtoMember(2)]
        public Rect Bounds;

        [ProtoMember(3)]
        public DisplayOptions DisplayOptions;

        [ProtoMember(4)]
        public ProtoObject Content;

        [ProtoMember(5)]
        public BorderOptions Border;

        [ProtoMember(6)]
        public bool IsDisplayOptionsHidden;

        public int? ContentFilterId
        {
            get
            {
                // IFilterContainer is checked first, so content implementing both interfaces
                // reports its FilterId. The result is null when Content is null or implements
                // neither.
                var filterContainer = Content as IFilterContainer;
                if (filterContainer != null)
                    return filterContainer.FilterId;

                var filterContainerOfT = Content as IMultiEntityContainer<Filter>;
                return filterContainerOfT?.EntityId;
            }
        }

        /// <summary>
        /// Creates and keeps DisplayOptions lazily, so repeated calls return the same instance.
        /// </summary>
        public DisplayOptions GetOrCreateDisplayOptions()
        {
            if (DisplayOptions == null)
                DisplayOptions = new DisplayOptions();
            return DisplayOptions;
        }

        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            if (Content is IHasFiltersToImport)
                foreach (var filterId in ((IHasFiltersToImport)Content).GetFiltersToImport(includeAssignedPopups))
                    yield return filterId;
        }

        /// <summary>
        /// Yields the display options' ids first, then the content's, without removing duplicates.
        /// </summary>
        public IEnumerable<int> GetDisplayFiltersIds()
        {
            if (DisplayOptions != null)
                foreach (var filterId in DisplayOptions.GetDisplayFiltersIds())
                    yield return filterId;

            if (Content is IHasDisplayFilters)
                foreach (var filterId in ((IHasDisplayFilters)Content).GetDisplayFiltersIds())
                    yield return filterId;
        }

        public void RenewId() => IdInPage = Guid.NewGuid();

        /// <summary>
        /// Returns an empty sequence rather than null when the content has no required stats to
        /// report.
        /// </summary>
        public IEnumerable<RequiredStats> GetRequiredStatsToImport() =>
            Content is IHasRequiredStatsToImport
                ? ((IHasRequiredStatsToImport)Content).GetRequiredStatsToImport()
                : Enumerable.Empty<RequiredStats>();
    }
}
