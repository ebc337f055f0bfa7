using System;

namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    public interface IUndoRedoRecord
    {
        void Execute();
        String Name { get; }
        DateTime DateCreated { get; }
    }

    public delegate void UndoRedoOperation<T>(T undoData);
}
