/*
 * Holds the dialog's selected color as a string and reports every assignment through
 * SelectedColorChanged and then PropertyChanged. A selection arrives either as a string through
 * ProcessSelect, the target of SelectColorCommand once InitColorCommand has built it, or from a
 * ColorCanvas. That canvas is created on first read of its property and pushes its color when it
 * signals a completed selection. OnClose stores a non-null selection in ConfigColorPicker.I's
 * last-selection list, saves it and then raises Closing.
 */
using Common;
using Common.Colors;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection.Emit;
using System.Windows;

namespace ZenreVex.Common
{
    public partial class ColorPickerDialogViewModel : ObservableObject
    {
        public delegate void OnSelectedColorChanged(string newColor);
        /// <summary>
        /// The empty delegate lets the setter invoke the event without a null check when nobody has
        /// subscribed.
        /// </summary>
        public event OnSelectedColorChanged SelectedColorChanged = delegate { };
        public event Action<ColorPickerDialogViewModel> Closing = delegate { };

        private string _lastSelectedColor;

        private List<string> _availableColors;
        public List<string> AvailableColors
        {
            get => _availableColors;
            set => _availableColors = value;
        }

        private ColorCanvas _colorCanvas;

        public ColorCanvas ColorCanvas
        {
            // Only a read through this getter builds the canvas and hooks DoEndChange; a canvas
            // assigned through the setter is kept without that subscription.
            get { if (_colorCanvas == null) InitColorCanvasAndMenu(); return _colorCanvas; }
            set => _colorCanvas = value;
        }

        private ObservableCollection<string> _lastColors;
        public ObservableCollection<string> LastColors
        {
            get => _lastColors;
            set
            {
                _lastColors = value;
                RaisePropertyChanged("LastColors");
            }
        }

        private string _selectedColor;

        public string SelectedColor
        {
            get => _selectedColor;
            set
            {
                _selectedColor = value;
                // Runs on every assignment, even when the value is unchanged, and subscribers hear
                // it before PropertyChanged.
                SelectedColorChanged(value);
                RaisePropertyChanged("SelectedColor");
            }
        }

        private void InitColorCommand()
        {
            SelectColorCommand = new RelayCommand<string>(ProcessSelect);
        }


        private RelayCommand<string> _selectColorCommand { get; set; }

        public RelayCommand<string> SelectColorCommand
        {
            get
            {
                return _selectColorCommand;
            }

            set
            {
                _selectColorCommand = value;
            }
        }

        public void OnClose()
        {
            if (SelectedColor != null)
            {
                // Null means nothing was chosen, so nothing is recorded or saved.
                ConfigColorPicker.I.AddToLastSelection(SelectedColor);
                ConfigColorPicker.I.Save();
                _lastSelectedColor = SelectedColor;
            }
            Closing(this);
        }

        private void InitColorCanvasAndMenu()
        {
            this.ColorCanvas = new ColorCanvas();
            this.ColorCanvas.SelectingColorCompleted += DoEndChange;
        }

        private void DoEndChange()
        {
            // Comparing the string forms keeps a repeated completion with the same color from
            // raising both events again.
            if (this.SelectedColor != this.ColorCanvas.SelectedColor.ToString())
            {
                this.SelectedColor = this.ColorCanvas.SelectedColor.ToString();
            }
        }

        private void ProcessSelect(string colorString)
        {
            SelectedColor = colorString;
        }

    }
}
