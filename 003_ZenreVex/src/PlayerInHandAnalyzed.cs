/*
 * Extends a hand participant with the last action street, a known-cards flag, action stamps keyed
 * by street, and a preflop cards number.
 */
using System.Collections.Generic;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex
{
    public class PlayerInHandAnalyzed : PlayerInHand
    {
        public Streets LastActionStreet;
        public bool KnownCards;

        public Dictionary<Streets, string> ActionStamps;

        public int PreflopCardsNmb;
    }
}
