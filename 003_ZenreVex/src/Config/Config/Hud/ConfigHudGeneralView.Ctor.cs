namespace ZenreVex.Config
{
    public partial class ConfigHudGeneralView
    {
        public ConfigHudGeneralView()
        {
            InitializeComponent();
        }
    }
}
