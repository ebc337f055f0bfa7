namespace ZenreVex.Replayer
{
    public partial class ReplayingHandView
    {
        public ReplayingHandView()
        {
            InitializeComponent();
            SizeChanged += ReplayingHandView_SizeChanged;
            // a hand switched to in the same replayer gets the view's size, which arranges its seats
            DataContextChanged += (s, e) => ReplayingHandView_SizeChanged(s, null);
        }
    }
}
