/*
 * Tracks the outcome of a light hand-history import and turns it into progress figures, log lines
 * and telemetry. The importer calls the On* methods. OnStarted restarts the stopwatch, the
 * per-item methods increment the public counters, and OnStopped or OnCompleted stop the clock,
 * raise their event, log, and report speed, hand and error totals. Speed, ProgressPercents and
 * ProgressDetails are computed on each read from the counters and the elapsed time.
 */
using Common;
using ZenreVex.Telemetry;
using System;
using System.Diagnostics;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using System.Runtime.CompilerServices;
using Gurock.SmartInspect;

namespace ZenreVex.Import
{
	public class LightImportObserver : ILightImportObserver, IProgressProvider
	{
		private string _curOperationDescription;
		private bool _performingProgressless;
		private int _filesToImportCount;
		public int HandsProcessedCount;
		public int DuplicatesCount;
		public int ErrorsCount;
		public int FilesProcessedCount;
		public int OutDatedCount;

		public Stopwatch Clock = new Stopwatch();
		public bool IsCompleted;

		public int FilesToImportCount { get => _filesToImportCount; set => _filesToImportCount = value; }

		public double Speed
		{
			get
			{
				// The guard avoids dividing by zero before the clock has run. For example, 300
				// hands over 60 seconds gives 5 hands per second.
				if (ElapsedTime.TotalSeconds > 0)
					return HandsProcessedCount / ElapsedTime.TotalSeconds;

				return 0;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnPreviewStarted()
		{
			Started();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnStarted()
		{
			Clock.Restart();

			LogSessions.Import.LogMessage("Light import STARTED");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnPreviewStopped()
		{
			Stopping();
			LogSessions.Import.LogMessage("STOPIING light import");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnStopped()
		{
			Clock.Stop();
			Stopped();
			LogSessions.Import.LogMessage("Light import STOPPED");
			// Speed is read after Clock.Stop, so the reported rate uses the elapsed time frozen at
			// the moment of stopping.
			Telemetric.TrackEvent(TeleEvents.LightImportStopped,
				TeleMetrics.HandsPerSecond, Speed,
				TeleMetrics.TotalHands, HandsProcessedCount,
				TeleMetrics.ErrorsCount, ErrorsCount);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnCompleted()
		{
			Clock.Stop();
			// IsCompleted is set before Completed is raised, so handlers already see it as true.
			IsCompleted = true;
			Completed();
			LogSessions.Import.LogMessage("Light import COMPLETED");
			Telemetric.TrackEvent(TeleEvents.LightImportCompleted,
				TeleMetrics.HandsPerSecond, Speed,
				TeleMetrics.TotalHands, HandsProcessedCount,
				TeleMetrics.ErrorsCount, ErrorsCount);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnDuplicate(HandLightParseResult handLight)
		{
			DuplicatesCount++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnOutdatedHand(HandLightParseResult handLight)
		{
			OutDatedCount++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnError(string hh)
		{
			ErrorsCount++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnHandImported(HandLightParseResult handLight)
		{
			HandsProcessedCount++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnFileProcessed(string filePath)
		{
			FilesProcessedCount++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]public void OnOperationChanged()
		{
			CurrentOperationChanged();
		}

		public event Action Started;

		/// <summary>
		/// Stopping and Stopped start with an empty handler, so raising them needs no null check.
		/// Started, Completed, Changed and CurrentOperationChanged have no such default.
		/// </summary>
		public event Action Stopping = delegate { };

		public event Action Stopped = delegate { };

		public event Action Completed;

		public event Action Changed;

		public string CurrentOperationDescription { get => _curOperationDescription; set => _curOperationDescription = value; }
		public bool PerformingProgresslessOperation { get => _performingProgressless; set => _performingProgressless = value; }

		public event Action CurrentOperationChanged;

		/// <summary>
		/// The 100d literal makes the division floating-point, so 3 of 12 files gives 25. When
		/// FilesToImportCount is 0, the result is NaN or infinity rather than an exception.
		/// </summary>
		public virtual double ProgressPercents => FilesProcessedCount * 100d / FilesToImportCount;

		public virtual string ProgressDetails
		{
			get
			{
				// ret starts as null, and string concatenation treats null as empty. The file part
				// appears only when the total is known, and duplicates and outdated hands only
				// when non-zero, giving something like "3/12 files, 500 hands, 42 hands/s".
				string ret = null;
				if (FilesToImportCount > 0)
					ret += $"{FilesProcessedCount}/{FilesToImportCount} {ZenreVex.Properties.MainWindow.Files}, ";

				ret += $"{HandsProcessedCount} {ZenreVex.Properties.MainWindow.Hands}, ";

				ret += $"{Speed.Rounded(0)} {ZenreVex.Properties.MainWindow.HandsPerSecond}";

				if (DuplicatesCount > 0)
					ret += $", {DuplicatesCount} {ZenreVex.Properties.MainWindow.Duplicates}";

				if (OutDatedCount > 0)
					ret += $", {OutDatedCount} {ZenreVex.Properties.MainWindow.OutDated}";

				return ret;
			}
		}
		public TimeSpan ElapsedTime => Clock.Elapsed;
	}
}
