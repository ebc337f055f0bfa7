/*
 * Maps a list of hole cards to a preflop grid cell index through PocketCards, returning -1 for a
 * null or empty list.
 */
using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex
{
    public static class PreflopHandMask
    {
        public static int GetHandMaskHoldem(List<Card> cards)
        {
            if (cards == null || cards.Count == 0)
                return -1;

            PocketCards pocketCards = new PocketCards(cards);
            int index = (int)pocketCards.GetPreflopCellNmb();

            return index;
        }
    }
}
