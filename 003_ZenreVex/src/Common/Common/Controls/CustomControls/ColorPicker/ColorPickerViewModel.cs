/*
 * Wraps a ColorPickerDialogViewModel for an expandable picker. Construction seeds the dialog's
 * selection. Collapsing the picker after it was expanded closes the dialog.
 * ColorPickerDialogClosing and ColorPickerDialogSelectedColorChanged re-raise the dialog's
 * notifications as this model's own Closing and SelectedColorChanged events. SelectedColor here is
 * a separate field set through ProcessToggleCommand.
 */
using Common;
using Common.Colors;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex.Common
{
    public partial class ColorPickerViewModel : ObservableObject
    {
        public event ColorPickerDialogViewModel.OnSelectedColorChanged SelectedColorChanged = delegate { };
        public event Action<ColorPickerViewModel> Closing = delegate { };

         /// <summary>
         /// this() runs first and must leave ColorPickerDialog non-null before it is dereferenced;
         /// for example null or "  " becomes "Gray", while "Red" passes through unchanged.
         /// </summary>
         public ColorPickerViewModel(string selectedColor) : this()
        {
            ColorPickerDialog.SelectedColor = String.IsNullOrWhiteSpace(selectedColor) ? "Gray" : selectedColor;
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // Only a change from true to false closes the dialog, and OnClose runs before the
                // field changes; setting false while already collapsed just stores the value.
                if (value == false)
                {
                    if (_isExpanded)
                    {
                        ColorPickerDialog.OnClose();
                    }
                }

                _isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        private ColorPickerDialogViewModel _colorPickerDialog;

        public ColorPickerDialogViewModel ColorPickerDialog
        {
            get => _colorPickerDialog;
            set
            {
                _colorPickerDialog = value;
                RaisePropertyChanged("ColorPickerDialog");
            }
        }

        private string _selectedColor;

        public string SelectedColor
        {
            get => _selectedColor;
            set
            {
                _selectedColor = value;
                RaisePropertyChanged("SelectedColor");
            }
        }

        private ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get => _closeCommand;

            set
            {
                _closeCommand = value;
            }
        }

        private void CloseCmd()
        {
            // Goes through the setter rather than the field so the close logic runs.
            IsExpanded = false;
        }

        private void ColorPickerDialogClosing(ColorPickerDialogViewModel selectDialog)
        {
            // Re-raised with this wrapper as the argument instead of the dialog.
            Closing(this);
        }

        private void ColorPickerDialogSelectedColorChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names are ignored; the value passed on is this model's own
            // SelectedColor field, not the dialog's.
            if (e.PropertyName == "SelectedColor")
            {
                ColorPickerDialogViewModel.OnSelectedColorChanged handler = SelectedColorChanged;
                if (handler != null)
                {
                    handler(SelectedColor);
                }
            }
        }

        private void ProcessToggleCommand(string s)
        {
            SelectedColor = s;
        }
    }
}
