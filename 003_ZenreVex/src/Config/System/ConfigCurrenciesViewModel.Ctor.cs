namespace ZenreVex.Config
{
    public partial class ConfigCurrenciesViewModel
    {
        public ConfigCurrenciesViewModel(ConfigCurrencies model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }
    }
}
