using System.Collections.ObjectModel;
using System.Linq;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    public partial class CellBackgroundViewModel
    {
        /// <summary>
        /// The background's editor: the colour picker starts at the model's colour; the colours offered are
        /// the default (transparent) one, then the last ones chosen in the popup editor.
        /// </summary>
        public CellBackgroundViewModel(CellBackground model) : base(model, false)
        {
            LastSelectedColors = new ObservableCollection<string>(new[] { CellBackground.Default.Background }
                .Concat(PopupHudEditor.ConfigPopupHudEditor.I.LastSelectedBackgrounds.Take(5)));

            ColorPicker = new ColorPickerViewModel(model.Background);
            ColorPicker.SelectedColorChanged += OnColorChanged;
            ColorPicker.Closing += Instance_SelectedColorChanged;

            SetModel(model);

            PropertyChanged += CellBackground_PropertyChanged;
        }
    }
}
