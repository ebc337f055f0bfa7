namespace ZenreVex.FilterEditor
{
    public partial class GroupsTabView
    {
        public GroupsTabView()
        {
            InitializeComponent();
        }
    }
}
