namespace ZenreVex.DataView
{
    public partial class ReportsWindow
    {
        public ReportsWindow()
        {
            InitializeComponent();
        }
    }
}
