using Npgsql;

namespace Common
{
    /// <summary>The large_objects table of the program's database: named blobs built from the statistics
    /// (they go when the statistics are cleared).</summary>
    public static class LargeObjectsTableHelper
    {
        public const string TableName = "large_objects";

        public static void CreateTableIfNotExists()
        {
            Execute($"CREATE TABLE IF NOT EXISTS {TableName} (name text PRIMARY KEY, data bytea)");
        }

        public static void ClearObjects()
        {
            Execute($"DELETE FROM {TableName}");
        }

        public static byte[] Read(string name)
        {
            using (var conn = ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand($"SELECT data FROM {TableName} WHERE name = @name", conn))
            {
                command.Parameters.AddWithValue("name", name);
                return command.ExecuteScalar() as byte[];
            }
        }

        public static void Write(string name, byte[] data)
        {
            using (var conn = ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand(
                       $"INSERT INTO {TableName} (name, data) VALUES (@name, @data) ON CONFLICT (name) DO UPDATE SET data = excluded.data", conn))
            {
                command.Parameters.AddWithValue("name", name);
                command.Parameters.AddWithValue("data", data);
                command.ExecuteNonQuery();
            }
        }

        static void Execute(string query)
        {
            using (var conn = ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand(query, conn))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
