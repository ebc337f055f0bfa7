/*
 * Shared static styling for the large postflop diagram grid: white text at size 12, a dark
 * highlight brush, and a fixed column width of 300 and row height of 15.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class PostflopDiagramLargeView : System.Windows.Controls.Grid
    {
        private static readonly FontOptions Fonts;
        private static readonly System.Windows.Media.Brush NormalHighlight;
        private static readonly double LargeColWidth;
        private static readonly double LargeRowHeight;
       

        /// <summary>
        /// Runs once, before the type is first used, so every instance shares these values.
        /// </summary>
        static PostflopDiagramLargeView()
        {
            Fonts = new FontOptions {Foreground = "White", FontSize = 12};

            NormalHighlight = BrushCache.Default.GetBrush("#262626");

            LargeColWidth = 300;
            LargeRowHeight = 15;


        }
    }
}
