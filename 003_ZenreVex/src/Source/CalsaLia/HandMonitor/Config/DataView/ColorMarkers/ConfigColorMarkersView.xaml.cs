using Common;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;

namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for ConfigColorMarkersView.xaml
    /// </summary>
    public partial class ConfigColorMarkersView : UserControl
    {

    }
}
