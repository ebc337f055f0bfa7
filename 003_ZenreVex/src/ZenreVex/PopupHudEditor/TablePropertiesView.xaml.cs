/*
 * Code-behind for a WPF user control whose constructor does nothing beyond loading the layout
 * defined in its XAML.
 */
using Common;
using ZenreVex.Common;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for TablePropertiesView.xaml
    /// </summary>
    public partial class TablePropertiesView : UserControl
    {
        public TablePropertiesView()
        {
            InitializeComponent();
        }
    }
}
