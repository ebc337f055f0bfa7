using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    public partial class ConfigCurrenciesViewModel
    {
        public ConfigCurrenciesViewModel(ConfigCurrencies model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
            AvailableCurrencieses = new List<Currencies> { Currencies.Dollar, Currencies.Euro, Currencies.Pound };
        }
    }
}
