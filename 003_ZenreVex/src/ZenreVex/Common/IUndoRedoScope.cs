namespace ZenreVex.Common
{
    public interface IUndoRedoScope
    {
        UndoRedo.Zenmenia.UndoRedoManager UndoRedoManager { get; }
    }
}
