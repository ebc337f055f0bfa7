/*
 * Decides whether the hero holds only a high card in the best five and, if so, which hero card is
 * highest and how the hole cards compare with the board's top rank. Evaluate runs a chain of early
 * exits that return a default result whenever the hero's cards make or share a made hand. Only
 * when every exit is passed is the result marked as a high card.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex
{
    public class HightCardEvaluate : IHightCardEvaluate
    {
        #region Fields

        private readonly PokerHand _pokerHand;
        private readonly PokerHand _boardHand;

        private readonly List<Card> _heroCards;

        private const int MaxHighCardRank = 10;

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HightCardEvaluate(List<Card> heroCards, PokerHand pokerHand, PokerHand boardHand)
        {
            _pokerHand = pokerHand;
            _boardHand = boardHand;
            _heroCards = heroCards;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HighCardEvalRes Evaluate()
        {
            HighCardEvalRes res = default(HighCardEvalRes);
            List<Card> heroCardsInHand = _heroCards.Intersect(_pokerHand.Cards).ToList();
            // If no hero card reaches the best five the default result is returned, so IsHighCard
            // stays false here too.
            if (heroCardsInHand.Count == 0)
                return res;

            // Straights and better count as made hands unless the board itself is quads or a full
            // house.
            if (_pokerHand.Type.MoreOrEqualThen(PokerHands.Straight)
                && _boardHand.Type != PokerHands.Quads
                && _boardHand.Type != PokerHands.FullHouse)
                return res;

            if (_boardHand.Type == PokerHands.Quads
                && (_boardHand.SecondCardNmb == Values.Ace
                    || (_boardHand.TopCardNmb == Values.Ace && _boardHand.SecondCardNmb == Values.King)))
                return res;

            // On a full-house board the hero counts as holding something when they make quads,
            // hold the hand's top rank, or hold a pocket pair matching its second rank.
            if (_boardHand.Type == PokerHands.FullHouse)
            {
                if (_pokerHand.Type == PokerHands.Quads
                    || heroCardsInHand.Any(IsBestCard)
                    || (_heroCards.IsPair() && heroCardsInHand.First().Rank == _pokerHand.SecondCardNmb))
                    return res;
            }

            if (_pokerHand.Type == PokerHands.ThreeOfAKind || _pokerHand.Type == PokerHands.Pair)
            {
                if (heroCardsInHand.ContainsCardNumber(_pokerHand.TopCardNmb))
                    return res;
            }

            if (_pokerHand.Type == PokerHands.TwoPairs)
            {
                if (heroCardsInHand.ContainsCardNumber(_pokerHand.TopCardNmb)
                    || heroCardsInHand.ContainsCardNumber(_pokerHand.SecondCardNmb))
                    return res;
            }

            res.IsHighCard = true;

            int boardMaxCard = _boardHand.Cards.Max(x => x.Rank);
            res.HighCard = heroCardsInHand.WithMaxValue(x => x.Rank);

            // Overcards compare both hole cards, not only those in the best five, with the highest
            // board rank. On board K-9-4, A-Q gives TwoOvercards, A-8 gives OneOvercards and J-8
            // gives NoOvercards. Exactly one of the three is set.
            if (_heroCards[0].Rank > boardMaxCard && _heroCards[1].Rank > boardMaxCard)
            {
                res.TwoOvercards = true;
                return res;
            }
            if (_heroCards.Max(x => x.Rank) > boardMaxCard)
            {
                res.OneOvercards = true;
                return res;
            }
            res.NoOvercards = true;
            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsBestCard(Card card)
        {
            return card.Rank == _pokerHand.TopCardNmb;
        }
    }
}
