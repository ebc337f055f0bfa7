using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
    public partial class BetSizingOption
    {
        /// <summary>
        /// A new option (the config page's Add, each of ConfigBetSizing.Default's) is postflop and sized to the pot,
        /// over any amount and any effective stack: Default() sets HandStage only on its preflop raise and ToPot = false
        /// only on its raises, and the page and the stats build read both ranges of every option. Protobuf fills what was saved.
        /// </summary>
        public BetSizingOption()
        {
            HandStage = HandStage.Postflop;
            ToPot = true;
            AmountRange = Range.ZeroToInf;
            StacksizeToXRange = Range.ZeroToInf;
        }
    }
}
