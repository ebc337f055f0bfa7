/*
 * Assembles a HandStrengthCard by appending items to its Items list in the order calls are made.
 * The items are operator tokens from the Or, And, AndNot, Not and OrNot properties, cells made by
 * a HandStrengthCardCellBuilder, and nested cards made by a fresh HandStrengthCardBuilder. Every
 * method returns the same builder, so calls chain. Build returns the card this builder keeps
 * filling, so later calls still change it.
 */
using System;
using ZenreVex.Common;

namespace ZenreVex.Model.Builders
{

    public class HandStrengthCardBuilder
    {

        public HandStrengthCard _card = new HandStrengthCard();

        public static HandStrengthCardBuilder Create()
        {
            return new HandStrengthCardBuilder();
        }


        /// <summary>
        /// Reading any of these properties appends an operator item, so property access has a side
        /// effect: b.FlopHand(x).Or.FlopHand(y) yields Items [cell, Or operator, cell].
        /// </summary>
        public HandStrengthCardBuilder Or => AddOperator(op: HandStrengthOperators.Or);
        public HandStrengthCardBuilder And => AddOperator(op: HandStrengthOperators.And);
        public HandStrengthCardBuilder AndNot => AddOperator(op: HandStrengthOperators.AndNot);
        public HandStrengthCardBuilder Not => AddOperator(op: HandStrengthOperators.Not);
        public HandStrengthCardBuilder OrNot => AddOperator(op: HandStrengthOperators.OrNot);

        public HandStrengthCardBuilder Card(Func<HandStrengthCardBuilder, HandStrengthCardBuilder> action)
        {
            // The nested builder's whole card becomes a single item here, grouping its contents
            // the way parentheses would.
            AddItem(action.Invoke(new HandStrengthCardBuilder()).Build());
            return this;
        }

        public HandStrengthCardBuilder FlopHand(HandValues handValue)
        {
            // Each street helper wraps one hand value in its own new cell, so FlopHand followed by
            // TurnHand gives two cells, not one cell with both masks.
            return Cell(x => x.FlopHand(value: handValue));
        }

        public HandStrengthCardBuilder RiverHand(HandValues handValue)
        {
            return Cell(x => x.RiverHand(value: handValue));
        }

        public HandStrengthCardBuilder TurnHand(HandValues handValue)
        {
            return Cell(x => x.TurnHand(value: handValue));
        }

        public HandStrengthCardBuilder Cell(Func<HandStrengthCardCellBuilder, HandStrengthCardCellBuilder> action)
        {
            AddItem(action.Invoke(new HandStrengthCardCellBuilder()).Build());
            return this;
        }

        public HandStrengthCardBuilder AddOperator(HandStrengthOperators op)
        {
            AddItem(obj: new HandStrengthCardOperator()
            {
                Operator = op
            });
            return this;
        }

        public HandStrengthCardBuilder AddItem(ProtoObject obj)
        {
            // Nothing checks operand and operator order; items are stored exactly as called.
            _card.Items.Add(obj);
            return this;
        }

        public HandStrengthCard Build() => _card;
    }
}
