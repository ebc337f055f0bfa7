/*
 * Presents a named Template<T>: its value is wrapped in a child view model from the supplied
 * factory, and the template is saved through the Repository<Template<T>> from Workflow whenever
 * the child raises Changed or Name changes. Edit mode is a flag that EnableEditModeCommand turns
 * on.
 */
using System;
using System.Windows.Input;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public class TemplateViewModel<T, TViewModel> : ViewModelBase<Template<T>>, IHasChangedEvent<TViewModel>
        where TViewModel : ViewModelBase<T>, IHasChangedEvent<TViewModel>
    {
        private readonly Func<T, TViewModel> _viewModelConstructor;

        public event Action<TViewModel> Changed;

        public TemplateViewModel(Template<T> model, Func<T, TViewModel> viewModelConstructor)
            : base(model, false)
        {
            _viewModelConstructor = viewModelConstructor;
            // SetModel runs before PropertyChanged is subscribed, so assigning the initial Name
            // does not trigger a save.
            SetModel(model);
            PropertyChanged += PropOnPropertyChanged;
        }

        public override void SetModel(Template<T> model)
        {
            Value = _viewModelConstructor(model.Value);
            // Each child change is persisted at once by saving the model rebuilt from current
            // state.
            Value.Changed += ValueOnChanged;
            Name = model.Name;
        }

        private void ValueOnChanged(TViewModel obj)
        {
            Workflow.Get<Repository<Template<T>>>().SaveObject(GetModel());
        }

        public override Template<T> GetModel(Template<T> model)
        {
            model.Value = Value.GetModel();
            model.Name = Name;
            return model;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                _isInEditMode = value;
                RaisePropertyChanged();
            }
        }

        public TViewModel Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged();
            }
        }

        private void PropOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only Name triggers a save here; Value and IsInEditMode changes do not, and the match
            // is on the literal property name.
            if (propertyChangedEventArgs.PropertyName == "Name")            
                Workflow.Get<Repository<Template<T>>>().SaveObject(GetModel());            
        }

        private void EnableEditModeExecute()
        {
            IsInEditMode = true;
        }
        
        /// <summary>
        /// A new RelayCommand is created on each read of this property.
        /// </summary>
        public ICommand EnableEditModeCommand => new RelayCommand(EnableEditModeExecute);

        private string _name;
        private bool _isInEditMode;
        private TViewModel _value;
    }
}
