using System.Collections.Generic;


namespace ZenreVex.DataView
{
    public partial class WinGraphOptionsViewModel
    {
        public WinGraphOptionsViewModel(WinGraphOptions model, bool isTourneyGraphOptions, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
            IsTourneyGraphOptions = isTourneyGraphOptions;
            possibleAmountUnits = isTourneyGraphOptions
                ? new List<AmountUnits> { AmountUnits.Chip, AmountUnits.BigBlind }
                : new List<AmountUnits> { AmountUnits.USD, AmountUnits.EUR, AmountUnits.GBP, AmountUnits.BigBlind };
        }
    }
}
