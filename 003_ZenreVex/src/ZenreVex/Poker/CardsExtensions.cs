using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Poker
{
    /// <summary>
    /// Helpers on lists of cards and of card ranks used by the hand evaluators
    /// </summary>
    public static class CardsExtensions
    {
        /// <summary>
        /// The suits of the cards as a string of suit letters: "hhs"
        /// </summary>
        public static string GetSuitStr(this IEnumerable<Card> cards)
        {
            return string.Concat(cards.Select(x => x.Suit.ToAbbreviation()));
        }

        /// <summary>
        /// Whether all cards are of one suit
        /// </summary>
        public static bool IsSuit(this IEnumerable<Card> cards)
        {
            return cards.Select(x => x.Suit).Distinct().Count() == 1;
        }

        /// <summary>
        /// Whether the cards are two cards of one rank
        /// </summary>
        public static bool IsPair(this IEnumerable<Card> cards)
        {
            List<Card> list = cards.ToList();
            return list.Count == 2 && list[0].Rank == list[1].Rank;
        }

        /// <summary>
        /// One card of each rank
        /// </summary>
        public static List<Card> SelectDistictCards(this IEnumerable<Card> cards)
        {
            return cards.GroupBy(x => x.Rank).Select(x => x.First()).ToList();
        }

        /// <summary>
        /// The ranks of the cards, highest first
        /// </summary>
        public static List<int> GetCardValuesSorted(this IEnumerable<Card> cards)
        {
            return cards.Select(x => x.Rank).OrderByDescending(x => x).ToList();
        }

        public static bool ContainsCardNumber(this IEnumerable<Card> cards, int rank)
        {
            return cards.Any(x => x.Rank == rank);
        }

        public static void GetMinMax(this List<int> values, ref int min, ref int max)
        {
            min = values.Min();
            max = values.Max();
        }

        /// <summary>
        /// Whether distinct ranks follow each other without a gap
        /// </summary>
        public static bool IsInARowForDistinct(this List<int> values)
        {
            return values.Count > 0 && values.Max() - values.Min() == values.Count - 1;
        }
    }
}
