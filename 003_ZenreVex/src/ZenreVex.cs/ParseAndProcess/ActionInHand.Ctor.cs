using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess {
    public partial class ActionInHand {
        public ActionInHand() { }

        public ActionInHand(ActionTypes type, double amountEff, Streets street, string nickname) {
            Type = type;
            AmountEff = amountEff;
            Street = street;
            Nickname = nickname;
        }
    }
}
