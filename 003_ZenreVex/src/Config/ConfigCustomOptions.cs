using System;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Config
{
    [Serializable]
    public class ConfigCustomOptions : SingleFileObject<ConfigCustomOptions>
    {
        private static ConfigCustomOptions instance;

        public static ConfigCustomOptions I
            => instance ?? (instance = new ConfigCustomOptions().Load());

        private DateTime? amountWonExcludesReturnedBetStartDate;
        /// <summary>
        /// Null means no start date is set. The setters store the value as given and do not check
        /// it against the end date.
        /// </summary>
        public DateTime? IPokerAmountWonExcludesReturnedBetStartDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return amountWonExcludesReturnedBetStartDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { amountWonExcludesReturnedBetStartDate = value; }
        }

        private DateTime? amountWonExcludesReturnedBetEndDate;
        public DateTime? IPokerAmountWonExcludesReturnedBetEndDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return amountWonExcludesReturnedBetEndDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { amountWonExcludesReturnedBetEndDate = value; }
        }
    }
}
