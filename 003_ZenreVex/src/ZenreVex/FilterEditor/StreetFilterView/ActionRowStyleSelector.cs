/*
 * Picks a row style based on whether an ActionRowViewModel item holds any actions. Both styles are
 * plain settable properties and must be assigned before selection happens, otherwise the selector
 * returns null as the style.
 */
using System.Windows;
using System.Windows.Controls;

using Common;

namespace ZenreVex.FilterEditor
{
    public class ActionRowStyleSelector : StyleSelector
    {
        private Style emptyActionsStyle;

        public Style EmptyActionsStyle
        {
            get { return emptyActionsStyle; }
            set { emptyActionsStyle = value; }
        }

        private Style nonEmptyActionsStyle;

        public Style NonEmptyActionsStyle
        {
            get { return nonEmptyActionsStyle; }
            set { nonEmptyActionsStyle = value; }
        }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            var actionRow = item.Cast<ActionRowViewModel>();
            // A count of zero gives EmptyActionsStyle, and one or more gives NonEmptyActionsStyle.
            if (actionRow.Actions.Count > 0)
            {
                return NonEmptyActionsStyle;
            }
            else
            {
                return EmptyActionsStyle;
            }
        }
    }
}
