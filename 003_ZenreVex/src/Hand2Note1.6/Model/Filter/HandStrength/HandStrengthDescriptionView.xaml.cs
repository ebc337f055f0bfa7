/*
 * Code-behind for a WPF user control whose constructor loads its layout defined in XAML.
 */
using System.Windows.Controls;

namespace ZenreVex.Model
{
    /// <summary>
    /// Interaction logic for HandStrengthDescriptionView.xaml
    /// </summary>
    public partial class HandStrengthDescriptionView : UserControl
    {
        public HandStrengthDescriptionView()
        {
            InitializeComponent();
        }
    }
}
