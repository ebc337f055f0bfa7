/*
 * Exposes a hand strength filter and card as public fields.
 */
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Model.Builders
{
    public class HandStrengthFilterBuilder
    {

        public HandStrengthFilter _hs;

        public HandStrengthCard _card;
    }
}
