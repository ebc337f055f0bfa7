namespace ZenreVex.Common
{
    public partial class ColorPickerDialogView
    {
        public ColorPickerDialogView()
        {
            InitializeComponent();
        }
    }
}
