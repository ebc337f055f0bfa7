using System;
using System.Diagnostics;
using System.Threading;
using ZenreVex.Common;

namespace ZenreVex.RangeResearch
{
	/// <summary>
	/// Follows the building of a range report (finding the players, loading their data, saving the result)
	/// and shows its progress in the report's progress view.
	/// </summary>
	public class RangeReportBuildObserver : IRangeReportBuildObserver, IProgressProvider
	{
		private readonly int playersToProcess;
		private readonly Stopwatch clock = new Stopwatch();
		private int playersProcessedWhileFinding;
		private int playersFound;
		private int loadedPlayers;
		private bool isLoadingData;

		/// <param name="playersToProcess">How many players the search looks through (those in the database).</param>
		public RangeReportBuildObserver(int playersToProcess)
		{
			this.playersToProcess = playersToProcess;
		}

		public int PlayersProcessedWhileFinding => playersProcessedWhileFinding;

		public int PlayersFound => playersFound;

		public int LoadedPlayers => loadedPlayers;

		public TimeSpan ElapsedTime => clock.Elapsed;

		public string CurrentOperationDescription { get; private set; }

		public bool PerformingProgresslessOperation { get; private set; }

		public double ProgressPercents
		{
			get
			{
				if (isLoadingData)
					return playersFound == 0 ? 0 : (double)loadedPlayers / playersFound * 100;

				return playersToProcess == 0 ? 0 : Math.Min(100, (double)playersProcessedWhileFinding / playersToProcess * 100);
			}
		}

		public string ProgressDetails => isLoadingData
			? $"{loadedPlayers}/{playersFound} {Properties.RangeResearch.PlayersLoaded}"
			: $"{playersProcessedWhileFinding}/{playersToProcess} {Properties.RangeResearch.PlayersProcessed}, {playersFound} {Properties.RangeResearch.PlayersFound}";

		public event Action CurrentOperationChanged = delegate { };

		public event Action Started = delegate { };

		public event Action Completed = delegate { };

		public event Action Changed = delegate { };

		public void OnFindingPlayersStarted()
		{
			clock.Restart();
			SetOperation(Properties.RangeResearch.FindingPlayers, false);
			Started();
		}

		public void OnFindingPlayerProcessed()
		{
			Interlocked.Increment(ref playersProcessedWhileFinding);
			Changed();
		}

		public void OnPlayerFound()
		{
			Interlocked.Increment(ref playersFound);
			Changed();
		}

		public void OnFindingPlayersCompleted()
		{
			Changed();
		}

		public void OnLoadingDataStarted()
		{
			isLoadingData = true;
			SetOperation(Properties.RangeResearch.BuildingData, false);
		}

		public void OnPlayersDataLoaded()
		{
			Interlocked.Increment(ref loadedPlayers);
			Changed();
		}

		public void OnLoadingDataCompleted()
		{
			Changed();
		}

		public void OnSavingStarted()
		{
			SetOperation(Properties.RangeResearch.SavingResults, true);
		}

		public void OnSavingCompleted()
		{
			clock.Stop();
			PerformingProgresslessOperation = false;
			Completed();
		}

		private void SetOperation(string description, bool progressless)
		{
			CurrentOperationDescription = description;
			PerformingProgresslessOperation = progressless;
			CurrentOperationChanged();
		}
	}
}
