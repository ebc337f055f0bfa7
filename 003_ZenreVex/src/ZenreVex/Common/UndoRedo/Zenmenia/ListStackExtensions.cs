/*
 * Makes a list of undo/redo records act as a stack with its top at index 0, where Push inserts and
 * Pop removes.
 */
using System.Collections.Generic;


namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    public static class ListStackExtensions
    {
        public static void Push(this List<IUndoRedoRecord> list, IUndoRedoRecord item)
        {
            list.Insert(0, item);
        }

        public static IUndoRedoRecord Pop(this List<IUndoRedoRecord> list)
        {
            // On an empty list, this index throws ArgumentOutOfRangeException.
            IUndoRedoRecord item = list[0];
            list.RemoveAt(0);
            return item;
        }
    }
}
