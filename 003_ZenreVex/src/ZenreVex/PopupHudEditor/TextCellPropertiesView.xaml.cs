/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for TextCellPropertiesView.xaml
    /// </summary>
    public partial class TextCellPropertiesView : UserControl
    {
        public TextCellPropertiesView()
        {
            InitializeComponent();
        }
    }
}
