/*
 * View model for a named font template that copies its name and font options to and from a
 * TemplatedFont. Changes made inside the font options save the model right away. Edit mode is a
 * flag that the two commands turn on and off.
 */
using ZenreVex.Common;

namespace ZenreVex.Model
{
    public class TemplatedFontViewModel : global::Common.ViewModelBase<TemplatedFont>, global::Common.IHasEditableMode
    {
        string _name;
        Common.FontOptionsViewModel _fontOptions;
        bool _isInEditMode;

        System.Windows.Input.ICommand _enableEditModeCommand;
        System.Windows.Input.ICommand _disableEditModeCommand;

        /// <summary>
        /// The FontOptions setter wraps model.FontOptions and attaches the save handler to it.
        /// </summary>
        public override void SetModel(TemplatedFont model)
        {
            Name = model.Name;
            FontOptions = new Common.FontOptionsViewModel(model.FontOptions);
        }

        /// <summary>
        /// Writes the name and font options into the given model and returns that same instance.
        /// </summary>
        public override TemplatedFont GetModel(TemplatedFont model)
        {
            model.Name = Name;
            model.FontOptions = FontOptions.GetModel();

            return model;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public Common.FontOptionsViewModel FontOptions
        {
            get { return _fontOptions; }
            set
            {
                _fontOptions = value;
                // Any property change on the assigned options saves the model. A new Name only
                // raises a notification and does not save.
                _fontOptions.PropertyChanged += SaveModelOnPropertyChanged;

                RaisePropertyChanged(nameof(FontOptions));
            }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                _isInEditMode = value;
                RaisePropertyChanged(nameof(IsInEditMode));
            }
        }

        void SetUpCommands()
        {
            EnableEditModeCommand = new global::Common.RelayCommand(SwitchEditModeOn);
            DisableEditModeCommand = new global::Common.RelayCommand(SwitchEditModeOff);
        }

        public System.Windows.Input.ICommand EnableEditModeCommand
        {
            get { return _enableEditModeCommand; }
            set { _enableEditModeCommand = value; }
        }

        public System.Windows.Input.ICommand DisableEditModeCommand
        {
            get { return _disableEditModeCommand; }
            set { _disableEditModeCommand = value; }
        }

        void SaveModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Builds the model with the parameterless GetModel, which is declared outside this
            // file, and saves it.
            GetModel().SaveEntity();
        }

        /// <summary>
        /// The two commands set or clear IsInEditMode, and the bound view is notified of the
        /// change.
        /// </summary>
        void SwitchEditModeOn()
        {
            IsInEditMode = true;
        }

        void SwitchEditModeOff()
        {
            IsInEditMode = false;
        }
    }
}
