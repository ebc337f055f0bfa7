/*
 * Checks whether a named database on a server matches one or more database kinds. VerifyAnyOfType
 * tries each value that EnumHelper.GetFlags yields for a mask and stops at the first match.
 * VerifyDatabaseType opens its own connection for each check and asks either DatabaseService or a
 * side-tracker service to decide. Any error is logged and reported as false.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using Npgsql;

namespace ZenreVex.Database
{
    public class DatabaseTypesHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VerifyAnyOfType(ServerConnection sc, string databaseName, DatabaseTypes databaseTypes)
        {
            try
            {
                // Any stops at the first true result, so later types are not tried.
                // VerifyDatabaseType catches its own errors, so this catch mainly covers GetFlags
                // and the enumeration.
                return EnumHelper.GetFlags<DatabaseTypes>(databaseTypes).Any((DatabaseTypes x) => DatabaseTypesHelper.VerifyDatabaseType(sc, databaseName, x));
            }
            catch (Exception ex)
            {
                LogSessions.Database.LogException("in DatabaseTypesHelper.VerifyAnyOfType ", ex);
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VerifyDatabaseType(ServerConnection sc, string databaseName, DatabaseTypes dbTypes)
        {
            try
            {
                // TELVAREL3 is checked by DatabaseService rather than through the side-tracker
                // lookup that handles every other type.
                if (dbTypes == DatabaseTypes.TELVAREL3)
                {
                    using (NpgsqlConnection connection = ConnectionExtensions.Open(sc, databaseName))
                    {
                        return DatabaseService.IsCalsaLia3Database(connection);
                    }
                }

                using (NpgsqlConnection connection = ConnectionExtensions.Open(sc, databaseName))
                {
                    return SideTrackersHelper.GetSideTrackerService(dbTypes, null, sc).VerifyDatabaseType(connection);
                }
            }
            catch (Exception ex)
            {
                LogSessions.Database.LogException("in VerifyDatabaseType " + dbTypes, ex);
                // A failed connection and a wrong database type both give false, so callers cannot
                // tell them apart.
                return false;
            }
        }

        static DatabaseTypesHelper()
        {
            // AllDatabaseTypes combines all five flags; SideTrackers is the three-flag subset
            // without TELVAREL2 and TELVAREL3.
            DatabaseTypesHelper.AllDatabaseTypes = (DatabaseTypes.HM1 | DatabaseTypes.HM2 | DatabaseTypes.PT4 | DatabaseTypes.TELVAREL2 | DatabaseTypes.TELVAREL3);
            DatabaseTypesHelper.SideTrackers = (DatabaseTypes.HM1 | DatabaseTypes.HM2 | DatabaseTypes.PT4);
        }

        public static DatabaseTypes AllDatabaseTypes;

        public static DatabaseTypes SideTrackers;
    }
}
