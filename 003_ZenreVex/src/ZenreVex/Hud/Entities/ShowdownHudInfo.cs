/*
 * Builds showdown display data from a parsed hand: the board, the hand itself, and one seat entry
 * for each non-hero player whose pocket cards are known. FromPlayer copies the seat number, the
 * cards, WinAllInChance as AllinEquity, and the nickname, and both factories throw
 * ArgumentNullException on null input.
 */
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace ZenreVex.Hud.Entities
{
    public class ShowdownHudInfo
    {
        public List<ShowdownSeatHudInfo> SeatInfos { get; set; }

        public string Board { get; set; }

        public Hand Hand { get; private set; }

        public static ShowdownHudInfo FromHand(Hand hand)
        {
            if (hand == null) throw new ArgumentNullException("hand");

            var hudInfo = new ShowdownHudInfo
            {
                Board = hand.Board,
                SeatInfos = hand.Players.Where(x => !x.IsHero && x.PocketCards != null).ToList(x => ShowdownSeatHudInfo.FromPlayer(x)),
                Hand = hand
            };

            // Returns null rather than an empty info when no opponent showed cards, so callers
            // must check for null.
            if (hudInfo.SeatInfos.Count == 0)
                return null;

            return hudInfo;
        }
    }

    public class ShowdownSeatHudInfo
    {
        public int SeatNmb { get; set; }

        public PocketCards Cards { get; set; }

        /// <summary>
        /// Null whenever WinAllInChance is null, since it is copied unchanged.
        /// </summary>
        public double? AllinEquity { get; set; }

        public string Nickname { get; private set; } 

        public static ShowdownSeatHudInfo FromPlayer(PlayerInHand player)
        {
            if (player == null) throw new ArgumentNullException("player");

            return new ShowdownSeatHudInfo
            {
                SeatNmb = player.SeatNmb,
                Cards = player.PocketCards,
                AllinEquity = player.WinAllInChance,
                Nickname = player.Nickname
            };
        }
    }
}
