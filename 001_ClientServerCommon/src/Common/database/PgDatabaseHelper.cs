using System;
using System.Collections.Generic;
using Npgsql;

namespace Common
{
    /// <summary>Questions and changes about a PostgreSQL server's databases and tables.</summary>
    public static class PgDatabaseHelper
    {
        public static bool DatabaseExists(this string databaseName, ServerConnection sc)
        {
            using (var conn = sc.Open())
            using (var command = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @name", conn))
            {
                command.Parameters.AddWithValue("name", databaseName);
                return command.ExecuteScalar() != null;
            }
        }

        public static IEnumerable<string> GetAllDatabases(ServerConnection sc)
        {
            var result = new List<string>();

            using (var conn = sc.Open())
            using (var command = new NpgsqlCommand("SELECT datname FROM pg_database WHERE NOT datistemplate ORDER BY datname", conn))
            using (var dr = command.ExecuteReader())
            {
                while (dr.Read())
                    result.Add(dr.GetString(0));
            }

            return result;
        }

        public static void DropDatabase(ServerConnection sc, string databaseName)
        {
            // idle pooled connections to the database would make the server refuse to drop it
            NpgsqlConnection.ClearAllPools();

            using (var conn = sc.Open())
            using (var command = new NpgsqlCommand($"DROP DATABASE \"{databaseName.Replace("\"", "\"\"")}\"", conn))
            {
                command.ExecuteNonQuery();
            }
        }

        public static string GetVersion()
        {
            using (var conn = ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand("SELECT version()", conn))
            {
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        public static string GetDatabaseSizeString(ServerConnection sc, string databaseName)
        {
            using (var conn = sc.Open())
            using (var command = new NpgsqlCommand("SELECT pg_size_pretty(pg_database_size(@name))", conn))
            {
                command.Parameters.AddWithValue("name", databaseName);
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        public static bool TableExists(string tableName, NpgsqlConnection conn)
        {
            using (var command = new NpgsqlCommand(
                       "SELECT 1 FROM pg_catalog.pg_tables WHERE tablename = @table AND schemaname = ANY (current_schemas(false))", conn))
            {
                command.Parameters.AddWithValue("table", tableName);
                return command.ExecuteScalar() != null;
            }
        }

        /// <summary>Looks in the named database; with no server and no database named, in the program's own.</summary>
        public static bool TableExists(string tableName, string databaseName, ServerConnection sc)
        {
            using (var conn = (sc ?? ConnectionProvider.IConnectionProvider.ServerConnection).Open(databaseName ?? ConnectionProvider.IConnectionProvider.DatabaseName))
            {
                return TableExists(tableName, conn);
            }
        }

        public static bool TablesExists(string firstTableName, string secondTableName, NpgsqlConnection conn)
        {
            return TableExists(firstTableName, conn) && TableExists(secondTableName, conn);
        }

        public static void ClearTable(string tableName)
        {
            using (var conn = ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand($"TRUNCATE TABLE {tableName}", conn))
            {
                command.ExecuteNonQuery();
            }
        }

        public static void AddColumnIfNotExists(string tableName, string columnName, string columnType)
        {
            using (var conn = ConnectionProvider.GetOpened())
            {
                using (var check = new NpgsqlCommand(
                           "SELECT 1 FROM information_schema.columns WHERE table_name = @table AND column_name = @column AND table_schema = ANY (current_schemas(false))", conn))
                {
                    check.Parameters.AddWithValue("table", tableName);
                    check.Parameters.AddWithValue("column", columnName);
                    if (check.ExecuteScalar() != null)
                        return;
                }

                using (var command = new NpgsqlCommand($"ALTER TABLE {tableName} ADD COLUMN {columnName} {columnType}", conn))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Makes a text fit between the quotes of an SQL string literal.</summary>
        public static string ReplacePgChars(this string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>Stores the object as a large object of the program's database; returns its oid.</summary>
        public static uint SerializeLargeObect<T>(T obj)
        {
            using (var conn = ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand("SELECT lo_from_bytea(0, @data)", conn))
            {
                command.Parameters.AddWithValue("data", ProtoHelper.SerializeToBytes(obj));
                return (uint)command.ExecuteScalar();
            }
        }

        public static T DeserializeLargeObject<T>(uint oid)
        {
            using (var conn = ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand("SELECT lo_get(@oid)", conn))
            {
                command.Parameters.AddWithValue("oid", NpgsqlTypes.NpgsqlDbType.Oid, oid);
                return ProtoHelper.Deserialize<T>((byte[])command.ExecuteScalar());
            }
        }

        public static void DeleteLargeObject(uint oid)
        {
            using (var conn = ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand("SELECT lo_unlink(@oid)", conn))
            {
                command.Parameters.AddWithValue("oid", NpgsqlTypes.NpgsqlDbType.Oid, oid);
                command.ExecuteNonQuery();
            }
        }
    }
}
