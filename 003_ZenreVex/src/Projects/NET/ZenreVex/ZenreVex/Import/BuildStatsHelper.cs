/*
 * Folds one parsed hand into per-player statistics held in the shared PsdCache. HandleHand passes
 * the hand through HandAccepted and asks the prepared-filters repository for the filters and
 * filter groups of the hand's game type. It gets per-player filter hits from the build-stats data
 * helper, then updates each player's cache entry while holding a lock on that entry. When the
 * player is the configured hero, it also records hero-versus-villain statistics in each opponent's
 * entry. The trial and subscription info are static, so all instances share them once they are
 * read, and SaveProgress adds the built-hands counter to the database total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using ClientServerCommon;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Properties;

namespace ZenreVex.Import
{
    public partial class BuildStatsHelper
    {
        /// <summary>
        /// Static, so shared by every instance; these stay null until a HandAccepted call gets a
        /// non-null answer, and they are read again on each call while still null.
        /// </summary>
        private static TrialInfo _trialInfo;
        private static SubscriptionInfo _subscriptionInfo;
        /// <summary>
        /// Per-player statistics entries; HandleHand locks each entry while updating it, so
        /// concurrent updates to one player run one at a time.
        /// </summary>
        public readonly PsdCache PsdCache;
        private readonly IUnbuiltHandsProvider _unbuiltHandsProvider;
        private BuildStatsDataHelper _buildStatsDataHelper;
        private PreparedFiltersRepository _preparedFiltersRepository;
        private PlayersBaseStatsRepository _playersBaseStatsRepository;
        private TournamentInfoRepository _tournamentInfoRepository;
        /// <summary>
        /// Highest database id passed to HandleHand, including hands skipped as Omaha or rejected
        /// by HandAccepted.
        /// </summary>
        public int MaxImportedHandId;
        /// <summary>
        /// SaveProgress adds this to the database total and then resets it to zero.
        /// </summary>
        public int HandsBuiltCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleHand(Hand hand, bool updateCachedDatas = false, bool markPsdAsChangedByAutoImport = false)
        {
            try
            {
                bool uploadHand = HandAccepted(hand);
                if (uploadHand && !hand.IsOmaha)
                {
                    IEnumerable<FilterCheckProxy> filters = _preparedFiltersRepository.GetFiltersToImport(hand.GameType);
                    IEnumerable<FilterGroupProxy> filterGroups = _preparedFiltersRepository.GetFilterGroupsToImport(hand.GameType);

                    // A null result skips all statistics for this hand, but the bookkeeping after
                    // the block still runs.
                    BuildStatsHandData buildStatsHandData = _buildStatsDataHelper.GetBuildStatsHandData(hand, filterGroups, filters);
                    if (buildStatsHandData != null)
                    {
                        foreach (PlayerCheckData pd in buildStatsHandData.PlayerDatas)
                        {
                            PlayersStatisticsData psd;
                            // The lock is taken on the cache entry object itself, so it guards all
                            // changes to that player's statistics.
                            lock (psd = PsdCache.GetItem(pd.Player))
                            {
                                foreach (var kvp in pd.FilterDatas)
                                {
                                    // Entries are keyed by filter id and game type option, and a
                                    // missing one is created on first use.
                                    FilterStatData fsd = psd.GetFilterStatDataOrCreate(kvp.Key, hand.GameTypeOption.Id);
                                    psd.UpdateFilterStat(fsd, kvp.Value);
                                    if (updateCachedDatas)
                                    {
                                        psd.UpdateCachedFilterStatData(kvp.Key, hand.GameTypeOption.Id, kvp.Value);
                                    }
                                }
                                // The result is counted in big blinds: winning 5 with a big blind
                                // of 0.5 adds 10.
                                psd.GetGameTypeDateOrCreate(hand.GameTypeOption.Id).IncrementHandsCount(1).IncrementAmountWon(pd.AmountWon / hand.BBAmount);
                                psd.TotalHandsCount++;
                                if (markPsdAsChangedByAutoImport)
                                {
                                    psd.IsChangedByAutoImport = true;
                                }
                                if (updateCachedDatas && pd.FilterDatas.Count > 0)
                                { // если есть данные по фильтрам, то публикуем изменения
                                    Workflow.EventAggregator.GetEvent<PsdChanged>().Publish(new PsdChangedEventArgs
                                    {
                                        GameTypeOption = hand.GameTypeOption,
                                        Psd = psd,
                                        Player = psd.Player,
                                        ChangedFiltersIds = pd.FilterDatas.Keys.ToList(),
                                        GameType = hand.GameType
                                    });
                                }

                                // The player's seat in the hand, looked up by nickname and used
                                // for the report row and the cash or tournament data below.
                                PlayerInHand playerInHand = hand.GetPlayer(pd.Player.Nickname);
                                psd.Add(ReportHandData.FromHand(hand, playerInHand, hand.IdInDatabase, _playersBaseStatsRepository));

                                if (!hand.IsTourney)
                                {
                                    // Net and all-in EV results are converted into the main
                                    // currency. All-in EV is the actual amount won plus
                                    // AllInEvDiff, and the BB figures divide the same sums by
                                    // BBAmount.
                                    psd.IncrementCashWinData(new PlayerStatisticsWinData()
                                    {
                                        NetWon = playerInHand.AmountWonInHand.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
                                        AllinEv = (playerInHand.AmountWonInHand + playerInHand.AllInEvDiff).ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
                                        NetWonInBB = playerInHand.AmountWonInHand / hand.BBAmount,
                                        AllinEvInBB = (playerInHand.AmountWonInHand + playerInHand.AllInEvDiff) / hand.BBAmount,
                                        NetWonFromHero = playerInHand.AmountWonFromHero.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
                                        HandsCount = 1
                                    });
                                }
                                if (hand.IsTourney)
                                {
                                    psd.WinnningsSummary.TournamentsWinData.HandsCount++;
                                    if (playerInHand.TournamentInfo.DidRebuy)
                                    {
                                        psd.TournamentSummaries.IncrementRebuys(hand.TournamentInfo.TournamentId, playerInHand.TournamentInfo.RebuysCount);
                                        psd.WinnningsSummary.TournamentsWinData.OnDidRebuy(hand.TournamentInfo.BuyInWithRake);
                                    }
                                    if (playerInHand.TournamentInfo.Bounty > 0)
                                    {
                                        psd.WinnningsSummary.TournamentsWinData.AddBounty(playerInHand.TournamentInfo.Bounty, hand.TournamentInfo.BuyInWithRake);
                                        // Records only the bounty, passing a zero prize and place.
                                        psd.TournamentSummaries.UpdateSummary(hand.TournamentInfo.TournamentId, 0.0, 0, playerInHand.TournamentInfo.Bounty);
                                    }
                                    if (playerInHand.TournamentInfo.LeftTournament)
                                    {
                                        // Points tournaments pass a buy-in of zero here, so only
                                        // the prize counts toward the result.
                                        psd.WinnningsSummary.TournamentsWinData.OnFinishedTournament(playerInHand.TournamentInfo.Prize, hand.TournamentInfo.Currency == Currencies.Points ? 0 : hand.TournamentInfo.BuyInWithRake);
                                        psd.TournamentSummaries.UpdateSummary(hand.TournamentInfo.TournamentId, playerInHand.TournamentInfo.Prize, playerInHand.TournamentInfo.Place, 0);
                                    }
                                    psd.TournamentSummaries.UpdateHandsCountAndDates(hand);
                                }
                            }
                            // Runs after the player's lock is released. If no hero is configured,
                            // the null nickname never matches.
                            if (pd.Player.Nickname == hand.HeroPlayerByConfig?.Nickname)
                            {
                                // Each other player in the hand, keyed by nickname plus room so it
                                // matches the cache.
                                foreach (string playerNickname in hand.Players.Select(x => x.Nickname).NotEqual(hand.HeroPlayerByConfig.Nickname))
                                {
                                    PlayersStatisticsData villainPsd;
                                    lock (villainPsd = PsdCache.GetItem(playerNickname.ToNicknameRoom(hand.Room)))
                                    {
                                        // Only filters where the hero had the opportunity go into
                                        // the villain's record of the hero.
                                        foreach (var kvp in pd.FilterDatas.Where(x => x.Value.HitCaseOpp.Opp))
                                        {
                                            FilterStatData heroFsd = villainPsd.GetHerosFilterStatDataOrCreate(kvp.Key, hand.GameTypeOption.Id);
                                            // Before the update, IsVsHero is set to true only when
                                            // this villain made the previous non-fold action or
                                            // was still in the hand.
                                            villainPsd.UpdateFilterStat(heroFsd, kvp.Value.Do(x => x.IsVsHero = x.HitedAction != null && (x.HitedAction.PreviousNonFoldAction?.Nickname == playerNickname || x.HitedAction.VillainsLeftInHand.Contains(playerNickname))));
                                            if (updateCachedDatas)
                                            {
                                                villainPsd.UpdateCachedHerosFilterStatData(kvp.Key, hand.GameTypeOption.Id, kvp.Value);
                                            }
                                        }
                                        // The hero's hand count and big-blind result are counted
                                        // against this villain.
                                        villainPsd.GetHerosGameTypeDateOrCreate(hand.GameTypeOption.Id).IncrementHandsCount(1).IncrementAmountWon(pd.AmountWon / hand.BBAmount);
                                    }
                                }
                            }
                        }
                    }
                }
                // Advanced for every hand, even ones skipped above.
                MaxImportedHandId = Math.Max(MaxImportedHandId, hand.IdInDatabase);
                if (hand.Heroname != null)
                {
                    // The config is written only when the hand's hero name differs from the stored
                    // one for that room.
                    if (ConfigHeronames.I.GetHeroname(hand.Room) != hand.Heroname)
                    {
                        ConfigHeronames.I.SetHeroname(hand.Room, hand.Heroname);
                        ConfigHeronames.I.Save();
                    }
                }
                // Only hands that passed HandAccepted reach the tournament repository.
                if (hand.IsTourney && uploadHand)
                {
                    _tournamentInfoRepository.OnHandImported(hand);
                }
            }
            catch (Exception e)
            {
                // Wrapping lets the caller see which hand failed.
                var handHandlingException = new HandHandlingException(hand, e);
                LogSessions.Import.LogExceptionUnique("in BuildStratsHelper.Handlehand", handHandlingException, null, Level.Warning);
                throw handHandlingException;
            }
        }

        private static readonly object _trialCheckLock = new object();
        /// <summary>
        /// Decrypts the trial and subscription answers with the shared decryptor and caches them in
        /// the static fields, then LicenseProvider.Hits decides whether the hand is accepted.
        /// </summary>
        private static bool HandAccepted(Hand hand)
        {
            RSACryptoServiceProvider decryptor = Workflow.Get<IEncryptedMessageSender>().Decryptor;
            var trialInfo = _trialInfo ?? (_trialInfo = LicenseProvider.TrialInfoAnswer?.TrialInfo(decryptor));
            var subscriptionInfo = _subscriptionInfo ?? (_subscriptionInfo = LicenseProvider.LicenseInfoAnswer?.SubscriptionInfo(decryptor));
            return LicenseProvider.Hits(hand, trialInfo, subscriptionInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveProgress()
        {
            // A value above zero shows that at least one hand with a positive id went through
            // HandleHand.
            if (MaxImportedHandId > 0)
            {
                DatabaseService.IncrementValue(DatabaseService.BuiltHandsCountKey, HandsBuiltCount);
                HandsBuiltCount = 0;
            }
        }
    }
}
