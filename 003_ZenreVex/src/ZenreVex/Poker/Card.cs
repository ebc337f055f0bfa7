using System;

namespace ZenreVex.Poker
{
    /// <summary>
    /// A playing card, written as rank and suit: "Ah", "Td", "2c" (ranks 2..9, T, J, Q, K, A; suits c, d, h, s).
    /// Rank is 2..14 (ace is 14). Cards are equal when rank and suit are equal.
    /// </summary>
    public class Card : IEquatable<Card>
    {
        private const string RankChars = "23456789TJQKA";
        private const string SuitChars = "cdhs";

        public int Rank { get; private set; }

        public Suits Suit { get; private set; }

        /// <summary>
        /// Rank letter: "A", "K", ..., "2"
        /// </summary>
        public string RankAbbreviation => RankChars[Rank - 2].ToString();

        /// <summary>
        /// Rank and suit: "Ah"
        /// </summary>
        public string Abbreviation => RankAbbreviation + Suit.ToAbbreviation();

        /// <exception cref="ArgumentException">the text is not a card such as "Ah"</exception>
        public Card(string abbreviation)
        {
            if (abbreviation == null || abbreviation.Length != 2 || !TryRead(abbreviation[0], abbreviation[1], out var rank, out var suit))
                throw new ArgumentException($"Can't convert \"{abbreviation}\" to card");

            Rank = rank;
            Suit = suit;
        }

        public Card(int rank, Suits suit)
        {
            if (rank < 2 || rank > 14)
                throw new ArgumentOutOfRangeException(nameof(rank), rank, "Card rank must be 2..14");

            Rank = rank;
            Suit = suit;
        }

        /// <summary>
        /// Reads a card such as "Ah"; null if the text is not a card
        /// </summary>
        public static Card TryParse(string abbreviation)
        {
            if (abbreviation == null || abbreviation.Length != 2)
                return null;

            return TryParse(abbreviation[0], abbreviation[1], out var card) ? card : null;
        }

        /// <summary>
        /// Reads a card from its rank and suit characters ('A', 'h')
        /// </summary>
        public static bool TryParse(char rankChar, char suitChar, out Card card)
        {
            card = null;
            if (!TryRead(rankChar, suitChar, out var rank, out var suit))
                return false;

            card = new Card(rank, suit);
            return true;
        }

        private static bool TryRead(char rankChar, char suitChar, out int rank, out Suits suit)
        {
            rank = RankChars.IndexOf(char.ToUpperInvariant(rankChar)) + 2;
            suit = default(Suits);
            if (rank < 2 || SuitChars.IndexOf(suitChar) < 0)
                return false;

            suit = suitChar.ToSuits();
            return true;
        }

        public bool Equals(Card other)
        {
            return !ReferenceEquals(other, null) && Rank == other.Rank && Suit == other.Suit;
        }

        public override bool Equals(object obj) => Equals(obj as Card);

        public override int GetHashCode() => Rank * 4 + (int)Suit;

        public static bool operator ==(Card a, Card b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);

        public static bool operator !=(Card a, Card b) => !(a == b);

        public override string ToString() => Abbreviation;
    }
}
