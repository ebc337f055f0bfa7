namespace ZenreVex.Common
{
    public partial class ColorPickerView
    {
        public ColorPickerView()
        {
            InitializeComponent();
        }
    }
}
