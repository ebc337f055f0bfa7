namespace ZenreVex.Config
{
    public partial class ConfigPreflopDiagramView
    {
        public ConfigPreflopDiagramView()
        {
            InitializeComponent();
        }
    }
}
