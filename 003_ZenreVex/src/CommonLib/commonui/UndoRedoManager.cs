using System.Collections.Generic;

namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    /// <summary>
    /// Undo and redo stacks of an editor. An undoable change pushes the operation that reverts it;
    /// while that operation runs on Undo, the operations it pushes in turn go to the redo stack (and back on Redo).
    /// Operations pushed inside a transaction are undone as one step.
    /// </summary>
    public class UndoRedoManager
    {
        private enum States
        {
            Normal,
            Undoing,
            Redoing
        }

        private readonly List<IUndoRedoRecord> undoStack = new List<IUndoRedoRecord>();
        private readonly List<IUndoRedoRecord> redoStack = new List<IUndoRedoRecord>();
        private States state = States.Normal;
        private UndoTransaction currentTransaction;

        public bool HasUndoOperations => undoStack.Count > 0;

        public bool HasRedoOperations => redoStack.Count > 0;

        public void Push<T>(UndoRedoOperation<T> operation, T undoData, string name = "")
        {
            Push(new UndoRedoRecord<T>(operation, undoData, name));
        }

        public void Undo()
        {
            if (!HasUndoOperations)
                return;
            Execute(undoStack.Pop(), States.Undoing);
        }

        public void Redo()
        {
            if (!HasRedoOperations)
                return;
            Execute(redoStack.Pop(), States.Redoing);
        }

        public void StartTransaction(UndoTransaction transaction)
        {
            if (currentTransaction == null)
                currentTransaction = transaction;
        }

        public void EndTransaction(UndoTransaction transaction)
        {
            if (currentTransaction != transaction)
                return;
            currentTransaction = null;
            if (transaction.HasRecords)
                Push(transaction);
        }

        private void Push(IUndoRedoRecord record)
        {
            if (currentTransaction != null)
            {
                currentTransaction.Add(record);
                return;
            }

            switch (state)
            {
                case States.Undoing:
                    redoStack.Push(record);
                    break;
                case States.Redoing:
                    undoStack.Push(record);
                    break;
                default:
                    undoStack.Push(record);
                    redoStack.Clear();
                    break;
            }
        }

        private void Execute(IUndoRedoRecord record, States executionState)
        {
            States previousState = state;
            state = executionState;
            try
            {
                using (new UndoTransaction(this, record.Name))
                {
                    record.Execute();
                }
            }
            finally
            {
                state = previousState;
            }
        }
    }
}
