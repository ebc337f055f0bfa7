/*
 * Picks side tracker database services and names them. The probing overload first checks that the
 * PostgreSQL database exists. It then tries HM2, HM1, PT4, TELVAREL2 and TELVAREL3 in that order,
 * opening a fresh connection for each check, and returns the first service whose
 * VerifyDatabaseType succeeds. The second overload builds a service directly from a DatabaseTypes
 * value without any check. GetSideTracker maps a service back to a tracker name by its exact
 * runtime type.
 */
using System.Net.Sockets;
using static ZenreVex.Common.LogSessions;
using Common;
using Npgsql;

namespace ZenreVex.Database
{
    public class SideTrackersHelper
    {
        /// <summary>
        /// Returns null when the database does not exist, when no candidate matches, or when a
        /// SocketException is raised; any other exception reaches the caller.
        /// </summary>
        public static ISideTrackerService GetSideTrackerService(ServerConnection sc, string databaseName)
        {
            try
            {
                if (!PgDatabaseHelper.DatabaseExists(databaseName, sc)) return null;

                // Order matters: a database that passes several checks is reported as the first
                // matching type, so reordering these blocks can change which service is returned.
                ISideTrackerService s = new HM2Service(databaseName, sc);
                // Each probe opens its own connection and disposes it at the end of the using
                // block, before the next candidate is tried.
                using (var conn = sc.Open(databaseName))
                {
                    if (s.VerifyDatabaseType(conn)) return s;
                }

                s = new HM1Service(databaseName, sc);
                using (var conn = sc.Open(databaseName))
                {
                    if (s.VerifyDatabaseType(conn)) return s;
                }

                s = new PT4Service(databaseName, sc);
                using (var conn = sc.Open(databaseName))
                {
                    if (s.VerifyDatabaseType(conn)) return s;
                }

                s = new TELVAREL2Service(databaseName, sc);
                using (var conn = sc.Open(databaseName))
                {
                    if (s.VerifyDatabaseType(conn)) return s;
                }

                s = new TELVAREL3Service(databaseName, sc);
                using (var conn = sc.Open(databaseName))
                {
                    if (s.VerifyDatabaseType(conn)) return s;
                }
            }
            catch (SocketException e)
            {
                // The failure is logged with the server connection and database name in the
                // message, and execution falls through to return null.
                AutoImport.LogExceptionUnique(string.Format("Can't open connection to side tracker: {0};{1}",
                                                            sc, databaseName), e);
            }
            return null;
        }

        public static ISideTrackerService GetSideTrackerService(DatabaseTypes dbType, string databaseName,
                                                                ServerConnection sc)
        {
            // No database check is made here; a dbType outside these five cases throws
            // ArgumentOutOfRangeException.
            switch (dbType)
            {
                case DatabaseTypes.HM2:
                    return new HM2Service(databaseName, sc);
                case DatabaseTypes.HM1:
                    return new HM1Service(databaseName, sc);
                case DatabaseTypes.PT4:
                    return new PT4Service(databaseName, sc);
                case DatabaseTypes.TELVAREL2:
                    return new TELVAREL2Service(databaseName, sc);
                case DatabaseTypes.TELVAREL3:
                    return new TELVAREL3Service(databaseName, sc);
                default:
                    throw new System.ArgumentOutOfRangeException("dbType");
            }
        }

        public static string GetSideTracker(ISideTrackerService iSideTrackerService)
        {
            if (iSideTrackerService != null)
            {
                var serviceType = iSideTrackerService.GetType();

                // The types are compared exactly, so a subclass of any of these services matches
                // none of the checks and ends at the ArgumentException below.
                if (serviceType == typeof (PT4Service))
                {
                    return SideTrackers.PT4.ToString();
                }
                if (serviceType == typeof (HM2Service))
                {
                    return SideTrackers.HM2.ToString();
                }
                if (serviceType == typeof (HM1Service))
                {
                    return SideTrackers.HM1.ToString();
                }
                if (serviceType == typeof (TELVAREL2Service))
                {
                    // The TELVAREL names are literal strings, while the other three names come
                    // from the SideTrackers enum.
                    return "TELVAREL2";
                }
                if (serviceType == typeof (TELVAREL3Service))
                {
                    return "TELVAREL3";
                }
                throw new System.ArgumentException("Unknown side tracker service", "iSideTrackerService");
            }
            // A null service gives null instead of an exception.
            return null;
        }
    }
}
