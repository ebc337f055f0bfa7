using Common;

namespace ZenreVex.Common
{
    public partial class ColorPickerDialogViewModel
    {
        public ColorPickerDialogViewModel()
        {
            LastColors = ConfigColorPicker.I.LastSelectedColors.ToObservableCollection();

            InitColorCommand();
            // the ColorCanvas (a FrameworkElement) is made by its getter when the opened picker shows it, on the UI thread
        }
    }
}
