/*
 * Translates a hand category from the HoldemHand library into this application's PokerHands enum,
 * one case per category. Some names differ: FourOfAKind becomes Quads, Trips becomes ThreeOfAKind
 * and TwoPair becomes TwoPairs. Any value not listed falls through the switch.
 */
using System;
using HoldemHand;

namespace ZenreVex.Poker
{
    public static class HoldemHandExtentions
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PokerHands ToPokerHands(this Hand.HandTypes hhtype)
        {
            switch (hhtype)
            {
                case Hand.HandTypes.Flush:
                    return PokerHands.Flush;
                case Hand.HandTypes.FourOfAKind:
                    return PokerHands.Quads;
                case Hand.HandTypes.FullHouse:
                    return PokerHands.FullHouse;
                case Hand.HandTypes.HighCard:
                    return PokerHands.HighCard;
                case Hand.HandTypes.Pair:
                    return PokerHands.Pair;
                case Hand.HandTypes.Straight:
                    return PokerHands.Straight;
                case Hand.HandTypes.StraightFlush:
                    return PokerHands.StraightFlush;
                case Hand.HandTypes.Trips:
                    return PokerHands.ThreeOfAKind;
                case Hand.HandTypes.TwoPair:
                    return PokerHands.TwoPairs;
            }

            // Reached only for hand types with no case above.
            throw new ArgumentException();
        }
    }
}
