namespace ZenreVex.Config
{
    public partial class ConfigMaintainanceView
    {
        public ConfigMaintainanceView()
        {
            InitializeComponent();
        }
    }
}
