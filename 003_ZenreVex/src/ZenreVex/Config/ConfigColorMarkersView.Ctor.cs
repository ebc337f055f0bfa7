namespace ZenreVex.Config
{
    public partial class ConfigColorMarkersView
    {
        public ConfigColorMarkersView()
        {
            InitializeComponent();
        }
    }
}
