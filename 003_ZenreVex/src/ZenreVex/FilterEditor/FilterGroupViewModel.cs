/*
 * View model for one filter group. It loads the group's abbreviation, linked filter, colour and
 * weak flag into bindable state, and saves the group back when the user edits it. SetModel builds
 * a filter selector and a colour picker and subscribes to their change events. Each later change
 * on either one calls Save, which rebuilds the group through GetModel and persists it. The
 * _IsEmpty flag stops Save from doing anything while SetModel is running.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public partial class FilterGroupViewModel : ViewModelBase<FilterGroup>, ISelectable
    {
        public FilterGroupViewModel()
            : base(null)
        {
        }

        /// <summary>
        /// True only while SetModel runs, so Save skips persisting a half-loaded group.
        /// </summary>
        private bool _IsEmpty;

        public override void SetModel(FilterGroup model)
        {
            _IsEmpty = true;
            Abbreviation = model.Abbreviation;
            // The selector starts from the entity found by the group's FilterId, and its events
            // are hooked only after it is fully built.
            Filter = new SelectableMultiEntityViewModel<Filter>(model.FilterId.GetEntity<Filter>(), true, null);
            Filter.PropertyChanged += OnFilter_PropertyChanged;
            ColorPicker = new ColorPickerViewModel(model.Color);
            ColorPicker.PropertyChanged += OnColorPicker_PropertyChanged;
            IsWeak = model.IsWeak;
            // Cleared only after every field is set, so saves resume once the group is fully
            // loaded.
            _IsEmpty = false;
        }

        /// <summary>
        /// When the selector has no filter, the model keeps its previous FilterId and Name.
        /// Otherwise both are copied from the selected filter, so Name always follows the filter.
        /// </summary>
        public override FilterGroup GetModel(FilterGroup model)
        {
            model.Abbreviation = Abbreviation;
            var filter = Filter.GetModel();
            if(filter != null)
            {
                model.FilterId = filter.Id;
                model.Name = filter.Name;
            }
            model.Color = ColorPicker.SelectedColor;
            model.IsWeak = IsWeak;
            return model;
        }

        private string _Abbreviation;
        public string Abbreviation
        {
            get { return _Abbreviation; }
            set { _Abbreviation = value; RaisePropertyChanged(() => Abbreviation); }
        }

        private SelectableMultiEntityViewModel<Filter> _Filter;
        public SelectableMultiEntityViewModel<Filter> Filter
        {
            get { return _Filter; }
            set { _Filter = value; RaisePropertyChanged(() => Filter); }
        }

        private ColorPickerViewModel _ColorPicker;
        public ColorPickerViewModel ColorPicker
        {
            get { return _ColorPicker; }
            set { _ColorPicker = value; RaisePropertyChanged(() => ColorPicker); }
        }

        private bool _IsWeak;
        public bool IsWeak
        {
            get { return _IsWeak; }
            set
            {
                // Raises change notice only on a real change, unlike the other setters here, which
                // raise on every assignment.
                if (_IsWeak != value)
                {
                    _IsWeak = value;
                    RaisePropertyChanged(() => IsWeak);
                }
            }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public void Save()
        {
            // Every edit writes the group straight away through SaveEntity; there is no batching.
            if (!_IsEmpty)
            {
                GetModel().SaveEntity();
            }
        }

        private void OnFilter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes to the filter's selection state do not save; any other property change on
            // the selector does.
            if(e.PropertyName != "IsSelected")
                Save();
        }

        private void OnFilter_Changed(string s)
        {
            Save();
        }

        private void OnColorPicker_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Save();
        }
    }
}
