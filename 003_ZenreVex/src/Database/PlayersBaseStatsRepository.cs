/*
 * Keeps per-player counters (VPIP, PFR and limp cases and opportunities, plus hands) in memory,
 * keyed by a nickname-and-room string, and writes changes back to the database in batches. Load
 * fills Players from the players table, then sets IsLoaded, raises Loaded, publishes a
 * PlayerBaseStatsLoaded event and records a telemetry metric. LoadInBackground runs Load on a
 * task, and WaitLoadingPlayers blocks on that task. UpdateBaseStats increments one player's
 * counters and queues the player for an insert or an update, and FlushChanges executes both
 * queues. Get and GetMostGrinder read the same map.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Telemetry;
using Npgsql;

namespace ZenreVex.Database
{
    public partial class PlayersBaseStatsRepository
    {
        /// <summary>
        /// Set to true only near the end of a Load that got through the query.
        /// </summary>
        private bool isLoaded;
        public bool IsLoaded { [MethodImpl(MethodImplOptions.NoInlining)] get { return isLoaded; } [MethodImpl(MethodImplOptions.NoInlining)] set { isLoaded = value; } }
        private EventHandler loaded;
        /// <summary>
        /// Subscribing and unsubscribing use a compare-exchange loop: it retries until the field
        /// still holds the delegate it read, so concurrent callers do not overwrite each other's
        /// handlers.
        /// </summary>
        public event EventHandler Loaded { [MethodImpl(MethodImplOptions.NoInlining)] add { EventHandler eventHandler = loaded; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref loaded, (EventHandler)Delegate.Combine(eventHandler2, value), eventHandler); } while (eventHandler != eventHandler2); } [MethodImpl(MethodImplOptions.NoInlining)] remove { EventHandler eventHandler = loaded; EventHandler eventHandler2; do { eventHandler2 = eventHandler; eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref loaded, (EventHandler)Delegate.Remove(eventHandler2, value), eventHandler); } while (eventHandler != eventHandler2); } }
        /// <summary>
        /// Get, Load and UpdateBaseStats dereference this map, so it must be assigned before any of
        /// them runs.
        /// </summary>
        public Dictionary<string, Player> Players;

        /// <summary>
        /// Players whose counters changed and already have a stored row are queued here until
        /// FlushChanges.
        /// </summary>
        private UpdatePlayersCash updatePlayersBaseStats;
        /// <summary>
        /// Players first seen during import are queued here until FlushChanges.
        /// </summary>
        private InsertPlayersCash insertPlayersBaseStats;
        /// <summary>
        /// LoadInBackground sets this, and its continuation clears it to null once Load has
        /// finished.
        /// </summary>
        public Task LoadingTask;


        #region Public methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaseStats Get(string nickname, Rooms room)
        {
            // The key is built the same way as in Load and UpdateBaseStats, so all three address
            // the same entries.
            Player player = Players.GetValue(new NicknameRoom { Nickname = nickname, Room = room }.ToStr());

            if (player == null)
                return null;

            return player.BaseStats;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task LoadInBackground()
        {
            // LoadingTask holds the continuation, not the Load task itself. The continuation
            // clears the field and then calls GetResult, which rethrows any Load exception, so the
            // returned task still faults on failure.
            return LoadingTask = Task.Factory.StartNew(Load).ContinueWith(a => { LoadingTask = null; a.GetAwaiter().GetResult(); });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitLoadingPlayers()
        {
            Stopwatch sw = null;
            try
            {
                // A null task means no background load was started or it has already completed, so
                // the method returns at once.
                if (LoadingTask != null)
                {
                    LogSessions.Main.EnterMethod("WaitingForLoadingPlayers");
                    sw = Stopwatch.StartNew();
                    LoadingTask.Wait();
                    sw.Stop();

                    LogSessions.Main.LeaveMethod($"WaitingLoadingPlayers {sw.ElapsedMilliseconds}ms");
                }
            }
            catch (AggregateException e)
            {
                // Wait wraps failures in an AggregateException. Rethrowing the first inner
                // exception lets callers catch the LoadingBaseStatsException from Load directly.
                throw e.InnerExceptions.First();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Load()
        {
            // With this setting on, Players stays as it is, IsLoaded stays false and Loaded is not
            // raised.
            if (Settings.CurrentSettings.DontLoadPlayerBaseStats)
            {
                return;
            }

            Logger.Main.EnterMethod("PlayersBaseStatsRepository.Load");

            int wrongPlayersCount = 0;

            try
            {
                using(NpgsqlConnection connection = ConnectionProvider.GetOpened())
                using (NpgsqlCommand command = new NpgsqlCommand("SELECT * FROM players", connection))
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    // Columns are read by position: 1 is the room, 2 is the nickname, and 3 to 8
                    // are the counters in the order assigned below. Column 0 is not read.
                    while (reader.Read())
                    {
                        // A failing row, such as a bad cast or a key already in Players, is logged
                        // and counted, and the loop moves on to the next row.
                        try
                        {
                            Players.Add(new NicknameRoom { Room = (Rooms)reader[1], Nickname = (string)reader[2] }.ToStr(), new Player
                            {
                                Room = (Rooms)reader[1],
                                Nickname = (string)reader[2],
                                BaseStats = new BaseStats
                                {
                                    VpipCases = reader[3].ToInt(),
                                    PfrCases = reader[4].ToInt(),
                                    VpipOpps = reader[5].ToInt(),
                                    LimpCases = reader[6].ToInt(),
                                    LimpOpps = reader[7].ToInt(),
                                    Hands = reader[8].ToInt(),
                                }
                            });
                        }
                        catch (Exception e)
                        {
                            Logger.Main.LogExceptionUnique("failed to load player's base stats", e);
                            wrongPlayersCount++;
                        }
                    }
                }

                Logger.Main.LogMessage("Loaded players base stats: {0}, errors = {1}", Players.Count, wrongPlayersCount);

                IsLoaded = true;
                loaded.Invoke(this, new EventArgs());
                Workflow.EventAggregator.GetEvent<PlayerBaseStatsLoaded>().Publish(Players.Count);
                Telemetric.Main.TrackMetric(TeleMetrics.PlayersInDatabaseCount, Players.Count);
            }
            catch (Exception ex)
            {
                Logger.Main.LogException("loading players failed", ex);
                // Any failure outside the per-row handler is wrapped. When Load runs in the
                // background, this exception reaches callers through WaitLoadingPlayers.
                throw new LoadingBaseStatsException("Failed to load players base stats(Vpip, pfr etc.) from database.", ex);
            }
            finally
            {
                Logger.Main.LeaveMethod("PlayersBaseStatsRepository.Load");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateBaseStats(PlayerLightParseData baseStatsData, Rooms room)
        {
            UpdateBaseStats(baseStatsData.Nickname, room,
                baseStatsData.DidVpip, baseStatsData.DidPfr, baseStatsData.HadVpipOpp,
                baseStatsData.DidLimp, baseStatsData.HadLimpOpp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateBaseStats(string nickname, Rooms room, bool didVpip, bool didPfr, bool vpipOpp, bool didLimp, bool limpOpp)
        {
            try
            {
                NicknameRoom nr = new NicknameRoom {Nickname = nickname};

                Player player;
                string key;
                nr.Room = room;
                key = nr.ToStr();
                // For a new pair, the counters are applied, the player is queued for insert and
                // the player is added to the map, so later calls for the same pair take the update
                // branch.
                if (!Players.TryGetValue(key, out player))
                {
                    player = new Player() { Room = room, Nickname = nickname };
                    UpdateBaseStatsForPlayer(player, didVpip, didPfr, vpipOpp, didLimp, limpOpp);
                    insertPlayersBaseStats.Add(player);
                    Players.Add(key, player);
                }
                else
                {
                    UpdateBaseStatsForPlayer(player, didVpip, didPfr, vpipOpp, didLimp, limpOpp);
                    updatePlayersBaseStats.Add(player);
                }


            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so one bad record does not stop the
                // import.
                LogSessions.Import.LogExceptionUnique("in UpdateBaseStats " + nickname + ", " + room,
                    ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlushChanges()
        {
            // Inserts run before updates, so new players have rows before any queued updates for
            // them are written.
            insertPlayersBaseStats.Execute();
            updatePlayersBaseStats.Execute();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateBaseStatsForPlayer(Player player, bool didVpip, bool didPfr, bool vpipOpp, bool didLimp, bool limpOpp)
        {
            // Each call records one hand, and each true flag adds 1 to its counter. For example,
            // didVpip true, didPfr false and vpipOpp true raise VpipCases and VpipOpps by 1, leave
            // PfrCases unchanged and raise Hands by 1.
            player.BaseStats.VpipCases += didVpip ? 1 : 0;
            player.BaseStats.PfrCases += didPfr ? 1 : 0;
            player.BaseStats.VpipOpps += vpipOpp ? 1 : 0;
            player.BaseStats.LimpCases += didLimp ? 1 : 0;
            player.BaseStats.LimpOpps += limpOpp ? 1 : 0;

            player.BaseStats.Hands++;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Player GetMostGrinder()
        {
            // Returns the loaded player with the largest Hands count.
            return Players.Values.WithMaxValue(x => x.BaseStats.Hands);
        }

        #endregion
    }
}
