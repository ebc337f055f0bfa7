namespace ZenreVex.DataView
{
    public partial class WinGraphOptionsMenu
    {
        public WinGraphOptionsMenu()
        {
            InitializeComponent();
        }
    }
}
