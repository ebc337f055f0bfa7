namespace ZenreVex.FilterEditor
{
    public partial class FilterActionAddButton
    {
        public FilterActionAddButton()
        {
            InitializeComponent();
        }
    }
}
