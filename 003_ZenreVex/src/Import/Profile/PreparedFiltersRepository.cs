/*
 * Builds and caches, per game type, the lists of filter proxies and filter-group proxies to
 * import. It keeps only entries whose filter is unlocked or belongs to an active purchased pack.
 * The two public getters look up a cached set under a lock on its list and, on a miss, prepare one
 * from the current HUD and popup profiles and store it. Each set records the profile ids it was
 * built from, so the profile-change handlers drop only the affected sets, while Clear and the
 * game-types handler drop everything. This code never nests the two cache locks.
 */
using Common;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    public partial class PreparedFiltersRepository
    {
        private readonly IProfileForGametypeProvider profileProvider;
        private readonly FilterCheckProxyProvider filterCheckProxyProvider;
        private readonly FilterGroupProxyProvider filterGroupProxyProvider;

        /// <summary>
        /// Cache of prepared filter sets, at most one per game type as added by GetFiltersToImport.
        /// The list itself is the lock object for its access.
        /// </summary>
        private List<PreparedFilterSet> preparedFilters;
        private List<PreparedFilterGroupSet> preparedFilterGroups;
        
        /// <summary>
        /// Returns the cached filter proxies for the game type, preparing and caching them on the
        /// first request. Lookup and build both run under the lock, so two callers can't add
        /// duplicate sets for one game type. The result is a projection over the cached list,
        /// evaluated when the caller enumerates it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<FilterCheckProxy> GetFiltersToImport(GameType gameType)
        {
            lock (preparedFilters)
            {
                // GameType.Equals decides what counts as a cache hit.
                var filtersToImport = preparedFilters.Where(x => x.GameType.Equals(gameType))
                    .Select(x => x.Filters).FirstOrDefault();
                if (filtersToImport != null)
                {
                    return filtersToImport.Select(x => x.Value);
                }

                var set = PrepareFilters(gameType);
                preparedFilters.Add(set);
                return set.Filters.Select(x => x.Value);
            }
        }
        
        /// <summary>
        /// Same lookup-or-build pattern as GetFiltersToImport, applied to the filter-group cache
        /// under its own lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<FilterGroupProxy> GetFilterGroupsToImport(GameType gameType)
        {
            lock (preparedFilterGroups)
            {
                var filterGroupsToImport = preparedFilterGroups.Where(x => x.GameType.Equals(gameType))
                    .Select(x => x.FilterGroups).FirstOrDefault();
                if (filterGroupsToImport != null) 
                    return filterGroupsToImport.Select(x => x.Value);

                var set = PrepareFilterGroups(gameType);
                preparedFilterGroups.Add(set);
                return set.FilterGroups.Select(x => x.Value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PreparedFilterSet PrepareFilters(GameType gameType)
        {
            // If the license info or any step in this chain yields null, an empty set is used, so
            // every locked filter is excluded.
            var purchasedPacks = LicenseProvider.LicenseInfoAnswer?.PurchasedPacksInfo(LicenseProvider.Decryptor)
                ?.GetActivePacksIds()?.ToHashSet() ?? new HashSet<string>();
            var popupProfile = profileProvider.GetPopupProfile(gameType);
            var hudProfile = profileProvider.GetHudProfile(gameType);

            // Merges the filter ids, including dependencies, needed by both profiles' popups
            // without duplicates. Ids that aren't valid filter entity ids are dropped before
            // GetFilter runs on them.
            var filters = hudProfile.Popup.GetFiltersToImportWithDependancies()
                .Select(x => x.Id)
                .Union(popupProfile.Popup.GetFiltersToImportWithDependancies().Select(x => x.Id))
                .Distinct()
                .Where(MultyEntityExtensions.IsValidEntityId<Model.Filter>)
                .Where(x =>
                {
                    var filter = x.GetFilter();
                    // Unlocked filters always pass; a locked filter passes only when its pack id
                    // is among the active packs.
                    return !filter.IsLocked || (purchasedPacks.Contains(filter.PackId));
                });
            // ToList runs the query now, so the cached set stays fixed until invalidated.
            // References whose Value is null are left out.
            return new PreparedFilterSet
            {
                GameType = gameType,
                Filters = filters
                    .Select(GetFilterReference)
                    .Where(x => x?.Value != null).ToList(),
                PopupProfileId = popupProfile.Id,
                HudProfileId = hudProfile.Id
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PreparedFilterGroupSet PrepareFilterGroups(GameType gameType)
        {
            var purchasedPacks = LicenseProvider.LicenseInfoAnswer?.PurchasedPacksInfo(LicenseProvider.Decryptor)
                ?.GetActivePacksIds()?.ToHashSet() ?? new HashSet<string>();
            var popupProfile = profileProvider.GetPopupProfile(gameType);
            var hudProfile = profileProvider.GetHudProfile(gameType);

            // Candidate group ids come from active postflop diagram groups, board groups and both
            // profiles' popups.
            var filterGroupIds = ConfigPostflopDiagram.I.GetAllActiveGroups()
                .Union(ConfigBoardGroups.I.GetAllBoardGroupsIds())
                .Union(hudProfile.Popup.GetAllFilterGroupIds())
                .Union(popupProfile.Popup.GetAllFilterGroupIds()).Distinct()
                .Where(x =>
                {
                    // Walks a chain in which each group's FilterId names a filter and, when it
                    // also resolves to a FilterGroup, the next group. A missing filter rejects the
                    // id, and the first locked filter decides by pack ownership. Example: group 10
                    // has FilterId 7, filter 7 is unlocked and there is no group 7, so the loop
                    // ends and 10 is kept. An id that resolves to no group is also kept.
                    var group = x.GetEntity<FilterGroup>();
                    while (group != null)
                    {
                        var filter = group.FilterId.GetFilter();
                        if (filter == null)
                            return false;
                        if (filter.IsLocked) 
                            return purchasedPacks.Contains(filter.PackId);

                        group = group.FilterId.GetEntity<FilterGroup>();
                    }

                    return true;
                });

            return new PreparedFilterGroupSet()
            {
                GameType = gameType,
                FilterGroups = filterGroupIds
                    .Select(GetFilterGroupReference)
                    .Where(x => x.Value != null).ToList(),
                PopupProfileId = popupProfile.Id,
                HudProfileId = hudProfile.Id
            };
        }

        /// <summary>
        /// Drops every cached filter and filter-group set built from the changed HUD profile, so
        /// the next getter call rebuilds them. Sets built from other profiles stay cached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHudProfileChanged(HudProfile hudProfile)
        {
            var profile = hudProfile;
            lock (preparedFilters)
            {
                preparedFilters.RemoveAll(x => x.HudProfileId == profile.Id);
            }

            lock (preparedFilterGroups)
            {
                preparedFilterGroups.RemoveAll(x => x.HudProfileId == profile.Id);
            }
        }

        /// <summary>
        /// Popup counterpart of OnHudProfileChanged, matching on PopupProfileId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPopupProfileChanged(PopupProfile popupProfile)
        {
            var profile = popupProfile;
            lock (preparedFilters)
            {
                preparedFilters.RemoveAll(x => x.PopupProfileId == profile.Id);
            }

            lock (preparedFilterGroups)
            {
                preparedFilterGroups.RemoveAll(x => x.PopupProfileId == profile.Id);
            }
        }

        /// <summary>
        /// Empties both caches, taking each lock in turn rather than together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            lock (preparedFilters)
            {
                preparedFilters.Clear();
            }

            lock (preparedFilterGroups)
            {
                preparedFilterGroups.Clear();
            }
        }

        /// <summary>
        /// Any game-type change invalidates every cached set, since sets are keyed by game type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnGameTypesChanged(ConfigGameTypes gameTypes)
        {
            Clear();
        }
        
        /// <summary>
        /// References returned here with a null Value are filtered out by PrepareFilters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ObjectReference<FilterCheckProxy> GetFilterReference(int filterId)
        {
            return filterCheckProxyProvider.GetProxyReference(filterId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ObjectReference<FilterGroupProxy> GetFilterGroupReference(int filterGroupId)
        {
            return filterGroupProxyProvider.GetProxyReference(filterGroupId);
        }

        /// <summary>
        /// One cached result: a game type's filter proxies plus the HUD and popup profile ids they
        /// came from, which the change handlers match on.
        /// </summary>
        private class PreparedFilterSet
        {
            public GameType GameType;
            public List<ObjectReference<FilterCheckProxy>> Filters;
            public int PopupProfileId;
            public int HudProfileId;
        }

        /// <summary>
        /// Filter-group counterpart of PreparedFilterSet, invalidated the same way by profile id.
        /// </summary>
        private class PreparedFilterGroupSet
        {
            public GameType GameType;
            public List<ObjectReference<FilterGroupProxy>> FilterGroups;
            public int PopupProfileId;
            public int HudProfileId;
        }
    }
}
