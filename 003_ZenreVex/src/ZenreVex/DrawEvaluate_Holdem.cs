/*
 * Detects Hold'em flush and straight draws for the hero's hole cards on a flop or turn, and
 * returns them as flags in a DrawEvaluationResult. Evaluate checks flush draws from suit strings
 * first. It then builds four-rank sets from hero and board ranks and passes them to EvaluateStr.
 * EvaluateStr asks GetStraightOuts to classify each set as open-ended, one-out or nothing, and
 * tries an ace as rank 1 as well. Evaluate returns as soon as it finds an open-ended draw or two
 * gutshots with different outs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Common;
using ZenreVex.Poker;

namespace ZenreVex
{
    public class DrawEvaluate_Holdem : IDrawEvaluate
    {
        /// <summary>
        /// Hero hole cards and board cards, kept by reference from the constructor; Evaluate reads
        /// them each time it runs.
        /// </summary>
        private List<Card> heroCards;
        private List<Card> boardCards;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawEvaluate_Holdem(List<Card> heroCards, List<Card> boardCards)
        {
            this.heroCards = heroCards;
            this.boardCards = boardCards;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawEvaluationResult Evaluate()
        {
            // With five or more board cards no card is left to come, so the default result with
            // every flag unset is returned.
            var result = default(DrawEvaluationResult);
            if (boardCards.Count >= 5)
            {
                return result;
            }

            var boardSuits = boardCards.GetSuitStr();
            var heroSuits = heroCards.GetSuitStr();

            // Suited hole cards give a flush draw with two board cards of their suit, or a
            // backdoor draw with one.
            if (heroCards.IsSuit())
            {
                char c = heroSuits.First();
                int bsCount = boardSuits.CountOf(c);
                if (bsCount == 2)
                {
                    result.FlushDraw = true;
                }
                else if (bsCount == 1)
                {
                    result.Backdoor = true;
                }
                result.AhighInFDro = heroCards.SingleOrDefault(x => x.Rank == 14) != null;
            }
            else
            {
                // Unsuited hole cards need three board cards of one hero card's suit; the ace flag
                // then requires the ace of that exact suit.
                foreach (var hs in heroSuits)
                {
                    if (boardSuits.CountOf(hs) == 3)
                    {
                        result.FlushDraw = true;
                        result.AhighInFDro = heroCards.SingleOrDefault(x => x.Rank == 14 && x.Suit.ToAbbreviation().Equals(hs.ToString())) != null;
                    }
                }
            }

            var cardsOnHand = heroCards.Select(x => x.Rank).ToList();
            var cardsOnBoard = boardCards.Select(x => x.Rank).ToList();

            // Ranks held by both hero and board; duplicate ranks collapse, so a pocket pair
            // matching one board card counts once.
            var intersection = cardsOnBoard.Intersect(cardsOnHand).ToList();
            // Two shared ranks, or a pocket pair with one shared rank, end the search before any
            // straight check, leaving only the flush flags.
            if (intersection.Count >= 2 || (heroCards.IsPair() && intersection.Count == 1))
            {
                return result;
            }

            // Two-card draws are tried only when no hole rank is on the board: each pair of board
            // ranks joined with both hole ranks makes a four-rank set.
            if (intersection.Count == 0)
            {
                var gutshot = 0;
                foreach (var cards in cardsOnBoard.GetCombo(2))
                {
                    var tmpResult = EvaluateStr(cards.Union(cardsOnHand).ToList());
                    if (tmpResult.StraightDraw)
                    {
                        result.StraightDraw = true;
                        result.Gutshot = false;
                        return result;
                    }

                    if (tmpResult.Gutshot)
                    {
                        // Two gutshots with different outs, such as 7 and 10, count as a straight
                        // draw and return at once.
                        if (gutshot != 0 && gutshot != tmpResult.GutshotOut)
                        {
                            result.StraightDraw = true;
                            return result;
                        }

                        gutshot = tmpResult.GutshotOut;
                    }
                }

                if (gutshot != 0)
                {
                    result.Gutshot = true;
                }
            }

            var singleCardGutshot = 0;
            // One-card draws use each hole rank not on the board together with every three-rank
            // combination of the board.
            foreach (var handCard in cardsOnHand.Where(card => !intersection.Contains(card)))
            {
                foreach (var c in cardsOnBoard.GetCombo(3))
                {
                    // Union drops a repeated rank, so the set has fewer than four values and
                    // GetStraightOuts returns 0 for it.
                    var tmpResult = EvaluateStr(c.Union(new List<int> { handCard }).ToList());
                    if (tmpResult.StraightDraw)
                    {
                        result.StraightDraw = true;
                        result.Gutshot = false;
                    }

                    if (tmpResult.Gutshot)
                    {
                        // singleCardGutshot is not reset between hole cards, so gutshots found
                        // with different hole cards can also combine into a straight draw.
                        if (singleCardGutshot != 0 && singleCardGutshot != tmpResult.GutshotOut)
                        {
                            result.StraightDraw = true;
                            return result;
                        }

                        singleCardGutshot = tmpResult.GutshotOut;
                    }
                }

                if (singleCardGutshot != 0)
                {
                    result.Gutshot = true;
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DrawEvaluationResult EvaluateStr(List<int> en)
        {
            var result = default(DrawEvaluationResult);
            int gutshotOut = 0;
            // GetStraightOuts returns 2 for open-ended, 1 for a single out given in gutshotOut,
            // and 0 for no draw.
            int straightOut = GetStraightOuts(en, out gutshotOut);
            if (straightOut == 2)
            {
                result.StraightDraw = true;
                result.Gutshot = false;
            }

            if (straightOut == 1)
            {
                result.Gutshot = true;
                result.GutshotOut = gutshotOut;
            }

            // An ace is tried again as rank 1 on a copy of the list, so that low straights are
            // detected as well.
            if (en.Contains(14))
            {
                var en10 = en.ToList();
                en10.RemoveAll(el => el == 14);
                en10.Add(1);
                // An open-ended result with the low ace replaces everything else and is returned
                // with only StraightDraw set.
                var tmpResult10 = EvaluateStr(en10);
                if (tmpResult10.StraightDraw)
                {
                    return new DrawEvaluationResult { StraightDraw = true };
                }

                if (tmpResult10.Gutshot)
                {
                    result.Gutshot = true;
                    result.GutshotOut = gutshotOut;
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetStraightOuts(List<int> values, out int gutShoutOut)
        {
            gutShoutOut = 0;
            // Only exactly four distinct ranks can form a four-card draw; anything else has no
            // outs.
            if (!values.IsDistinct() || values.Count != 4)
            {
                return 0;
            }

            int min = 0, max = 0;

            values.GetMinMax(ref min, ref max);
            // Four consecutive ranks are open-ended unless they end at the ace or start at 1. For
            // 11,12,13,14 the only out is 10, and for 1,2,3,4 it is 5.
            if (values.IsInARowForDistinct())
            {
                if (max != 14 && min != 1)
                {
                    return 2;
                }
                else
                {
                    gutShoutOut = max == 14 ? min - 1 : max + 1;
                    return 1;
                }
            }

            // Each missing rank from min-1 to max is added in turn to test for a five-card run,
            // then removed, so the caller's list ends up as it started. For 5,6,8,9 only 7
            // completes the run, giving count 1 and out 7.
            int count = 0;
            for (int i = min - 1; i <= max && i < 15 && i > 0; i++)
            {
                if (!values.Contains(i))
                {
                    values.Add(i);

                    if (values.IsInARowForDistinct())
                    {
                        count++;
                        gutShoutOut = i;
                    }

                    values.RemoveAt(values.Count - 1);
                }
            }

            // A wheel draw such as 14,2,3,5 finds no run with the ace as 14, so the out is the
            // first missing wheel rank, here 4.
            if (count == 0 && max == 14 && min <= 5)
            {
                if (values.All(x => x == 3 || x == 4 || x == 14 || x == 2 || x == 5))
                {
                    gutShoutOut = new[] { 14, 2, 3, 4, 5 }.FirstOrDefault(x => !values.Contains(x));
                    return 1;
                }
                return 0;
            }

            return count;
        }
    }
}
