using System;
using System.Linq;

namespace ZenreVex.Poker
{
    public partial class PocketCards
    {
        /// <exception cref="ArgumentException">a card is missing</exception>
        public PocketCards(Card card1, Card card2)
        {
            if (card1 == null || card2 == null)
                throw new ArgumentException("Pocket card is null");

            InitPocket(card1, card2);
        }

        /// <exception cref="ArgumentException">not two cards</exception>
        public PocketCards(Card[] cards)
            : this(cards != null && cards.Any(x => x == null) ? throw new ArgumentException("Pocket card is null") : cards?.ToList())
        {
        }

        /// <summary>
        /// Pocket cards written "AhJs"
        /// </summary>
        /// <exception cref="ArgumentException">the text is not two cards</exception>
        public PocketCards(string abbreviationAhJs)
            : this(abbreviationAhJs == null || abbreviationAhJs.Length != 4
                ? throw new ArgumentException($"Can't read pocket cards from \"{abbreviationAhJs}\"")
                : new Card(abbreviationAhJs.Substring(0, 2)), new Card(abbreviationAhJs.Substring(2, 2)))
        {
        }
    }
}
