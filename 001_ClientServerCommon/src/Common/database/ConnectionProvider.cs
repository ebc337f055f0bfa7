using Npgsql;

namespace Common
{
    /// <summary>Opens connections to the program's database, as the settings set at start name it.</summary>
    public static class ConnectionProvider
    {
        public static IConnectionProvider IConnectionProvider;

        public static NpgsqlConnection GetOpened()
        {
            return IConnectionProvider.ServerConnection.Open(IConnectionProvider.DatabaseName);
        }
    }
}
