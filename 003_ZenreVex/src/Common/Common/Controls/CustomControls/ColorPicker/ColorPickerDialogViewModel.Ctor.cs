using Common;

namespace ZenreVex.Common
{
    public partial class ColorPickerDialogViewModel
    {
        public ColorPickerDialogViewModel()
        {
            LastColors = ConfigColorPicker.I.LastSelectedColors.ToObservableCollection();

            InitColorCommand();
            InitColorCanvasAndMenu();
        }
    }
}
