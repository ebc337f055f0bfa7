/*
 * Records reversible model changes and sends undo and redo to the nearest scope that can take
 * them. SetModel clones the current model, pushes an operation that restores that copy by calling
 * SetModel again, and then applies the new model. ExecuteUndo and ExecuteRedo gather managers from
 * the source outward through its parents and act on the first one with pending operations.
 */
using Common;
using System.Collections.Generic;
using Common.ObjectCopier;
using System.Linq;

namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    public class UndoRedoHelper
    {
        public static void SetModel<T>(ViewModelBase<T> vm, T model, UndoRedoManager undoRedoManager, IObjectCopier iObjectCopier)
        {
            // The clone is taken before vm.SetModel runs, so it holds the model being replaced.
            var buf = iObjectCopier.Clone(vm.GetModel());

            // Running this restore calls SetModel again, which pushes a new entry holding the
            // model current at that time.
            undoRedoManager.Push(new UndoRedoOperation<object>(x => SetModel(vm, buf, undoRedoManager, iObjectCopier)), null, string.Empty);

            vm.SetModel(model);
        }

        public static void ExecuteUndo(object source)
        {
            List<UndoRedoManager> list = GetManagersFromTree(source).ToList();

            // Returning early keeps First from throwing when no manager has operations.
            if (list.Count == 0 || list.All(x => !x.HasUndoOperations))
                return;
            else if (list.Count == 1)
                list[0].Undo();
            else
                list.First(x => x.HasUndoOperations).Undo();
        }

        public static void ExecuteRedo(object source)
        {
            List<UndoRedoManager> list = GetManagersFromTree(source).ToList();

            if (list.Count == 0 || list.All(x => !x.HasRedoOperations))
                return;
            else if (list.Count == 1)
                list[0].Redo();
            else
                list.First(x => x.HasRedoOperations).Redo();
        }

        /// <summary>
        /// Managers come lazily and nearest first: the source's own scope, then each ancestor that
        /// is a scope.
        /// </summary>
        public static IEnumerable<UndoRedoManager> GetManagersFromTree(object source)
        {
            if (source is IUndoRedoScope)
                yield return ((IUndoRedoScope)source).UndoRedoManager;

            // A source without a parent gives null here, so the loop is skipped.
            object obj = source as IHasParent;
            while (obj is IHasParent)
            {
                obj = ((IHasParent)obj).Parent;
                if (obj is IUndoRedoScope)
                    yield return ((IUndoRedoScope)obj).UndoRedoManager;
            }
        }
    }
}
