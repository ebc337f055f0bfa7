namespace ZenreVex.FilterEditor
{
    public partial class HandValueFlagsView
    {
        public HandValueFlagsView()
        {
            InitializeComponent();
        }
    }
}
