using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex
{
    public partial class Board
    {
        /// <summary>The board of the given cards (none, the flop, the turn or the river) with its texture worked out.</summary>
        public Board(List<Card> cards)
        {
            Cards = cards ?? new List<Card>();
            BoardStr = string.Concat(Cards.Select(x => x.Abbreviation));
            IsEmpty = Cards.Count < 3;
            LastStreet = Cards.Count >= 5 ? Streets.River : Cards.Count == 4 ? Streets.Turn : Cards.Count == 3 ? Streets.Flop : Streets.Preflop;

            if (IsEmpty)
                return;

            FlopCards = Cards.Take(3).ToList();
            List<Card> flopDistinct = DistinctRanksDescending(FlopCards);
            FlopHighCard = flopDistinct[0];
            FlopSecondCard = flopDistinct.Count > 1 ? flopDistinct[1] : null;
            FlopThirdCard = flopDistinct.Count > 2 ? flopDistinct[2] : null;
            GapFlop1 = FlopSecondCard != null ? FlopHighCard.Rank - FlopSecondCard.Rank : 0;
            GapFlop2 = FlopThirdCard != null ? FlopSecondCard.Rank - FlopThirdCard.Rank : 0;
            IsFlopXXX = flopDistinct.Count == 1;
            int flopSuited = MaxOfOneSuit(FlopCards);
            IsFlop3f = flopSuited == 3;
            IsFlop2f = flopSuited == 2;

            if (Cards.Count < 4)
                return;

            TurnCard = Cards[3];
            TurnBoardCards = Cards.Take(4).ToList();
            List<Card> turnDistinct = DistinctRanksDescending(TurnBoardCards);
            TurnHighCard = turnDistinct[0];
            TurnSecondCard = turnDistinct.Count > 1 ? turnDistinct[1] : null;
            TurnGaps = Enumerable.Range(1, turnDistinct.Count - 1).Select(i => turnDistinct[i - 1].Rank - turnDistinct[i].Rank).ToList();
            MinNonZeroGapTurn = TurnGaps.Count > 0 ? TurnGaps.Min() : 0;
            MaxGapTurn = TurnGaps.Count > 0 ? TurnGaps.Max() : 0;

            List<int> turnGroups = RankGroups(TurnBoardCards);
            IsTurnXXYY = turnGroups.SequenceEqual(new[] { 2, 2 });
            IsTurnXXYZ = turnGroups.SequenceEqual(new[] { 2, 1, 1 });
            IsTurnXXXY = turnGroups.SequenceEqual(new[] { 3, 1 });
            IsTurnXXXX = turnGroups.SequenceEqual(new[] { 4 });
            IsTurnOverCard = FlopCards.All(x => TurnCard.Rank > x.Rank);

            int turnSuited = MaxOfOneSuit(TurnBoardCards);
            IsTurn2f = turnSuited == 2;
            IsTurnBoard3f = turnSuited == 3;
            IsTurnBoard4f = turnSuited == 4;
            IsTurnBoardRainbow = TurnBoardCards.Select(x => x.Suit).Distinct().Count() == 4;
            IsTurnBoard4s = HasInRow(TurnBoardCards, 4, 4);
            IsTurnBoardInARowWith1Gap = !IsTurnBoard4s && HasInRow(TurnBoardCards, 4, 5);

            if (Cards.Count < 5)
                return;

            RiverCard = Cards[4];
            RiverBoardCards = Cards.Take(5).ToList();
            List<Card> riverDistinct = DistinctRanksDescending(RiverBoardCards);
            RiverHighCard = riverDistinct[0];
            RiverSecondCard = riverDistinct.Count > 1 ? riverDistinct[1] : null;

            List<int> riverGroups = RankGroups(RiverBoardCards);
            IsRiverXXYYZ = riverGroups.SequenceEqual(new[] { 2, 2, 1 });
            IsRiverXXXYZ = riverGroups.SequenceEqual(new[] { 3, 1, 1 });
            IsRiverXXXYY = riverGroups.SequenceEqual(new[] { 3, 2 });
            IsRiverXXXXY = riverGroups.SequenceEqual(new[] { 4, 1 });
            IsRiverOvercard = TurnBoardCards.All(x => RiverCard.Rank > x.Rank);

            int riverSuited = MaxOfOneSuit(RiverBoardCards);
            IsRiverBoard3f = riverSuited == 3;
            IsRiverBoard4f = riverSuited == 4;
            IsRiverBoard5f = riverSuited == 5;
            IsRiver5s = HasInRow(RiverBoardCards, 5, 5);
            IsRiverBoard4s = !IsRiver5s && HasInRow(RiverBoardCards, 4, 4);
            IsRiverBoardInARowWith1Gap = IsTurnOptObl3f(riverDistinct);
        }

        /// <summary>One card of each rank, the highest first.</summary>
        private static List<Card> DistinctRanksDescending(List<Card> cards)
        {
            return cards.SelectDistictCards().OrderByDescending(x => x.Rank).ToList();
        }

        /// <summary>How many cards each rank has, the largest groups first (e.g. 2,1,1 for a paired turn).</summary>
        private static List<int> RankGroups(List<Card> cards)
        {
            return cards.GroupBy(x => x.Rank).Select(x => x.Count()).OrderByDescending(x => x).ToList();
        }

        private static int MaxOfOneSuit(List<Card> cards)
        {
            return cards.GroupBy(x => x.Suit).Max(x => x.Count());
        }

        /// <summary>True when count cards of different ranks lie within span consecutive ranks (the ace also counts as 1).</summary>
        private static bool HasInRow(List<Card> cards, int count, int span)
        {
            var ranks = new HashSet<int>(cards.Select(x => x.Rank));
            if (ranks.Contains(14))
                ranks.Add(1);

            for (int low = 1; low + span - 1 <= 14; low++)
            {
                if (ranks.Count(x => x >= low && x < low + span) >= count)
                    return true;
            }

            return false;
        }
    }
}
