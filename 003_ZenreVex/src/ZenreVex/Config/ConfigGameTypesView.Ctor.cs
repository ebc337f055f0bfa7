namespace ZenreVex.Config
{
    public partial class ConfigGameTypesView
    {
        public ConfigGameTypesView()
        {
            InitializeComponent();
        }
    }
}
