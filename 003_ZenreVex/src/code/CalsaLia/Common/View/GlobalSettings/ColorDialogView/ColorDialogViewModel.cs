/*
 * Holds a color as a string and exposes it as the bindable SelectedColor. SetModel writes the
 * model into SelectedColor, and GetModel returns the current SelectedColor whatever argument it
 * gets. The setter raises SelectedColorChanged only when the value actually changes, but it raises
 * the property notification on every assignment.
 */
using Common;

namespace ZenreVex.Common
{
    public class ColorDialogViewModel : ViewModelBase<string>
    {
        /// <summary>
        /// Starts as an empty handler, so the setter can invoke it without a null check even when
        /// nobody has subscribed.
        /// </summary>
        private global::System.EventHandler<SingleValueEventArgs<string>> _SelectedColorChanged = (s, e) => { };
        private string _SelectedColor;

        public event global::System.EventHandler<SingleValueEventArgs<string>> SelectedColorChanged
        {
            add { _SelectedColorChanged += value; }
            remove { _SelectedColorChanged -= value; }
        }

        public ColorDialogViewModel(string model) : base(model, true, null) { }

        public override void SetModel(string model)
        {
            SelectedColor = model;
        }

        public override string GetModel(string model)
        {
            return SelectedColor;
        }

        public string SelectedColor
        {
            get { return _SelectedColor; }
            set
            {
                // The comparison happens before the field is overwritten. For example, assigning
                // the current value again skips SelectedColorChanged but still notifies bindings.
                bool raiseEvent = _SelectedColor != value;
                _SelectedColor = value;
                if (raiseEvent)
                    _SelectedColorChanged(this, new SingleValueEventArgs<string>(value));
                RaisePropertyChanged("SelectedColor");
            }
        }
    }
}
