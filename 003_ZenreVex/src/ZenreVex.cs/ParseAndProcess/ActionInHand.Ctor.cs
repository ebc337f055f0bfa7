using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess {
    public partial class ActionInHand {
        /// <summary>An action with no raise or bet possible until Hand.Process works out its ranges.</summary>
        public ActionInHand() {
            PossibleRaiseAmountRange = new Common.Range(0, 0);
            PossibleBetAmountRange = new Common.Range(0, 0);
        }

        public ActionInHand(ActionTypes type, double amountEff, Streets street, string nickname) : this() {
            Type = type;
            AmountEff = amountEff;
            Street = street;
            Nickname = nickname;
        }
    }
}
