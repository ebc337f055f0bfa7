using System;
using Npgsql;

namespace Common
{
    /// <summary>Writes items into a table of the program's database with one binary COPY; the rows are stored
    /// when the writer is disposed.</summary>
    public abstract class PgCopyIn<T> : IDisposable
    {
        NpgsqlConnection connection;
        NpgsqlBinaryImporter importer;

        /// <summary>The COPY ... FROM STDIN (FORMAT BINARY) command naming the table and its columns.</summary>
        protected abstract string CopyCommand { get; }

        protected abstract void WriteIntoStream(T item, NpgsqlBinaryImporter writer);

        public void Write(T item)
        {
            if (importer == null)
            {
                connection = ConnectionProvider.GetOpened();
                importer = connection.BeginBinaryImport(CopyCommand);
            }

            importer.StartRow();
            WriteIntoStream(item, importer);
        }

        public void Dispose()
        {
            try
            {
                importer?.Complete();
            }
            finally
            {
                importer?.Dispose();
                connection?.Dispose();
                importer = null;
                connection = null;
            }
        }
    }
}
