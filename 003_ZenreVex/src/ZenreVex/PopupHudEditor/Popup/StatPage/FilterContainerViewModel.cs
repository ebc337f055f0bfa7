/*
 * Resolves and holds the filter for a view-model whose model carries a filter id. SetModel loads
 * the model's FilterId and resolves it to a Filter object, and GetModel writes the held filter's
 * id back. Dropping a filter replaces the held one. Saved-filter events refresh the held object
 * when their id matches.
 */
using Common;
using static Common.Workflow;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public class FilterContainerViewModel<T> : ViewModelBase<T>, IDropReceiver<Filter>, IFilterContainer where T : IFilterContainer
    {

        private readonly UndoRedoManager _undoRedoManager;
        private Filter _filter;

        protected FilterContainerViewModel(T model, UndoRedoManager undoRedoManager, object parent) : base(model, true, parent)
        {
            this._undoRedoManager = undoRedoManager;
            // Every instance subscribes on construction, so a filter saved elsewhere replaces the
            // held object through FilterEntityChangedEvent.
            EventAggregator.GetEvent<MultiEntitySaved<Filter>>().Subscribe(FilterEntityChangedEvent);
        }

        public Filter Filter
        {
            get => _filter;
            set
            {
                _filter = value;
                RaisePropertyChanged(nameof(Filter));
            }
        }

        public int FilterId
        {
            // A missing filter reads as id 0, the same value GetModel writes back.
            get => Filter?.Id ?? 0;
            set
            {
                // The id is resolved to a Filter through GetFilter, so change notifications fire
                // for both Filter and FilterId.
                Filter = value.GetFilter();
                RaisePropertyChanged(nameof(FilterId));
            }
        }

        public override void SetModel(T model)
        {
            FilterId = model.FilterId;
        }

        public override T GetModel(T model)
        {
            var filterId = Filter != null ? Filter.Id : 0;
            model.FilterId = filterId;
            return model;
        }

        /// <summary>
        /// Accepts any dragged filter without checks.
        /// </summary>
        public bool OnDragOver(Filter obj)
        {
            return true;
        }

        public void Receive(Filter filter)
        {
            FilterId = filter.Id;
        }

        private void FilterEntityChangedEvent(Filter filter)
        {
            // Only the filter currently held is swapped; saves of other filters are ignored.
            if (filter.Id == FilterId)
                Filter = filter;
        }
    }
}
