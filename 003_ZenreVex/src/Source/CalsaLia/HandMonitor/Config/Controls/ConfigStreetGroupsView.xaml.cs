/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined layout, and it
 * holds no state or logic of its own.
 */
using Common;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.FilterEditor;

namespace ZenreVex.Config
{
    /// <summary>
    /// Interaction logic for ConfigStreetGroupsView.xaml
    /// </summary>
    public partial class ConfigStreetGroupsView : UserControl
    {
        public ConfigStreetGroupsView()
        {
            InitializeComponent();
        }
    }
}
