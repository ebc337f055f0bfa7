using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Common
{
    public partial class ListViewModel<TModel, TViewModel>
    {
        /// <summary>
        /// A list of models edited as a list of view models (made by createViewModelFunc, else by TViewModel's
        /// constructor taking the model); the undo redo manager, when given, records adding and removing items.
        /// </summary>
        public ListViewModel(List<TModel> model, UndoRedoManager undoRedoManager = null, Func<TModel, TViewModel> createViewModelFunc = null)
            : base(model, false)
        {
            UndoRedoManager = undoRedoManager;
            this.createViewModelFunc = createViewModelFunc;
            CanUserCreateItems = true;
            SelectedItemChanged += delegate { };
            ItemAdded += delegate { };
            SetModel(model);
        }
    }
}
