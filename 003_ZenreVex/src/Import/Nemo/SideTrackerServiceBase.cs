/*
 * Reads hand histories from a side tracker's PostgreSQL database for import, one string per row.
 * Subclasses supply the SQL text, the table that marks their schema and the newest hand id. This
 * base class opens the connection from ServerConnection and DatabaseName and runs the queries.
 * GetNewHands keeps LastImportedHandId between calls, so each call returns only hands added since
 * the previous one.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Import;
using Npgsql;
using System;
using System.Collections.Generic;

namespace ZenreVex.Database
{
    public abstract partial class SideTrackerServiceBase : ISideTrackerService
    {
        string databaseName;
        ServerConnection serverConnection;

        public string DatabaseName
        {
            get
            {
                return this.databaseName;
            }

            set
            {
                this.databaseName = value;
            }
        }

        public ServerConnection ServerConnection
        {
            get
            {
                return this.serverConnection;
            }

            set
            {
                this.serverConnection = value;
            }
        }

        /// <summary>
        /// Zero means nothing has been imported yet, so the first GetNewHands call only records the
        /// current newest id.
        /// </summary>
        public int LastImportedHandId = 0;

        public virtual IEnumerable<string> GetNewHands()
        {
            int databaseLastHandId = GetLastHandIdInDatabase();
            // A gap of more than 50 hands is logged as an error, and those hands are skipped while
            // the marker still advances. For example, a marker of 100 and a database id of 160
            // logs the error, yields nothing and sets the marker to 160.
            if (databaseLastHandId - LastImportedHandId > 50)
            {
                LogSessions.AutoImport.LogErrorUnqiue("Trying to autoimport from side tracker it is importing hands", "aisidetracker");
            }
            else if (LastImportedHandId > 0)
            {
                var query = GetNewHandsQuery(LastImportedHandId, databaseLastHandId);
                foreach (var row in query.ExecuteQuery(dr =>
                {
                    string data = dr[0].ToString();

                    if (data.StartsWith("File") || data.StartsWith("ile"))
                        return data.FromFirstToEnd(@"\n");

                    return data;
                }, GetConnection()))
                {
                    yield return row;
                }
            }

            // This runs only once the caller has enumerated to the end; stopping early leaves the
            // marker unchanged, so the same hands are returned again on the next call.
            LastImportedHandId = databaseLastHandId;
        }

        public abstract string UniqueTable { get; }
        public abstract int GetLastHandIdInDatabase();

        protected abstract string GetNewHandsQuery(int lastImportedHandId, int lastHandIdInDatabase);
        protected abstract string GetAllHandsQuery();
        protected abstract string GetAllHandsQuery(DateTime minDatePlayed);

        public IEnumerable<string> GetAllHands()
        {

            return GetAllHandsQuery().ExecuteQuery(dr =>
            {
                return dr[0].ToString();
            }, GetConnection());
        }

        public IEnumerable<string> GetAllHands(DateTime minDatePlayed)
        {
            return GetAllHandsQuery(minDatePlayed).ExecuteQuery(dr =>
            {
                return UnnecessaryStrokesHelper.RemoveFirstIfUnnecessary(dr[0].ToString());
            }, GetConnection());
        }

        /// <summary>
        /// Tells which tracker owns the database by checking that UniqueTable exists on the given
        /// connection.
        /// </summary>
        public bool VerifyDatabaseType(NpgsqlConnection conn)
        {
            return PgDatabaseHelper.TableExists(UniqueTable, conn);
        }

        public NpgsqlConnection GetConnection()
        {
            return ServerConnection.Open(DatabaseName);
        }
    }
}
