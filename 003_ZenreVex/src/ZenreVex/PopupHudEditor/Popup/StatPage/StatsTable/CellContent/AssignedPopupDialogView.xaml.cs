/*
 * Code-behind for the assigned popup dialog view; the constructor only loads the markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Interaction logic for AssignedPopupDialogView.xaml
    /// </summary>
    public partial class AssignedPopupDialogView : UserControl
    {
        public AssignedPopupDialogView()
        {
            InitializeComponent();
        }
    }
}
