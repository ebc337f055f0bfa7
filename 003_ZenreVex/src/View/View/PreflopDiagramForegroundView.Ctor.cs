using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class PreflopDiagramForegroundView
    {
        /// <summary>
        /// The abbreviations of the 13x13 cells (AA, AKs, AKo, ...) in the font of the diagram's size.
        /// </summary>
        public PreflopDiagramForegroundView(PreflopDiagramSize size)
        {
            Width = size.Edge;
            Height = size.Edge;
            this.AddRows(13).AddColumns(13, new GridLength(1, GridUnitType.Star));

            var foreground = ConfigPreflopDiagram.I.Foreground?.ToBrush();
            for (int row = 0; row < 13; row++)
            {
                for (int column = 0; column < 13; column++)
                {
                    var text = new TextBlock
                    {
                        Text = PreflopDiagramHelper.ToPreflopCellAbbr(row, column),
                        FontSize = size.CellAbbrFontSize,
                        FontWeight = size.AbbreviationFontWeight,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center
                    };
                    if (foreground != null)
                        text.Foreground = foreground;
                    this.Add(text, column, row);
                }
            }
        }
    }
}
