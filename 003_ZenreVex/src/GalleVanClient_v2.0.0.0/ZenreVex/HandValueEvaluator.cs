/*
 * Turns the hero's hole cards and the board on one street into a HandValues mask covering made
 * hands, pair quality, air and draws. GetHandValueMask evaluates the best five cards and the board
 * alone through PokerHandEvaluator. It passes both results to HightCardEvaluate, PairEvaluate and
 * DrawEvaluate_Holdem and merges what they report. IsTwoPair is a separate check that classes the
 * hero's share of a best-five list as air, one pair or two pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex
{
    public class HandValueEvaluator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandValues GetHandValueMask(List<Card> herocards, Board board, Streets street)
        {
            // With no cards on the street the mask is 0, so no flag is set.
            if (board.IsEmptyOnStreet(street))
                return 0;

            var boardCards = board.GetCardsOnStreet(street).ToList();
            // Union drops any card present both on the board and in the hero list, so the best
            // five come from distinct cards.
            var best5Cards = PokerHandEvaluator.GetBest5(boardCards.Union(herocards).ToList());
            // The board is also evaluated alone so the helpers can tell a hand the board makes by
            // itself from one the hero's cards build.
            var boardCardsHand = PokerHandEvaluator.Evaluate(boardCards);

            var handType = best5Cards.Type;
            var heroCardsInBest5 = herocards.Intersect(best5Cards.Cards).ToList();

            var drawSituation = new DrawEvaluate_Holdem(herocards, boardCards).Evaluate();
            var highcardSituation = new HightCardEvaluate(herocards, best5Cards, boardCardsHand).Evaluate();
            var pairSituation = new PairEvaluate(herocards, best5Cards, boardCardsHand).GetPairType();
            var hasAnyPair = pairSituation.IsPair;
            var pairType = pairSituation.PairType;
            var kickerIndex = pairSituation.KickerIndex;

            // Air also covers the case where no hero card reaches the best five. HightCardEvaluate
            // then returns its default result, so of the air flags only Air itself is set.
            var hasAir = highcardSituation.IsHighCard || heroCardsInBest5.Count == 0;

            // If the board alone is quads with an ace second value, quad aces with a king, an
            // ace-high straight flush, or an ace-high straight with none of IsRiverBoard3f/4f/5f
            // set, the method returns FullHouseOrQuads alone and skips every other flag.
            if ((boardCardsHand.Type == PokerHands.Quads && (boardCardsHand.SecondCardNmb == Values.Ace
                    || (boardCardsHand.TopCardNmb == Values.Ace && boardCardsHand.SecondCardNmb == Values.King)))
                || (boardCardsHand.Type == PokerHands.StraightFlush && boardCardsHand.TopCardNmb == Values.Ace)
                || (boardCardsHand.Type == PokerHands.Straight && boardCardsHand.TopCardNmb == Values.Ace && (!board.IsRiverBoard3f && !board.IsRiverBoard4f && !board.IsRiverBoard5f))
                )
                return HandValues.FullHouseOrQuads;

            // Each test contributes one flag or 0 and the results are ORed, so several flags can
            // be set together. A top pair with kicker index 1 yields TopPair | TopPairTopKicker,
            // and a flush draw with a pair adds ComboDrawWithPair and FlushDraw. Draw flags appear
            // only while the made hand ranks below flush or straight. Trips and Set read
            // herocards[0] and herocards[1], so two hero cards are expected.
            return
                (highcardSituation.IsHighCard || heroCardsInBest5.Count == 0 ? HandValues.Air : 0)
                | (hasAir && highcardSituation.IsHighCard && highcardSituation.HighCard.Rank == Values.Ace ? HandValues.Ahigh : 0)
                | (hasAir && highcardSituation.IsHighCard && highcardSituation.HighCard.Rank == Values.King ? HandValues.Khigh : 0)
                | (hasAir && highcardSituation.IsHighCard && highcardSituation.HighCard.Rank == Values.Queen ? HandValues.Qhigh : 0)
                | (hasAir && highcardSituation.IsHighCard && highcardSituation.HighCard.Rank < Values.Queen ? HandValues.J2High : 0)
                | (hasAir && highcardSituation.TwoOvercards ? HandValues.AirWithTwoOvercards : 0)
                | (hasAir && highcardSituation.OneOvercards ? HandValues.AirWithOneOvercard : 0)
                | (hasAir && highcardSituation.NoOvercards ? HandValues.AirWithNoOvercards : 0)
                | (hasAnyPair && pairType == PairTypes.TopPair ? HandValues.TopPair : 0)
                | (hasAnyPair && pairType == PairTypes.MiddlePair ? HandValues.MiddlePair : 0)
                | (hasAnyPair && pairType == PairTypes.LowPair ? HandValues.LowPair : 0)
                | (hasAnyPair && pairType == PairTypes.TopPair && kickerIndex == 1 ? HandValues.TopPairTopKicker : 0)
                | (hasAnyPair && pairType == PairTypes.TopPair && kickerIndex == 2 ? HandValues.TopPairSecondKicker : 0)
                | (hasAnyPair && pairType == PairTypes.TopPair && kickerIndex >= 3 ? HandValues.TopPairThirdOrLessKicker : 0)
                | (hasAnyPair && pairType == PairTypes.MiddlePair && kickerIndex == 1 ? HandValues.MiddlePairTopKicker : 0)
                | (hasAnyPair && pairType == PairTypes.OverPair ? HandValues.OverPair : 0)
                | (hasAnyPair && pairType == PairTypes.PocketMiddlePair ? HandValues.PocketMiddlePair : 0)
                | (hasAnyPair && pairType == PairTypes.PocketLowPair ? HandValues.PocketLowPair : 0)
                | (best5Cards.Type == PokerHands.TwoPairs && !hasAir && !hasAnyPair ? HandValues.TwoPairs : 0)
                | (best5Cards.Type == PokerHands.ThreeOfAKind && !hasAir && !hasAnyPair && herocards[0].Rank != herocards[1].Rank ? HandValues.Trips : 0)
                | (best5Cards.Type == PokerHands.ThreeOfAKind && herocards[0].Rank == herocards[1].Rank ? HandValues.Set : 0)
                | (handType == PokerHands.Straight && heroCardsInBest5.Count > 0 ? HandValues.Straight : 0)
                | (handType == PokerHands.Flush && heroCardsInBest5.Count > 0 ? HandValues.Flush : 0)
                | ((handType == PokerHands.Quads || handType == PokerHands.FullHouse || handType == PokerHands.StraightFlush) && (heroCardsInBest5.Count > 0 && !hasAnyPair && !hasAir) ? HandValues.FullHouseOrQuads : 0)
                | ((drawSituation.FlushDraw || drawSituation.StraightDraw) && (hasAnyPair) ? HandValues.ComboDrawWithPair : 0)
                | (drawSituation.FlushDraw && (drawSituation.Gutshot || drawSituation.StraightDraw) && !hasAnyPair ? HandValues.ComboDrawWithoutPair : 0)
                | (handType.LessThen(PokerHands.Flush) && drawSituation.FlushDraw ? HandValues.FlushDraw : 0)
                | (handType.LessThen(PokerHands.Straight) && drawSituation.StraightDraw ? HandValues.StraightDraw : 0)
                | (handType.LessThen(PokerHands.Flush) && drawSituation.FlushDraw && drawSituation.AhighInFDro ? HandValues.AhighFlushDraw : 0)
                | (handType.LessThen(PokerHands.Flush) && drawSituation.Backdoor ? HandValues.BackdoorFlushDraw : 0)
                | (handType.LessThen(PokerHands.Straight) && drawSituation.Gutshot ? HandValues.Gutshot : 0);
        }

        /// <summary>
        /// Counts the hero cards in best5cards and checks whether any is its final card. None gives
        /// air. One that is the final card stays air, and one elsewhere is a pair. Two with one as
        /// the final card is a pair. Two elsewhere returns true, with hasAir and hasPair both
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsTwoPair(List<Card> heroCards, List<Card> best5cards, out bool hasPair, out bool hasAir)
        {
            hasAir = true;
            hasPair = false;
            var heroCardsInHand = best5cards.Intersect(heroCards).ToList();

            if (heroCardsInHand.Count == 0)
                return false;

            if (heroCardsInHand.Count == 1)
            {
                if (heroCardsInHand.First() == best5cards.Last())
                    return false;

                hasPair = true;
                hasAir = false;
                return false;
            }

            hasAir = false;
            if (heroCardsInHand.Any(c => c == best5cards.Last()))
            {
                hasPair = true;
                return false;
            }

            return true;
        }
    }
}
