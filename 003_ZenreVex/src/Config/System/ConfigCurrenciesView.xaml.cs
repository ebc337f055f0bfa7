using System.Media;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for ConfigCurrenciesView.xaml
    /// </summary>
    public partial class ConfigCurrenciesView : UserControl
    {
    }
}
