using Common;

namespace ZenreVex.Common
{
    public partial class ColorPickerViewModel
    {
        public ColorPickerViewModel()
        {
            ColorPickerDialog = new ColorPickerDialogViewModel();
            ColorPickerDialog.SelectedColorChanged += color => SelectedColor = color;
            ColorPickerDialog.PropertyChanged += ColorPickerDialogSelectedColorChanged;
            ColorPickerDialog.Closing += ColorPickerDialogClosing;

            CloseCommand = new RelayCommand(CloseCmd);
        }
    }
}
