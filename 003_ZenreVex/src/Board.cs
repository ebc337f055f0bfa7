/*
 * Stores a board's cards, per-street card subsets and precomputed texture flags, and answers
 * queries about them. IsEmptyOnStreet and GetCardsOnStreet read LastStreet and Cards, IsFlopPaired
 * runs the hand evaluator on FlopCards, and the private rank-gap check reads the IsRiver5s flag
 * and RiverBoardCards. ToString returns the stored BoardStr as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Poker;
using System.Runtime.CompilerServices;

namespace ZenreVex
{
    public partial class Board
    {
        #region Fields
        public string BoardStr;
        public Streets LastStreet;
        public List<Card> Cards;


        public List<Card> FlopCards;
        public Card TurnCard;
        public Card RiverCard;

        public List<Card> TurnBoardCards;
        public List<Card> RiverBoardCards;

        public Card FlopHighCard;
        public Card FlopSecondCard;
        public Card FlopThirdCard;

        public Card TurnHighCard;
        public Card TurnSecondCard;

        public Card RiverHighCard;
        public Card RiverSecondCard;

        public int GapFlop1;
        public int GapFlop2;

        public List<int> TurnGaps;
        public int MinNonZeroGapTurn;
        public int MaxGapTurn;

        public bool IsEmpty;
        public bool IsFlop3f;
        public bool IsFlop2f;
        public bool IsTurn2f;
        public bool IsTurnXXYY;
        public bool IsTurnXXYZ;
        public bool IsTurnXXXY;
        public bool IsTurnXXXX;
        public bool IsTurnOverCard;
        public bool IsTurnBoard4f;
        public bool IsTurnBoard3f;
        public bool IsTurnBoardRainbow;
        public bool IsTurnBoard4s;
        public bool IsTurnBoardInARowWith1Gap;



        public bool IsRiverXXYYZ;
        public bool IsRiverXXXYZ;
        public bool IsRiverXXXYY;
        public bool IsRiverXXXXY;
        public bool IsRiverOvercard;
        public bool IsRiverBoard5f;
        public bool IsRiverBoard4f;
        public bool IsRiverBoard3f;
        public bool IsRiver5s;
        public bool IsRiverBoard4s;
        public bool IsRiverBoardInARowWith1Gap;



        public bool IsFlopXXX;

        #endregion


        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsTurnOptObl3f(List<Card> riverDistinstCards)
        {
            // With at least four cards there are at least three differences, so str is never null
            // when Contains runs.
            if (IsRiver5s || riverDistinstCards.Count < 4)
                return false;

            string str = null;
            for (int i = 1; i < riverDistinstCards.Count; i++)
            {
                // Concatenates the rank differences of neighbouring cards, so the list is expected
                // in descending rank order. For example, ranks 9, 8, 7, 5 give "112", which
                // matches.
                str += riverDistinstCards[i - 1].Rank - riverDistinstCards[i].Rank;
            }
            if (str.Contains("112") || str.Contains("211") || str.Contains("121"))
                return true;

            // With an ace on the board, the check falls back to counting distinct ranks of 5 or
            // lower among RiverBoardCards rather than the parameter. For example, A, 2, 3, 5 gives
            // 2, 3, 5, which is three ranks, so it returns true.
            if (RiverBoardCards.Any(r => r.Rank == 14))
            {
                return RiverBoardCards.Where(r => r.Rank <= 5).DistinctBy(r => r.Rank, r => r.Rank).Count() == 3;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEmptyOnStreet(Streets street)
        {
            // Relies on the declared order of Streets: any street after LastStreet has not been
            // dealt.
            return street > LastStreet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Card> GetCardsOnStreet(Streets street)
        {
            // Takes the street's numeric value as a card count, so Cards must be in deal order.
            // GetRange throws if that count exceeds Cards.Count.
            return Cards.GetRange(0, (int)street);
        }


        /// <summary>
        /// Returns whether the flop is paired and outputs the paired card and the third card.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsFlopPaired(out int pairedCard, out int thirdCard)
        {
            pairedCard = 0;
            thirdCard = 0;
            // Only an evaluated type of exactly Pair counts. Any other type returns false with
            // both outs left at 0.
            var hand = PokerHandEvaluator.Evaluate(this.FlopCards);
            if (hand.Type != PokerHands.Pair)
                return false;
            pairedCard = hand.TopCardNmb;
            thirdCard = hand.SecondCardNmb;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return BoardStr;
        }
    }
}
