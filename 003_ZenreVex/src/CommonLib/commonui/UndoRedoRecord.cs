using System;

namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    /// <summary>
    /// One pushed operation with the data it is run on.
    /// </summary>
    public class UndoRedoRecord<T> : IUndoRedoRecord
    {
        private readonly UndoRedoOperation<T> operation;
        private readonly T undoData;

        public UndoRedoRecord(UndoRedoOperation<T> operation, T undoData, string name)
        {
            this.operation = operation;
            this.undoData = undoData;
            Name = name ?? string.Empty;
            DateCreated = DateTime.Now;
        }

        public string Name { get; }

        public DateTime DateCreated { get; }

        public void Execute()
        {
            operation(undoData);
        }
    }
}
