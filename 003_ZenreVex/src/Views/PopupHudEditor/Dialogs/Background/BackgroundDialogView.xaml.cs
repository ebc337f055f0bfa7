/*
 * Code-behind for a WPF user control whose content is defined in its XAML markup; the class adds
 * no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using Brush = System.Windows.Media.Brush;
using ComboBox = System.Windows.Controls.ComboBox;

namespace ZenreVex.PopupHudEditor
{
    public partial class BackgroundDialogView : UserControl
    {
        #region Ctor

        public BackgroundDialogView()
        {
            // Builds the elements declared in the XAML and wires up named parts, so nothing in
            // them exists before this call.
            InitializeComponent();
        }

        #endregion
    }
}
