using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess {
    public partial class ActionInHand {
        /// <summary>No raise or bet sizes until Hand.Process sets those the action had (it reads every action's raise range).</summary>
        public ActionInHand() {
            PossibleRaiseAmountRange = new Common.Range();
            PossibleBetAmountRange = new Common.Range();
        }

        public ActionInHand(ActionTypes type, double amountEff, Streets street, string nickname) : this() {
            Type = type;
            AmountEff = amountEff;
            Street = street;
            Nickname = nickname;
        }
    }
}
