/*
 * Represents an evaluated poker hand: its cards sorted high to low, a hand category, a numeric
 * Rank and the per-position card numbers; instances compare by Rank alone, so sorting ignores
 * every card field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex
{
    public class PokerHand : IComparable<PokerHand> {

        private PokerHands _type;
        public int TopCardNmb;
        public int SecondCardNmb;
        public int ThirdCardNmb;
        public int FourthCardNmb;
        public int FifthCardNmb;

        public IEnumerable<Card> Cards { get; set; }
        public uint Rank { get; set; }

        public PokerHand(IEnumerable<Card> cards, PokerHands type) {
            
            // OrderByDescending is deferred, so Cards re-sorts the caller's sequence on each
            // enumeration and reflects later changes to it.
            Cards = cards.OrderByDescending(x => x.Rank);
            Type = type;
        }

        public PokerHands Type {
            get => _type;
            private set => _type = value;
        }

        public int CompareTo(PokerHand other) {
            return this.Rank.CompareTo(other.Rank);
        }
    }
}
