namespace ZenreVex.Common
{
    public partial class SelectableMultiEntityView
    {
        public SelectableMultiEntityView()
        {
            InitializeComponent();
        }
    }
}
