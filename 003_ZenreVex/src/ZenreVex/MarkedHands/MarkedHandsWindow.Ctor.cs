namespace ZenreVex.MarkedHands
{
    public partial class MarkedHandsWindow
    {
        public MarkedHandsWindow()
        {
            InitializeComponent();
        }
    }
}
