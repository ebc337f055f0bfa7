using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class CardView
    {
        public CardView(Card card) : this()
        {
            Card = card;
        }
    }
}
