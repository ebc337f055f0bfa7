/*
 * Counts the hands seen for each hands-counter filter and player since that counter was last
 * checked, and keeps those hands. OnNewHand runs each hero hand through the filter ids taken from
 * HUD and popup profiles, stores it for every matching player, and publishes the new count.
 * OnCounterChecked resets a count to zero. All access to the counter map goes through one lock.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using static Common.Workflow;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    public partial class HandsCounterDataProvider
    {
        /// <summary>
        /// Null until UpdateFilters first runs, so UpdateFilters must run before OnNewHand reads
        /// it.
        /// </summary>
        private List<int> countersFilters;
        private readonly Dictionary<CounterKey, CounterData> counterDatas = new Dictionary<CounterKey, CounterData>();
        private readonly object locker = new object();
        private FilterCheckProxyProvider filterProvider;

        public int GetUncheckedHandsCount(int counterFilterId, NicknameRoom player)
        {
            lock (locker)
                return counterDatas.GetValue(new CounterKey(counterFilterId, player))?.UncheckedHandsCount ?? 0;
        }

        public IEnumerable<Hand> GetHands(int counterFilterId, NicknameRoom player)
        {
            lock (locker)
                return counterDatas.GetValue(new CounterKey(counterFilterId, player))?.Hands.ToList() ?? new List<Hand>();
        }

        public List<int> GetHandsIds(int counterFilterId, NicknameRoom player)
        {
            lock (locker)
            {
                var datas = counterDatas.GetValue(new CounterKey(counterFilterId, player));
                return datas?.Hands.Select(x => x.IdInDatabase).ToList() ?? new List<int>();
            }
        }

        public void OnCounterChecked(int counterFilterId, NicknameRoom player)
        {
            lock (locker)
            {
                var dt = counterDatas.GetValue(new CounterKey(counterFilterId, player));
                if (dt != null)
                {
                    // Only the count is reset; the stored hands remain, so GetHands still returns
                    // them.
                    dt.UncheckedHandsCount = 0;
                    EventAggregator.GetEvent<HandsCounterValueChanged>()
                        .Publish(new HandsCounterValueChangedArgs
                        {
                            Player = player,
                            NewHandsCount = 0,
                            CounterFilterId = counterFilterId
                        });
                }
            }
        }

        private void OnNewHand(Hand hand)
        {
            if (!AutoImportWorker.IsStarted || !hand.HasHero || countersFilters.Count <= 0) 
                return;

            var handAnalyzer = new HandAnalyzer(hand);
            foreach (var filterId in countersFilters)
            {
                var analyzer = filterProvider.GetProxy(filterId);
                if (analyzer == null) continue;

                // A null result skips this filter; otherwise each player name in the result is
                // credited with the hand.
                var result = handAnalyzer.CheckCases(analyzer);
                if (result != null)
                {
                    foreach (var player in result.NotNull())
                    {
                        EventAggregator.GetEvent<HandsCounterValueChanged>()
                            .Publish(new HandsCounterValueChangedArgs
                            {
                                CounterFilterId = filterId,
                                Player = player.ToNicknameRoom(hand.Room),
                                NewHandsCount = NewHandAdded(filterId, player, hand)
                            });
                    }
                }
            }
        }

        private int NewHandAdded(int counterFilterId, string player, Hand hand)
        {
            lock (locker)
            {
                var key = new CounterKey(counterFilterId, player.ToNicknameRoom(hand.Room));
                CounterData counterData;
                // Example: the first matching hand for a key stores count 1 and a second makes it
                // 2. If OnCounterChecked then resets it to 0, the next hand gives 1 while Hands
                // holds three.
                if (counterDatas.TryGetValue(key, out counterData))
                {
                    counterData.Hands.Add(hand);
                    counterData.UncheckedHandsCount++;
                    return counterData.UncheckedHandsCount;
                }
                
                counterDatas.Add(key, new CounterData
                {
                    Hands = new List<Hand> {hand},
                    UncheckedHandsCount = 1
                });
                return 1;
            }
        }

        private void UpdateFilters()
        {
            countersFilters = GetCountersFilters().ToList();
        }

        private IEnumerable<int> GetCountersFilters()
        {
            // Popups from popup and HUD profiles are merged, and every cell of their stats tables
            // is scanned; only hands-counter cells contribute, each filter id once.
            return Workflow.Get<Repository<PopupProfile>>()
                .ListObjects
                .Select(x => x.Popup)
                .Union(Workflow.Get<Repository<HudProfile>>()
                    .ListObjects
                    .Select(x => x.Popup))
                .SelectMany(x => x.GetAllStatsTables())
                .SelectMany(x => x.Cells.Select(y => y.Content))
                .OfType<HandsCounterCellContent>()
                .Select(x => x.FilterId).Distinct();
        }

        private void OnHudProfileChanged(HudProfile obj)
        {
            UpdateFilters();
        }

        private void OnPopupProfileChanged(PopupProfile obj)
        {
            UpdateFilters();
        }

        /// <summary>
        /// A struct with no equality override is compared by value over both fields, so separately
        /// built keys for the same id and player find the same entry.
        /// </summary>
        private struct CounterKey
        {
            public int counterId;
            public NicknameRoom player;

            public CounterKey(int counterId, NicknameRoom player)
            {
                this.counterId = counterId;
                this.player = player;
            }
        }

        public class CounterData
        {
            /// <summary>
            /// Can be lower than Hands.Count, because it resets to zero while Hands keeps growing.
            /// </summary>
            public int UncheckedHandsCount;
            public List<Hand> Hands;
        }
    }
}
