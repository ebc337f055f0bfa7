namespace ZenreVex.DataView
{
    public partial class HandsTabsView
    {
        public HandsTabsView()
        {
            InitializeComponent();
        }
    }
}
