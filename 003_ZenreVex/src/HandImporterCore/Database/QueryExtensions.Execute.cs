using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Npgsql;

namespace ZenreVex.Database
{
    /// <summary>Runs SQL text on the program's database (or on the connection given, which is closed afterwards).</summary>
    public static partial class QueryExtensions
    {
        public static void ExecuteNonQuery(this string query, params NpgsqlParameter[] pars)
        {
            using (var connection = ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand(query, connection))
            {
                command.Parameters.AddRange(pars);
                command.ExecuteNonQuery();
            }
        }

        public static void ExecuteNonQuery(this string query, NpgsqlConnection conn)
        {
            using (var command = new NpgsqlCommand(query, conn))
            {
                command.ExecuteNonQuery();
            }
        }

        public static IEnumerable<T> ExecuteQuery<T>(this string query, Func<IDataReader, T> readMethod)
        {
            return RunQuery(query, readMethod, null, null);
        }

        public static IEnumerable<T> ExecuteQuery<T>(this string query, Func<IDataReader, T> readMethod, NpgsqlConnection conn)
        {
            return RunQuery(query, readMethod, null, conn);
        }

        static IEnumerable<T> RunQuery<T>(string query, Func<IDataReader, T> readMethod, Action<NpgsqlCommand> onCommand, NpgsqlConnection conn)
        {
            using (var connection = conn ?? ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand(query, connection))
            {
                onCommand?.Invoke(command);

                var reader = command.ExecuteReader();
                using (var proxy = new CancelableDataReaderProxy(reader, command))
                {
                    do
                    {
                        while (proxy.Dr.Read())
                            yield return readMethod(reader);
                    }
                    while (proxy.Dr.NextResult());
                }
            }
        }

        /// <summary>The first column of the first row as a number; 0 when there is no row.</summary>
        public static int ExecuteInt(this string query)
        {
            return ExecuteInt(query, null);
        }

        public static int ExecuteInt(this string query, NpgsqlConnection conn)
        {
            return RunScalar(query, Convert.ToInt32, conn);
        }

        /// <summary>The first column of the first row, converted; default(T) when there is no row.</summary>
        public static T ExecuteSingleValue<T>(this string query, Func<object, T> convert = null)
        {
            return RunScalar(query, convert ?? (value => (T)Convert.ChangeType(value, typeof(T))), null);
        }

        static T RunScalar<T>(string query, Func<object, T> convert, NpgsqlConnection conn)
        {
            using (var connection = conn ?? ConnectionProvider.GetOpened())
            using (var command = new NpgsqlCommand(query, connection))
            {
                object value = command.ExecuteScalar();
                return value == null || value is DBNull ? default(T) : convert(value);
            }
        }
    }
}
