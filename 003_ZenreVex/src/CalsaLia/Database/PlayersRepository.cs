/*
 * Keeps an in-memory cache of per-player hand data, keyed by nickname and room, that other code
 * queries for lookups and activity rankings. Load or Reload fills the cache from the player_pdi
 * table, and UpdatePlayers merges each new hand into it. A single lock object guards the list, the
 * dictionary and the two hand counters. The list and the dictionary hold the same PlayerHandsData
 * objects: the dictionary gives lookup by key, and the list gives an order for sorting and
 * enumeration.
 */
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Telemetry;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Common;
using static Common.Workflow;

namespace ZenreVex.Database
{
	public partial class PlayersRepository
	{
		#region Fields and properies
		private List<PlayerHandsData> Players = new List<PlayerHandsData>();
		private Dictionary<NicknameRoom, PlayerHandsData> PlayersDictionary = new Dictionary<NicknameRoom, PlayerHandsData>();
		private object PlayersLock = new object();
		public event Action<PlayerHandsData> PlayerUpdated;

		public bool IsLoaded;

		public int TourneyHandsCount = 0;
		public int CashHandsCount = 0;

		/// <summary>
		/// Ties count as cash, so an empty repository (0 and 0) reports true.
		/// </summary>
		public bool CashHandsMoreThanTournaments => CashHandsCount >= TourneyHandsCount;

		/// <summary>
		/// Reads the dictionary without taking PlayersLock, unlike GetPlayersCount.
		/// </summary>
		public int PlayersCount => PlayersDictionary.Values.Count;
		#endregion

