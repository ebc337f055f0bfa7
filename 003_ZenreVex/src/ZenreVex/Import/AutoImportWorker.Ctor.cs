using System;
using Common;
using Common.CompositeEvents;
using ZenreVex.Config;
using ZenreVex.Database;
using Timer = System.Timers.Timer;

namespace ZenreVex.Import
{
	public partial class AutoImportWorker
	{
		/// <summary>
		/// The auto import's timers, at the intervals of ConfigAutoImport: polling the side tracker, saving the players,
		/// archiving what the watcher can't see, and watching folders created after the start; restarted when
		/// ConfigAutoImport changes.
		/// </summary>
		public AutoImportWorker()
		{
			this._lock = new object();
			this._autoImportHelper = new AutoImportHelper(Workflow.Get<IRegHelper>(), Workflow.Get<PlayersBaseStatsRepository>());
			this._threadTimer = NewTimer(ConfigAutoImport.I.MonitorNewHandsIntervalMs, OnCheckHandsTimerEllapsed);
			this._savePlayersTimer = NewTimer(ConfigAutoImport.I.SavePlayersIntervalMs, OnSavePlayersTimerEllapsed);
			this._processRemovalTimer = NewTimer(ConfigAutoImport.I.ArchiveHandsIntervalMs, OnRemovalCheckTimerElapsed);
			this._uncatchedChangesTimer = NewTimer(ConfigAutoImport.I.DirectoryCreationMonitorIntervalSec * 1000, AddNewDirectoriesToMonitor);

			Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigAutoImport>>().Subscribe(x => OnConfigAutoImportChanged());
		}

		static Timer NewTimer(int intervalMs, Action onElapsed)
		{
			var timer = new Timer(Math.Max(intervalMs, 1));
			timer.Elapsed += (s, e) => onElapsed();
			return timer;
		}
	}
}
