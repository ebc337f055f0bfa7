using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using Npgsql;

namespace Common
{
    public static class ConnectionExtensions
    {
        /// <summary>Opens a connection to a database of the server. A server that can't be reached
        /// throws the <see cref="SocketException"/> that the callers catch.</summary>
        public static NpgsqlConnection Open(this ServerConnection sc, string databaseName = "postgres")
        {
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = sc.Host,
                Port = sc.Port,
                Username = sc.User,
                Password = sc.Password,
                Database = databaseName ?? "postgres"
            };

            var connection = new NpgsqlConnection(builder.ConnectionString);

            try
            {
                connection.Open();
            }
            catch (NpgsqlException e) when (e.InnerException is SocketException)
            {
                connection.Dispose();
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            catch
            {
                connection.Dispose();
                throw;
            }

            return connection;
        }
    }
}
