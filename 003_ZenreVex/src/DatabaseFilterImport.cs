/*
 * Accepts a database for import only when it is not the application's own configured database on
 * its configured server and it matches at least one known database type.
 */
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Database
{
    public class DatabaseFilterImport : IDatabaseFilter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HitsFilter(ServerConnection sc, string databaseName)
        {
            // Short-circuiting means the type check never runs for the configured database.
            return !(sc.Equals(ConfigDbServer.I.ServerConnection) && databaseName == ConfigDbServer.I.DatabaseName) &&
                   DatabaseTypesHelper.VerifyAnyOfType(sc, databaseName,
                       DatabaseTypesExtensions.AllDatabaseTypes);
        }
    }
}
