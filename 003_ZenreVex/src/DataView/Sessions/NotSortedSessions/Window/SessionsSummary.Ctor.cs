using ZenreVex.Config;

namespace ZenreVex.DataView
{
    public partial class SessionsSummary
    {
        /// <summary>
        /// An empty summary of cash sessions, its amounts in the main currency.
        /// </summary>
        public SessionsSummary()
        {
            _winningsData = new WinningsData(false, ConfigCurrencies.I.MainCurrency);
        }
    }
}
