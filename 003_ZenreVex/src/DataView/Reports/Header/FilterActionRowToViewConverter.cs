/*
 * Turns a filter action row view model into a WPF Grid that shows its action strings side by side,
 * one column per action, with a thin vertical separator after every action except the last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView.Reports.Header
{
    public class FilterActionRowToViewConverter : MarkupConverter
    {
        /// <summary>
        /// Built once in the static constructor and shared by every separator the converter
        /// creates.
        /// </summary>
        private static Brush SeparatorBrush;

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            List<string> actions = ((IFilterActionRowViewModel) value).Actions;

            Grid grid = new Grid();

            for (int i = 0; i < actions.Count; i++)
            {
                string action = actions[i];
                // Every column joins the same SharedSizeGroup, so inside a shared-size scope the
                // columns of separate rows line up to a common width.
                grid.ColumnDefinitions.Add(new ColumnDefinition {SharedSizeGroup = "FilterActionRows"});

                // The last action is added as a bare TextBlock with no trailing separator, so
                // three actions give three columns but only two separators.
                if (i == actions.Count - 1)
                {
                    grid.AddChild(new TextBlock {Text = action}.AlignToCenter(), i);
                    continue;
                }

                grid.AddChild(new StackPanel().WithChildren(

                        new TextBlock {Text = action}.AlignToCenter(),
                        
                    new Separator()
                    {
                        Background = SeparatorBrush,
                        Width = 1,
                        Height = 20
                    }.WithMargin(4, 0, 4, 0).AlignToCenter()

                ), i);
            }

            return grid;
        }

        static FilterActionRowToViewConverter()
        {
            SeparatorBrush = "#80000000".ToBrush();
        }
    }
}
