using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for ConfigDatabasesView.xaml
    /// </summary>
    public partial class ConfigDatabasesView : UserControl
    {
    }
}
