/*
 * Runs a SQL string and streams the rows as objects. Each method opens its own connection and
 * wraps the reader in CancelableDataReaderProxy. Both expect column 0 to be an id, column 1 a room
 * number and column 2 the hand history text. They are iterators, so the query runs only when the
 * result is enumerated. The connection stays open until enumeration ends or the enumerator is
 * disposed. A row that fails to convert is skipped rather than ending the stream.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Import.Entities;
using ZenreVex.ParseAndProcess;
using Npgsql;

namespace ZenreVex.Database
{
    public static partial class QueryExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<Hand> ExecuteGetHands(this string q)
        {
            using (var connection = ConnectionProvider.GetOpened())
            {
                var command = new NpgsqlCommand(q, connection);

                using (CancelableDataReaderProxy proxy = new CancelableDataReaderProxy(command.ExecuteReader(), command))
                {
                    while (proxy.Dr.Read())
                    {
                        Hand hand = null;

                        try
                        {
                            // Column 1 is cast to the Rooms enum and the fourth argument is passed
                            // as null. Any exception here is swallowed without logging, so a bad
                            // row simply disappears from the results.
                            hand = Hand.FromDatabaseHh(proxy.Dr[0].ToInt(), (ZenreVex.Poker.Rooms)proxy.Dr[1].ToInt(), proxy.Dr[2].ToString(), null);
                        }
                        catch
                        {

                        }

                        // A row is also dropped when FromDatabaseHh returns null without throwing.
                        if (hand != null)
                        { yield return hand; }

                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<HandHistoryFromDb> ExecuteHandHistoriesFromDb(this string q)
        {
            using (var connection = ConnectionProvider.GetOpened())
            {
                var command = new NpgsqlCommand(q, connection);

                using (CancelableDataReaderProxy proxy = new CancelableDataReaderProxy(command.ExecuteReader(), command))
                {
                    while (proxy.Dr.Read())
                    {
                        HandHistoryFromDb handHistoryFromDb = null;

                        try
                        {
                            // The direct (string) cast throws InvalidCastException for a NULL
                            // hand-text column. That exception is caught below, so such a row is
                            // logged and skipped.
                            handHistoryFromDb = new HandHistoryFromDb((string)proxy.Dr[2], proxy.Dr[0].ToInt(),
                                (ZenreVex.Poker.Rooms)proxy.Dr[1].ToInt());
                        }
                        catch (System.Exception e)
                        {
                            Common.LogSessions.Database.LogExceptionUnique("in ExecuteHandHistoriesFromDb", e);
                        }

                        if (handHistoryFromDb != null)
                        {
                            yield return handHistoryFromDb;
                        }
                    }
                }
            }
        }
    }
}
