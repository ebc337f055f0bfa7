namespace ZenreVex.Config
{
    public partial class ConfigCurrenciesView
    {
        public ConfigCurrenciesView()
        {
            InitializeComponent();
        }
    }
}
