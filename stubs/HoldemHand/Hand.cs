// Stands in for the HoldemHand hand evaluator library (namespace HoldemHand), which no package registry serves.
// Own code, written from its callers (ZenreVex.PokerHandEvaluator, HoldemHandExtentions): it parses cards into a
// bit mask and evaluates the best five-card hand of up to seven cards.
using System;
using System.Collections.Generic;

namespace HoldemHand
{
    /// <summary>
    /// Texas hold'em hand evaluation. A hand value holds the hand type and, below it, the ranks that order hands
    /// of that type (rank index 0 = deuce ... 12 = ace): the greater value is the better hand, equal values tie.
    /// </summary>
    public class Hand
    {
        public enum HandTypes
        {
            HighCard = 0,
            Pair = 1,
            TwoPair = 2,
            Trips = 3,
            Straight = 4,
            Flush = 5,
            FullHouse = 6,
            FourOfAKind = 7,
            StraightFlush = 8
        }

        private const string RankChars = "23456789TJQKA";
        private const string SuitChars = "CDHS";
        private const int RankCount = 13;
        private const int TypeShift = 24;
        private const int CardBits = 4;
        private const int TopCardShift = 16;

        /// <summary>
        /// Reads cards such as "ah kd 2c" into a card mask
        /// </summary>
        /// <param name="hand">cards, each a rank and a suit character, separated by spaces or not</param>
        /// <param name="cards">the number of cards read</param>
        /// <exception cref="ArgumentException">a card is not readable or stands twice</exception>
        public static ulong ParseHand(string hand, ref int cards)
        {
            ulong mask = 0;
            cards = 0;
            string text = (hand ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            if (text.Length % 2 != 0)
                throw new ArgumentException($"Can't read cards from \"{hand}\"");

            for (int i = 0; i < text.Length; i += 2)
            {
                int rank = RankChars.IndexOf(text[i]);
                int suit = SuitChars.IndexOf(text[i + 1]);
                if (rank < 0 || suit < 0)
                    throw new ArgumentException($"Can't read cards from \"{hand}\"");

                ulong card = 1UL << (suit * RankCount + rank);
                if ((mask & card) != 0)
                    throw new ArgumentException($"Card {text.Substring(i, 2)} stands twice in \"{hand}\"");

                mask |= card;
                cards++;
            }

            return mask;
        }

        /// <summary>
        /// Reads cards such as "AhJs" into a card mask
        /// </summary>
        public static ulong ParseHand(string hand)
        {
            int cards = 0;
            return ParseHand(hand, ref cards);
        }

        /// <summary>
        /// Value of the best five-card hand made of the cards in the mask
        /// </summary>
        public static uint Evaluate(ulong cards) => Evaluate(cards, BitCount(cards));

        /// <summary>
        /// <paramref name="trials"/> random boards of <paramref name="numberOfCards"/> cards that hold the
        /// <paramref name="shared"/> cards and none of the <paramref name="dead"/> ones
        /// </summary>
        public static IEnumerable<ulong> RandomHands(ulong shared, ulong dead, int numberOfCards, int trials)
        {
            var random = new Random();
            ulong used = shared | dead;
            int missing = numberOfCards - BitCount(shared);
            for (int trial = 0; trial < trials; trial++)
            {
                ulong hand = shared;
                for (int added = 0; added < missing;)
                {
                    ulong card = 1UL << random.Next(RankCount * SuitChars.Length);
                    if (((used | hand) & card) != 0)
                        continue;

                    hand |= card;
                    added++;
                }

                yield return hand;
            }
        }

        /// <summary>
        /// Value of the best five-card hand made of the cards in the mask (fewer than five cards are valued as they are)
        /// </summary>
        public static uint Evaluate(ulong cards, int numberOfCards)
        {
            int[] rankCounts = new int[RankCount];
            int[] suitRanks = new int[SuitChars.Length];
            int ranks = 0;
            for (int suit = 0; suit < SuitChars.Length; suit++)
            {
                int suitMask = (int)((cards >> (suit * RankCount)) & 0x1FFF);
                suitRanks[suit] = suitMask;
                ranks |= suitMask;
                for (int rank = 0; rank < RankCount; rank++)
                {
                    if ((suitMask & (1 << rank)) != 0)
                        rankCounts[rank]++;
                }
            }

            int flushRanks = 0;
            foreach (int suitMask in suitRanks)
            {
                if (BitCount((ulong)suitMask) >= 5)
                    flushRanks = suitMask;
            }

            if (flushRanks != 0)
            {
                int straightFlushTop = StraightTop(flushRanks);
                if (straightFlushTop >= 0)
                    return Value(HandTypes.StraightFlush, straightFlushTop);
            }

            int quads = HighestWithCount(rankCounts, 4, -1);
            if (quads >= 0)
                return Value(HandTypes.FourOfAKind, quads, Kickers(ranks & ~(1 << quads), 1));

            int trips = HighestWithCount(rankCounts, 3, -1);
            if (trips >= 0)
            {
                int pairForFull = Math.Max(HighestWithCount(rankCounts, 3, trips), HighestWithCount(rankCounts, 2, trips));
                if (pairForFull >= 0)
                    return Value(HandTypes.FullHouse, trips, pairForFull);
            }

            if (flushRanks != 0)
                return Value(HandTypes.Flush, Kickers(flushRanks, 5));

            int straightTop = StraightTop(ranks);
            if (straightTop >= 0)
                return Value(HandTypes.Straight, straightTop);

            if (trips >= 0)
                return Value(HandTypes.Trips, trips, Kickers(ranks & ~(1 << trips), 2));

            int pair = HighestWithCount(rankCounts, 2, -1);
            if (pair >= 0)
            {
                int secondPair = HighestWithCount(rankCounts, 2, pair);
                if (secondPair >= 0)
                    return Value(HandTypes.TwoPair, pair, secondPair, Kickers(ranks & ~(1 << pair) & ~(1 << secondPair), 1));

                return Value(HandTypes.Pair, pair, Kickers(ranks & ~(1 << pair), 3));
            }

            return Value(HandTypes.HighCard, Kickers(ranks, 5));
        }

        public static uint HandType(uint handValue) => handValue >> TypeShift;

        public static uint TopCard(uint handValue) => CardAt(handValue, 0);

        public static uint SECOND_CARD(uint handValue) => CardAt(handValue, 1);

        public static uint THIRD_CARD(uint handValue) => CardAt(handValue, 2);

        public static uint FOURTH_CARD(uint handValue) => CardAt(handValue, 3);

        public static uint FIFTH_CARD(uint handValue) => CardAt(handValue, 4);

        private static uint CardAt(uint handValue, int position) => (handValue >> (TopCardShift - position * CardBits)) & 0xF;

        private static uint Value(HandTypes type, params object[] cards)
        {
            uint value = (uint)type << TypeShift;
            int position = 0;
            foreach (object item in cards)
            {
                int[] ranks = item as int[] ?? new[] { (int)item };
                foreach (int rank in ranks)
                {
                    value |= (uint)rank << (TopCardShift - position * CardBits);
                    position++;
                }
            }

            return value;
        }

        /// <summary>
        /// The highest rank other than <paramref name="except"/> held at least <paramref name="count"/> times, or -1
        /// </summary>
        private static int HighestWithCount(int[] rankCounts, int count, int except)
        {
            for (int rank = RankCount - 1; rank >= 0; rank--)
            {
                if (rank != except && rankCounts[rank] >= count)
                    return rank;
            }

            return -1;
        }

        /// <summary>
        /// The top rank of the highest five ranks in a row (the wheel A-2-3-4-5 tops at five), or -1
        /// </summary>
        private static int StraightTop(int ranks)
        {
            for (int top = RankCount - 1; top >= 4; top--)
            {
                int straight = 0x1F << (top - 4);
                if ((ranks & straight) == straight)
                    return top;
            }

            const int wheel = 0x100F;
            return (ranks & wheel) == wheel ? 3 : -1;
        }

        private static int[] Kickers(int ranks, int count)
        {
            var kickers = new int[Math.Min(count, BitCount((ulong)ranks))];
            int found = 0;
            for (int rank = RankCount - 1; rank >= 0 && found < kickers.Length; rank--)
            {
                if ((ranks & (1 << rank)) != 0)
                    kickers[found++] = rank;
            }

            return kickers;
        }

        private static int BitCount(ulong value)
        {
            int count = 0;
            for (; value != 0; value &= value - 1)
                count++;

            return count;
        }
    }
}
