namespace ZenreVex.FilterEditor
{
    public partial class BoardFlagsView
    {
        public BoardFlagsView()
        {
            InitializeComponent();
        }
    }
}
