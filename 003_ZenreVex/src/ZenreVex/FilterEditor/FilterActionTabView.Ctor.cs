namespace ZenreVex.FilterEditor
{
    public partial class FilterActionTabView
    {
        public FilterActionTabView()
        {
            InitializeComponent();
        }
    }
}
