/*
 * Imports poker hand histories into the database from three sources: files written recently in the
 * configured auto-import folders, new hands from the side tracker service, or every file in a
 * given directory. Each source becomes a lazy sequence of light parse results, and ImportNewHands
 * drains it. For each hand it writes through a copy-in save service, refreshes player caches and
 * base stats, builds stats and publishes an event. A static set of game numbers and a flag are
 * shared by all instances, and the flag is reset whenever the auto-import config singleton
 * changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Common.CompositeEvents;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;


namespace ZenreVex.Import
{
    public partial class AutoImportHelper
    {
        /// <summary>
        /// Game numbers started in this process, keyed without the room; nothing shown removes
        /// entries, so a number is skipped for the rest of the run even if its write failed.
        /// </summary>
        public static HashSet<long> AutoImportedHands;

        /// <summary>
        /// Set once any hand starts importing; cleared by the config subscription below.
        /// </summary>
        public static bool IsAtLeastOneHandAutoImported;

        private readonly IRegHelper regHelper;
        private readonly PlayersBaseStatsRepository playersBaseStatsRepository;

        static AutoImportHelper()
        {
            AutoImportedHands = new HashSet<long>();

            Workflow.EventAggregator
                .GetEvent<SingletonChanged<ConfigAutoImport>>()
                .Subscribe(s => { IsAtLeastOneHandAutoImported = false; });
        }

        public int ImportFreshHandsFromFolders()
        {
            // The fresh file paths go through the file-based GetHandsToImport overload, so already
            // imported files and TempData paths are dropped there.
            return ImportNewHands(GetHandsToImport(GetFreshHandsForConfigAutoImport));
        }

        public int ImportNewHandsFromSideTracker()
        {
            // NotNull drops null parse results, so only parsed hands reach ImportNewHands.
            return ImportNewHands(ConfigAutoImport.I
                                                  .SideTrackerService
                                                  .Value
                                                  .GetNewHands()
                                                  .Select(x => ParseLightHelper.ParseLightOrCatch(x))
                                                  .NotNull());
        }

        public int ImportNewHands(string directory)
        {
            // A missing directory returns 0 without touching the database.
            if (!Directory.Exists(directory))
                return 0;
            return ImportNewHands(GetHandsToImport(directory));
        }

        public int ImportNewHands(IEnumerable<HandLightParseResult> handsLight)
        {
            var buildStatsHelper = new BuildStatsHelper(Workflow.Get<PsdCache>(),
                                                        Workflow.Get<IUnbuiltHandsProvider>());

            int importedHandsCount = 0;
            // IdInDatabase is derived by counting on from the stored total: with 500 hands stored,
            // the first hand written here gets 501. The count rises even when Hand.FromHandHistory
            // returns null, keeping ids aligned with written rows.
            int handsCount = DatabaseService.GetHandsCount();

            // Sentinel bounds; the checks after the loop skip updating database dates when no hand
            // had a date.
            var minDatePlayed = DateTime.MaxValue;
            var maxDatePlayed = DateTime.MinValue;
            using (var importService = new SaveHandLightServiceCopyIn(DatabaseService.GetIntValue(DatabaseService.ImportNumberKey)))
            {
                // The filter runs lazily per element, so a game number added to AutoImportedHands
                // below also removes a repeat of that hand later in the same batch.
                foreach (var handLight in handsLight.NotNull().Where(x => !AutoImportedHands.Contains(x.GameNumber)
                                                                     && !DatabaseService.DatabaseContainsHand(x.GameNumber, x.Room)))
                {
                    try
                    {
                        // Breaking still disposes the import service and runs the saves after the
                        // loop.
                        if (ApplicationHelper.IsShuttingDown)
                            break;

                        // The hand is recorded before Write, so a hand whose write throws is not
                        // retried in this process.
                        IsAtLeastOneHandAutoImported = true;
                        AutoImportedHands.Add(handLight.GameNumber);

                        importService.Write(handLight);

                        // A null DatePlayed makes the lifted comparison false, so undated hands
                        // leave both bounds unchanged.
                        if (minDatePlayed > handLight.DatePlayed)
                            minDatePlayed = handLight.DatePlayed ?? DateTime.Now;

                        if (maxDatePlayed < handLight.DatePlayed)
                            maxDatePlayed = handLight.DatePlayed ?? DateTime.Now;

                        handsCount++;

                        // Per-player cache removals and base stat updates accumulate until
                        // FlushChanges after the loop.
                        handLight.PlayersParseData.ForEach(x =>
                                                           {
                                                               regHelper.Cast<RegHelper>()?.RemoveFromCache(x.Nickname.ToNicknameRoom(handLight.Room));
                                                               playersBaseStatsRepository.UpdateBaseStats(x, handLight.Room);
                                                           });

                        LogSessions.AutoImport.LogString(Level.Verbose, "Auto imported hh", handLight.HH.ToString());
                        LogSessions.AutoImport.IncCounter("Autoimoprted hhs");

                        var hand = Hand.FromHandHistory(hh: handLight.HH,
                                                        room: handLight.Room);
                        if (hand != null)
                        {
                            hand.IdInDatabase = handsCount;

                            LogSessions.AutoImport.LogMessage("Entry1 #" + hand.GameNumber);
                            buildStatsHelper.HandsBuiltCount++;
                            buildStatsHelper.HandleHand(hand, true, true);

                            LogSessions.AutoImport.IncCounter("Autoimported hands");

                            Workflow.EventAggregator.GetEvent<HandAutoImported>().Publish(hand);

                            importedHandsCount++;
                        }
                    }
                    catch (HandProcessingException)
                    {
                        // do nothing
                    }
                    catch (HandParsingException)
                    {
                        // do nothing
                    }
                    catch (DataFatalException)
                    {
                        // Rethrown, ending the whole batch; the saves after the loop do not run.
                        // Any other exception is logged and the loop continues.
                        throw;
                    }
                    catch (Exception e)
                    {
                        LogSessions.AutoImport.LogExceptionUnique("in AutoImportHelper.ImportNewHands()", e);
                    }
                }
            }

            buildStatsHelper.SaveProgress();

            // The stored range is only ever widened: a stored max in March and a batch max in
            // April sets April, while an older batch leaves it alone.
            if (maxDatePlayed != DateTime.MinValue && DatabaseService.MaxDatePlayed < maxDatePlayed)
                DatabaseService.MaxDatePlayed = maxDatePlayed;

            if (minDatePlayed != DateTime.MaxValue && DatabaseService.MinDatePlayed > minDatePlayed)
                DatabaseService.MinDatePlayed = minDatePlayed;

            playersBaseStatsRepository.FlushChanges();
            Workflow.Get<TournamentInfoRepository>().Save();

            return importedHandsCount;
        }

        public void Arhive()
        {
            // Archiving is skipped entirely while side tracker import is active.
            if (ConfigAutoImport.I.EnableImportFromSideTracker && ConfigAutoImport.I.SideTrackerService != null)
                return;

            if (!ConfigAutoImport.I.EnableArchive)
                return;

            // Distinct stops the same folder being archived twice in one pass.
            ConfigAutoImport.I
                            .AutoImportFolders
                            .Distinct()
                            .ForEach(x => new ArchiveService().Archive(x, ConfigAutoImport.I.ArchiveDirectory));
        }

        IEnumerable<string> GetFreshHandsForConfigAutoImport
        {
            get
            {
                // One captured instant is used for every file. With a 10-minute period, a file
                // written 3 minutes ago is returned and one written 10 or more minutes ago is
                // skipped.
                var now = DateTime.Now;
                var freshHandsPeriod = TimeSpan.FromMinutes(ConfigAutoImport.I.FreshHandsPeriodMin);

                foreach (var dir in ConfigAutoImport.I.AutoImportFolders.Where(Directory.Exists))
                {
                    foreach (var file in HandsFromFilesProvider.GetHhFilesExcludingTempData(dir))
                    {
                        var fileInfo = new FileInfo(file);
                        if (now - fileInfo.LastWriteTime >= freshHandsPeriod)
                            continue;

                        yield return file;
                    }
                }
            }
        }

        IEnumerable<HandLightParseResult> GetHandsToImport(string directory)
        {
            return GetHandsToImport(HandsFromFilesProvider.GetHhFilesExcludingTempData(directory));
        }

        public IEnumerable<HandLightParseResult> GetHandsToImport(IEnumerable<string> files)
        {
            // TempData paths are filtered here too, since callers may pass any file list.
            foreach (var file in files.Where(x => !IsFileContainsTempData(x)))
            {
                if (ImportedFilesService.IsFileImportedOrCatch(file, true))
                    continue;

                bool markAsImported = false;
                foreach (var handLight in HandsFromFilesProvider.GetHandsLightFromFile(file))
                {
                    yield return handLight;
                    // Set only when the consumer asks for the next hand, so a consumer that stops
                    // mid-file leaves the file unmarked and it is read again later. Duplicate
                    // hands are then filtered by game number and the database check. Files
                    // yielding no hands are never marked.
                    markAsImported = true;
                }

                if (markAsImported)
                {
                    ImportedFilesService.MarkFileAsImported(file);
                }
            }
        }

        public static bool IsFileContainsTempData(string file)
        {
            // Plain case-sensitive substring match, so only backslash-separated paths are
            // recognised.
            return file.Contains(@"\History\TempData\");
        }
    }
}
