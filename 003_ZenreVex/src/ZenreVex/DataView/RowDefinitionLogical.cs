/*
 * Holds a grid row's height, unit type and minimum height as plain fields, and turns them into a
 * WPF RowDefinition on request.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    public class RowDefinitionLogical
    {
        public double Height;
        public GridUnitType GridUnitType;
        public double MinHeight;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RowDefinition ToRowDefinition()
        {
            // Each call builds a new RowDefinition with Height and GridUnitType combined into one
            // GridLength.
            return new RowDefinition
            {
                Height = new GridLength(Height, GridUnitType),
                MinHeight = MinHeight
            };
        }
    }
}
