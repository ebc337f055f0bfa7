/*
 * Holds editable border settings (thickness value, border type and brush string) for binding, and
 * copies them to and from a BorderOptions model. SetModel pushes each model field through the
 * notifying property setters and also sets the colour picker's selected colour. GetModel writes
 * the three values back into the supplied instance. The Changed event passes this view model to
 * listeners whenever HasChangedHandler runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    public partial class BorderOptionsViewModel : ViewModelBase<BorderOptions>, IHasChangedEvent<BorderOptionsViewModel>
    {
        private ICommand selectNoBorderCommand;
        private List<double> availableThicknesses;
        private List<BorderTypes> availableBorderTypes;
        private double edgeValue;
        private BorderTypes borderType;
        private string borderBrush;
        private ColorPickerViewModel borderBrushPicker;

        public event Action<BorderOptionsViewModel> Changed;

        public List<double> AvailableThicknesses { get => availableThicknesses; set => availableThicknesses = value; }
        public List<BorderTypes> AvailableBorderTypes { get => availableBorderTypes; set => availableBorderTypes = value; }
        public double EdgeValue { get => edgeValue; set { edgeValue = value; RaisePropertyChanged("EdgeValue"); } }
        public BorderTypes BorderType { get => borderType; set { borderType = value; RaisePropertyChanged("BorderType"); } }
        public string BorderBrush { get => borderBrush; set { borderBrush = value; RaisePropertyChanged("BorderBrush"); } }
        public ColorPickerViewModel BorderBrushPicker { get => borderBrushPicker; set { borderBrushPicker = value; RaisePropertyChanged("BorderBrushPicker"); } }
        public ICommand SelectNoBorderCommand { get => selectNoBorderCommand; set => selectNoBorderCommand = value; }

        /// <summary>
        /// BorderBrushPicker must be assigned before this is called, since its SelectedColor is set
        /// directly; the picker and BorderBrush receive the same brush string.
        /// </summary>
        public override void SetModel(BorderOptions model)
        {
            EdgeValue = model.EdgeValue;
            BorderType = model.BorderType;
            BorderBrush = model.Brush;
            BorderBrushPicker.SelectedColor = model.Brush;
        }

        /// <summary>
        /// Mutates and returns the caller's instance rather than creating one, and reads only
        /// BorderBrush, not the picker's colour.
        /// </summary>
        public override BorderOptions GetModel(BorderOptions model)
        {
            model.EdgeValue = EdgeValue;
            model.BorderType = BorderType;
            model.Brush = BorderBrush;
            return model;
        }

        private void UpdateBorderBrush(string brush)
        {
            BorderBrush = brush;
        }

        /// <summary>
        /// Ignores which property changed, so any notification it receives is reported as a change
        /// to the whole view model.
        /// </summary>
        private void HasChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            Changed?.Invoke(this);
        }
    }
}
