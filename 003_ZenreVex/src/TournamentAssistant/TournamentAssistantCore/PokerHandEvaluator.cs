/*
 * Scores card lists with the HoldemHand library and wraps each result in a PokerHand. Evaluate
 * joins the cards into a lowercase, space-separated string, parses it into a mask, evaluates that
 * to a uint value, then derives the hand type and the five ranked card numbers from the value.
 * GetBest5 evaluates five or fewer cards directly; with more, it evaluates every 5-card
 * combination from GetCombo and keeps the highest Rank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using HoldemHand;
using ZenreVex.Poker;

namespace ZenreVex
{
    public class PokerHandEvaluator {

        /// <summary>
        /// Added to each HoldemHand card rank, so a rank of 0 becomes 2 and 12 becomes 14.
        /// </summary>
        private const int RANK_OFFSET = 2;

        public static PokerHand GetBest5(List<Card> cards)
        {
            if (cards.Count <= 5)
                return Evaluate(cards);

            return ChooseBestHand(cards.GetCombo(5).Select(Evaluate));
        }

        public static PokerHand Evaluate(List<Card> cards)
        {
            int nCardsInHand = cards.Count;
            string hand = ToHoldemHandStr(cards);

            uint value = global::HoldemHand.Hand.Evaluate(global::HoldemHand.Hand.ParseHand(hand, ref nCardsInHand), nCardsInHand);

            PokerHands type = ((global::HoldemHand.Hand.HandTypes)(int)global::HoldemHand.Hand.HandType(value)).ToPokerHands();

            // The fourth card number is set only for hands of at least four cards, the fifth only
            // for exactly five; otherwise each stays 0.
            return new PokerHand(cards, type)
            {
                Rank = value,
                TopCardNmb = FromHoldemHandCardNmb(global::HoldemHand.Hand.TopCard(value)),
                SecondCardNmb = FromHoldemHandCardNmb(global::HoldemHand.Hand.SECOND_CARD(value)),
                ThirdCardNmb = FromHoldemHandCardNmb(global::HoldemHand.Hand.THIRD_CARD(value)),
                FourthCardNmb = (cards.Count >= 4 ? FromHoldemHandCardNmb(global::HoldemHand.Hand.FOURTH_CARD(value)) : 0),
                FifthCardNmb = (cards.Count == 5 ? FromHoldemHandCardNmb(global::HoldemHand.Hand.FIFTH_CARD(value)) : 0)
            };
        }

        public static string ToHoldemHandStr(List<Card> cards) {
            return cards.Aggregate("", (current, card) => current + card.Abbreviation.ToLower() + " ").Trim();
        }

        public static int FromHoldemHandCardNmb(uint holdemHandCardRank) {
            return (int)holdemHandCardRank + RANK_OFFSET;
        }


        private static PokerHand ChooseBestHand(IEnumerable<PokerHand> pokerHands) {
            PokerHand best = null;
            foreach (var pokerHand in pokerHands)
            {
                // Strict greater-than keeps the first of tied hands; an empty sequence returns
                // null.
                if (best == null || pokerHand.Rank > best.Rank)
                    best = pokerHand;
            }
            return best;
        }
    }
}
