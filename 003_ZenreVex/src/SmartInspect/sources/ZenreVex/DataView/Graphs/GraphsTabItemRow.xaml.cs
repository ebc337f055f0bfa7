/*
 * Builds the Graphs tab for the stats panel. The tab header is a white 22x15 rectangle masked by
 * an icon brush that every tab shares, and the tab content is a tournament or cash graph control,
 * picked by isTournament.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Properties;
using ObteTia;

#endregion

namespace ZenreVex.DataView
{
    /// <summary>
    /// Represents the content of the "Graphs" pane within the stats overview panel
    /// </summary>
    public class GraphsTabItemLogical : FrameworkElementLogical
    {
        private readonly PlayersStatisticsData data;
        private readonly bool isTournament;
        public static ImageBrush GraphsIconBrush;

        static GraphsTabItemLogical()
        {
            //frozen brushes should have better performance
            GraphsIconBrush = new ImageBrush
            {
                ImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(
                    "pack://application:,,,/calsalia;component/Resources/Icons/AltaNor/graph_22x15.png"))
            };
            // Freezing makes the brush unmodifiable, so the one static instance can be shared by
            // every tab.
            GraphsIconBrush.Freeze();
        }

        public override FrameworkElement GetRootView()
        {
            TabItem graphTabItem = new TabItem
            {
                Header = new System.Windows.Shapes.Rectangle
                {
                    Fill = System.Windows.Media.Brushes.White,
                    OpacityMask = GraphsIconBrush,
                    Width = 22,
                    Height = 15
                },
                Padding = new Thickness(8, 4, 8, 4)
            };
            // The cast gives both branches the common type MaterialTabControl, so AlignLeftTop
            // applies to either one. Tournament graphs read data.TournamentSummaries, and cash
            // graphs read data.ReportData.
            graphTabItem.Content = (isTournament
                    ? (MaterialTabControl) new TournamentsWinGraphsByPeriod(data.TournamentSummaries)
                    : new CashGraphsByPeriods(data.ReportData))
                .AlignLeftTop();
            return graphTabItem;
        }
    }
}
