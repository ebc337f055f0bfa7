/*
 * Code-behind for a WPF user control; all of its content and bindings come from the paired XAML
 * markup.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for PostflopDiagramPropertiesView.xaml
    /// </summary>
    public partial class PostflopDiagramPropertiesView : UserControl
    {
        public PostflopDiagramPropertiesView()
        {
            // This loads that markup; without it the control would stay empty.
            InitializeComponent();
        }
    }
}
