namespace ZenreVex.DataView
{
    public partial class SessionWindow
    {
        public SessionWindow()
        {
            InitializeComponent();
        }
    }
}
