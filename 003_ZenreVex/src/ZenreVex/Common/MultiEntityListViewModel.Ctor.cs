namespace ZenreVex.Common
{
    using System;
    using global::Common;
    using ZenreVex.Common.UndoRedo.Zenmenia;

    public partial class MultiEntityListViewModel<T, TViewModel>
    {
        /// <summary>
        /// All the entities of the repository of T; follows the entities created and saved elsewhere.
        /// </summary>
        public MultiEntityListViewModel(UndoRedoManager undoRedoManager, Func<T, TViewModel> createViewModelFunc = null)
            : base(Workflow.Get<Repository<T>>().ListObjectsThreadSafe, undoRedoManager, createViewModelFunc)
        {
            this.undoRedoManager = undoRedoManager;
            Workflow.EventAggregator.GetEvent<MultiEntityCreated<T>>().Subscribe(this.OnDataChangedReceived);
            Workflow.EventAggregator.GetEvent<MultiEntitySaved<T>>().Subscribe(this.OnDataReplaceReceived);
        }
    }
}
