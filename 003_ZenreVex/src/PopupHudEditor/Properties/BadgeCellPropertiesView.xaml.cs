/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for BadgeCellPropertiesView.xaml
    /// </summary>
    public partial class BadgeCellPropertiesView : UserControl
    {
        public BadgeCellPropertiesView()
        {
            InitializeComponent();
        }
    }
}
