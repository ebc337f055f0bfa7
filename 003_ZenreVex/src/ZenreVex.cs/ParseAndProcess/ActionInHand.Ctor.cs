using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess {
    public partial class ActionInHand {
        /// <summary>An action with empty raise and bet ranges, as Hand.Process reads them for every action.</summary>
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
