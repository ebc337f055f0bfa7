namespace ZenreVex.DataView
{
    public partial class WinGraphView
    {
        public WinGraphView()
        {
            InitializeComponent();
        }
    }
}
