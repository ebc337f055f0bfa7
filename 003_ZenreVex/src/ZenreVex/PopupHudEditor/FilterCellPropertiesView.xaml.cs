/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for FilterCellPropertiesView.xaml
    /// </summary>
    public partial class FilterCellPropertiesView : UserControl
    {
        public FilterCellPropertiesView()
        {
            // This call builds the control tree from the XAML before the control is used.
            InitializeComponent();
        }
    }
}
