using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class PreflopDiagramBackgroundView
    {
        /// <summary>
        /// The 13x13 cells of the diagram's size, each coloured as a pair, suited (above the diagonal) or offsuit hand.
        /// </summary>
        public PreflopDiagramBackgroundView(PreflopDiagramSize size)
        {
            SnapsToDevicePixels = true;
            this.AddRows(13).AddColumns(13, new GridLength(1, GridUnitType.Star));

            var cellMargin = size.MarginBetwwenCells ? new Thickness(0.5) : new Thickness(0);
            for (int row = 0; row < 13; row++)
            {
                for (int column = 0; column < 13; column++)
                {
                    var cell = new Border
                    {
                        Background = GetBackground(column, row),
                        Margin = cellMargin,
                        CornerRadius = new CornerRadius(size.CornerRadius)
                    };
                    this.Add(cell, column, row);
                }
            }
        }
    }
}
