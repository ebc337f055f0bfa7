using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
    {
    public static partial class GridExtensions
        {
        // A child placed in the given column of the grid's first row.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T AddChild<T>(this Grid grid, T el, int column)
            where T : UIElement
            {
            return grid.AddChild(el, column, 0);
            }

        // A child appended to a panel that lays its children out itself (StackPanel, WrapPanel, ...).
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T AddChild<T>(this Panel panel, T el)
            where T : UIElement
            {
            panel.Children.Add(el);
            return el;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StackPanel AddHorizontalStackPanel(this Panel panel)
            {
            return panel.AddChild(new StackPanel {Orientation = Orientation.Horizontal});
            }
        }
    }
