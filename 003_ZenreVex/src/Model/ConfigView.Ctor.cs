namespace ZenreVex.Config
{
    public partial class ConfigView
    {
        public ConfigView()
        {
            InitializeComponent();
        }
    }
}
