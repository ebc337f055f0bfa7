/*
 * Carries the settings and shared services for one statistics view: flags for the kind of view
 * being shown, the HUD and popup profiles, the hero player and the event aggregators. NoteGroups
 * and IsPackPurchased work out their values on first use and keep them in private fields, so later
 * changes to the profiles or the license are not seen by the same instance. Clone copies the
 * settings into a new instance whose caches start empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Hud;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class StatisticsViewContext : ICloneable<StatisticsViewContext>
    {
        public TableHudManager TableHudManager;
        public bool IsHud;
        public bool IsRangeResearchReport { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set;  }
        public bool IsAttachedRangeReseachReport { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public bool IsMainPopup;
        public bool IsStatsPopup;
        public bool IsOpenedFromPlayersList;
        /// <summary>
        /// The first read gathers note groups from the profiles' popups and keeps the list. ToList
        /// never returns null, so a context with no profiles caches an empty list and does not look
        /// again.
        /// </summary>
        public List<NoteGroup> NoteGroups
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_noteGroups == null)
                {
                    _noteGroups = GetNotesContainers().ToList();
                }
                
                return _noteGroups;
            }
        }
        public HudProfile HudProfile;
        public PopupProfile PopupProfile;
        public bool IsEditorsPreview;
        public bool IsInnerPopup;
        public bool IsReplayer;
        public ISwitchProfileDialogObserver ISwitchProfileDialogObserver;
        public bool IsHerosStatisticsMode;
        public NicknameRoom HeroPlayer;
        public bool IsRestrictionsApplied;
        public FiltersDataChangedEventAggregator FilterStatDataEventAggregator;
        public DisplayDataChangedEventAggregator DisplayDataEventAggregator;
        public PlayerBadgeActivatedEventAggregator BadgeActivatedEventAggregator;
        public PlayerBadgeDeactivatedEventAggregator BadgeDeactivatedEventAggregator;
        public ExpressionStatChangedEventAggregator ExpressionEventAggregator;
        public PlayerInHand PlayerOnPrefferedSeat;
        private HashSet<string> _packIds;
        private List<NoteGroup> _noteGroups;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Popup> GetPopupsFromProfiles()
        {
            // HudProfile comes first, then PopupProfile; null profiles and profiles without a
            // Popup are dropped, leaving zero, one or two popups. The query is lazy, so the
            // profile fields are read when it is enumerated, not when this method returns.
            var items = new List<IHasPopup> { HudProfile, PopupProfile }
                .Where(x => x != null)
                .Select(x => x.Popup)
                .Where(x => x != null);

            return items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<NoteGroup> GetNotesContainers() =>
            GetPopupsFromProfiles()
                .SelectMany(x => x.GetAllNotesContainersDistinct())
                .Select(x => x.NoteGroup);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatisticsViewContext Clone()
        {
            // Profiles, aggregators and other reference fields are shared with the original, not
            // duplicated; the cached note groups and pack ids are not copied and get rebuilt on
            // demand.
            return new StatisticsViewContext
            {
                TableHudManager = TableHudManager,
                IsHud = IsHud,
                IsRangeResearchReport = IsRangeResearchReport,
                IsMainPopup = IsMainPopup,
                IsStatsPopup = IsStatsPopup,
                HudProfile = HudProfile,
                PopupProfile = PopupProfile,
                IsEditorsPreview = IsEditorsPreview,
                FilterStatDataEventAggregator = FilterStatDataEventAggregator,
                DisplayDataEventAggregator = DisplayDataEventAggregator,
                BadgeDeactivatedEventAggregator = BadgeDeactivatedEventAggregator,
                BadgeActivatedEventAggregator = BadgeActivatedEventAggregator,
                ExpressionEventAggregator = ExpressionEventAggregator,
                PlayerOnPrefferedSeat = PlayerOnPrefferedSeat,
                IsRestrictionsApplied = IsRestrictionsApplied,
                IsInnerPopup = IsInnerPopup,
                IsHerosStatisticsMode = IsHerosStatisticsMode,
                HeroPlayer = HeroPlayer,
                ISwitchProfileDialogObserver = ISwitchProfileDialogObserver
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPackPurchased(string packId)
        {
            // If there is no license answer or no pack info, _packIds stays null, so the lookup
            // runs again on the next call instead of caching a miss.
            if (_packIds == null)
            {
                _packIds = LicenseProvider.LicenseInfoAnswer?.PurchasedPacksInfo(LicenseProvider.Decryptor)?.GetActivePacksIds().ToHashSet();
            }

            // A null set counts as nothing purchased; with cached ids {"a"}, asking for "a" gives
            // true and "b" gives false.
            return _packIds?.Contains(packId) ?? false;
        }
    }
}
