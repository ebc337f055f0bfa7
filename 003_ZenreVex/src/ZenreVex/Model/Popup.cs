/*
 * Popup is a protobuf-serializable set of tabs held in StatPages. Its query methods flatten the
 * pages' items, tables, cells, notes containers, filter containers and required stats into lazy
 * sequences. Filter ids gathered from the items are resolved to Filter entities, optionally
 * together with their dependency filters. Clone and RenewIds hand out fresh ids. A
 * post-deserialization hook moves the obsolete IsVertical flag into TabsPlacement.
 */
namespace ZenreVex.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Common;
    using ZenreVex.Common;
    using Interfaces;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    public partial class Popup : ProtoObject, IHasFiltersToImport, IHasId, IHasDisplayFilters, ICloneable<Popup>, IHasRequiredStatsToImport
    {
        /// <summary>
        /// List order is tab order, which GetFirstTab and InsertAfter rely on; most methods
        /// dereference this list without a null check.
        /// </summary>
        [ProtoMember(1)]
        public List<StatPage> StatPages { get; set; }

        [ProtoMember(5)]
        public string Background;

        [ProtoMember(6)]
        public bool IsSmallerTabsSize;

        [ProtoMember(2), Obsolete("В 3.1.14 начал использовать TabsPlacement")]
        public bool IsVertical { get; set; }

        [ProtoMember(7)]
        public int Id { get; set; }

        [ProtoMember(8)]
        public PopupTabsPlacement TabsPlacement { get; set; }

        [ProtoAfterDeserialization]
        public void OnDeserialized()
        {
            // A true legacy flag becomes LeftTop placement and is cleared, so the conversion
            // happens once; when it is false, TabsPlacement keeps its deserialized value.
            if (IsVertical)
            {
                TabsPlacement = PopupTabsPlacement.LeftTop;
                IsVertical = false;
            }
        }

        public StatPage GetFirstTab()
        {
            return StatPages.FirstOrDefault();
        }

        public StatPage GetStatPage(string pageName, string innerPageName)
        {
            if (innerPageName == null)
            {
                return GetStatPage(pageName);
            }

            // The outer page must exist or this throws a NullReferenceException; SingleOrDefault
            // throws if the page has more than one child popup and yields null if it has none.
            var innerPopup = GetStatPage(pageName).GetChildPopups().SingleOrDefault();
            return innerPopup?.StatPages.FirstOrDefault(x => x.Title == innerPageName);
        }

        public StatPage GetStatPage(string pageName)
        {
            // Titles are matched with ordinal, case-sensitive string equality; with duplicate
            // titles the first page wins, and null is returned when nothing matches.
            return StatPages.FirstOrDefault(x => x.Title == pageName);
        }

        public StatPage GetStatPageOrThrow(string pageName)
        {
            var statPage = GetStatPage(pageName);
            if (statPage == null)
            {
                throw new InvalidOperationException($"StatPage \"{pageName}\" not found in popup \"{this}\"");    
            }

            return statPage;
        }



        public IEnumerable<StatPageItem> GetAllStatPageItems()
        {
            return StatPages.SelectMany(x => x.GetAllStatPageItems());
        }

        public IEnumerable<StatsTableCell> GetAllCells()
        {
            return GetAllStatsTables().SelectMany(x => x.Cells);
        }

        public IEnumerable<StatsTable> GetAllStatsTables()
        {
            // The same table can be reached from several pages, so duplicates are removed using
            // the tables' default equality.
            return StatPages.SelectMany(x => x.GetAllStatsTables()).Distinct();
        }

        public IEnumerable<NotesContainer> GetAllNotesContainers()
        {
            return StatPages.SelectMany(x => x.GetAllNotesContainers());
        }
        
        public IEnumerable<NotesContainer> GetAllNotesContainersDistinct()
        {
            // Unlike GetAllNotesContainers, containers sharing an Id are collapsed to the first
            // one seen.
            return StatPages.SelectMany(x => x.GetAllNotesContainers()).Distinct(new ComparerLamda<NotesContainer>(x => x.Id));
        }

        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            return GetAllStatPageItems().SelectMany(x => x.GetFiltersToImport(includeAssignedPopups));
        }

        public IEnumerable<int> GetDisplayFiltersIds()
        {
            return GetAllStatPageItems().SelectMany(x => x.GetDisplayFiltersIds());
        }

        public IEnumerable<Filter> GetAllFiltersWithDependancies()
        {
            // Dependency ids accumulate while direct filters are yielded, so they are resolved
            // only after the caller has consumed every direct filter.
            IEnumerable<int> dependancyFilterIds = new List<int>();

            // Direct ids are the union of import and display ids; ids whose entity lookup returns
            // null are dropped by NotNull.
            foreach (var filter in GetFiltersToImport().Union(GetDisplayFiltersIds()).Distinct().Select(x => x.GetEntity<Filter>()).NotNull())
            {
                dependancyFilterIds = dependancyFilterIds.Union(filter.GetDependancyFilterIds());
                yield return filter;
            }

            foreach (var filter in dependancyFilterIds.Distinct().GetEntities<Filter>())
            {
                yield return filter;
            }
        }

        public IEnumerable<Filter> GetFiltersToImportWithDependancies()
        {
            IEnumerable<int> dependancyFilterIds = new List<int>();
            // Same two-phase order as GetAllFiltersWithDependancies, but only import filters seed
            // the dependency set.
            foreach (var filter in GetFiltersToImport().Distinct().Select(x => x.GetEntity<Filter>()).NotNull())
            {
                dependancyFilterIds = dependancyFilterIds.Union(filter.GetDependancyFilterIds());

                
                yield return filter;
            }

            foreach (var filter in dependancyFilterIds.Distinct().GetEntities<Filter>())
            {
                yield return filter;
            }
        }

        public IEnumerable<int> GetAllExpressionStatsIds()
        {
            // The .Value read is reached only for cells that report ContainsValidExpressionStat.
            return GetAllCells().Where(x => x.ContainsValidExpressionStat).Select(x => x.ContentExpressionStatId.Value);
        }

        public IEnumerable<int> GetAllFilterGroupIds()
        {
            // Group ids come from both group lists of each directly imported filter; dependency
            // filters are not consulted.
            return GetFiltersToImport().Distinct().Select(x => x.GetEntity<Filter>()).NotNull().SelectMany(x => x.GroupsIds.Union(x.BoardGroupsIds)).Distinct();
        }

        public IEnumerable<int> GetAllFontTemplatesIds()
        {
            // Zero means no template: content without font options maps to 0 and is filtered out,
            // while repeated template ids are kept.
            return GetAllCells().Select(x => x.Content).NotNull().OfType<IHasTemplatableFontOptions>().Select(x => x.TemplatableFontOptions?.TemplateId ?? 0).NotEqual(0);
        }

        public IEnumerable<int> GetAllBackgroundTemplatesIds => GetAllCells().Select(x => x.Background?.TemplateId ?? 0).NotEqual(0);
        public IEnumerable<int> GetAllBorderTemplatesIds => GetAllCells().Select(x => x.Border?.TemplateId ?? 0).NotEqual(0);

        public IEnumerable<IFilterContainer> GetAllFilterContainers()
        {
            return StatPages.SelectMany(x => x.GetAllFilterContainers());
        }

        public void InsertAfter(string tabName, StatPage page)
        {
            if (tabName == null)
            {
                throw new ArgumentNullException(nameof(tabName));
            }

            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // With tabs [A, B, C], InsertAfter("B", X) gives [A, B, X, C]; an unknown name throws
            // before the list changes.
            StatPages.Insert(StatPages.IndexOf(GetStatPageOrThrow(tabName)) + 1, page);
        }

        public Popup Clone()
        {
            // The proto round-trip makes a deep copy; afterwards only the popup and its top-level
            // pages get new ids, while RenewIds delegates renewal to each page.
            Popup popup = this.CloneByProto<Popup>();

            popup.Id = IdHelper.GenerateUniqueId();

            foreach (var page in popup.StatPages)
            {
                page.Id = IdHelper.GenerateUniqueId();
            }

            return popup;
        }

        public void RenewIds()
        {
            Id = IdHelper.GenerateUniqueId();
            StatPages.ForEach(x => x.RenewIds());
        }

        public override string ToString()
        {
            // This text appears in the GetStatPageOrThrow error message.
            return "Popup [" + Id + "]";
        }

        public IEnumerable<RequiredStats> GetRequiredStatsToImport()
        {
            return StatPages.SelectMany(x => x.GetRequiredStatsToImport());
        }
    }
}
