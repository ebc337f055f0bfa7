namespace ZenreVex.FilterEditor
{
    public partial class SelectedFilterGroupsView
    {
        public SelectedFilterGroupsView()
        {
            InitializeComponent();
        }
    }
}
