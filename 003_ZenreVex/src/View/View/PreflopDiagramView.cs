using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class PreflopDiagramForegroundView : Grid
    {
    }
}