		#region Load/Reload
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Load()
		{
			// IsLoaded is set only after Reload returns, so WaitUntilLoaded callers see a fully
			// built cache.
			Reload();
			IsLoaded = true;

			List<PlayerHandsData> mostActivePlayers = GetMostActivePlayers(3).ToList();

			if (mostActivePlayers.Count == 0)
				return;

			Telemetric.Main.TrackMetric(TeleMetrics.FirstActivePlayerHandsCount, mostActivePlayers[0].HandsCount);
			// Missing ranks report 0; with two players, the third metric is 0.
			Telemetric.Main.TrackMetric(TeleMetrics.SecondActivePlayerHandsCount, mostActivePlayers.Count > 1 ? mostActivePlayers[1].HandsCount : 0);
			Telemetric.Main.TrackMetric(TeleMetrics.ThirdActivePlayerHandsCount, mostActivePlayers.Count > 2 ? mostActivePlayers[2].HandsCount : 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] private void OnStatisticsCleared(object sender) => Reload();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Reload()
		{
			// lockTaken makes the finally block release the monitor only if Enter actually
			// acquired it.
			object lockObject = PlayersLock;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(lockObject, ref lockTaken);
				Players.Clear();
				PlayersDictionary.Clear();
				TourneyHandsCount = 0;
				CashHandsCount = 0;

				// Each row maps room_id and nickname to the key and deserializes the
				// winnings_summary bytes. Rows sharing a key are merged into the first object
				// through Add.
				foreach (PlayerHandsData playerHandsData in "select room_id, nickname, winnings_summary from player_pdi".ExecuteQuery(dr =>
				{
					PlayerHandsData players = new PlayerHandsData
					{
						Player = dr[1].ToString().ToNicknameRoom((Rooms)dr[0].ToInt()),
						WinningsSummary = ((byte[])dr[2]).Deserialize<PlayerWinningsSummary>()
					};
					return players;

				}))
				{
					PlayerHandsData player;
					if (PlayersDictionary.TryGetValue(playerHandsData.Player, out player))
						player.Add(playerHandsData);
					else
						PlayersDictionary.Add(playerHandsData.Player, playerHandsData);

					// Totals are summed from every row's summaries, including rows merged into an
					// existing player.
					TourneyHandsCount += playerHandsData.WinningsSummary.TournamentsWinData.HandsCount;
					CashHandsCount += playerHandsData.WinningsSummary.CashWinData.HandsCount;
				}

				// The list is rebuilt from the dictionary, so it holds one entry per merged
				// player.
				Players = PlayersDictionary.Values.ToList();

				// Subscribers are notified while the lock is still held. PlayerUpdated is not
				// raised here.
				EventAggregator.GetEvent<PlayersrRepositoryReloaded>().Publish(this);
				return Players.Count;
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(lockObject);
			}
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<PlayerHandsData> GetMostActivePlayers(int count)
		{
			lock (PlayersLock)
			{
				// Sorts the shared list in place by descending hand count, which also changes the
				// order GetAllPlayers yields.
				Players.SortBy(x => -x.HandsCount);
				return Players.Take(count);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PlayerHandsData GetPlayer(NicknameRoom player)
		{
			lock (PlayersLock)
				return PlayersDictionary.GetValue(player);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PlayerHandsData GetMostActivePlayer()
		{
			lock (PlayersLock)
				return Players.WithMaxValue(x => x.HandsCount);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NicknameRoom GetMostActivePlayer(IEnumerable<NicknameRoom> players) => players.WithMaxValue(a => GetPlayer(a)?.HandsCount ?? 0);

		#region Get
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<PlayerHandsData> GetAllPlayers()
		{
			lock (PlayersLock)
			{
				// The lock stays held while the caller enumerates, until the iterator completes or
				// is disposed.
				foreach (PlayerHandsData item in Players)
					yield return item;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetPlayersCount()
		{
			object lockObject = PlayersLock;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(lockObject, ref lockTaken);
				return Players.Count;
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(lockObject);
			}
		}
		#endregion

		#region Load data
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdatePlayers(Hand hand)
		{
			object lockObject = PlayersLock;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(lockObject, ref lockTaken);
				foreach (PlayerInHand player in hand.Players)
				{
					// The same nickname in different rooms gives separate keys.
					NicknameRoom playerNickRoom = player.Nickname.ToNicknameRoom(hand.Room);

					PlayerHandsData playerHandsData = PlayersDictionary.GetValue(playerNickRoom);
					if (playerHandsData == null)
					{
						// A first sighting adds one object to both collections so they stay in
						// step.
						playerHandsData = new PlayerHandsData
						{
							Player = playerNickRoom,
							WinningsSummary = PlayerWinningsSummary.FromPlayerInHand(player, hand)
						};

						Players.Add(playerHandsData);
						PlayersDictionary.Add(playerNickRoom, playerHandsData);
					}
					else
						playerHandsData.Add(new PlayerHandsData
						{
							Player = playerNickRoom,
							WinningsSummary = PlayerWinningsSummary.FromPlayerInHand(player, hand)
						});

					// Fires for new and existing players alike, inside the lock.
					PlayerUpdated?.Invoke(playerHandsData);

					// Counters rise once per seated player, so a six-player cash hand adds six to
					// CashHandsCount.
					if (hand.IsTourney)
						TourneyHandsCount++;
					else
						CashHandsCount++;
				}
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(lockObject);
			}
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsPlayer(NicknameRoom player)
		{
			object lockObject = PlayersLock;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(lockObject, ref lockTaken);
				return PlayersDictionary.ContainsKey(player);
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(lockObject);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WaitUntilLoaded()
		{
			// Blocks the calling thread, polling every 10 ms until Load has finished.
			while (!IsLoaded)
				Thread.Sleep(10);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStatisticsCleared()
		{
			LogSessions.Main.EnterMethod("PlayersRepository.OnStatisticsCleared");
			object lockObject = PlayersLock;
			bool lockTaken = false;
			try
			{
				// Empties both collections but leaves TourneyHandsCount, CashHandsCount and
				// IsLoaded as they were.
				Monitor.Enter(lockObject, ref lockTaken);
				Players.Clear();
				PlayersDictionary.Clear();
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(lockObject);
			}
			LogSessions.Main.LeaveMethod("PlayersRepository.OnStatisticsCleared");
		}
	}
}
