namespace ZenreVex.Config
{
    public partial class ConfigHandViewView
    {
        public ConfigHandViewView()
        {
            InitializeComponent();
        }
    }
}
