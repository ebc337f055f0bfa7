namespace ZenreVex.DataView
{
    public partial class HandsTabsWindow
    {
        public HandsTabsWindow()
        {
            InitializeComponent();
        }
    }
}
