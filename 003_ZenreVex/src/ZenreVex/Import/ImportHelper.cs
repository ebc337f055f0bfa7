/*
 * Provides static entry points that build player statistics from stored hand histories and run
 * light imports from files or raw text. BuildStats parses histories in parallel and gives each
 * thread its own BuildStatsHelper. Its finally block flushes caches, saves tournament info,
 * records the built-hand id and count, then reports stopped or completed. The light import methods
 * delegate to a LightManualImportHelper that is disposed after each call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using Common;

using Gurock.SmartInspect;

using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Import.Entities;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;


namespace ZenreVex.Import
{
	public class ImportHelper
	{
		#region Public Methods

		public static void BuildStats(
			IEnumerable<HandHistoryFromDb> hhs,
			CancellationToken cancellationToken,
			BuildStatsWorkerObserver observer)
		{
			LogSessions.Import.EnterMethod("ImportHelper.BuildStats");

			Stopwatch sw = Stopwatch.StartNew();

			// Player data must finish loading before any hand updates it.
			Workflow.Get<PlayersBaseStatsRepository>().WaitLoadingPlayers();
			Workflow.Get<PreparedFiltersRepository>().Clear();

			// Passing true tracks every per-thread helper, so Values can reach all of them in
			// finally. Per-thread helpers also let HandsBuiltCount++ run without a lock.
			var buildStatsHelper = new ThreadLocal<BuildStatsHelper>(() => new BuildStatsHelper(new PsdPartialCache(), Workflow.Get<IUnbuiltHandsProvider>()), true);

			SavePlayersManager savePlayersManager = new SavePlayersManager(buildStatsHelper);

			var isCancelled = false;
			try
			{
				observer.OnStarted();

				// This flag stays false while the build runs and is set true only after the caches
				// are saved.
				DatabaseService.IsPlayersPdiConsistent = false;
				// The handler given to CatchExceptions reports an error with a null hand.
				hhs.CatchExceptions(ex => observer.OnErrorInHand(null))
				.AsParallel()
				.WithCancellation(cancellationToken)
				.ForAll(
					x =>
					{
						Hand hand = Hand.FromHandHistory(x.Hh, null, null, x.Room);
						if (hand == null)
						{
							// An unparsable history is skipped silently, and OnItemHandled is not
							// called for it.
							return;
						}
						hand.IdInDatabase = x.HhDatabaseId;
						// Under memory pressure, the worker blocks until the pending player saves
						// finish.
						if (savePlayersManager.CriticalMemoryMode)
						{
							savePlayersManager.WaitUntillSavePlayersFininshed();
						}

						ProcessHand(hand, buildStatsHelper.Value, observer);
					});
			}
			catch (OperationCanceledException)
			{
				// Cancelling through WithCancellation surfaces as this exception, while other
				// exceptions propagate after finally runs.
				isCancelled = true;
			}
			finally
			{
				savePlayersManager.Dispose();
				observer.OnPreviewSavePlayersCache();

				buildStatsHelper.Values.ForEach(x => x.PsdCache.FlushAllItems());
				GCHelper.CollectAndLog();

				Workflow.Get<TournamentInfoRepository>().Save();

				SaveInfoAboutBuiltHands(buildStatsHelper.Values);

				DatabaseService.IsPlayersPdiConsistent = true;
				observer.OnPlayersCacheSaved();

				if (isCancelled)
				{
					observer.OnStopped();
				}
				else
				{
					observer.OnCompleted();
				}

				sw.Stop();

				LogSessions.Main.LeaveMethod($"ImportHelper.BuildStats, {sw.Elapsed}");
			}
		}

		private static void SaveInfoAboutBuiltHands(IEnumerable<BuildStatsHelper> buildStatsHelpers)
		{
			// The collection is empty if no thread ever created a helper.
			if (buildStatsHelpers.Any())
			{
				// Example: helpers with ids 120, 450 and 0 store 450. If every id is 0, the key
				// stays unchanged but the count is still incremented.
				int maxHhIdOfLastBuiltHand = buildStatsHelpers.Max(x => x.MaxImportedHandId);
				if (maxHhIdOfLastBuiltHand > 0)
				{
					DatabaseService.SetValue(
						DatabaseService.HhIdOfLastBuiltHandKey,
						maxHhIdOfLastBuiltHand);
				}

				DatabaseService.IncrementValue(
					DatabaseService.BuiltHandsCountKey,
					buildStatsHelpers.Sum(x => x.HandsBuiltCount));
			}
		}

		private static void ProcessHand(Hand hand, BuildStatsHelper buildStatsHelper, BuildStatsWorkerObserver observer)
		{
			if (hand == null)
			{
				throw new ArgumentNullException(nameof(hand));
			}
			try
			{
				// The count rises before handling, so hands with a null GameTypeOption or a
				// processing error are counted too.
				buildStatsHelper.HandsBuiltCount++;

				if (hand.GameTypeOption != null)
				{
					buildStatsHelper.HandleHand(hand, false, false);
				}
				else
				{
					observer.OnErrorInHand(hand);
				}
			}
			catch (HandProcessingException)
			{
				observer.OnErrorInHand(hand);
			}
			catch (HandHandlingException)
			{
				observer.OnErrorInHand(hand);
			}
			finally
			{
				// Runs for every hand that reaches this point, including failed ones, so progress
				// stays in step with error reports.
				observer.OnItemHandled(hand);
			}
		}


		/// <summary>
		/// Imports safely. Doesn't show error dialogs(still shows duplicates)
		/// </summary>
		public static int ImportLightFromFiles(
			IEnumerable<string> files,
			CancellationToken cancellationToken,
			LightImportObserver observer,
			DateTime minDatePlayed)
		{
			// The helper is disposed even if the import throws, and its returned count is passed
			// through.
			using (var lightManualImportHelper = new LightManualImportHelper(observer, cancellationToken, minDatePlayed))
			{
				return lightManualImportHelper.ImportFromFiles(files);
			}
		}

		/// <summary>
		/// Imports safely. Doesn't show error dialogs
		/// </summary>
		public static int ImportLightFromHh(
			IEnumerable<string> handHistories,
			CancellationToken cancellationToken,
			LightImportObserver observer,
			DateTime minDatePlayed)
		{
			using (var lightManualImportHelper = new LightManualImportHelper(observer, cancellationToken, minDatePlayed))
			{
				return lightManualImportHelper.ImportFromHandHistory(handHistories);
			}
		}

		#endregion
	}
}
