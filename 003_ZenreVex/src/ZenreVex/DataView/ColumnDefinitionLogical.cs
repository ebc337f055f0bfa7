/*
 * Holds a grid column's width, unit type and minimum width as plain fields, and turns them into a
 * WPF ColumnDefinition on request.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    public class ColumnDefinitionLogical
    {
        public double Width;
        public double MinWidth;
        public GridUnitType GridUnitType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColumnDefinition ToColumnDefinition()
        {
            // Each call builds a new ColumnDefinition with Width and GridUnitType combined into
            // one GridLength.
            return new ColumnDefinition
            {
                Width = new GridLength(Width, GridUnitType),
                MinWidth = MinWidth
            };
        }
    }
}
