using System.Collections.Generic;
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

            var board = new Board(hand.Board?.GetCards());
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
    }
}
