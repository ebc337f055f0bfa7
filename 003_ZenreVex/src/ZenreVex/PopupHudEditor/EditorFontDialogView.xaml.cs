/*
 * Code-behind for a WPF user control whose constructor just builds the layout declared in its
 * XAML.
 */
using System.Windows;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;

using System.Windows.Controls;
using Point = System.Windows.Point;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for EditorFontDialogView.xaml
    /// </summary>
    public partial class EditorFontDialogView : UserControl
    {
        public EditorFontDialogView()
        {
            // Generated from the XAML; named child elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
