/*
 * Turns a poker Board into three independent flag masks, one each for flop, turn and river, by
 * OR-ing enum flags that describe rank buckets of particular cards, the pairing pattern, the suit
 * pattern and how connected the ranks are. Each static method only reads properties the Board
 * already derives (high card, gaps, suit and pairing tests) and returns a zero mask when its
 * street has no cards. The methods do not call one another, but the turn and river masks also read
 * flop and turn suit properties to tell when a suit gains its third card on that street.
 */
using System.Linq;
using Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex
{
    /// <summary>
    /// Stateless helper; every member is static and the result depends only on the Board passed in.
    /// </summary>
    public class BoardToMaskConverter
    {
        /// <summary>
        /// Builds the flop mask in fixed groups: rank bucket of the high, second and third card,
        /// then trips or pair, then exactly one suit flag, then the connectedness flags derived
        /// from the two flop gaps.
        /// </summary>
        public static FlopBoard GetFlopMask(Board board)
        {
            // An empty flop yields the zero mask, so callers can test for "no flags" instead of
            // handling missing cards.
            if (board.IsEmptyOnStreet(Streets.Flop))
            {
                return (FlopBoard)0;
            }

            FlopBoard flopMask = (FlopBoard)0;

            if (board.IsEmptyOnStreet(Streets.Flop))
            {
                return flopMask;
            }

            // Ranks 8 to 14 each have their own flag and everything else falls into the 72 bucket
            // through default. Example: a K-9-4 flop gives HighCardK, SecondCard9 and ThirdCard72.
            int rank = board.FlopHighCard.Rank;

            switch (rank)
            {
                case 14:
                    flopMask |= FlopBoard.HighCardA;
                    break;

                case 13:
                    flopMask |= FlopBoard.HighCardK;
                    break;

                case 12:
                    flopMask |= FlopBoard.HighCardQ;
                    break;

                case 11:
                    flopMask |= FlopBoard.HighCardJ;
                    break;

                case 10:
                    flopMask |= FlopBoard.HighCardT;
                    break;

                case 9:
                    flopMask |= FlopBoard.HighCard9;
                    break;

                case 8:
                    flopMask |= FlopBoard.HighCard8;
                    break;

                default:
                    flopMask |= FlopBoard.HighCard72;
                    break;
            }

            // Cases here start at 13, and any rank not listed goes to SecondCard72; the block is
            // skipped entirely when there is no second card.
            if (board.FlopSecondCard != null)
            {
                rank = board.FlopSecondCard.Rank;

                switch (rank)
                {
                    case 13:
                        flopMask |= FlopBoard.SecondCardK;
                        break;

                    case 12:
                        flopMask |= FlopBoard.SecondCardQ;
                        break;

                    case 11:
                        flopMask |= FlopBoard.SecondCardJ;
                        break;

                    case 10:
                        flopMask |= FlopBoard.SecondCardT;
                        break;

                    case 9:
                        flopMask |= FlopBoard.SecondCard9;
                        break;

                    case 8:
                        flopMask |= FlopBoard.SecondCard8;
                        break;

                    default:
                        flopMask |= FlopBoard.SecondCard72;
                        break;
                }
            }

            // Cases start at 12 for the third card; ranks not listed go to ThirdCard72.
            if (board.FlopThirdCard != null)
            {
                rank = board.FlopThirdCard.Rank;

                switch (rank)
                {
                    case 12:
                        flopMask |= FlopBoard.ThirdCardQ;
                        break;
                    case 11:
                        flopMask |= FlopBoard.ThirdCardJ;
                        break;
                    case 10:
                        flopMask |= FlopBoard.ThirdCardT;
                        break;
                    case 9:
                        flopMask |= FlopBoard.ThirdCard9;
                        break;
                    case 8:
                        flopMask |= FlopBoard.ThirdCard8;
                        break;
                    default:
                        flopMask |= FlopBoard.ThirdCard72;
                        break;
                }
            }

            // Trips and a pair are exclusive here: ThreeOnBoard suppresses both pair flags.
            if (board.IsFlopXXX)
            {
                flopMask |= FlopBoard.ThreeOnBoard;
            }
            else
            {
                int pairedRank;
                int singleRank;
                // The pair flag depends on where the pair sits relative to the unpaired card.
                // Example: 5-5-J has pairedRank 5 below singleRank 11, giving
                // BoardPairedBelowThirdCard; K-K-4 gives BoardPairedAboveThirdCard.
                if (board.IsFlopPaired(out pairedRank, out singleRank))
                {
                    if (pairedRank < singleRank)
                    {
                        flopMask |= FlopBoard.BoardPairedBelowThirdCard;
                    }
                    else
                    {
                        flopMask |= FlopBoard.BoardPairedAboveThirdCard;
                    }
                }
            }

            // The three-suit test comes first so a monotone flop never also gets the two-suit
            // flag; exactly one of the three suit flags is always set.
            if(board.IsFlop3f)
            {
                flopMask |= FlopBoard.AllThreeCardsOfOneSuit;
            }
            else if(board.IsFlop2f)
            {
                flopMask |= FlopBoard.ExactlyTwoCardsOfOneSuit;
            }
            else
            {
                flopMask |= FlopBoard.AllThreeCardsOfDifferrentSuit;
            }

            // The checks below read only the two gap values, and several of them can fire
            // together.
            int gap1 = board.GapFlop1;
            int gap2 = board.GapFlop2;
            
            // With both gaps zero none of the later conditions could match, so returning here
            // gives the same mask as falling through.
            if (gap1 == 0 && gap2 == 0)
            {
                return flopMask;
            }

            if (gap1 == 1 && gap2 == 1)
            {
                flopMask |= FlopBoard.AllThreeCardsInARow;
            }

            // Gaps (1,2) or (2,1) set CardsAreInARow1Gap, and the checks further down also add
            // AnyTwoCardsAreConnected and TwoCardsAreGapped for the same gaps.
            if ((gap1 == 1 && gap2 == 2) || (gap1 == 2 && gap2 == 1))
            {
                flopMask |= FlopBoard.CardsAreInARow1Gap;
            }

            // Three gap pairs share CardsAreInARow2Gap: (1,3), (3,1) and (2,2).
            if ((gap1 == 1 && gap2 == 3) || (gap1 == 3 && gap2 == 1))
            {
                flopMask |= FlopBoard.CardsAreInARow2Gap;
            }
            else if (gap1 == 2 && gap2 == 2)
            {
                flopMask |= FlopBoard.CardsAreInARow2Gap;
            }

            // These two flags look at each gap alone, so they are independent of the exact-pair
            // checks above.
            if (gap1 == 1 || gap2 == 1)
            {
                flopMask |= FlopBoard.AnyTwoCardsAreConnected;
            }

            if (gap1 == 2 || gap2 == 2)
            {
                flopMask |= FlopBoard.TwoCardsAreGapped;
            }

            return flopMask;
        }

        /// <summary>
        /// Builds the turn mask from the four-card board: pairing pattern, rank bucket of the turn
        /// card plus an overcard flag, rank buckets of the high and second card, suit pattern and
        /// straight-related flags.
        /// </summary>
        public static TurnBoard GetTurnMask(Board board)
        {
            if (board.IsEmptyOnStreet(Streets.Turn))
            {
                return (TurnBoard)0;
            }

            TurnBoard turnMask = (TurnBoard)0;

            if (board.IsEmptyOnStreet(Streets.Turn))
            {
                return turnMask;
            }

            // The first pairing test that matches wins; a board with four distinct ranks gets no
            // pairing flag at all.
            if (board.IsTurnXXYZ)
            {
                turnMask |= TurnBoard.xxyz;
            }
            else if (board.IsTurnXXYY)
            {
                turnMask |= TurnBoard.xxyy;
            }
            else if (board.IsTurnXXXY)
            {
                turnMask |= TurnBoard.xxxy;
            }
            else if (board.IsTurnXXXX)
            {
                turnMask |= TurnBoard.xxxx;
            }

            {
                // The turn card's own rank bucket and the overcard flag are grouped in one scoped
                // block so the local rank does not clash with the later blocks.
                int rank = board.TurnCard.Rank;

                switch (rank)
                {
                    case 14:
                        turnMask |= TurnBoard.TurnCardA;
                        break;

                    case 13:
                        turnMask |= TurnBoard.TurnCardK;
                        break;

                    case 12:
                        turnMask |= TurnBoard.TurnCardQ;
                        break;

                    case 11:
                        turnMask |= TurnBoard.TurnCardJ;
                        break;

                    case 10:
                        turnMask |= TurnBoard.TurnCardT;
                        break;

                    case 9:
                        turnMask |= TurnBoard.TurnCard9;
                        break;

                    case 8:
                        turnMask |= TurnBoard.TurnCard8;
                        break;

                    default:
                        turnMask |= TurnBoard.TurnCard72;
                        break;
                }

                if (board.IsTurnOverCard)
                {
                    turnMask |= TurnBoard.TurnIsAnOverCard;
                }
            }

            {
                // This uses the highest card of the four-card board, which can differ from the
                // turn card itself.
                int rank = board.TurnHighCard.Rank;

                switch (rank)
                {
                    case 14:
                        turnMask |= TurnBoard.HighCardA;
                        break;

                    case 13:
                        turnMask |= TurnBoard.HighCardK;
                        break;

                    case 12:
                        turnMask |= TurnBoard.HighCardQ;
                        break;

                    case 11:
                        turnMask |= TurnBoard.HighCardJ;
                        break;

                    case 10:
                        turnMask |= TurnBoard.HighCardT;
                        break;

                    case 9:
                        turnMask |= TurnBoard.HighCard9;
                        break;

                    case 8:
                        turnMask |= TurnBoard.HighCard8;
                        break;

                    default:
                        turnMask |= TurnBoard.HighCard72;
                        break;
                }
            }

            // As on the flop, second-card cases start at 13 and unlisted ranks fall to
            // SecondCard72.
            if (board.TurnSecondCard != null)
            {
                int rank = board.TurnSecondCard.Rank;

                switch (rank)
                {
                    case 13:
                        turnMask |= TurnBoard.SecondCardK;
                        break;

                    case 12:
                        turnMask |= TurnBoard.SecondCardQ;
                        break;

                    case 11:
                        turnMask |= TurnBoard.SecondCardJ;
                        break;

                    case 10:
                        turnMask |= TurnBoard.SecondCardT;
                        break;

                    case 9:
                        turnMask |= TurnBoard.SecondCard9;
                        break;

                    case 8:
                        turnMask |= TurnBoard.SecondCard8;
                        break;

                    default:
                        turnMask |= TurnBoard.SecondCard72;
                        break;
                }
            }

            // At most one suit flag is set. TurnIsTheThirdCardOfSuit needs the flop to have been
            // two-suited and the turn board three-suited. A board matching none of the three tests
            // gets no suit flag, unlike the flop mask.
            if (board.IsTurnBoard4f)
            {
                turnMask |= TurnBoard.AllFourCardsOfOneSuit;
            }
            else if (board.IsFlop2f && board.IsTurnBoard3f)
            {
                turnMask |= TurnBoard.TurnIsTheThirdCardOfSuit;
            }
            else if (board.IsTurnBoardRainbow)
            {
                turnMask |= TurnBoard.FourDifferentSuitOnBoard;
            }

            // Independent of the suit chain, so a board can carry both a suit flag and
            // AllFourCardsInRow.
            if (board.IsTurnBoard4s)
            {
                turnMask |= TurnBoard.AllFourCardsInRow;
            }


            // Set when the smallest non-zero turn gap is 1 or 2, or when all four cards are drawn
            // from ranks 14, 5, 4, 3 and 2 with no rank repeated. Example: A-5-3-2 passes the
            // second condition whatever MinNonZeroGapTurn is.
            if ((board.MinNonZeroGapTurn != 0 && board.MinNonZeroGapTurn <= 2) ||
                (board.TurnBoardCards.All(x => x.Rank == 14 || x.Rank == 5 || x.Rank == 4 || x.Rank == 3 || x.Rank == 2) &&
                    board.TurnBoardCards.Select(x => x.Rank).ToList().IsDistinct()))
            {
                turnMask |= TurnBoard.AtLeast2CardsWith1Gap;
            }

            // Flags from the last three checks are not exclusive; a board can match several of
            // them at once.
            if (board.IsTurnBoardInARowWith1Gap)
            {
                turnMask |= TurnBoard.AllFourCardsInRowWithGap;
            }

            return turnMask;
        }

        /// <summary>
        /// Builds the river mask from the five-card board: pairing pattern, overcard flag, rank
        /// buckets of the river card, high card and second card, flush counts, and straight-related
        /// flags.
        /// </summary>
        public static RiverBoard GetRiverMask(Board board)
        {
            if (board.IsEmptyOnStreet(Streets.River))
            {
                return (RiverBoard)0;
            }

            RiverBoard riverMask = (RiverBoard)0;

            if (board.IsEmptyOnStreet(Streets.River))
            {
                return riverMask;
            }

            // Only the four listed pairing patterns get a flag, and the first match wins; any
            // other pattern leaves these bits clear.
            if (board.IsRiverXXYYZ)
            {
                riverMask |= RiverBoard.xxyyz;
            }
            else if (board.IsRiverXXXYZ)
            {
                riverMask |= RiverBoard.xxxyz;
            }
            else if (board.IsRiverXXXYY)
            {
                riverMask |= RiverBoard.xxxyy;
            }
            else if (board.IsRiverXXXXY)
            {
                riverMask |= RiverBoard.xxxxy;
            }

            // Set on its own, before and apart from the river card's rank bucket.
            if (board.IsRiverOvercard)
            {
                riverMask |= RiverBoard.RiverIsOvercard;
            }

            int rank = board.RiverCard.Rank;

            switch (rank)
            {
                case 14:
                    riverMask |= RiverBoard.RiverCardA;
                    break;

                case 13:
                    riverMask |= RiverBoard.RiverCardK;
                    break;

                case 12:
                    riverMask |= RiverBoard.RiverCardQ;
                    break;

                case 11:
                    riverMask |= RiverBoard.RiverCardJ;
                    break;

                case 10:
                    riverMask |= RiverBoard.RiverCardT;
                    break;

                case 9:
                    riverMask |= RiverBoard.RiverCard9;
                    break;

                case 8:
                    riverMask |= RiverBoard.RiverCard8;
                    break;

                default:
                    riverMask |= RiverBoard.RiverCard72;
                    break;
            }

            // The high card here is the highest of all five board cards, read with the same 8 to
            // 14 buckets as the river card.
            rank = board.RiverHighCard.Rank;

            switch (rank)
            {
                case 14:
                    riverMask |= RiverBoard.HighCardA;
                    break;

                case 13:
                    riverMask |= RiverBoard.HighCardK;
                    break;

                case 12:
                    riverMask |= RiverBoard.HighCardQ;
                    break;

                case 11:
                    riverMask |= RiverBoard.HighCardJ;
                    break;

                case 10:
                    riverMask |= RiverBoard.HighCardT;
                    break;

                case 9:
                    riverMask |= RiverBoard.HighCard9;
                    break;

                case 8:
                    riverMask |= RiverBoard.HighCard8;
                    break;

                default:
                    riverMask |= RiverBoard.HighCard72;
                    break;
            }
            // Same bucketing as the other second-card switches: cases start at 13 and unlisted
            // ranks go to SecondCard72.
            rank = board.RiverSecondCard.Rank;

            switch (rank)
            {
                case 13:
                    riverMask |= RiverBoard.SecondCardK;
                    break;

                case 12:
                    riverMask |= RiverBoard.SecondCardQ;
                    break;

                case 11:
                    riverMask |= RiverBoard.SecondCardJ;
                    break;

                case 10:
                    riverMask |= RiverBoard.SecondCardT;
                    break;

                case 9:
                    riverMask |= RiverBoard.SecondCard9;
                    break;

                case 8:
                    riverMask |= RiverBoard.SecondCard8;
                    break;

                default:
                    riverMask |= RiverBoard.SecondCard72;
                    break;
            }

            // The five-flush and four-flush checks are separate if statements rather than an
            // else-if chain, so the mask carries whatever both Board properties report.
            if (board.IsRiverBoard5f)
            {
                riverMask |= RiverBoard.FiveFlushCardOnBoard;
            }

            if (board.IsRiverBoard4f)
            {
                riverMask |= RiverBoard.FourFlushCardsOnBoard;
            }

            // ThirdCardToFlush needs a two-suited flop or turn, a turn board without three of a
            // suit, and a river board with three of a suit, so it marks the river as the card that
            // completes three of a suit.
            if (board.IsFlop2f || board.IsTurn2f)
            {
                if (!board.IsTurnBoard3f && board.IsRiverBoard3f)
                {
                    riverMask |= RiverBoard.ThirdCardToFlush;
                }
            }

            // The three straight flags are tested independently and may be set together.
            if (board.IsRiver5s)
            {
                riverMask |= RiverBoard.StraightOnBoard;
            }

            if (board.IsRiverBoardInARowWith1Gap)
            {
                riverMask |= RiverBoard.FourCardInRowWith1Gap;
            }

            if (board.IsRiverBoard4s)
            {
                riverMask |= RiverBoard.FourCardsInARow;
            }

            return riverMask;
        }
    }
}
