using System.Collections.Generic;
using Common;

namespace ZenreVex.Common
{
    public partial class ColorPickerDialogViewModel
    {
        public ColorPickerDialogViewModel()
        {
            LastColors = ConfigColorPicker.I.LastSelectedColors.ToObservableCollection();
            AvailableColors = new List<string> { "#FFFFFFFF", "#FFC0C0C0", "#FF808080", "#FF000000", "#FFFF0000", "#FF800000", "#FFFFFF00", "#FF808000",
                "#FF00FF00", "#FF008000", "#FF00FFFF", "#FF008080", "#FF0000FF", "#FF000080", "#FFFF00FF", "#FF800080" };

            InitColorCommand();
            // the ColorCanvas (a FrameworkElement) is made by its getter when the opened picker shows it, on the UI thread
        }
    }
}
