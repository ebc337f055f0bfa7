/*
 * Reads hand histories from the handhistory table of the database named by DatabaseName on
 * ServerConnection. It recognises that kind of database by the presence of a key_value table.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Database
{
    public partial class TELVAREL3Service : ISideTrackerService
    {
        public string DatabaseName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public ServerConnection ServerConnection { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<string> GetAllHands()
        {
            // Opens a connection from ServerConnection and DatabaseName on each call, so both must
            // be set first. Each row yields its first column as a string.
            return "select hh from handhistory"
                .ExecuteQuery(dr => dr[0].ToString(), ServerConnection.Open(DatabaseName));
        }

        /// <summary>
        /// Returns the same rows as the parameterless overload, so minDatePlayed does not narrow
        /// the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<string> GetAllHands(DateTime minDatePlayed)
        {
            return GetAllHands();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool VerifyDatabaseType(Npgsql.NpgsqlConnection conn)
        {
            // A supplied connection is used for the lookup; otherwise the lookup goes through the
            // DatabaseName and ServerConnection properties.
            return conn != null 
                ? PgDatabaseHelper.TableExists("key_value", conn) 
                : PgDatabaseHelper.TableExists("key_value", DatabaseName, ServerConnection);
        }
    }
}
