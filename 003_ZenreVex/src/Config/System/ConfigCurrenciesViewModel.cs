/*
 * Binds the currency settings of ConfigCurrencies: two exchange ratios to US dollars and the main
 * currency. SetModel copies the three values into notifying properties. GetModel copies them back
 * into the given model and returns it, so edits reach the model only when GetModel runs. Neither
 * method reads or writes AvailableCurrencieses, and it raises no notification; it holds whatever
 * list a caller assigns.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    public partial class ConfigCurrenciesViewModel : ConfigViewModelBase<ConfigCurrencies>
    {
        #region Private Data Members

        private List<Currencies> availableCurrencies;
        private double euroToUsdRatio;
        private double poundToUsdRatio;
        private Currencies mainCurrency;

        #endregion

        #region Public

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(ConfigCurrencies model)
        {
            // Assigning through the properties raises PropertyChanged for each value, which
            // refreshes bound views.
            EuroToUsdRatio = model.EuroToUsdRatio;
            // The model's PountToUsdRatio is held here in the poundToUsdRatio field.
            PountToUsdRatio = model.PountToUsdRatio;
            MainCurrency = model.MainCurrency;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ConfigCurrencies GetModel(ConfigCurrencies model)
        {
            model.EuroToUsdRatio = EuroToUsdRatio;
            model.PountToUsdRatio = PountToUsdRatio;
            model.MainCurrency = MainCurrency;

            return model;
        }

        #endregion

        #region Properties

        public List<Currencies> AvailableCurrencieses
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return availableCurrencies; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { availableCurrencies = value; }
        }

        /// <summary>
        /// No range check is applied: zero or negative ratios pass through to the model as given.
        /// </summary>
        public double EuroToUsdRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return euroToUsdRatio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                euroToUsdRatio = value;
                RaisePropertyChanged(nameof(EuroToUsdRatio));
            }
        }

        public double PountToUsdRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return poundToUsdRatio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                poundToUsdRatio = value;
                RaisePropertyChanged(nameof(PountToUsdRatio));
            }
        }

        /// <summary>
        /// This setter notifies even when the value is unchanged, unlike
        /// ConfigLanguagesViewModel.Language.
        /// </summary>
        public Currencies MainCurrency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return mainCurrency; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mainCurrency = value;
                RaisePropertyChanged(nameof(MainCurrency));
            }
        }

        #endregion

        #endregion
    }
}
