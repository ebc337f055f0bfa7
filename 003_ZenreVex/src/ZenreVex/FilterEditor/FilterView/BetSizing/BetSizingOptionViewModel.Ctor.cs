using System.Collections.Generic;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.FilterEditor
{
    public partial class BetSizingOptionViewModel
    {
        public BetSizingOptionViewModel(BetSizingOption model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
            AvailableActionTypes = new List<ActionTypes> { ActionTypes.Fold, ActionTypes.Call, ActionTypes.Bet, ActionTypes.Raise };
            AvailableHandStages = new List<HandStage> { HandStage.Preflop, HandStage.Postflop, HandStage.Flop, HandStage.Turn, HandStage.River };
        }
    }
}
