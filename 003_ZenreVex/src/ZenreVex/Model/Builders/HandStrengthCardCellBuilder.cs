/*
 * Fills one HandStrengthCardCell with per-street hand-value masks and board masks. Each setter
 * assigns one property and returns this builder for chaining. Build returns the same cell
 * instance.
 */
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Model.Builders
{

    public class HandStrengthCardCellBuilder
    {

        public HandStrengthCardCell _cell = new HandStrengthCardCell();

        public HandStrengthCardCellBuilder FlopHand(HandValues value) => SetHandValue(value, street: Streets.Flop);
        public HandStrengthCardCellBuilder TurnHand(HandValues value) => SetHandValue(value, street: Streets.Turn);
        public HandStrengthCardCellBuilder RiverHand(HandValues value) => SetHandValue(value, street: Streets.River);

        public HandStrengthCardCellBuilder SetHandValue(HandValues handValue, Streets street)
        {
            // The street picks which hand mask to set; any Streets value other than Flop, Turn or
            // River leaves the cell unchanged.
            switch (street)
            {
                case Streets.Flop:
                    // Assignment replaces any earlier value, so calling FlopHand twice keeps only
                    // the second mask.
                    _cell.FlopHandValueMask = handValue;
                    break;
                case Streets.Turn:
                    _cell.TurnHandValueMask = handValue;
                    break;
                case Streets.River:
                    _cell.RiverHandValueMask = handValue;
                    break;
            }
            return this;
        }

        public HandStrengthCardCellBuilder Flop(FlopBoard board)
        {
            // Board masks are set independently of hand masks, so one cell can carry both for the
            // same street.
            _cell.FlopBoardMask = board;
            return this;
        }

        public HandStrengthCardCellBuilder Turn(TurnBoard board)
        {
            _cell.TurnBoardMask = board;
            return this;
        }

        public HandStrengthCardCellBuilder River(RiverBoard board)
        {
            _cell.RiverBoardMask = board;
            return this;
        }

        public HandStrengthCardCell Build() => _cell;
    }
}
