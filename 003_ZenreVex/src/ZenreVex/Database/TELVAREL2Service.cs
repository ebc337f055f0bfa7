/*
 * A side tracker service that recognises its database by a key_value_int table and reads hand
 * history text from the handhistory table. Both reads and the check use the stored DatabaseName
 * and ServerConnection, so both have to be set first. It has no incremental or date-filtered read:
 * GetNewHands throws NotSupportedException, and the date overload returns every hand.
 */
using System;
using System.Collections.Generic;
using Common;
using Npgsql;

namespace ZenreVex.Database
{
    public partial class TELVAREL2Service : ISideTrackerService
    {
        #region Implementation of ISideTrackerService
        private string _databaseName;
        public string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value; }
        }

        private ServerConnection _serverConnection;
        public ServerConnection ServerConnection
        {
            get { return _serverConnection; }
            set { _serverConnection = value; }
        }
        #endregion

        public IEnumerable<string> GetNewHands()
        {
            throw new NotSupportedException();
        }

        public IEnumerable<string> GetAllHands()
        {
            var query = "select hh from handhistory";
            // Each row's first column is turned into a string with ToString; the connection is
            // opened here and passed to the ExecuteQuery extension.
            return query.ExecuteQuery<string>(
                dr => ((NpgsqlDataReader) dr)[0].ToString(),
                ServerConnection.Open(DatabaseName));
        }

        public IEnumerable<string> GetAllHands(DateTime minDatePlayed)
        {
            return GetAllHands();
        }

        public bool VerifyDatabaseType(NpgsqlConnection conn)
        {
            // When a connection is given, the table check runs on it; when it is null, the check
            // uses the stored database name and server connection instead.
            return conn != null
                       ? PgDatabaseHelper.TableExists("key_value_int", conn)
                       : PgDatabaseHelper.TableExists("key_value_int", DatabaseName, ServerConnection);
        }
    }
}
