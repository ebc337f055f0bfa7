/*
 * Represents a two-card starting hand and derives its text forms and grid position from the cards.
 * Every path that builds an instance goes through InitPocket, which orders the cards by rank and
 * fills all properties at once. TryParse and FromCards return null on bad input, while the list
 * constructor throws.
 */
using System;
using System.Collections.Generic;

namespace ZenreVex.Poker
{
    /// <summary>
    /// Describe all representation of two Cards
    /// </summary>
    public partial class PocketCards : IEquatable<string>
    {
        public string AbbreviationAJo { get; private set; }

        public string AbbreviationAhJs { get; private set; }

        public Card HighCard { get; private set; }

        public Card LowCard { get; private set; }

        public List<Card> ListCards { get; private set; }

        /// <summary>
        /// Expects exactly four characters, which are read as two 2-character cards. For example,
        /// "AhJs" is split into "Ah" and "Js". The result is null for a null input, a wrong length,
        /// or either card failing Card.TryParse.
        /// </summary>
        public static PocketCards TryParse(string abbreviationAhJs)
        {
            if (abbreviationAhJs == null || abbreviationAhJs.Length != 4)
                return null;

            Card card1 = Card.TryParse(abbreviationAhJs.Substring(0, 2));
            Card card2 = Card.TryParse(abbreviationAhJs.Substring(2, 2));

            if (card1 == null || card2 == null)
                return null;

            return new PocketCards(card1, card2);
        }

        #region Constructors

        /// <exception cref="ArgumentException"><paramref name="listCards"/> is null or count not equal 2</exception>
        public PocketCards(List<Card> listCards)
        {
            if (listCards == null)
                throw new ArgumentException("listCards is null");

            if (listCards.Count != 2)
                throw new ArgumentException(string.Format("Invalid amount of cards in listCards. Expected 2 but was \"{0}\"", listCards.Count));

            InitPocket(listCards[0], listCards[1]);
        }

        /// <summary>
        /// Returns null as soon as any card is null. A non-null count other than two reaches the
        /// constructor, which throws an ArgumentException.
        /// </summary>
        public static PocketCards FromCards(params Card[] cards)
        {
            List<Card> listCards = new List<Card>();

            foreach (Card card in cards)
            {
                if (card == null)
                    return null;

                listCards.Add(card);
            }

            return new PocketCards(listCards);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Common init part of pocket cards
        /// </summary>
        /// <param name="card1">Pocket card1</param>
        /// <param name="card2">Pocket card2</param>
        private void InitPocket(Card card1, Card card2)
        {
            // When both ranks are equal, HighCard becomes card1 and LowCard becomes card2, so a
            // pair still gets two separate cards in input order.
            HighCard = card1.Rank >= card2.Rank ? card1 : card2;
            LowCard = card1.Rank < card2.Rank ? card1 : card2;

            AbbreviationAhJs = HighCard.Abbreviation + LowCard.Abbreviation;

            // A pair gets no suffix, a suited hand gets "s" and an offsuit hand gets "o", so the
            // suit only matters when the ranks differ.
            if (HighCard.Rank == LowCard.Rank)
                AbbreviationAJo = HighCard.RankAbbreviation + LowCard.RankAbbreviation;
            else if (HighCard.Suit == LowCard.Suit)
                AbbreviationAJo = HighCard.RankAbbreviation + LowCard.RankAbbreviation + "s";
            else
                AbbreviationAJo = HighCard.RankAbbreviation + LowCard.RankAbbreviation + "o";

            ListCards = new List<Card>
            {
                HighCard,
                LowCard
            };
        }

        /// <summary>
        /// Is the pocket is SUIT. For example "AsJs" - true, "AsJd" - false
        /// </summary>
        /// <returns>True, if Suit</returns>
        public bool IsSuit()
        {
            return HighCard.Suit == LowCard.Suit;
        }

        /// <summary>
        /// Is the pocket is PAIR. For example "AsJs" - false, "AsAd" - true
        /// </summary>
        /// <returns>True, if Pair</returns>
        public bool IsPair()
        {
            return HighCard.Rank == LowCard.Rank;
        }

        /// <summary>
        /// Get cell number used poker range display in form
        /// </summary>
        /// <returns>Cell number</returns>
        public int GetPreflopCellNmb()
        {
            // The rows and columns of a 13-by-13 grid are counted down from rank 14. Pairs fall on
            // the diagonal, suited hands are indexed by high-card row and low-card column, and
            // offsuit hands are indexed the other way round. For example, with ranks 14 and 11,
            // the suited hand gives 13*0+3 = 3, the offsuit hand gives 13*3+0 = 39, and a pair of
            // 14s gives 0.
            int highCardCell = 14 - HighCard.Rank;

            if (IsPair())
                return 13 * highCardCell + highCardCell;

            if (IsSuit())
                return 13 * (14 - HighCard.Rank) + 14 - LowCard.Rank;

            return 13 * (14 - LowCard.Rank) + 14 - HighCard.Rank;
        }

        /// <summary>
        /// Does an exact, case-sensitive match against the two card abbreviations in either order,
        /// so both "AhJs" and "JsAh" match the same pocket.
        /// </summary>
        public bool Equals(string other)
        {
            if (this.AbbreviationAhJs == other ||  (this.LowCard.Abbreviation + this.HighCard.Abbreviation) == other)
                return true;
            return false;
        }

        public override string ToString()
        {
            return AbbreviationAhJs;
        }

        #endregion
    }
}
