/*
 * Imports new hand histories automatically, either from the configured auto import folders or from
 * a side tracker database. Start waits for the player repositories to load, warns when the folders
 * already hold more than 30 hand files, and runs one import pass. It then starts either a folder
 * watcher with two timers, or `_threadTimer` for side-tracker mode, plus the save-players timer in
 * both modes. Start, Stop, restart, watcher callbacks, side-tracker polls and directory additions
 * all run under `_lock`. The removal handler only sets a flag; the next watcher callback archives
 * after parsing new hands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import.Providers.HandsFromFiles;
using ZenreVex.Telemetry;
using Timer = System.Timers.Timer;
// ReSharper disable PossibleNullReferenceException
namespace ZenreVex.Import
{
	public partial class AutoImportWorker : Worker
	{
		/// <summary>
		/// Static, so it is shared by every instance. It stays false for the whole of Start and is
		/// set only at its end, so OnConfigAutoImportChanged does not restart a worker that is half
		/// started.
		/// </summary>
		public static bool IsStarted { get; private set; }
		readonly Timer _threadTimer;
		readonly Timer _savePlayersTimer;
		readonly Timer _processRemovalTimer;
		readonly Timer _uncatchedChangesTimer;
		FilesWatcherQueued _filesWatcher;
		readonly AutoImportHelper _autoImportHelper;
		readonly object _lock;
		/// <summary>
		/// Set by OnRemovalCheckTimerElapsed and cleared by OnAutoImportFilesChanged just before it
		/// archives.
		/// </summary>
		bool _processNoWatchChanges;
		/// <summary>
		/// True while a callback holds the lock and imports. A second callback arriving meanwhile
		/// logs a message and then waits on the lock.
		/// </summary>
		bool _isProcessingAutoImportFilesChanged;
		public override void Start()
		{
			// The lock is held for the whole startup, so watcher callbacks and polls wait until
			// the initial import has finished.
			lock(this._lock)
			{
			LogSessions.AutoImport.EnterMethod($"{nameof(AutoImportWorker)}.{nameof(Start)}");
			IsStarted = false;
			// Start blocks on repository loading and importing. The warning dialog below is
			// marshalled through DispatcherHelper rather than shown from this thread.
			if(ThreadHelper.IsSTAThread())
				throw new InvalidOperationException("Can't start autoimport in STA thread");

			LogSessions.AutoImport.LogMessage("Auto Import started");
			LogSessions.AutoImport.LogString("ConfigAutoImport", JsonHelper.Serialize(ConfigAutoImport.I));

			// Both repositories must finish loading before any hands are imported.
			Workflow.Get<PlayersBaseStatsRepository>().WaitLoadingPlayers();
			Workflow.Get<ZenreVex.Database.PlayersRepository>().WaitUntilLoaded();

			//проверяем сколько файликов уже лежит в папке авто импорта и недоступных.
			if(!ConfigAutoImport.I.EnableImportFromSideTracker)
			{
				try
				{
					// Counts only files that have a hand history extension and hold no temp data,
					// in all subfolders of the folders that exist. For example, 31 such files
					// trigger the warning, but 30 do not.
					int filesInAutoImportFolder = ConfigAutoImport.I.AutoImportFolders.Where(Directory.Exists)
						.Sum(x => Directory.GetFiles(x, "*", SearchOption.AllDirectories).Count(s => HandHistoryFilesHelper.HasHandHistoryFileExtension(s) && !AutoImportHelper.IsFileContainsTempData(s)));

					if(filesInAutoImportFolder > 30)
					{
						LogSessions.AutoImport.LogWarning("Too many files in auto import folders. Files count = " + filesInAutoImportFolder);

						DispatcherHelper.InvokeIfNotSTA(
							() =>
							{
								MessageBox.Show(
									ConfigLanguage.I.Language == Languages.English
										? string.Format("Too many files ({0} files) in auto import folders. \nPlease clear the following folders: \n{1}", filesInAutoImportFolder, ConfigAutoImport.I.AutoImportFolders.Where(x => !DirectoryHelper.NotExistOrEmpty(x)).AggregateToStr("\n"))
										: string.Format("Слишком много файлов ({0} файлов) в папках авто импорта. \nПожалуйста, очистите следующие папки: \n{1}", filesInAutoImportFolder, ConfigAutoImport.I.AutoImportFolders.Where(x => !DirectoryHelper.NotExistOrEmpty(x)).AggregateToStr("\n")));
							}, DispatcherPriority.Normal);
					}
				}
				catch(UnauthorizedAccessException)// может участок папки HEM недоступен
				{
				}
			}

			int handsAutoImported;
			if(ConfigAutoImport.I.EnableImportFromSideTracker && ConfigAutoImport.I.SideDatabaseName != null && ConfigAutoImport.I.SideTrackerService?.Value != null)
			{
				handsAutoImported = _autoImportHelper.ImportNewHandsFromSideTracker();
			}
			else
			{
				handsAutoImported = _autoImportHelper.ImportFreshHandsFromFolders();
				_autoImportHelper.Arhive();
			}

			LogSessions.AutoImport.LogMessage($"AutoImported {handsAutoImported} fresh hands");
			// Published even when zero hands were imported.
			Workflow.EventAggregator.GetEvent<InitialAutoImportIterationCompleted>().Publish(handsAutoImported);

			if(!ConfigAutoImport.I.EnableImportFromSideTracker || ConfigAutoImport.I.SideDatabaseName == null || ConfigAutoImport.I.SideTrackerService?.Value == null)
			{
				//инициализируем слежение только за папкой auto import
				this._filesWatcher = new FilesWatcherQueued(ConfigAutoImport.I.AutoImportFolders.Where(Directory.Exists), ConfigAutoImport.I.MonitorNewHandsIntervalMs, LogSessions.AutoImport, ".txt", ".xml");
				this._filesWatcher.FilesChanged += OnAutoImportFilesChanged;
				this._filesWatcher.Enabled = true;
				_uncatchedChangesTimer.Start();
				this._processRemovalTimer.Start();
			}
			else
			{
				this._threadTimer.Start();
			}
			// This timer runs in both modes.
			this._savePlayersTimer.Start();

			base.Start();

			IsStarted = true;
			LogSessions.AutoImport.LeaveMethod($"{nameof(AutoImportWorker)}.{nameof(Start)}");
			}
		}

		public override void Stop()
		{
			LogSessions.AutoImport.EnterMethod(nameof(Stop));
			lock(this._lock)
			{
			LogSessions.AutoImport.LogMessage("Auto import stopped");
			this._threadTimer?.Stop();
			this._filesWatcher?.Dispose();
			this._processRemovalTimer?.Stop();
			this._savePlayersTimer?.Stop();
			this._uncatchedChangesTimer?.Stop();
			// Writes out pending player stats so that nothing changed by auto import is lost when
			// the worker stops.
			Workflow.Get<PsdCache>().FlushChangedByAutoImport();
			base.Stop();
			IsStopping = false;
			IsStarted = false;
			}
			LogSessions.AutoImport.LeaveMethod(nameof(Stop));
		}

		void RestartAutoImport()
		{
			LogSessions.AutoImport.EnterMethod("Restart");
			// Monitor locks are reentrant, so Stop and Start can take `_lock` again on this
			// thread. Holding it across both keeps callbacks from running between them. Start then
			// rebuilds the watcher from the current folder list.
			lock(this._lock)
			{
				this.Stop();
				this.Start();
			}
			LogSessions.AutoImport.LeaveMethod("Restart");
		}

		void OnAutoImportFilesChanged(List<string> files)
		{
			// Checked again inside the lock, because shutdown may begin while the callback waits
			// for it.
			if(ApplicationHelper.IsShuttingDown)
				return;

			if(this._isProcessingAutoImportFilesChanged)
				LogSessions.AutoImport.LogMessage("Skipping OnAutoImportFilesChanged because " + nameof(this._isProcessingAutoImportFilesChanged) + " = true");

			LogSessions.AutoImport.EnterMethod(nameof(OnAutoImportFilesChanged));
			lock(this._lock)
			{
			    if(ApplicationHelper.IsShuttingDown)
				    return;

			    this._isProcessingAutoImportFilesChanged = true;

			    try
			    {
					//remove *.temp.txt
					files = files.Where(x => !AutoImportHelper.IsFileContainsTempData(x)).ToList();

					LogSessions.AutoImport.EnterMethod($"{nameof(AutoImportWorker)}.{nameof(OnAutoImportFilesChanged)}(files.count = {files.Count})");

					// GetHandsToImport turns the filtered file list into hands, and ImportNewHands
					// returns how many were imported.
					int handsAutoImported = this._autoImportHelper.ImportNewHands(this._autoImportHelper.GetHandsToImport(files));

					LogSessions.AutoImport.LeaveMethod($"{nameof(AutoImportWorker)}.{nameof(OnAutoImportFilesChanged)}; handsAutoImported = {handsAutoImported}");

					// Archives only after the removal timer has raised the flag, and never while
					// stopping or shutting down.
					if(this._processNoWatchChanges && StopRequested == false && ApplicationHelper.IsShuttingDown == false)
					{
						this._processNoWatchChanges = false;
						this._autoImportHelper.Arhive(); //This must be executed after new hands parsed, because users often overwrite files in Package directory
					}
			    }
			    finally
			    {
				    // Cleared even if the import throws.
				    this._isProcessingAutoImportFilesChanged = false;
			    }
			}
			LogSessions.AutoImport.LeaveMethod(nameof(OnAutoImportFilesChanged));
		}

		void OnCheckHandsTimerEllapsed()
		{
			if(ApplicationHelper.IsShuttingDown)
				return;

			LogSessions.AutoImport.EnterMethod(nameof(OnCheckHandsTimerEllapsed));
			lock(this._lock)
			{
			    if(ApplicationHelper.IsShuttingDown)
				    return;

			    // Polls the side tracker only in side-tracker mode with a database name and a
			    // service value set, and only when no stop is requested.
			    if(!StopRequested && ConfigAutoImport.I.EnableImportFromSideTracker && ConfigAutoImport.I.SideDatabaseName != null)
			    {
				    if(ConfigAutoImport.I.SideTrackerService?.Value != null)
					    this._autoImportHelper.ImportNewHandsFromSideTracker();
			    }
			}
			LogSessions.AutoImport.LeaveMethod(nameof(OnCheckHandsTimerEllapsed));
		}

		void OnRemovalCheckTimerElapsed()
		{
			if(ApplicationHelper.IsShuttingDown)
				return;

			if(StopRequested)
				return;

			// Only raises a flag; the archive itself runs in the next OnAutoImportFilesChanged.
			this._processNoWatchChanges = true;
		}

		void OnSavePlayersTimerEllapsed()
		{
			LogSessions.AutoImport.EnterMethod(nameof(OnSavePlayersTimerEllapsed));

			// Skipped during a stop request, since Stop flushes the cache itself.
			if(!StopRequested)
				Workflow.Get<PsdCache>().FlushChangedByAutoImport();

			LogSessions.AutoImport.LeaveMethod(nameof(OnSavePlayersTimerEllapsed));
		}

		void OnConfigAutoImportChanged()
		{
			LogSessions.AutoImport.EnterMethod($"{nameof(AutoImportHelper)}.{nameof(OnConfigAutoImportChanged)}");

			// Only a fully started worker is restarted, because IsStarted is false during Start.
			if(IsStarted)
			{
				if(DispatcherHelper.IsMainThread())
				{
					Task.Factory.StartNew(RestartAutoImport); //Задача должна выполняться в фоне, если выполняется в главном потоке - клиент зависнет.
				}
				else
					RestartAutoImport();
			}

			// The telemetry property is updated whether or not the worker is running.
			if(ConfigAutoImport.I.EnableImportFromSideTracker && ConfigAutoImport.I.SideTrackerService.Value != null)
				Telemetric.SetContextProperty(TeleProperties.SideTrackerDatabase, SideTrackersHelper.GetSideTracker(ConfigAutoImport.I.SideTrackerService.Value));
			LogSessions.AutoImport.LeaveMethod($"{nameof(AutoImportHelper)}.{nameof(OnConfigAutoImportChanged)}");
		}

		void AddNewDirectoriesToMonitor()
		{
			lock(this._lock)
			{
			    if(ApplicationHelper.IsShuttingDown)
				    return;

			    // Relies on the watcher created by Start in folder mode. It adds folders that now
			    // exist and are not yet monitored, for example a folder created after startup.
			    foreach(string directory in ConfigAutoImport.I.AutoImportFolders.Where(Directory.Exists).Where(a => !this._filesWatcher.IsDirectoryMonitored(a)))
			    {
				    LogSessions.AutoImport.LogMessage(string.Format("ADD NEW DIRECTORY TO MONITOR: {0}", directory));
				    this._filesWatcher.AddDirectoryToMonitor(directory);
			    }
			}
		}
	}
}
