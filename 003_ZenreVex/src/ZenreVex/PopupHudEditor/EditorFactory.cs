/*
 * Maps model types to view-model constructors in one static table: RegisterViewModel stores a
 * wrapped constructor under T, and GetViewModel runs it for a model, undo/redo manager and parent.
 */
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.PopupHudEditor
{
    public class EditorFactory
    {
        public static Dictionary<Type, object> Data = new Dictionary<Type, object>();

        public static void RegisterViewModel<T>(Func<T, UndoRedoManager, object, ViewModelBase> constructor)
        {
            Data.AddOrSet(typeof(T), new Func<object, UndoRedoManager, object, ViewModelBase>((x, y, z) => constructor((T)x, y, z)));
        }

        public static ViewModelBase GetViewModel<T>(T model, UndoRedoManager undoRedoManager, object parent)
        {
            // Looks up by the model's runtime type, not T, so registration must use the concrete
            // model type; a null model throws here.
            return Data.GetValue(model.GetType()).Cast<Func<object, UndoRedoManager, object, ViewModelBase>>()(model, undoRedoManager, parent);
        }
    }
}
