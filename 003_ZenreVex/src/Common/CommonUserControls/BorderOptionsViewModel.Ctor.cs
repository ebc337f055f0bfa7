using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace ZenreVex.Common
{
    public partial class BorderOptionsViewModel
    {
        public BorderOptionsViewModel(BorderOptions model)
            : base(model, false)
        {
            AvailableThicknesses = new List<double> { 0.5, 1, 1.5, 2, 3, 4, 5 };
            AvailableBorderTypes = Enum.GetValues(typeof(BorderTypes)).Cast<BorderTypes>().ToList();
            SelectNoBorderCommand = new RelayCommand(() => BorderType = BorderTypes.NoBoder);

            BorderBrushPicker = new ColorPickerViewModel(model.Brush);
            BorderBrushPicker.SelectedColorChanged += UpdateBorderBrush;

            SetModel(model);

            PropertyChanged += HasChangedHandler;
        }
    }
}
