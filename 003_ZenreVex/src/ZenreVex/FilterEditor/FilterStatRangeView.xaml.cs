/*
 * Edits a FilterStatRange through bindable properties. SetModel copies the range, the minimum
 * opportunities count and the referenced filter into child view models, and GetModel writes them
 * back into the model it is given. Each property setter raises PropertyChanged, so replacing a
 * child view model updates its bindings.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public class FilterStatRangeViewModel : ViewModelBase<FilterStatRange>
    {
        private RangeViewModel _range;
        private int _minOpportuniesCount;
        private SelectableMultiEntityViewModel<Filter> _filter;

        public FilterStatRangeViewModel(FilterStatRange model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {

        }

        public override void SetModel(FilterStatRange model)
        {
            // The range view model gets the model's range along with the range of a newly
            // constructed FilterStatRange. The right side of the range cannot be set to infinity.
            Range = new RangeViewModel(model.Range, new FilterStatRange().Range, null, null) { IsRightInfinityPossible = false }; 
            MinOpportuniesCount = model.MinOpportuniesCount;
            // The stored filter id is resolved to its entity before being wrapped for selection.
            Filter = new SelectableMultiEntityViewModel<Filter>(model.FilterId.GetEntity<Filter>(), true);
        }

        /// <summary>
        /// The passed model is modified in place, and that same instance is returned.
        /// </summary>
        public override FilterStatRange GetModel(FilterStatRange model)
        {
            model.Range = Range.GetModel();
            model.MinOpportuniesCount = MinOpportuniesCount;
            // When no filter is selected, GetModel returns null and 0 is stored as the filter id.
            model.FilterId = Filter.GetModel() != null ? Filter.GetModel().Id : 0;

            return model;
        }

        public RangeViewModel Range
        {
            get => _range;
            set
            {
                _range = value;
                RaisePropertyChanged(nameof(Range));
            }
        }

        public int MinOpportuniesCount
        {
            get => _minOpportuniesCount;
            set
            {
                _minOpportuniesCount = value;
                RaisePropertyChanged(nameof(MinOpportuniesCount));
            }
        }

        public SelectableMultiEntityViewModel<Filter> Filter
        {
            get => _filter;
            set
            {
                _filter = value;
                RaisePropertyChanged(nameof(Filter));
            }
        }
    }
}
