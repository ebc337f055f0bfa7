using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.HandHistoryParse;
using ZenreVex.HandHistoryParse.Hands;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess.HandSummary;

namespace ZenreVex.DataView
{
    public class PreflopDiagramForegroundView : Grid
    {
    }
}
