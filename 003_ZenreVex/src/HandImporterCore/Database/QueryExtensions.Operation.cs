using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Npgsql;

namespace ZenreVex.Database
{
    public static partial class QueryExtensions
    {
        /// <summary>As ExecuteQuery, and hands the running command to <paramref name="operation"/> so that it can be canceled.</summary>
        public static IEnumerable<T> ExecuteQuery<T>(this string query, Func<IDataReader, T> readMethod, ObjectReference<NpgsqlCommand> operation, NpgsqlConnection conn)
        {
            return RunQuery(query, readMethod, command =>
            {
                if (operation != null)
                    operation.Value = command;
            }, conn);
        }
    }
}
