using System;
using Npgsql;

namespace Common
{
    /// <summary>Holds a data reader; disposed before the last row, it cancels the command instead of reading
    /// the rest of the rows.</summary>
    public class CancelableDataReaderProxy : IDisposable
    {
        readonly NpgsqlCommand command;
        bool isRead;

        public CancelableDataReaderProxy(NpgsqlDataReader dr, NpgsqlCommand command)
        {
            Dr = new Reader(dr, this);
            this.command = command;
        }

        public Reader Dr { get; }

        public void Dispose()
        {
            if (!isRead && !Dr.Inner.IsClosed)
            {
                try
                {
                    command.Cancel();
                }
                catch (Exception)
                {
                    // the command has already finished
                }
            }

            try
            {
                Dr.Inner.Dispose();
            }
            catch (PostgresException e) when (e.SqlState == PostgresErrorCodes.QueryCanceled)
            {
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>The rows of the reader; notes when the last one is read.</summary>
        public class Reader
        {
            readonly CancelableDataReaderProxy owner;

            internal Reader(NpgsqlDataReader inner, CancelableDataReaderProxy owner)
            {
                Inner = inner;
                this.owner = owner;
            }

            internal NpgsqlDataReader Inner { get; }

            public object this[int ordinal] => Inner[ordinal];

            public bool Read()
            {
                bool hasRow = Inner.Read();
                if (!hasRow)
                    owner.isRead = true;
                return hasRow;
            }

            /// <summary>Moves to the next result set, whose rows are then unread.</summary>
            public bool NextResult()
            {
                bool hasResult = Inner.NextResult();
                owner.isRead = !hasResult;
                return hasResult;
            }
        }
    }
}
