namespace ZenreVex.Config
{
    public partial class ConfigDatabasesView
    {
        public ConfigDatabasesView()
        {
            InitializeComponent();
        }
    }
}
