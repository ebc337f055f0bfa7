/*
 * Code-behind for the registration dialog, which only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ZenreVex
{
    public partial class RegistrationDialogView : UserControl
    {
        public RegistrationDialogView()
        {
            this.InitializeComponent();
        }
    }
}
