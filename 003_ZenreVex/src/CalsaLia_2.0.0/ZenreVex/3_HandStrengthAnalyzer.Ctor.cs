using System.Collections.Generic;
using System.Linq;
using ZenreVex.ParseAndProcess;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex
{
    public partial class HandStrengthAnalyzer
    {
        /// <summary>
        /// Works out, for every player of the hand, the strength of his hand on each street of the board
        /// and the board's texture, which the filters' hand strength cells are compared with.
        /// </summary>
        public HandStrengthAnalyzer(Hand hand)
        {
            handMasks = new Dictionary<string, HandHsMask>();

            var board = new Board(ParseBoard(hand.Board));
            FlopBoard flopMask = BoardToMaskConverter.GetFlopMask(board);
            TurnBoard turnMask = BoardToMaskConverter.GetTurnMask(board);
            RiverBoard riverMask = BoardToMaskConverter.GetRiverMask(board);

            foreach (PlayerInHand player in hand.Players)
            {
                handMasks[player.Nickname] = new HandHsMask
                {
                    FlopHandValueMask = GetHandValue(Streets.Flop, player, board),
                    TurnHandValueMask = GetHandValue(Streets.Turn, player, board),
                    RiverHandValueMask = GetHandValue(Streets.River, player, board),
                    FlopBoardMask = flopMask,
                    TurnBoardMask = turnMask,
                    RiverBoardMask = riverMask,
                    PreflopCardsMask = player.PreflopCardsNmb
                };
            }
        }

        /// <summary>The cards of a board written as "AsKd7c..." (none when the hand ended preflop).</summary>
        private static List<Card> ParseBoard(string board)
        {
            if (string.IsNullOrEmpty(board))
                return new List<Card>();

            return Enumerable.Range(0, board.Length / 2).Select(i => new Card(board.Substring(i * 2, 2))).ToList();
        }
    }
}
