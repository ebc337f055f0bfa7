/*
 * Holds two exchange ratios and a main currency behind a lazily loaded shared instance, and keeps
 * a static MainUnits value in step with that currency.
 */
using Common;
using Common.CompositeEvents;
using Common.FileLocker;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.Config
{
    [ProtoContract]
    public class ConfigCurrencies : SingleFileObject<ConfigCurrencies>
    {
        public static AmountUnits MainUnits;

        private static ConfigCurrencies instance;

        static ConfigCurrencies()
        {
            MainUnits = I.MainCurrency.ToAmountUnits();

            Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigCurrencies>>().Subscribe((a) =>
            {
                MainUnits = I.MainCurrency.ToAmountUnits();
            });
        }

        public static ConfigCurrencies I => instance ?? (instance = new ConfigCurrencies().Load());

        [ProtoMember(1)]
        public double EuroToUsdRatio { get; set; }

        [ProtoMember(2)]
        public double PountToUsdRatio { get; set; }

        [ProtoMember(3)]
        public Currencies MainCurrency { get; set; }
    }
}
