/*
 * Grades a one-pair hand that the hero's cards help make as top, middle or low pair, or their
 * pocket-pair forms, and ranks the hero's kicker. GetPairType filters out strong boards. It then
 * re-evaluates the board's distinct cards together with the hero's contributing cards, so a pair
 * counts only when that yields exactly one pair. GetPairTypes and GetKickerIndex then grade that
 * hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex
{
    public class PairEvaluate : IPairEvaluate
    {
        #region Fields

        private readonly List<Card> _heroCards;
        private readonly PokerHand _pokerHand;
        private readonly PokerHand _boardHand;

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PairEvaluate(List<Card> heroCards, PokerHand pokerHand, PokerHand boardHand)
        {
            _heroCards = heroCards;
            _pokerHand = pokerHand;
            _boardHand = boardHand;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PairEvalRes GetPairType()
        {
            PairEvalRes res = default(PairEvalRes);

            if (_boardHand.Type.MoreOrEqualThen(PokerHands.Straight) && _boardHand.Type != PokerHands.FullHouse)
                return res;

            // Only pair, two pairs, or a full house with a pocket pair go further.
            if (_pokerHand.Type != PokerHands.Pair && _pokerHand.Type != PokerHands.TwoPairs
                && (_pokerHand.Type != PokerHands.FullHouse || !_heroCards.IsPair()))
                return res;

            List<Card> heroCardsInBest5 = _heroCards.Intersect(_pokerHand.Cards.ToList()).ToList();

            if (heroCardsInBest5.Count == 0)
                return res;

            bool pairOnLeft = heroCardsInBest5.IsPair();

            // On a two-pair board, hero cards all below the board's second pair rank are not
            // reported as a pair.
            if (_boardHand.Type == PokerHands.TwoPairs
                && _boardHand.SecondCardNmb > heroCardsInBest5.Max(x => x.Rank))
                return res;

            PokerHand bestHand = _pokerHand;

            // A paired board is rebuilt from its distinct cards plus the hero's contributing
            // cards, so the board pair no longer counts. Without a board pair, two pairs or better
            // means the hole cards make two pairs, which is not reported here.
            if (_boardHand.Type.MoreOrEqualThen(PokerHands.Pair))
            {
                bestHand = PokerHandEvaluator.Evaluate(_boardHand.Cards.SelectDistictCards().Union(heroCardsInBest5).ToList());
            }
            else if (_pokerHand.Type.MoreOrEqualThen(PokerHands.TwoPairs))
                return res;

            if (bestHand.Type != PokerHands.Pair)
                return res;

            res.IsPair = true;

            res.PairType = GetPairTypes(bestHand, pairOnLeft);
            // A pocket pair always gets kicker index 1, as does any full-house best hand.
            res.KickerIndex = !pairOnLeft ? GetKickerIndex(bestHand, heroCardsInBest5) : 1;

            if (_pokerHand.Type == PokerHands.FullHouse)
                res.KickerIndex = 1;

            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PairTypes GetPairTypes(PokerHand pokerHand, bool pairOnLeft)
        {
            // The first sorted distinct board value is treated as the top rank, and a one-rank
            // board leaves the second at 0. On board Q-8-3, a TopCardNmb of 8 gives MiddlePair, or
            // PocketMiddlePair for a pocket pair.
            List<int> vals = _boardHand.Cards.GetCardValuesSorted().Distinct().ToList();
            int topBoardCard = vals.ElementAt(0);
            int secondtopBoardCard = vals.Count > 1 ? vals.ElementAt(1) : 0;

            if (pokerHand.TopCardNmb >= topBoardCard)
                return !pairOnLeft ? PairTypes.TopPair : PairTypes.OverPair;

            if (pokerHand.TopCardNmb >= secondtopBoardCard)
                return !pairOnLeft ? PairTypes.MiddlePair : PairTypes.PocketMiddlePair;

            return !pairOnLeft ? PairTypes.LowPair : PairTypes.PocketLowPair;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetKickerIndex(PokerHand pokerHand, List<Card> heroCardsInHand)
        {
            // Falls back to the hand's second value when every hero card matches the pair rank.
            int kickerNumber = heroCardsInHand.FirstOrDefault(c => c.Rank != pokerHand.TopCardNmb)?.Rank ?? pokerHand.SecondCardNmb;
            var cardValues = new List<int> { pokerHand.TopCardNmb, pokerHand.SecondCardNmb, pokerHand.ThirdCardNmb, pokerHand.FourthCardNmb, pokerHand.FifthCardNmb };

            if (cardValues.Contains(kickerNumber))
                cardValues.RemoveAll(x => x == kickerNumber);

            // Ranks the kicker among the ranks not already in the hand's other values, counting
            // from 1. With other values 13, 9 and 4, the list starts 14, 12, 11, so a jack scores
            // 3 and an ace 1.
            return new List<int> { 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 }.Except(cardValues.ToList()).ToList().IndexOf(kickerNumber) + 1;
        }
    }
}
