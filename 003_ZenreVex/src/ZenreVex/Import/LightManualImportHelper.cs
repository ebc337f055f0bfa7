using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Common;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
	/// <summary>
	/// The manual import: each hand history of the files (or given as text) is read by the light parse and stored in
	/// the database with the players' base stats; the stats are built afterwards from the hands not built yet, so the
	/// hands are stored with import number 0, never the current one (see UnbuiltHandsProvider). A hand that can't be
	/// parsed is reported as an error and the import goes on; hands already in the database are duplicates, hands
	/// played before minDatePlayed are outdated.
	/// </summary>
	public class LightManualImportHelper : IDisposable
	{
		private readonly LightImportObserver _observer;
		private readonly CancellationToken _cancellationToken;
		private readonly DateTime _minDatePlayed;
		private readonly SaveHandLightServiceCopyIn _saveService = new SaveHandLightServiceCopyIn(0);
		private readonly PlayersBaseStatsRepository _playersBaseStatsRepository = Workflow.Get<PlayersBaseStatsRepository>();
		private readonly HashSet<(Rooms, long)> _importedHands = new HashSet<(Rooms, long)>();
		private DateTime _minImportedDatePlayed = DateTime.MaxValue;
		private DateTime _maxImportedDatePlayed = DateTime.MinValue;
		private int _importedCount;

		public LightManualImportHelper(LightImportObserver observer, CancellationToken cancellationToken, DateTime minDatePlayed)
		{
			_observer = observer;
			_cancellationToken = cancellationToken;
			_minDatePlayed = minDatePlayed;
		}

		public int ImportFromFiles(IEnumerable<string> files)
		{
			foreach (var file in files)
			{
				foreach (var hh in HandsFromFilesProvider.GetHhFromFile(file))
				{
					if (_cancellationToken.IsCancellationRequested)
						return _importedCount;

					Import(hh.Hh, hh.Strokes);
				}

				_observer.OnFileProcessed(file);
			}

			return _importedCount;
		}

		public int ImportFromHandHistory(IEnumerable<string> handHistories)
		{
			foreach (var hh in handHistories)
			{
				if (_cancellationToken.IsCancellationRequested)
					break;

				Import(new StringBuilder(hh), null);
			}

			return _importedCount;
		}

		private void Import(StringBuilder hh, List<string> strokes)
		{
			var hand = ParseLightHelper.ParseLightOrCatch(hh, strokes);
			if (hand == null)
			{
				_observer.OnError(hh.ToString());
				return;
			}

			if (hand.DatePlayed < _minDatePlayed)
			{
				_observer.OnOutdatedHand(hand);
				return;
			}

			if (!_importedHands.Add((hand.Room, hand.GameNumber)) || DatabaseService.DatabaseContainsHand(hand.GameNumber, hand.Room))
			{
				_observer.OnDuplicate(hand);
				return;
			}

			_saveService.Write(hand);
			hand.PlayersParseData.ForEach(x => _playersBaseStatsRepository.UpdateBaseStats(x, hand.Room));

			var datePlayed = hand.DatePlayed ?? DateTime.Now;
			if (datePlayed < _minImportedDatePlayed)
				_minImportedDatePlayed = datePlayed;
			if (datePlayed > _maxImportedDatePlayed)
				_maxImportedDatePlayed = datePlayed;

			_importedCount++;
			_observer.OnHandImported(hand);
		}

		public void Dispose()
		{
			_saveService.Dispose();
			_playersBaseStatsRepository.FlushChanges();

			if (_maxImportedDatePlayed != DateTime.MinValue && DatabaseService.MaxDatePlayed < _maxImportedDatePlayed)
				DatabaseService.MaxDatePlayed = _maxImportedDatePlayed;
			if (_minImportedDatePlayed != DateTime.MaxValue && DatabaseService.MinDatePlayed > _minImportedDatePlayed)
				DatabaseService.MinDatePlayed = _minImportedDatePlayed;
		}
	}
}
