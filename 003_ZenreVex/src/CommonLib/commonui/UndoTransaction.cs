using System;
using System.Collections.Generic;

namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    /// <summary>
    /// Groups the operations pushed between its start and its end (Dispose) into one undo step.
    /// </summary>
    public class UndoTransaction : IUndoRedoRecord, IDisposable
    {
        private readonly List<IUndoRedoRecord> records = new List<IUndoRedoRecord>();
        private UndoRedoManager manager;

        public UndoTransaction(string name)
        {
            Name = name ?? string.Empty;
            DateCreated = DateTime.Now;
        }

        public UndoTransaction(UndoRedoManager manager, string name = "") : this(name)
        {
            this.manager = manager;
            manager?.StartTransaction(this);
        }

        public string Name { get; }

        public DateTime DateCreated { get; }

        public bool HasRecords => records.Count > 0;

        public void Add(IUndoRedoRecord record)
        {
            records.Push(record);
        }

        /// <summary>
        /// Runs the operations, the last pushed first.
        /// </summary>
        public void Execute()
        {
            foreach (IUndoRedoRecord record in records)
                record.Execute();
        }

        public void Dispose()
        {
            manager?.EndTransaction(this);
            manager = null;
        }
    }
}
