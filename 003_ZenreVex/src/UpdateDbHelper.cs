/*
 * Applies schema additions to the database by creating the reports table when it does not exist.
 */
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Database
{
    public class UpdateDbHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Update()
        {
            UpdateReportTable();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void UpdateReportTable()
        {
            // Checking first lets Update run repeatedly without CREATE TABLE failing on an
            // existing table.
            if (!PgDatabaseHelper.TableExists("reports", null, null))
                @" CREATE TABLE reports
            (
                report_id integer PRIMARY KEY,
                header text,
                data oid
            );".ExecuteNonQuery();
        }
    }
}
