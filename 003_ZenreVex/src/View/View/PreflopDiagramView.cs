using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public class PreflopDiagramForegroundView : Grid
    {
    }
}
