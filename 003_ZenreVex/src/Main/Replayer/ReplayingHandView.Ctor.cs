namespace ZenreVex.Replayer
{
    public partial class ReplayingHandView
    {
        public ReplayingHandView()
        {
            InitializeComponent();
            SizeChanged += ReplayingHandView_SizeChanged;
        }
    }
}
